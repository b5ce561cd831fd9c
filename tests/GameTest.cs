// Base of the tests: one data folder for the whole run, and a fresh stand-in engine for each test.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	public static readonly string Root = Path.Combine(Path.GetTempPath(), "BreakArtsII-tests-" + Environment.ProcessId);

	static GameTest()
	{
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
		Assert.Empty(EngineLoop.Exceptions);
		EngineLoop.Reset();
	}

	protected static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform, false);
		return child;
	}
}
