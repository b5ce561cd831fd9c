/*
 * Wipes saved data and preferences, starts the first scene with preset settings, and steps the
 * engine until the label reports Steam is unreachable. It then checks the created folders and
 * applied settings, and that Return requests quit.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void StartAppliesSettingsAndStopsAtTheSteamScreen()
	{
		// Starting from empty data makes startup recreate the folders asserted below.
		Directory.Delete(Application.persistentDataPath, true);
		PlayerPrefs.DeleteAll();
		ModEngine._runningMod = true;
		// Language index 0 is expected to yield Japanese.
		PlayerPrefs.SetInt("cfgLang", 0);
		PlayerPrefs.SetInt("cfgBgm", 4);
		PlayerPrefs.SetInt("cfgCreative", 1);
		FirstScene.Build();
		UILabel label = GameObject.Find("UI Root/gamepadInfo/Label").GetComponent<UILabel>();

		Assert.True(EngineLoop.RunUntil(() => label.text.Contains("Unable to communicate with Steam"), 2000));

		Assert.True(Directory.Exists(Application.persistentDataPath + "/save"));
		Assert.True(Directory.Exists(Application.persistentDataPath + "/screenshot"));
		Assert.True(Directory.Exists(ModSaveData._customMachinePath));
		Assert.Equal("Japanese", Localization.language);
		Assert.Equal(4, config._sBGMvol);
		Assert.True(config._usingCreativeMode);
		Assert.StartsWith("BreakArts II - RegeneSYS R3.02", label.text);
		// Ten idle steps must not request quit on their own.
		EngineLoop.Run(10);
		Assert.False(EngineLoop.QuitRequested);

		Input.PressKey(KeyCode.Return);
		EngineLoop.Step();

		Assert.True(EngineLoop.QuitRequested);
	}
}
