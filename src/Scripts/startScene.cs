/*
 * Runs the startup scene: it prepares save folders, restores settings from PlayerPrefs, checks the
 * screen size, loads player data and tries to start Steam, then plays a chain of splash screens
 * before loading the main menu through the "loading" scene. The manage coroutine drives the
 * sequence, and the splash coroutines plus skipOpening all move forward the shared stage counter
 * _openingNum. manage waits for that counter to reach each stage before it starts the next splash.
 * A value above 100 holds the sequence on the error screen shown by Gamepad.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public class startScene : MonoBehaviour
{
	public TweenAlpha _logoTw;

	public TweenAlpha _creditTw;

	public TweenAlpha _gamepadTw;

	public TweenAlpha _inputName;

	public UILabel _inputNameValue;

	private bool _inputComplete;

	public GameObject _steamManager;

	/// <summary>
	/// Stage counter that manage polls: 0 to 4 for the splash stages, and 101 while Gamepad is
	/// showing an error.
	/// </summary>
	private int _openingNum;

	private UISprite _gamepadSprite;

	private UILabel _gamepadLabel;

	private UISprite _brasaVo;

	private UISprite _zalmevo;

	private bool _versionMatch;

	private Camera _mainCam;

	public TweenAlpha _logoTw2;

	/// <summary>
	/// Taken from the cloned logo in Start and destroyed by Logo2, which leaves only the other
	/// child sprite visible.
	/// </summary>
	private UISprite _brasaVo2;

	private UISprite _zalmevo2;

	private GameObject _logo2;

	private bool _steamOnline;

	private Color32 _bgcol = new Color32((byte)15, (byte)15, (byte)15, byte.MaxValue);

	private void Start()
	{
		_mainCam = GameObject.Find("Main Camera").GetComponent<Camera>();
		_mainCam.backgroundColor = _bgcol;
		// Clones the logo object so a second logo splash can run. The clone is renamed so that
		// Logo2 can find "UI Root/logo2/Sprite" by path.
		_logo2 = Object.Instantiate(GameObject.Find("UI Root/logo"), GameObject.Find("UI Root").transform);
		_logo2.name = "logo2";
		_logoTw2 = _logo2.GetComponent<TweenAlpha>();
		_brasaVo2 = _logo2.transform.GetChild(1).GetComponent<UISprite>();
		_zalmevo2 = _logo2.transform.GetChild(0).GetComponent<UISprite>();
		_versionMatch = ModEngine.CheckModVersion();
		ModEngine.AdjustBaseData();
		StartCoroutine(manage());
		// skipOpening starts after this reset. Clicks or key presses from the very first frame
		// still count, so presses made before the splashes begin can skip stages ahead of time.
		_openingNum = 0;
		StartCoroutine(skipOpening());
	}

	private IEnumerator manage()
	{
		createSaveFolder();
		yield return null;
		configLoad();
		yield return null;
		resolutionFix();
		yield return null;
		object isGameSaving = config._isGameSaving;
		yield return null;
		playerParameter.loadLastPlayerMachine();
		StartCoroutine(ModLockedModules.BuildCodeChecker());
		playerParameter.loadPlayerData();
		yield return null;
		// Steam identity is read only when the Steam manager object is active and SteamAPI.Init
		// succeeded.
		_steamOnline = Steamworks.SteamAPI.Init();
		if (_steamManager.activeInHierarchy && _steamOnline)
		{
			playerParameter._networkName = Steamworks.SteamFriends.GetPersonaName();
			playerParameter._steamID = Steamworks.SteamUser.GetSteamID().ToString();
			if (playerParameter._steamID != null)
			{
				for (int i = 0; i < ModEngine._ModStaffSteamIDs.Length; i++)
				{
					// The check runs over every entry, so a match anywhere in the list turns on
					// staff mode.
					if (ModEngine._ModStaffSteamIDs[i] == playerParameter._steamID)
					{
						ModEngine._modStaffMode = true;
					}
				}
				// Compared against one fixed ID as a string, because _steamID is held as the
				// string form of the Steam ID.
				if (playerParameter._steamID == "76561190000000001")
				{
					ModEngine._modLeadMode = true;
				}
			}
		}
		else if (!ModEngine._runningMod)
		{
			// Without Steam, and when _runningMod is false, the player has to type a name;
			// decideName ends this wait. When _runningMod is true, the name prompt is skipped.
			_inputName.PlayForward();
			while (!_inputComplete)
			{
				yield return null;
			}
			_inputName.PlayReverse();
		}
		yield return new WaitForSeconds(1f);
		// Must run before Gamepad, because Gamepad compares the asset version strings that this
		// call fills in.
		LoadFromAssetbundle();
		StartCoroutine(Gamepad());
		// The upper bound keeps the sequence stuck here while Gamepad holds the counter at 101 to
		// show an error.
		while (_openingNum < 1 || _openingNum > 100)
		{
			yield return null;
		}
		StopCoroutine(Gamepad());
		_gamepadTw.PlayReverse();
		StartCoroutine(Logo());
		while (_openingNum < 2)
		{
			yield return null;
		}
		StopCoroutine(Logo());
		_logoTw.PlayReverse();
		StartCoroutine(Logo2());
		while (_openingNum < 3)
		{
			yield return null;
		}
		StopCoroutine(Logo2());
		_logoTw2.PlayReverse();
		StartCoroutine(Credits());
		while (_openingNum < 4)
		{
			yield return null;
		}
		StopCoroutine(Credits());
		_creditTw.PlayReverse();
		// The main menu also waits on a flag set elsewhere, even after every splash has finished
		// or been skipped.
		while (!commonVariables._partCheckComplete)
		{
			yield return null;
		}
		gotoMainMenu();
	}

	private void createSaveFolder()
	{
		// The screenshot folder is created only together with a new save folder. If save already
		// exists, a missing screenshot folder is not recreated.
		if (!System.IO.Directory.Exists(Application.persistentDataPath + "/save"))
		{
			System.IO.Directory.CreateDirectory(Application.persistentDataPath + "/save");
			System.IO.Directory.CreateDirectory(Application.persistentDataPath + "/screenshot");
		}
		if (!System.IO.Directory.Exists(ModSaveData._customMachinePath))
		{
			System.IO.Directory.CreateDirectory(ModSaveData._customMachinePath);
		}
		if (!System.IO.Directory.Exists(ModSaveData._customWeaponPath))
		{
			System.IO.Directory.CreateDirectory(ModSaveData._customWeaponPath);
		}
	}

	private void configLoad()
	{
		if (Application.systemLanguage == SystemLanguage.Japanese)
		{
			Debug.Log("#LANG: JP");
		}
		else
		{
			Debug.Log("#LANG: EN or other");
		}
		// The "cfgLang" key gates all saved settings. Keys read inside this block without their
		// own HasKey check come back as Unity's default of 0 when absent.
		if (PlayerPrefs.HasKey("cfgLang"))
		{
			config._language = PlayerPrefs.GetInt("cfgLang");
			config._voiceType = PlayerPrefs.GetInt("cfgVoiceType");
			config._uiType = PlayerPrefs.GetInt("cfgUi");
			config._gBaseQuality = PlayerPrefs.GetInt("cfgBaseQuality");
			config._gMotionBlur = PlayerPrefs.GetInt("cfgBlur");
			config._gAntialias = Convert.ToBoolean(PlayerPrefs.GetInt("cfgAntialias"));
			config._gSSAO = Convert.ToBoolean(PlayerPrefs.GetInt("cfgSsao"));
			config._gShadow = PlayerPrefs.GetInt("cfgShadow");
			config._gAlwaysSimple = Convert.ToBoolean(PlayerPrefs.GetInt("cfgSeff"));
			config._gBreakEffects = Convert.ToBoolean(PlayerPrefs.GetInt("cfgBeff"));
			config._sBGMvol = PlayerPrefs.GetInt("cfgBgm");
			config._sSEvol = PlayerPrefs.GetInt("cfgSe");
			config._sVOICEvol = PlayerPrefs.GetInt("cfgVoice");
			// Saved volumes are scaled per step: a stored 10 gives BGM 1.0 but SE only 0.8,
			// because of the 0.08 factor.
			SoundManager.Instance.volume.BGM = (float)config._sBGMvol * 0.1f;
			SoundManager.Instance.volume.SE = (float)config._sSEvol * 0.08f;
			SoundManager.Instance.volume.Voice = (float)config._sVOICEvol * 0.1f;
			// "cfgLight" alone decides whether both the light and vibration settings are read.
			if (PlayerPrefs.HasKey("cfgLight"))
			{
				config._forcefeedback = Convert.ToBoolean(PlayerPrefs.GetInt("cfgVib"));
				config._gLightEffects = Convert.ToBoolean(PlayerPrefs.GetInt("cfgLight"));
			}
			if (PlayerPrefs.HasKey("cfgStSens"))
			{
				Debug.Log(PlayerPrefs.GetFloat("cfgStSens"));
				config._stearSensibility = PlayerPrefs.GetFloat("cfgStSens");
				// Worked example: a sensitivity of 0.5 gives 0.5 × 10 + 1 = 6, which is passed as
				// both trailing arguments of SetAxis.
				float dead = config._stearSensibility * 10f + 1f;
				cInput.SetAxis("turn", "left", "right", dead, dead);
			}
			if (PlayerPrefs.HasKey("cfgCreative"))
			{
				config._usingCreativeMode = Convert.ToBoolean(PlayerPrefs.GetInt("cfgCreative"));
			}
			if (PlayerPrefs.HasKey("cfgVanilla"))
			{
				ModEngine._runningMod = Convert.ToBoolean(PlayerPrefs.GetInt("cfgVanilla"));
			}
			if (PlayerPrefs.HasKey("cfgHighlight"))
			{
				ModEngine._highlightModParts = Convert.ToBoolean(PlayerPrefs.GetInt("cfgHighlight"));
			}
		}
		else if (Application.systemLanguage == SystemLanguage.Japanese)
		{
			// With no saved settings, the system language picks the defaults. Japanese gets
			// language 0 and voice type 1, and every other language falls back to language 1 with
			// voice type 0.
			config._language = 0;
			config._voiceType = 1;
		}
		else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
		{
			config._language = 1;
			config._voiceType = 0;
		}
		else if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
		{
			config._language = 1;
			config._voiceType = 0;
		}
		else if (Application.systemLanguage == SystemLanguage.Chinese)
		{
			config._language = 1;
			config._voiceType = 0;
		}
		else if (Application.systemLanguage == SystemLanguage.Korean)
		{
			config._language = 1;
			config._voiceType = 0;
		}
		else
		{
			config._language = 1;
			config._voiceType = 0;
		}
		// Values 2 to 4 can only come from saved prefs. Any value outside 0 to 4 leaves
		// Localization.language as it was.
		if (config._language == 0)
		{
			Localization.language = "Japanese";
		}
		else if (config._language == 1)
		{
			Localization.language = "English";
		}
		else if (config._language == 2)
		{
			Localization.language = "ChinaT";
		}
		else if (config._language == 3)
		{
			Localization.language = "ChinaS";
		}
		else if (config._language == 4)
		{
			Localization.language = "Korean";
		}
	}

	private void resolutionFix()
	{
		Debug.Log(Screen.currentResolution.width + "_" + Screen.width);
		// Screens narrower than about 16:9 drop to a 1280×720 window. For example, 1280×1024 gives
		// 1.25 and is switched, while 1920×1080 gives about 1.78 and is kept.
		if ((float)Screen.width / (float)Screen.height < 1.7f)
		{
			Screen.SetResolution(1280, 720, fullscreen: false);
		}
		else if (Screen.currentResolution.width < Screen.width || Screen.currentResolution.height < Screen.height)
		{
			Screen.SetResolution(1280, 720, fullscreen: false);
		}
	}

	private void gotoMainMenu()
	{
		// The loading scene reads this name to know which scene to open next.
		commonVariables._loadSceneName = "mainMenu";
		SceneManager.LoadScene("loading");
	}

	/// <summary>
	/// Public, so the name-entry UI can end the wait in manage. It also copies the typed text as
	/// the network name.
	/// </summary>
	public void decideName()
	{
		_inputComplete = true;
		playerParameter._networkName = _inputNameValue.text;
	}

	private IEnumerator skipOpening()
	{
		// Each click, Space or Enter press raises the stage by one. The loop exits once the
		// counter reaches 4 or is set to 101.
		while (_openingNum < 4)
		{
			if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
			{
				_openingNum++;
			}
			yield return null;
		}
	}

	private IEnumerator Logo()
	{
		_brasaVo = GameObject.Find("UI Root/logo/Sprite (1)").GetComponent<UISprite>();
		Object.Destroy(_brasaVo);
		_zalmevo = GameObject.Find("UI Root/logo/Sprite").GetComponent<UISprite>();
		_zalmevo.atlas = ModPartManagment._ModAtlas;
		_zalmevo.spriteName = "Company_Logos";
		_zalmevo.color = Color.white;
		_zalmevo.aspectRatio = 1f;
		_zalmevo.keepAspectRatio = UIWidget.AspectRatioSource.Free;
		_zalmevo.SetDimensions(1295, 700);
		_zalmevo.transform.localPosition = new Vector3(0f, 0f, 0f);
		_logoTw.PlayForward();
		yield return new WaitForSeconds(7f);
		_logoTw.PlayReverse();
		yield return new WaitForSeconds(0.6f);
		// The guard stops a double step. If a skip press has already moved the counter from 1 to
		// 2, the timed end adds nothing.
		if (_openingNum < 2)
		{
			_openingNum++;
		}
	}

	private IEnumerator Credits()
	{
		_creditTw.PlayForward();
		UILabel cred = GameObject.Find("UI Root/credit/Label").GetComponent<UILabel>();
		// Credit text comes from localization entry 24, drawn in light grey with partial alpha.
		cred.text = ModLocalization.LocalizationEditor(24);
		cred.color = new Color32(201, 201, 201, 201);
		yield return new WaitForSeconds(10f);
		_creditTw.PlayReverse();
		yield return new WaitForSeconds(0.8f);
		if (_openingNum < 4)
		{
			_openingNum++;
		}
	}

	private IEnumerator Gamepad()
	{
		_gamepadSprite = GameObject.Find("UI Root/gamepadInfo/Sprite").GetComponent<UISprite>();
		_gamepadSprite.atlas = ModPartManagment._ModAtlas;
		_gamepadSprite.spriteName = "Regenesys_Logo_White";
		_gamepadSprite.color = Color.white;
		_gamepadSprite.SetDimensions(1252, 307);
		_gamepadSprite.transform.localPosition = new Vector3(_gamepadSprite.transform.localPosition.x, _gamepadSprite.transform.localPosition.y + 40f);
		UILabel lbl = GameObject.Find("UI Root/gamepadInfo/Label").GetComponent<UILabel>();
		lbl.SetDimensions(1000, 800);
		lbl.transform.localPosition = new Vector2(lbl.transform.localPosition.x, lbl.transform.localPosition.y - 60f);
		lbl.color = Color.white;
		_gamepadTw.PlayForward();
		bool filesNone = false;
		// Any mismatch between the loaded bundle version and the expected version counts as an
		// error, including the "None" value set when bundles are missing.
		if (ModEngine._assetVersionFiles != ModEngine._assetVersion)
		{
			filesNone = true;
		}
		bool filesParts = false;
		if (ModEngine._partsAssetVersionFiles != ModEngine._partsAssetVersion)
		{
			filesParts = true;
		}
		// Stays on the error screen for as long as any check fails. The messages follow a fixed
		// priority: Steam first, then mod version, then the "AstVer" value of "1.04", then core
		// assets, then part assets.
		while (filesNone || filesParts || Localization.Get("AstVer") == "1.04" || !_versionMatch || !_steamOnline)
		{
			_openingNum = 101;
			string modstr = "BreakArts II - " + ModEngine._modName + " " + ModEngine._modVersion + "\n" + "\n";
			if (!_steamOnline)
			{
				lbl.text = modstr + "[ff0000]Unable to communicate with Steam! Make sure Steam is running and launch the game again.[-]\n\nPress Enter to exit.";
			}
			else if (!_versionMatch)
			{
				lbl.text = modstr + ModLocalization.LocalizationEditor(25);
			}
			else if (Localization.Get("AstVer") == "1.04")
			{
				lbl.text = modstr + ModLocalization.LocalizationEditor(26);
			}
			else if (ModEngine._assetVersionFiles == "None" || filesNone)
			{
				lbl.text = modstr + ModLocalization.LocalizationEditor(28);
			}
			else if (ModEngine._partsAssetVersionFiles == "None" || filesParts)
			{
				lbl.text = modstr + ModLocalization.LocalizationEditor(27);
			}
			else
			{
				lbl.text = modstr + "Unknown Error! Reinstall the mod.[-]\n\nPress Enter to exit.";
			}
			// The only way out of the error screen is Enter, which quits the application.
			if (Input.GetKeyDown(KeyCode.Return))
			{
				Application.Quit();
			}
			yield return null;
		}
		yield return new WaitForSeconds(5f);
		_gamepadTw.PlayReverse();
		yield return new WaitForSeconds(0.8f);
		// Moves the counter from 0 to 1 only if no skip press has already done so.
		if (_openingNum < 1)
		{
			_openingNum++;
		}
	}

	private void LoadFromAssetbundle()
	{
		GameObject.Find("UI Root/gamepadInfo/Label").GetComponent<UILabel>().text = "BreakArts II - " + ModEngine._modName + " " + ModEngine._modVersion + "\n" + "\n" + ModEngine._motd;
		ModPartManagment.LoadAssetBundle();
		// When all three bundles loaded, both version strings are read. Otherwise each one is read
		// only if its own bundles exist. The core version becomes "None" when either the core or
		// the scene bundle is missing.
		if (ModPartManagment._coreBundle != null && ModPartManagment._sceneBundle != null && ModPartManagment._partBundle != null)
		{
			ModEngine._assetVersionFiles = ModPartManagment._coreBundle.LoadAsset<GameObject>("VersionNumber").GetComponent<AssetVersion>().VerNum;
			ModEngine._partsAssetVersionFiles = ModPartManagment._partBundle.LoadAsset<GameObject>("PartVersionNumber").GetComponent<AssetVersion>().VerNum;
		}
		else
		{
			if (ModPartManagment._coreBundle == null || ModPartManagment._sceneBundle == null)
			{
				ModEngine._assetVersionFiles = "None";
			}
			else
			{
				ModEngine._assetVersionFiles = ModPartManagment._coreBundle.LoadAsset<GameObject>("VersionNumber").GetComponent<AssetVersion>().VerNum;
			}
			if (ModPartManagment._partBundle == null)
			{
				ModEngine._partsAssetVersionFiles = "None";
			}
			else
			{
				ModEngine._partsAssetVersionFiles = ModPartManagment._partBundle.LoadAsset<GameObject>("PartVersionNumber").GetComponent<AssetVersion>().VerNum;
			}
		}
	}

	private IEnumerator Logo2()
	{
		// Removes the second child sprite of the cloned logo, leaving a single sprite that is
		// reused for the second logo image.
		Object.Destroy(_brasaVo2);
		_zalmevo2 = GameObject.Find("UI Root/logo2/Sprite").GetComponent<UISprite>();
		_zalmevo2.atlas = ModPartManagment._ModAtlas;
		_zalmevo2.spriteName = "Manufacturer_Logos";
		_zalmevo2.color = Color.white;
		_zalmevo2.aspectRatio = 1f;
		_zalmevo2.keepAspectRatio = UIWidget.AspectRatioSource.Free;
		_zalmevo2.SetDimensions(1295, 700);
		_zalmevo2.transform.localPosition = new Vector3(0f, 0f, 0f);
		_logoTw2.PlayForward();
		yield return new WaitForSeconds(7f);
		_logoTw2.PlayReverse();
		yield return new WaitForSeconds(0.6f);
		// Same guard as in Logo, applied to the step from 2 to 3.
		if (_openingNum < 3)
		{
			_openingNum++;
		}
	}
}
