/*
 * Drives the settings menu and the key assignment screen through hand-built NGUI object trees. It
 * steps the engine loop between calls, then checks config statics, PlayerPrefs, quality, screen,
 * sound and input state. SettingsScene and KeyAssignScene build the minimal hierarchy each
 * component is given through its public fields or reaches by path. These values are process-wide
 * statics, so every settings test calls DefaultSettings first and both key tests call
 * cInput.ResetInputs first. Without that, results would depend on the order the tests run in.
 */
using System.Reflection;
using System.Runtime.Loader;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SettingsTests : GameTest
{
	/// <summary>
	/// Names of settingGroup fields that SettingsScene fills by reflection. Each must match a
	/// public field exactly, because GetField returns null for an unknown name and the SetValue
	/// call on that null would throw.
	/// </summary>
	private static readonly string[] Labels = { "_gT01C01value", "_gT02C01value", "_gT02C02value", "_gT02C03value", "_gT02C04value", "_gT02C05value", "_gT02C06value", "_gT02C07value", "_gT02C08value", "_gResLabel", "_gWinLabel", "_sC01value", "_sC02value", "_sC03value", "_mC01value", "_mC02value", "_mC03value", "_mC04value" };

	/// <summary>
	/// Builds UI Root/settingMasterContainer with two graphics tabs, a slider, one label per Labels
	/// entry and a misc/tab01inner/list06 row. That row has a localized name label, a value label
	/// and two arrow buttons.
	/// </summary>
	private static settingGroup SettingsScene()
	{
		GameObject root = new GameObject("UI Root");
		GameObject container = Child(root, "settingMasterContainer");
		GameObject graphics = Child(container, "graphics");
		// list06 starts as the only child of tab01inner; the mod-row test expects three children
		// there after the first engine step.
		GameObject list06 = Child(Child(Child(container, "misc"), "tab01inner"), "list06");
		UILabel name = Child(list06, "name").AddComponent<UILabel>();
		name.text = "creative";
		name.gameObject.AddComponent<UILocalize>();
		Child(list06, "value").AddComponent<UILabel>();
		UIButton left = Child(list06, "btnLeft").AddComponent<UIButton>();
		UIButton right = Child(list06, "btnRight").AddComponent<UIButton>();
		settingGroup settings = container.AddComponent<settingGroup>();
		// The delegates name the settingGroup methods mC06left and mC06right. Sending OnClick to
		// these buttons, as the mod-row test does, therefore reaches those methods.
		left.onClick.Add(new EventDelegate(settings, "mC06left"));
		right.onClick.Add(new EventDelegate(settings, "mC06right"));
		// The value label is looked up through the transform path rather than the local variable,
		// so the field points at the same object the row holds.
		settings._mC06value = list06.transform.Find("value").GetComponent<UILabel>();
		settings._gTab01Btn = Child(graphics, "tab01").AddComponent<UIButton>();
		settings._gTab02Btn = Child(graphics, "tab02").AddComponent<UIButton>();
		settings._gTab01Inner = Child(graphics, "tab01inner");
		settings._gTab02Inner = Child(graphics, "tab02inner");
		// Tab two starts hidden; BaseQualitySetsTheDetailsUntilTheDetailTabIsOpened checks that
		// gSwitchTab02 flips both inner panels and both tab buttons.
		settings._gTab02Inner.SetActive(false);
		settings._mC05slider = Child(container, "slider").AddComponent<UISlider>();
		foreach (string field in Labels)
		{
			// Each label sits directly under the container and is named after the field it fills.
			typeof(settingGroup).GetField(field).SetValue(settings, Child(container, field).AddComponent<UILabel>());
		}
		return settings;
	}

	// config as a fresh install starts it: the scripts loaded anew
	private static readonly System.Type FreshInstall = new AssemblyLoadContext("fresh", true).LoadFromAssemblyPath(typeof(config).Assembly.Location).GetType("config");

	/// <summary>
	/// Puts every value the settings tests read back to one baseline: PlayerPrefs, config, mod
	/// switches, localization, quality and screen. _uiType is read from FreshInstall, the config
	/// type loaded a second time into its own AssemblyLoadContext. That copy's static still holds
	/// its starting value, whatever earlier tests wrote into the shared config.
	/// </summary>
	private static void DefaultSettings()
	{
		// Clears saved keys so the PlayerPrefs asserts after saveSettings see only what this test
		// saved.
		PlayerPrefs.DeleteAll();
		config._usingDebug = false;
		config._language = 1;
		config._voiceType = 0;
		config._uiType = (int)FreshInstall.GetField("_uiType").GetValue(null);
		config._gBaseQuality = 1;
		config._gMotionBlur = 1;
		config._gShadow = 1;
		config._gSSAO = false;
		config._gAntialias = true;
		config._gAlwaysSimple = false;
		config._gBreakEffects = true;
		config._gLightEffects = true;
		config._sBGMvol = 8;
		config._sSEvol = 8;
		config._sVOICEvol = 8;
		config._forcefeedback = true;
		config._stearSensibility = 0.5f;
		config._usingCreativeMode = false;
		ModEngine._runningMod = true;
		ModEngine._highlightModParts = false;
		commonVariables._welcomeVoiceOnce = true;
		Localization.language = "English";
		// Quality level 3 is the baseline. The first test expects it to become 4 after base
		// quality goes from 1 to 2, and the second expects 2 after base quality drops to 0.
		QualitySettings.SetQualityLevel(3, false);
		QualitySettings.shadowResolution = ShadowResolution.Medium;
		// The resolution test expects this as its first label pair: 1920*1080 and Full screen.
		Screen.SetResolution(1920, 1080, true);
	}

	[Fact]
	public void SettingsAreChangedSavedAndApplied()
	{
		DefaultSettings();
		settingGroup settings = SettingsScene();
		EngineLoop.Step();
		// After one step the labels show the defaults: base quality 1 as Good, BGM 8 as 8, and the
		// fresh-install UI type as type-01(Small).
		Assert.Equal("Good", settings._gT01C01value.text);
		Assert.Equal("8", settings._sC01value.text);
		Assert.Equal("type-01(Small)", settings._mC03value.text);

		// mC01left takes language 1 to 0. The asserts see this as cfgLang 0, Localization set to
		// Japanese and Japanese label texts. mC03right moves the UI type on, and it is saved as
		// cfgUi 2.
		settings.mC01left();
		settings.mC03right();
		EngineLoop.Step();
		// Base quality 1 to 2, which the asserts expect to save shadow 2 and SSAO on, and to apply
		// quality level 4 and high shadow resolution.
		settings.gT01C01right();
		EngineLoop.Step();
		// BGM 8 to 9, saved as cfgBgm 9 and applied as a volume of 0.9.
		settings.sC01right();
		EngineLoop.Step();
		// The slider value is set directly, and mC05update copies it into the setting saved as
		// cfgStSens 0.3.
		settings._mC05slider.value = 0.3f;
		settings.mC05update();
		settings.saveSettings();
		EngineLoop.Step();

		Assert.Equal(0, PlayerPrefs.GetInt("cfgLang"));
		Assert.Equal(2, PlayerPrefs.GetInt("cfgBaseQuality"));
		Assert.Equal(2, PlayerPrefs.GetInt("cfgShadow"));
		Assert.Equal(1, PlayerPrefs.GetInt("cfgSsao"));
		Assert.Equal(9, PlayerPrefs.GetInt("cfgBgm"));
		Assert.Equal(2, PlayerPrefs.GetInt("cfgUi"));
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("cfgStSens"), 4);
		Assert.Equal("Japanese", Localization.language);
		Assert.Equal(4, QualitySettings.GetQualityLevel());
		Assert.Equal(ShadowResolution.High, QualitySettings.shadowResolution);
		Assert.Equal(0.9f, SoundManager.Instance.volume.BGM, 4);
		Assert.Equal("きれい", settings._gT01C01value.text);
		Assert.Equal("あり", settings._gT02C03value.text);
		Assert.Equal(20, SoundManager.Instance._lastVoice);
	}

	[Fact]
	public void BaseQualitySetsTheDetailsUntilTheDetailTabIsOpened()
	{
		DefaultSettings();
		settingGroup settings = SettingsScene();
		EngineLoop.Step();

		// Two steps left from base quality 1 end at 0. While tab one is open this also lowers
		// shadow, motion blur, break effects and antialias, and applies quality level 2 with low
		// shadow resolution.
		settings.gT01C01left();
		settings.gT01C01left();

		Assert.Equal(0, config._gBaseQuality);
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		Assert.Equal(0, config._gShadow);
		Assert.Equal(0, config._gMotionBlur);
		Assert.False(config._gBreakEffects);
		Assert.False(config._gAntialias);
		Assert.Equal(ShadowResolution.Low, QualitySettings.shadowResolution);
		Assert.Equal("Simple", settings._gT02C01value.text);

		// Once tab two is open, raising base quality still sets _gBaseQuality to 1, but shadow,
		// antialias and shadow resolution keep their lowered values.
		settings.gSwitchTab02();
		settings.gT01C01right();

		Assert.True(settings._gTab02Inner.activeSelf);
		Assert.False(settings._gTab01Inner.activeSelf);
		Assert.False(settings._gTab02Btn.isEnabled);
		Assert.True(settings._gTab01Btn.isEnabled);
		Assert.Equal(1, config._gBaseQuality);
		Assert.Equal(0, config._gShadow);
		Assert.False(config._gAntialias);
		Assert.Equal(ShadowResolution.Low, QualitySettings.shadowResolution);
	}

	[Fact]
	public void VolumesAndVoiceTypeStayInTheirRange()
	{
		DefaultSettings();
		// Each value starts where a step hits or leaves a limit: BGM at 10, SE at 4, voice volume
		// at 0 and voice type at 10.
		config._sBGMvol = 10;
		config._sSEvol = 4;
		config._sVOICEvol = 0;
		config._voiceType = 10;
		settingGroup settings = SettingsScene();
		EngineLoop.Step();

		// BGM stays at 10 and voice volume stays at 0, while SE goes to 5 and is applied as 0.4.
		settings.sC01right();
		settings.sC02right();
		settings.sC03left();
		// Two rights from voice type 10 end at 11, so the second right cannot pass 11; the label
		// shows it as 11 (JP).
		settings.mC02right();
		settings.mC02right();

		Assert.Equal(10, config._sBGMvol);
		Assert.Equal(5, config._sSEvol);
		Assert.Equal(0.4f, SoundManager.Instance.volume.SE, 4);
		Assert.Equal(0, config._sVOICEvol);
		Assert.Equal(11, config._voiceType);
		Assert.Equal("11 (JP)", settings._mC02value.text);

		// Voice type is set to 1 directly. Left gives 0, shown as 0 (EN), and the next left gives
		// -1.
		config._voiceType = 1;
		settings.mC02left();
		Assert.Equal("0 (EN)", settings._mC02value.text);
		settings.mC02left();
		// The third left, taken at -1, must keep -1 (No voice) and leave _voiceCount as it was
		// before the step.
		int voices = SoundManager.Instance._voiceCount;
		settings.mC02left();

		Assert.Equal(-1, config._voiceType);
		Assert.Equal("No voice", settings._mC02value.text);
		Assert.Equal(voices, SoundManager.Instance._voiceCount);
	}

	[Fact]
	public void OtherLanguagesShowAsEnglish()
	{
		DefaultSettings();
		// With language 3 set, the first step must reset it to 1 and show every label in English.
		config._language = 3;
		Localization.language = "Japanese";
		settingGroup settings = SettingsScene();

		EngineLoop.Step();

		Assert.Equal(1, config._language);
		Assert.Equal("English", Localization.language);
		Assert.Equal("English", settings._mC01value.text);
		Assert.Equal("Disabled", settings._gT02C03value.text);
	}

	[Fact]
	public void ResolutionStepsWithinTheScreenAndApplies()
	{
		DefaultSettings();
		settingGroup settings = SettingsScene();
		EngineLoop.Step();
		Assert.Equal("1920*1080", settings._gResLabel.text);
		Assert.Equal("Full screen", settings._gWinLabel.text);

		// Right from 1920*1080 leaves the label unchanged, so that size is the top step here. One
		// left then gives 1600*900, and gWinLeft turns full screen off, which gApplyResolution
		// applies to Screen.
		settings.gResRight();
		Assert.Equal("1920*1080", settings._gResLabel.text);
		settings.gResLeft();
		settings.gWinLeft();
		settings.gApplyResolution();

		Assert.Equal("1600*900", settings._gResLabel.text);
		Assert.Equal(1600, Screen.width);
		Assert.Equal(900, Screen.height);
		Assert.False(Screen.fullScreen);

		// Twelve steps left end at 1024*576, so the list stops there instead of wrapping.
		for (int i = 0; i < 12; i++)
		{
			settings.gResLeft();
		}
		Assert.Equal("1024*576", settings._gResLabel.text);
	}

	[Fact]
	public void ModRowsAreCopiesWiredToTheModSwitches()
	{
		DefaultSettings();
		config._usingDebug = true;
		settingGroup settings = SettingsScene();
		// A status/Sprite logo under UI Root; the test expects its spriteName to read
		// Regenesys_Small after the mod switches are clicked.
		UISprite logo = Child(Child(GameObject.Find("UI Root"), "status"), "Sprite").AddComponent<UISprite>();
		EngineLoop.Step();
		Transform misc = GameObject.Find("UI Root/settingMasterContainer/misc/tab01inner").transform;
		Assert.Equal(3, misc.childCount);
		Assert.Equal("Highlight Mod Components", settings._ModOverlayColorLabel.text);

		// The mod rows' buttons are reached through their value labels' parent and clicked by
		// message. This shows each row carries its own working click handlers: highlighting turns
		// on, running mods turns off, and creative mode stays off.
		settings._ModOverlayColorValue.transform.parent.Find("btnRight").SendMessage("OnClick");
		settings._VanillaModeValue.transform.parent.Find("btnLeft").SendMessage("OnClick");
		EngineLoop.Step();

		Assert.True(ModEngine._highlightModParts);
		Assert.False(ModEngine._runningMod);
		Assert.False(config._usingCreativeMode);
		Assert.Equal("Regenesys_Small", logo.spriteName);
		Assert.Equal("Highlight Mod Components", settings._ModOverlayColorLabel.text);

		// list06's own right button must still reach mC06right, turning creative mode on.
		// saveSettings then stores it together with the two mod switches.
		misc.Find("list06/btnRight").SendMessage("OnClick");
		settings.saveSettings();

		Assert.True(config._usingCreativeMode);
		Assert.Equal(1, PlayerPrefs.GetInt("cfgCreative"));
		Assert.Equal(1, PlayerPrefs.GetInt("cfgHighlight"));
		Assert.Equal(0, PlayerPrefs.GetInt("cfgVanilla"));
	}

	/// <summary>
	/// Builds one key row: a name/Label title that is localized and set to the row name, and
	/// buttons btn1 and btn2, each with its own Label child.
	/// </summary>
	private static GameObject KeyRow(GameObject parent, string name)
	{
		GameObject row = Child(parent, name);
		GameObject title = Child(Child(row, "name"), "Label");
		title.AddComponent<UILabel>().text = name;
		title.AddComponent<UILocalize>();
		for (int i = 1; i <= 2; i++)
		{
			GameObject button = Child(row, "btn" + i);
			button.AddComponent<UIButton>();
			Child(button, "Label").AddComponent<UILabel>();
		}
		return row;
	}

	/// <summary>
	/// Creates a keyAssignSetup object, a UI Root/Panel/frame with two rows and a hidden
	/// waitScreen, and a keyAssignSc. Every public UILabel[] field of keyAssignSc except those
	/// starting with _m gets a pair of labels under frame, named after the field with 1 and 2
	/// appended. The _m fields are left unset here. The second key test reads _mShiftUp only after
	/// loading the keyAssign scene.
	/// </summary>
	private static keyAssignSc KeyAssignScene()
	{
		new GameObject("keyAssignSetup").AddComponent<keyAssignSetup>();
		GameObject frame = Child(Child(new GameObject("UI Root"), "Panel"), "frame");
		GameObject view = Child(frame, "Scroll View");
		KeyRow(view, "capture mode title");
		KeyRow(view, "keys (20)");
		GameObject waitScreen = Child(frame, "waitScreen");
		waitScreen.SetActive(false);
		keyAssignSc keys = new GameObject("keyAssign").AddComponent<keyAssignSc>();
		keys.waitScreen = waitScreen;
		foreach (FieldInfo field in typeof(keyAssignSc).GetFields())
		{
			if (field.FieldType == typeof(UILabel[]) && !field.Name.StartsWith("_m"))
			{
				// Index 0 and 1 hold the first and second binding; for example, _LturnVal shows A
				// and Joy1 Axis 1- after ResetInputs.
				field.SetValue(keys, new[] { Child(frame, field.Name + "1").AddComponent<UILabel>(), Child(frame, field.Name + "2").AddComponent<UILabel>() });
			}
		}
		return keys;
	}

	[Fact]
	public void AKeyIsReboundAndResetRestoresTheDefaults()
	{
		cInput.ResetInputs();
		keyAssignSc keys = KeyAssignScene();
		EngineLoop.Step();
		Assert.Equal("A", keys._LturnVal[0].text);
		Assert.Equal("Joy1 Axis 1-", keys._LturnVal[1].text);

		// setKey01p opens the wait screen. A LeftArrow press within five frames becomes the first
		// turn-left binding and closes the wait screen again.
		keys.setKey01p();
		Assert.True(keys.waitScreen.activeSelf);
		Input.PressKey(KeyCode.LeftArrow);
		EngineLoop.Run(5);

		Assert.Equal("LeftArrow", keys._LturnVal[0].text);
		Assert.False(keys.waitScreen.activeSelf);
		// With LeftArrow held, the turn axis reads -1. After resetKey it reads 0 even though the
		// key is still held, because the binding is back to A.
		Input.SetKey(KeyCode.LeftArrow, true);
		EngineLoop.Step();
		Assert.Equal(-1f, cInput.GetAxis("turn"));

		keys.resetKey();
		EngineLoop.Step();

		Assert.Equal("A", keys._LturnVal[0].text);
		Assert.Equal(0f, cInput.GetAxis("turn"));
	}

	[Fact]
	public void OneKeyIsAssignedAtATimeAndTheModRowsAssignTheModKeys()
	{
		cInput.ResetInputs();
		SceneManager.LoadScene("keyAssign", LoadSceneMode.Additive);
		EngineLoop.Step();
		keyAssignSc keys = KeyAssignScene();
		EngineLoop.Step();

		// Two requests in a row: the asserts expect the turn-left label to show ... while boost
		// still shows W. The single W press then ends with both left and boost bound to W.
		keys.setKey01p();
		keys.setKey06p();
		EngineLoop.Step();
		Assert.Equal("...", keys._LturnVal[0].text);
		Assert.Equal("W", keys._bst[0].text);
		Input.PressKey(KeyCode.W);
		EngineLoop.Run(5);

		Assert.Equal("W", cInput.GetText("left", 1));
		Assert.Equal("W", cInput.GetText("boost", 1));

		// The shift-up row is the grandparent of its first value label. Child 1 of the row is its
		// first button, and child 0's first child is the row title.
		Transform shiftUp = keys._mShiftUp[0].transform.parent.parent;
		shiftUp.GetChild(1).SendMessage("OnClick");
		Input.PressKey(KeyCode.Q);
		EngineLoop.Run(5);

		Assert.Equal("Q", cInput.GetText("shiftUp", 1));
		Assert.Equal("Q", keys._mShiftUp[0].text);
		Assert.Equal("RRGS-M Shift Up", shiftUp.GetChild(0).GetChild(0).GetComponent<UILabel>().text);
		Assert.Equal("Mod Key Assignment", GameObject.Find("UI Root/Panel/frame/Scroll View").transform.GetChild(2).GetChild(0).GetChild(0).GetComponent<UILabel>().text);

		// After unloadCurrentScene the keyAssign scene is gone, and ResetInputs brings shiftUp
		// back to LeftShift.
		keys.unloadCurrentScene();
		cInput.ResetInputs();

		Assert.False(SceneManager.GetSceneByName("keyAssign").isLoaded);
		Assert.Equal("LeftShift", cInput.GetText("shiftUp", 1));
	}
}
