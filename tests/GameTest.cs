// Base of the tests: one data folder for the whole run, and a fresh stand-in engine for each test.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests share static game state, so the assembly runs them one at a time.
/// </summary>
public abstract class GameTest : IDisposable
{
	/// <summary>
	/// One folder per process id, so separate runs do not share data.
	/// </summary>
	public static readonly string Root = Path.Combine(Path.GetTempPath(), "BreakArtsII-tests-" + Environment.ProcessId);

	// The parts that the game's default machine and weapon codes (playerParameter) load.
	public static readonly string[] DefaultMachineParts = { "T01_01", "T01_02", "T02_04", "T03_01", "T04_02", "T06_01", "T06_02", "A02_01", "A02_02", "A02_03", "A02_04", "A02_05", "S02_01", "S04_01", "J08_01", "J14_01", "B02_01", "B02_03", "B03_01", "M04_01", "head01" };

	public static readonly string[] DefaultWeaponParts = { "E01_01", "A01_01", "A01_02", "A01_03", "A02_01", "F01_01", "G01_01", "G05_01", "S01_01" };

	static GameTest()
	{
		// A folder left by an earlier run with the same id is removed before any test starts.
		if (Directory.Exists(Root))
		{
			Directory.Delete(Root, true);
		}
		Environment.SetEnvironmentVariable("UNITY_STANDIN_ROOT", Root);
	}

	protected GameTest()
	{
		EngineLoop.Reset();
		Resources.Clear();
	}

	public void Dispose()
	{
		// Exceptions thrown by components during the test's frames fail the test here. If this
		// throws, Reset is skipped, but the next test's constructor resets anyway.
		Assert.Empty(EngineLoop.Exceptions);
		EngineLoop.Reset();
	}

	protected static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		// Passing false keeps the child's local position at the parent's origin.
		child.transform.SetParent(parent.transform, false);
		return child;
	}
}
