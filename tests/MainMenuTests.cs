/*
 * Builds the main menu scene from GameObjects, wires menuManageMain to a menu machine, and checks
 * what the menu shows and where its buttons lead. Defaults sets the player and save data the menu
 * reads; Menu registers part prefabs, makes the scene objects, activates the menu holder last and
 * steps one frame. Reopen imitates coming back to the menu by loading mainMenu and building the
 * menu again, and returns the names of the notices it made visible. This lets grade-ups and unlock
 * notices be followed across visits. Tests then run frames or seconds and read labels, tween
 * factors, save keys and built parts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MainMenuTests : GameTest
{
	/// <summary>
	/// Thirty-seven empty bases. With the first base written out, "A0000101EDAL" + Bases + "0101"
	/// has 38 bases and then a head.
	/// </summary>
	private static readonly string Bases = string.Concat(Enumerable.Repeat("EDAL", 37));

	private menuManageMain _menu;

	private buildMachine _machine;

	/// <summary>
	/// Must run before Menu or Reopen, since the menu reads this state when it wakes.
	/// </summary>
	private static void Defaults()
	{
		config._isGameSaving = true;
		config._keepSecret = false;
		config._usingDebug = false;
		config._usingAssistControl = true;
		config._language = 1;
		ModEngine._runningMod = true;
		ModEngine._disableModRaces = true;
		ModEngine._enableDarkMode = true;
		ModPartManagment._shaderLibrary[0] = Shader.Find("Standard");
		commonVariables._isShowLoading = false;
		commonVariables._alwaysRepaintMode = false;
		playerParameter._networkName = "Rowan";
		playerParameter._currentMoney = 5000;
		playerParameter._currentGrade = 2;
		playerParameter._partsCodeMain = "A0000101EDAL" + Bases + "0101";
		playerParameter._partsCodeSub = "T0000201EDAL" + Bases + "0202";
		playerParameter._wepLCodeMain = playerParameter._wepRCodeMain = "E0000101EDAL";
		playerParameter._wepLCodeSub = playerParameter._wepRCodeSub = "E0000201EDAL";
		playerParameter._colorMain = "100100100080080080040040040100085030020075100";
		playerParameter._colorSub = "000100100080080080040040040100085030020075100";
		playerParameter._machineNameMain = "Alpha";
		playerParameter._machineNameSub = "Beta";
		// pModGrade 2 matches _currentGrade 2. The assist test sets chkAutoControl to 0 and
		// expects the offer panel.
		SaveData.SetInt("pModGrade", 2);
		SaveData.SetInt("chkAutoControl", 1);
		// Unlock keys start at 1; the unlock test sets them back to 0 to get its notices.
		foreach (string key in new[] { "RGP", "secret01", "secret02", "secret03", "exrace" })
		{
			SaveData.SetInt(key, 1);
		}
		// Every grand prix and quick race result for levels 1 to 10 and races 1 to 4 starts at 0,
		// which is 80 keys.
		for (int lv = 1; lv <= 10; lv++)
		{
			for (int race = 1; race <= 4; race++)
			{
				SaveData.SetInt("gp_" + lv + "_" + race, 0);
				SaveData.SetInt("ur_" + lv + "_" + race, 0);
			}
		}
	}

	private static GameObject Part(GameObject prefabs, string path, bool painted)
	{
		GameObject part = Child(prefabs, path.Substring(path.LastIndexOf('/') + 1));
		// Five connectors, C1 to C5; the prefab is registered only after its components are added.
		part.AddComponent<partsData>()._connectors = Enumerable.Range(1, 5).Select(i => Child(part, "C" + i).transform).ToArray();
		if (painted)
		{
			// One material named color1 plus a colorChanger; the first test reads that material's
			// colour on the shown part.
			Renderer(part, "color1");
			part.AddComponent<colorChanger>();
		}
		Resources.Register(path, part);
		return part;
	}

	private static MeshRenderer Renderer(GameObject go, params string[] materials)
	{
		MeshRenderer renderer = go.AddComponent<MeshRenderer>();
		renderer.sharedMaterials = materials.Select(n => new Material(Shader.Find("Standard")) { name = n }).ToArray();
		return renderer;
	}

	private static UILabel Label(GameObject parent, string name)
	{
		return Child(parent, name).AddComponent<UILabel>();
	}

	private static TweenAlpha Tween(GameObject go)
	{
		// Panels start disabled from alpha 0 with 0.2 s; the disabled TweenPosition beside it is
		// what OpensSinglePlay hooks.
		TweenAlpha tween = go.AddComponent<TweenAlpha>();
		tween.from = 0f;
		tween.duration = 0.2f;
		tween.enabled = false;
		go.AddComponent<TweenPosition>().enabled = false;
		return tween;
	}

	private static UIButton Button(GameObject parent, string name)
	{
		GameObject go = Child(parent, name);
		go.AddComponent<UISprite>();
		Label(go, "Label");
		return go.AddComponent<UIButton>();
	}

	// A title button as the scene sets it: it shows the single play UI in its mode.
	private static void OpensSinglePlay(UIButton button, GameObject ui, EventDelegate.Callback set, EventDelegate.Callback load)
	{
		// On click the delegates run in the order added: both tweens, then the singleData default,
		// then the menu's load method.
		EventDelegate.Add(button.onClick, ui.GetComponent<TweenAlpha>().PlayForward);
		EventDelegate.Add(button.onClick, ui.GetComponent<TweenPosition>().PlayForward);
		EventDelegate.Add(button.onClick, set);
		EventDelegate.Add(button.onClick, load);
	}

	private static GameObject Hidden(GameObject parent, string name)
	{
		GameObject go = Child(parent, name);
		go.SetActive(false);
		return go;
	}

	private static GameObject[] Children(GameObject parent, string name, int count)
	{
		// Hidden children named from zero, e.g. cursor0 to cursor6.
		return Enumerable.Range(0, count).Select(i => Hidden(parent, name + i)).ToArray();
	}

	private static GameObject Notice(GameObject parent, string name)
	{
		// Starts hidden; Notices lists only the ones the menu has made active.
		GameObject go = Hidden(parent, name);
		go.AddComponent<UILabel>();
		go.AddComponent<UILocalize>();
		return go;
	}

	private static buildWeapon Weapon(GameObject units, string name, machineStatus status, bool left)
	{
		GameObject go = Child(units, name);
		weaponSystem system = go.AddComponent<weaponSystem>();
		system._isMine = true;
		system._isLeft = left;
		system._machineStatus = status;
		GameObject root = Child(go, "hand");
		// C0 to C3 are hand's first four children, so GetChild(0) and GetChild(1) below are C0 and
		// C1. The covers are added after them and don't shift those indices.
		root.AddComponent<partsData>()._connectors = Enumerable.Range(0, 4).Select(i => Child(root, "C" + i).transform).ToArray();
		buildWeapon build = go.AddComponent<buildWeapon>();
		build._rootObj = root;
		build._wepSys = system;
		build._awc = go.AddComponent<autoWeaponControl>();
		build._cover = new[] { Child(root, "cover0"), Child(root, "cover1") };
		build._covBase = new[] { root.transform.GetChild(0).gameObject, root.transform.GetChild(1).gameObject };
		// Three empty renderer slots.
		build._connectorObj = new MeshRenderer[3];
		return build;
	}

	// The menu's machine: status and colours on its root, parts built on the connectors of its body, both weapons.
	private buildMachine Machine()
	{
		GameObject machine = new GameObject("menuMachine");
		machineStatus status = machine.AddComponent<machineStatus>();
		machine.AddComponent<machineBuildingData>();
		machine.AddComponent<MeshExploder>();
		GameObject units = Child(machine, "allUnits");
		GameObject body = Child(units, "body");
		buildMachine build = machine.AddComponent<buildMachine>();
		build._status = status;
		build._isMine = true;
		// Same 10, 10, 4, 4, 10 connector layout as the garage, adding up to 38 bases.
		build._leftLegConnector = Enumerable.Range(0, 10).Select(i => Child(body, "lLeg" + i)).ToArray();
		build._rightLegConnector = Enumerable.Range(0, 10).Select(i => Child(body, "rLeg" + i)).ToArray();
		build._leftArmConnector = Enumerable.Range(0, 4).Select(i => Child(body, "lArm" + i)).ToArray();
		build._rightArmConnector = Enumerable.Range(0, 4).Select(i => Child(body, "rArm" + i)).ToArray();
		build._bodyConnector = Enumerable.Range(0, 10).Select(i => Child(body, "body" + i)).ToArray();
		build._breastCover = Child(body, "breastCover");
		build._neck = Child(body, "neck");
		build._connectorObj = Child(body, "connectors").AddComponent<MeshRenderer>();
		build._autoCruise = machine.AddComponent<autoCruise>();
		build._autoCruise.enabled = false;
		build._autoCruise._movingPlayer = machine.AddComponent<movingPlayer>();
		build._autoCruise._movingPlayer.enabled = false;
		build._buildWepL = Weapon(units, "wepL", status, true);
		build._buildWepR = Weapon(units, "wepR", status, false);
		return build;
	}

	// The main menu scene: its lights, cameras and stage, the title, single play and status UI, the machine shown, and the menu itself.
	private menuManageMain Menu()
	{
		// Kept under an inactive holder, so the prefabs never run in the scene.
		GameObject prefabs = Hidden(new GameObject("prefabs"), "parts");
		Part(prefabs, "models/parts/main/head01", false);
		Part(prefabs, "models/parts/main/head02", false);
		Part(prefabs, "models/parts/main/A01_01", true).GetComponent<partsData>()._armor = 4;
		Part(prefabs, "models/parts/main/T02_01", true).GetComponent<partsData>()._armor = 10;
		Part(prefabs, "models/parts/weapon/E01_01", false).GetComponent<partsData>()._wArmor = 5;
		Part(prefabs, "models/parts/weapon/E02_01", false).GetComponent<partsData>()._wArmor = 10;
		// Paths registered above, such as head01, are skipped. Every other default part becomes a
		// plain prefab with a hidden trail and a partsAnimControl.
		foreach (string path in DefaultMachineParts.Select(n => "models/parts/main/" + n).Concat(DefaultWeaponParts.Select(n => "models/parts/weapon/" + n)).Where(p => Resources.Load(p) == null))
		{
			GameObject part = Part(prefabs, path, false);
			part.GetComponent<partsData>()._trail = Hidden(part, "trail");
			part.AddComponent<partsAnimControl>();
		}
		ModPartManagment._coreBundle = new AssetBundle();

		new GameObject("jkr").AddComponent<jkrMainMenuEffect>();
		new GameObject("Directional Light").AddComponent<Light>();
		new GameObject("Directional light").AddComponent<Light>();
		new GameObject("Reflection Probe");
		GameObject mainCam = new GameObject("Main Camera (1)");
		mainCam.AddComponent<Camera>();
		mainCam.AddComponent<AmplifyBloom.AmplifyBloomEffect>();
		new GameObject("Main Camera (2)").AddComponent<Camera>();
		GameObject daiza = new GameObject("daiza");
		Renderer(Child(daiza, "onlineBg"), "cloud0", "cloud1", "cloud2", "cloud3");
		// The grade test expects this color1 material to take the rank colour.
		Renderer(Child(daiza, "daiza:Layer2"), "color1");
		Renderer(Child(daiza, "daiza:Layer3"), "color2");
		Renderer(Child(daiza, "daiza:Layer4"), "floor0", "floor1");

		UIAtlas atlas = new GameObject("MenuAtlas").AddComponent<UIAtlas>();
		atlas.spriteMaterial = new Material(Shader.Find("Unlit/Transparent Colored"));
		GameObject root = new GameObject("UI Root");
		GameObject first = Child(root, "1stUI");
		TweenAlpha title = Tween(first);
		// btn00 to btn06: btn01 opens the grand prix and btn02 the quick race.
		UIButton[] titleBtns = Enumerable.Range(0, 7).Select(i => Button(first, "btn0" + i)).ToArray();
		titleBtns[0].GetComponent<UISprite>().atlas = atlas;
		GameObject status = Child(root, "status");
		Child(status, "Sprite").AddComponent<UISprite>().atlas = atlas;
		Label(status, "status");

		GameObject single = Child(root, "singlePlay");
		singleData data = single.AddComponent<singleData>();
		Child(single, "bg (1)").AddComponent<UISprite>();
		GameObject machineStatus = Child(single, "machineStatus");
		// The grand prix and quick race selections are copies of the single play UI that keep its children 5 to 7.
		GameObject ui = Child(root, "singlePlayUI");
		Tween(ui);
		// Child indices of singlePlayUI: the five panels are 0 to 4, so btn04, btn05 and btnBack
		// are children 5 to 7, the ones the GPSelect and QRSelect copies keep.
		GameObject[] panels = new[] { "lvSelect", "stageSelect", "raceInfo", "inputName", "lvTitle" }.Select(n => Child(ui, n)).ToArray();
		foreach (string name in new[] { "btn04", "btn05", "btnBack" })
		{
			Button(ui, name);
		}
		foreach (string name in new[] { "stageTitle", "raceTitle", "frame" })
		{
			Child(ui, name);
		}
		data._lvSelectTw = Tween(panels[0]);
		data._lvSelectBtns = Enumerable.Range(1, 10).Select(i => Button(panels[0], "lv" + i)).ToArray();
		data._stageSelectTw = Tween(panels[1]);
		data._raceInfoTw = Tween(panels[2]);
		data._raceTitle = Label(panels[2], "title");
		data._raceInformation = Label(panels[2], "Label");
		data._coursePic01 = Child(panels[2], "coursePic01").AddComponent<UISprite>();
		data._coursePic02 = Child(panels[2], "coursePic02").AddComponent<UISprite>();
		data._coursePic01Tw = Tween(data._coursePic01.gameObject);
		data._coursePic02Tw = Tween(data._coursePic02.gameObject);
		data._prizeBox = Child(panels[2], "prizeBox");
		data._prize1st = Label(Child(data._prizeBox, "prize_gold"), "Label");
		data._prize2nd = Label(Child(data._prizeBox, "prize_gold (1)"), "Label");
		data._prize3rd = Label(Child(data._prizeBox, "prize_gold (2)"), "Label");
		data._recordBox = Child(panels[2], "recordBox");
		data._tatkGlobalTime = Label(data._recordBox, "globalTime");
		data._raceStartBtn = Child(panels[2], "btnStart");
		data._backBtnSelect = Child(panels[2], "btnBack");

		_machine = Machine();
		// The holder starts inactive and is activated only after every menu field is set.
		GameObject holder = Hidden(new GameObject("menu"), "menuManage");
		menuManageMain menu = holder.AddComponent<menuManageMain>();
		OpensSinglePlay(titleBtns[1], ui, data.setDefaultGp, menu.loadSingleRaceGp);
		OpensSinglePlay(titleBtns[2], ui, data.setDefaultUr, menu.loadSingleRaceUr);
		menu._versionLabel = Label(root, "version");
		menu._playerInfomationLabel = Label(status, "info");
		GameObject mydata = Child(root, "mydata");
		menu._mydataTimepast = Label(mydata, "timepast");
		menu._mydataBreak = Label(mydata, "break");
		menu._mydataSpeed = Label(mydata, "speed");
		GameObject lv = Child(root, "lvWidget");
		menu._lvWidgetTw = Tween(lv);
		menu._lvLvuObj = Notice(lv, "lvup");
		menu._lvEarnGP = Notice(lv, "earnGP");
		menu._lvExrace = Notice(lv, "exrace");
		menu._lvSecret01Obj = Notice(lv, "secret01");
		menu._lvSecret02Obj = Notice(lv, "secret02");
		menu._usingAIcontrolPanel = Tween(Child(root, "usingAIcontrol"));
		menu._usingAIcontrol = Child(menu._usingAIcontrolPanel.gameObject, "ssaAndAfa");
		menu._usingAIcontrolAnno = Hidden(menu._usingAIcontrolPanel.gameObject, "anno");
		menu._titleMenuCursors = Children(first, "cursor", 7);
		menu._garageMenuCursors = Children(root, "garageCursor", 4);
		menu._settingMenuCursors = Children(root, "settingCursor", 4);
		menu._descriptionBoxes = Children(root, "description", 7);
		menu._descriptionLabels = menu._descriptionBoxes.Select(b => Label(b, "Label")).ToArray();
		menu._titleTweenAlpha = title;
		// Main buttons are btn00, btn02 and btn03; the grand prix button is kept apart for the
		// grade check.
		menu._mainBtns = new[] { titleBtns[0], titleBtns[2], titleBtns[3] };
		menu._grandprixBtn = titleBtns[1];
		menu._singlePlayTw = Tween(single);
		menu._singleTitleLabel = Label(single, "title");
		menu._singleTitleUnder = Label(single, "info");
		menu._singleRaceMachineName = Label(machineStatus, "name");
		menu._singleRaceMachineWeight = Label(machineStatus, "weight");
		menu._exploder = _machine.GetComponent<MeshExploder>();
		menu._buildMachine = _machine;
		menu._buildData = _machine.GetComponent<machineBuildingData>();
		menu._status = _machine._status;
		menu._buildLwep = _machine._buildWepL;
		menu._buildRwep = _machine._buildWepR;
		menu._trialMes = Hidden(root, "trial");
		menu._loadingObj = Hidden(root, "loading");
		menu._svPanel = Tween(Child(root, "svPanel"));
		holder.SetActive(true);
		// One frame lets the menu's start-up run before the test reads it.
		EngineLoop.Step();
		return menu;
	}

	// The menu opened again, as on coming back from another scene: the notices it shows.
	private string[] Reopen()
	{
		// Loading mainMenu as a single scene removes the previous menu's objects. The Step lets
		// that load happen before the new menu is built.
		SceneManager.LoadScene("mainMenu");
		EngineLoop.Step();
		_menu = Menu();
		return Notices();
	}

	private string[] Notices()
	{
		// GetComponentsInChildren skips inactive objects, so only the notices the menu switched on
		// are listed; a "(Clone)" suffix marks a copy.
		return _menu._lvWidgetTw.GetComponentsInChildren<UILabel>().Select(l => l.name).ToArray();
	}

	private static Color Rank(int index)
	{
		// TryParseHtmlString needs the "#" in front of the stored hex text.
		ColorUtility.TryParseHtmlString("#" + ModEngine._ModRankColors[index], out Color color);
		return color;
	}

	private GameObject Shown()
	{
		return _machine._leftLegConnector[0].transform.GetChild(0).gameObject;
	}

	[Fact]
	public void MenuShowsTheMainAndSubMachinesInTurnAndGoesOnToTheGarage()
	{
		Defaults();
		_menu = Menu();
		// Three seconds let the main machine build and the labels fill.
		EngineLoop.RunFor(3f);

		Assert.Equal("R3.02", _menu._versionLabel.text);
		Assert.Equal("[000000][ARTIST GRADE] TRIAL MODE     [CAPITAL] $-----", _menu._playerInfomationLabel.text);
		Assert.Equal("[MAIN] Alpha", _menu._singleRaceMachineName.text);
		Assert.Equal("WEIGHT 2260", _menu._singleRaceMachineWeight.text);
		GameObject part = Shown();
		Assert.Equal("A01_01", part.name);
		Assert.Equal(Color.white, part.GetComponent<MeshRenderer>().sharedMaterial.color);
		Assert.Equal("head01(Clone)", _machine._neck.transform.GetChild(0).name);

		// Ten seconds later the menu shows the sub machine, with its own name, weight, part,
		// colour, head and left weapon part E02_01.
		EngineLoop.RunFor(10f);

		Assert.Equal("[SUB] Beta", _menu._singleRaceMachineName.text);
		Assert.Equal("WEIGHT 2550", _menu._singleRaceMachineWeight.text);
		part = Shown();
		Assert.Equal("T02_01", part.name);
		Assert.Equal(new Color(0f, 1f, 1f), part.GetComponent<MeshRenderer>().sharedMaterial.color);
		Assert.Equal("head02(Clone)", _machine._neck.transform.GetChild(0).name);
		Assert.NotNull(_machine._buildWepL._rootObj.transform.Find("E02_01"));

		_menu.titleBtn04over();
		Assert.Equal("Here you can customize your machine and check your own information.", _menu._descriptionLabels[3].text);
		Assert.True(_menu._descriptionBoxes[3].activeSelf);
		_menu.garageMvDesign();
		EngineLoop.Step();

		Assert.Equal("loading", SceneManager.GetActiveScene().name);
		Assert.Equal("machineBuilder", commonVariables._loadSceneName);
	}

	[Fact]
	public void ArtistGradeRisesWithTheMoneyAndOpensTheGrandPrixFromGradeTwo()
	{
		Defaults();
		playerParameter._currentMoney = 0;
		playerParameter._currentGrade = 1;
		SaveData.SetInt("pModGrade", 1);

		// At grade 1 with no money there is no notice, no enabled title button, and the stage
		// shows rank colour 0.
		Assert.Empty(Reopen());
		Assert.Equal(1, playerParameter._currentGrade);
		Assert.False(_menu._grandprixBtn.isEnabled);
		Assert.All(_menu._mainBtns, b => Assert.False(b.isEnabled));
		Assert.Equal(Rank(0), GameObject.Find("daiza/daiza:Layer2").GetComponent<MeshRenderer>().sharedMaterial.color);

		playerParameter._currentMoney = 150000;
		// 150000 lifts the grade to 4 in a single visit, with one lvup notice, and saves both
		// grade and money; five seconds later the notice is gone.
		Assert.Equal(new[] { "lvup" }, Reopen());
		Assert.Equal(4, playerParameter._currentGrade);
		Assert.Equal(4, SaveData.GetInt("pModGrade"));
		Assert.Equal(150000, SaveData.GetInt("pMoney"));
		Assert.True(_menu._grandprixBtn.isEnabled);
		Assert.All(_menu._mainBtns, b => Assert.True(b.isEnabled));
		Assert.Equal(Rank(3), GameObject.Find("daiza/daiza:Layer2").GetComponent<MeshRenderer>().sharedMaterial.color);
		EngineLoop.RunFor(5f);
		Assert.Empty(Notices());

		playerParameter._currentMoney = 10000000;
		// 10000000 reaches mod grade 13 while _currentGrade stops at 10, and this time the notice
		// is a copy.
		Assert.Equal(new[] { "lvup(Clone)" }, Reopen());
		Assert.Equal("[000000]Artist grade has been upgraded to 13-[2652E3]Sapphire Breaker[000000]. \nCongratulations, Rowan.[-]", GameObject.Find("UI Root/lvWidget/lvup(Clone)").GetComponent<UILabel>().text);
		Assert.Equal(10, playerParameter._currentGrade);
		Assert.Equal(13, ModPlayerParameter._modGrade);
		Assert.Equal(13, SaveData.GetInt("pModGrade"));
	}

	[Fact]
	public void AcceptingTheAssistControlOfferAtGradeOneLeavesMachinesTheMenuBuilds()
	{
		Defaults();
		playerParameter._currentMoney = 0;
		playerParameter._currentGrade = 1;
		SaveData.SetInt("pModGrade", 1);
		SaveData.SetInt("chkAutoControl", 0);
		_menu = Menu();
		// chkAutoControl 0 shows the offer; accepting it saves 1, and after loadLastPlayerMachine
		// both main and sub show T03_01.
		Assert.True(_menu._usingAIcontrolPanel.enabled);

		_menu.uacSSAandAFA();
		EngineLoop.RunFor(5f);
		Assert.Equal(1, SaveData.GetInt("chkAutoControl"));
		playerParameter.loadLastPlayerMachine();
		Reopen();
		EngineLoop.RunFor(3f);
		Assert.Equal("T03_01", Shown().name);
		Assert.Equal(11, _machine._buildWepL.ModelDataList.Count);
		EngineLoop.RunFor(10f);
		Assert.Equal("[SUB] Beta", _menu._singleRaceMachineName.text);
		Assert.Equal("T03_01", Shown().name);
	}

	[Fact]
	public void UnlocksAreAnnouncedOneAtATimeAndOnlyOnce()
	{
		Defaults();
		string[] keys = { "RGP", "secret01", "secret02", "secret03", "exrace" };
		foreach (string key in keys)
		{
			SaveData.SetInt(key, 0);
		}
		for (int lv = 1; lv <= 10; lv++)
		{
			// gp_N_1 is set for every level and every quick race result for levels 1 to 9, with
			// all unlock keys cleared.
			SaveData.SetInt("gp_" + lv + "_1", 1);
			for (int race = 1; race <= 4 && lv < 10; race++)
			{
				SaveData.SetInt("ur_" + lv + "_" + race, 1);
			}
		}

		config._keepSecret = true;
		// With _keepSecret only earnGP is announced, and the next visit announces nothing. After
		// clearing it, each visit announces one unlock (secret02 twice, the second time as a
		// copy), then exrace, then none.
		Assert.Equal(new[] { "earnGP" }, Reopen());
		Assert.Empty(Reopen());
		config._keepSecret = false;
		Assert.Equal(new[] { "secret01" }, Reopen());
		Assert.Equal(new[] { "secret02" }, Reopen());
		Assert.Equal(new[] { "secret02(Clone)" }, Reopen());
		Assert.Equal(ModLocalization._modTextsEN[39], GameObject.Find("UI Root/lvWidget/secret02(Clone)").GetComponent<UILabel>().text);
		Assert.Equal(new[] { "exrace" }, Reopen());
		Assert.Empty(Reopen());
		Assert.All(keys, key => Assert.Equal(1, SaveData.GetInt(key)));
	}

	[Fact]
	public void TitleButtonsLeadToTheirMenusAndScenes()
	{
		Defaults();
		config._language = 0;
		int keyAssignLoads = 0;
		// Counts keyAssign loads, so the test can check that two showKeyAssign calls load it only
		// once.
		SceneManager.sceneLoaded += (scene, mode) => keyAssignLoads += scene.name == "keyAssign" ? 1 : 0;
		_menu = Menu();
		TweenAlpha single = GameObject.Find("UI Root/singlePlayUI").GetComponent<TweenAlpha>();

		_menu.titleBtn01over();
		Assert.Equal("複数のレースで構成されるメインモードです。", _menu._descriptionLabels[0].text);
		// btn01 opens the GPSelect copy, while the single play UI stays at alpha 0 until btn04 is
		// clicked there.
		GameObject.Find("UI Root/1stUI/btn01").SendMessage("OnClick");
		EngineLoop.Run(20);
		TweenAlpha gpSelect = GameObject.Find("UI Root/GPSelect").GetComponent<TweenAlpha>();
		Assert.Equal(1f, gpSelect.tweenFactor);
		Assert.Equal(0f, single.tweenFactor);
		Assert.False(GameObject.Find("UI Root/GPSelect/btn05").GetComponent<UIButton>().isEnabled);
		GameObject.Find("UI Root/GPSelect/btn04").SendMessage("OnHover", true);
		Assert.Equal("The original BREAKARTS experience.", _menu._descriptionLabels[2].text);
		GameObject.Find("UI Root/GPSelect/btn04").SendMessage("OnClick");
		EngineLoop.Run(20);
		Assert.Equal(0f, gpSelect.tweenFactor);
		Assert.Equal(1f, single.tweenFactor);
		Assert.Equal("BREAKARTS GRAND PRIX", _menu._singleTitleLabel.text);
		Assert.Equal(1f, GameObject.Find("UI Root/singlePlay").GetComponent<singleData>()._lvSelectTw.tweenFactor);

		GameObject.Find("UI Root/1stUI/btn02").SendMessage("OnClick");
		EngineLoop.Run(20);
		Assert.Equal(1f, GameObject.Find("UI Root/QRSelect").GetComponent<TweenAlpha>().tweenFactor);
		// QRSelect has a copied btn05 labelled RT ASSAULT, disabled.
		GameObject assault = GameObject.Find("UI Root/QRSelect/btn05(Clone)");
		Assert.Equal("RT ASSAULT", assault.GetComponentInChildren<UILabel>().text);
		Assert.False(assault.GetComponent<UIButton>().isEnabled);
		assault.SendMessage("OnHover", true);
		Assert.Equal("The legends of the BREAKARTS Roundtable, immortalized in REGENESYS.", _menu._descriptionLabels[4].text);
		GameObject.Find("UI Root/QRSelect/btn04").SendMessage("OnClick");
		Assert.Equal("QUICK RACE MODE", _menu._singleTitleLabel.text);

		_menu.showKeyAssign();
		EngineLoop.Step();
		_menu.showKeyAssign();
		EngineLoop.Step();
		Assert.Equal(1, keyAssignLoads);
		_menu.endGame();
		// endGame only sets the quit request; the online button goes through the loading scene to
		// omLobby.
		Assert.True(EngineLoop.QuitRequested);
		_menu.onlineMultiPlay();
		EngineLoop.Step();
		Assert.Equal("loading", SceneManager.GetActiveScene().name);
		Assert.Equal("omLobby", commonVariables._loadSceneName);
	}
}
