/*
 * Checks three debug and platform helpers: the achievement class when Steam isn't running, the key
 * sequence that unlocks dev mode, and the test scene with its frame rate and transform displays.
 * Static settings a test changes are set back at its end, because other tests share them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DebugToolsTests : GameTest
{
	/// <summary>
	/// Reached by name through reflection, and Call invokes its static methods.
	/// </summary>
	private static readonly Type Achievements = typeof(config).Assembly.GetType("SteamAchievements");

	[Fact]
	public void WithoutSteamAchievementsAreNeitherReadNorUnlocked()
	{
		config._isGameSaving = true;
		Dictionary<string, bool> list = (Dictionary<string, bool>)Achievements.GetField("achievements").GetValue(null);
		// A seeded entry, so the test can see the table emptied.
		list["ACHIEVEMENT_01"] = true;
		GameObject steam = new GameObject("SteamManager");
		steam.AddComponent<SteamManager>();
		Component achievements = steam.AddComponent(Achievements);
		EngineLoop.Step();
		UnityEngine.SceneManagement.SceneManager.LoadScene("mainMenu");
		EngineLoop.Step();

		Assert.Same(achievements, Achievements.GetProperty("Instance").GetValue(null));
		Assert.True(achievements != null);
		Assert.Empty(list);
		// The second argument is written back by the call, which is how args[1] turns false.
		object[] args = { "ACHIEVEMENT_01", true };
		Assert.False((bool)Call("GetAchievement", args));
		Assert.False((bool)args[1]);
		Assert.Equal("", Call("GetAchievementDisplayName", "ACHIEVEMENT_01"));
		Assert.False((bool)Call("UnlockAchievement", "ACHIEVEMENT_01"));
		Assert.False((bool)Call("LockAchievement", "ACHIEVEMENT_01"));
		Assert.Empty(list);

		config._isGameSaving = false;
		args[1] = true;
		// With saving off, unlocking and reading still fail.
		Assert.False((bool)Call("UnlockAchievement", "ACHIEVEMENT_02"));
		Assert.False((bool)Call("GetAchievement", args));
		Assert.False((bool)args[1]);
		config._isGameSaving = true;
	}

	[Fact]
	public void DevModeUnlocksAfterTheThreeCombinationsAreHeldInTurn()
	{
		config._devMatchMode = false;
		new GameObject("keyAssign").AddComponent<keyAssignSetup>();
		EngineLoop.Step();
		cInput.ResetInputs();
		int played = SoundManager.Instance._seCount;
		new GameObject("devModeUnlocker").AddComponent<devModeUnlocker>();

		// A hold of S without Alpha2 doesn't complete the second combination, so dev mode stays
		// locked; repeating only the second and third then unlocks it, and the first combination
		// still counts.
		Hold(10.2f, "Joy1 Axis 4", 1f, KeyCode.D, KeyCode.Alpha1);
		Hold(11f, "Joy1 Axis 4", -1f, KeyCode.S);
		Hold(10.2f, "Joy1 Axis 5", 1f, KeyCode.Joystick1Button7, KeyCode.Alpha3);

		Assert.False(config._devMatchMode);

		Hold(10.2f, "Joy1 Axis 4", -1f, KeyCode.S, KeyCode.Alpha2);
		Hold(10.2f, "Joy1 Axis 5", 1f, KeyCode.Joystick1Button7, KeyCode.Alpha3);

		Assert.True(config._devMatchMode);
		Assert.Equal(1, SoundManager.Instance._lastSE);
		// Exactly one sound effect, number 1, is played on unlock.
		Assert.Equal(played + 1, SoundManager.Instance._seCount);
		config._devMatchMode = false;
	}

	[Fact]
	public void TestSceneStartsAnOfflineRaceAndTheFrameRateAndTransformsAreShown()
	{
		PhotonNetwork.offlineMode = false;
		config._debugRaceMode = false;
		commonVariables._currentPlace = 0;
		commonVariables._cv_raceStatus = 0;
		new GameObject("testScene").AddComponent<testScene>();

		Assert.Equal(1, commonVariables._currentPlace);
		Assert.Equal(2, commonVariables._cv_raceStatus);
		Assert.True(config._debugRaceMode);
		Assert.True(PhotonNetwork.connected);

		GameObject canvas = new GameObject("Canvas");
		getFPS fps = canvas.AddComponent<getFPS>();
		fps.dbgText = Child(canvas, "fps").AddComponent<UnityEngine.UI.Text>();
		machineDebug debug = canvas.AddComponent<machineDebug>();
		debug._showTransform = canvas.transform;
		canvas.transform.position = new Vector3(1f, 2f, 3f);
		System.IO.StringWriter log = new System.IO.StringWriter();
		Debug.Writer = log;
		EngineLoop.Run(24);

		// The text is still empty after 24 frames and reads about 50 by frame 26.
		Assert.Equal("", fps.dbgText.text);
		EngineLoop.Run(2);
		Assert.StartsWith("FPS: ", fps.dbgText.text);
		Assert.Equal(50f, float.Parse(fps.dbgText.text.Substring(5)), 1);
		EngineLoop.RunFor(3f);
		Debug.Writer = null;
		// The transform shown in machineDebug is written to the debug log.
		Assert.Contains("Canvas pos: (1.0, 2.0, 3.0) rot: (0.0, 0.0, 0.0)", log.ToString());
		PhotonNetwork.offlineMode = false;
		config._debugRaceMode = false;
	}

	private static object Call(string method, params object[] args)
	{
		return Achievements.GetMethod(method).Invoke(null, args);
	}

	/// <summary>
	/// Holds the keys and the axis for the given seconds, then releases them and sets the axis back
	/// to 0.
	/// </summary>
	private static void Hold(float seconds, string axis, float value, params KeyCode[] keys)
	{
		foreach (KeyCode key in keys)
		{
			Input.SetKey(key, true);
		}
		Input.SetAxis(axis, value);
		EngineLoop.RunFor(seconds);
		foreach (KeyCode key in keys)
		{
			Input.SetKey(key, false);
		}
		Input.SetAxis(axis, 0f);
	}
}
