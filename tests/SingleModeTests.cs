/*
 * Drives the single play menu (singleData) and the test play panel (testplayUI) through hand-built
 * NGUI trees. It checks what each selection writes into the labels, the saved records and
 * commonVariables. Defaults resets the config and mod statics and zeroes every record family for
 * levels 1 to 10 and races 1 to 4, so records written by one test cannot open levels in another.
 * Menu and TestPlay build the scenes and keep the atlases in fields, which lets tests compare a
 * course picture's atlas by reference. A race test picks a mode, a level and a stage, then calls
 * playRace and EnterName, which expects the loading scene to follow.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SingleModeTests : GameTest
{
	/// <summary>
	/// Expected record mark colours: the ur test shows ranks 1, 2 and 3 as Gold, Silver and Bronze.
	/// </summary>
	private static readonly Color Gold = new Color(1, 0.76f, 0);

	private static readonly Color Silver = new Color(0.8f, 0.8f, 0.8f);

	private static readonly Color Bronze = new Color(0.82f, 0.44f, 0.23f);

	/// <summary>
	/// Set by Menu and TestPlay so Assert.Same can tell which atlas a course picture was switched
	/// to.
	/// </summary>
	private UIAtlas _vanillaAtlas;

	private UIAtlas _modAtlas;

	private static void Defaults()
	{
		config._isGameSaving = true;
		config._keepSecret = false;
		config._allSingleRaceOpen = false;
		config._language = 1;
		ModEngine._usingDebug = false;
		ModEngine._runningMod = true;
		// The leading digit matters to test play. With 1raceC07, course stepping stops at BA IN
		// WONDERLAND. With 0raceC07, one more step right reaches DISTRICT 72.
		ModTrackManager._ModTrackNames = new string[] { "1raceC07" };
		playerParameter._currentGrade = 1;
		commonVariables._showRacingTutorial = false;
		PlayerPrefs.DeleteAll();
		// Zeroes 10 levels × 4 races × 5 families, 200 keys in all, because the level and record
		// checks read these.
		for (int lv = 1; lv <= 10; lv++)
		{
			for (int race = 1; race <= 4; race++)
			{
				foreach (string family in new[] { "gp_", "ur_", "Rgp_", "Rur_", "Ras_" })
				{
					SaveData.SetInt(family + lv + "_" + race, 0);
				}
			}
		}
	}

	/// <summary>
	/// A disabled alpha tween from 0 over 0.2 s. Tests read its tweenFactor: 1 means the panel has
	/// been shown, 0 that it has been hidden.
	/// </summary>
	private static TweenAlpha Tween(GameObject go)
	{
		TweenAlpha tween = go.AddComponent<TweenAlpha>();
		tween.from = 0f;
		tween.duration = 0.2f;
		tween.enabled = false;
		return tween;
	}

	private static UILabel Label(GameObject parent, string name)
	{
		return Child(parent, name).AddComponent<UILabel>();
	}

	// The single play menu as the menu scene holds it: level and stage buttons, race information, name input.
	private singleData Menu()
	{
		// New atlases are made on each call. The mod atlas is also stored in
		// ModPartManagment._ModAtlas, and the Regenesys test expects the course picture on it.
		_vanillaAtlas = new GameObject("MenuAtlas").AddComponent<UIAtlas>();
		_modAtlas = new GameObject("RegenesysAtlas").AddComponent<UIAtlas>();
		ModPartManagment._ModAtlas = _modAtlas;
		GameObject root = new GameObject("UI Root");
		// The vanilla atlas is placed only on this 1stUI/btn00 sprite; the level 4 unlimited race
		// test still expects the course picture on this same atlas.
		Child(Child(root, "1stUI"), "btn00").AddComponent<UISprite>().atlas = _vanillaAtlas;
		GameObject ui = Child(root, "singlePlayUI");
		GameObject lvSelect = Child(ui, "lvSelect");
		GameObject stageSelect = Child(ui, "stageSelect");
		GameObject raceInfo = Child(ui, "raceInfo");
		GameObject inputName = Child(ui, "inputName");
		singleData menu = Child(root, "singlePlay").AddComponent<singleData>();
		menu._lvSelectTw = Tween(lvSelect);
		menu._stageSelectTw = Tween(stageSelect);
		menu._raceInfoTw = Tween(raceInfo);
		menu._offlineTatkInputName = Tween(inputName);
		menu._offlineTatkInputValue = Label(inputName, "Label");
		// Ten level buttons and six stage slots, the sizes LevelsOpen, Open and the stage asserts
		// index into.
		menu._lvSelectBtns = new UIButton[10];
		for (int i = 0; i < 10; i++)
		{
			menu._lvSelectBtns[i] = Child(lvSelect, "lv" + (i + 1)).AddComponent<UIButton>();
		}
		menu._stageSelectBtns = new GameObject[6];
		menu._stageSelectBtnLabels = new UILabel[6];
		menu._stageSelectSimpleRecords = new UISprite[6];
		for (int i = 0; i < 6; i++)
		{
			menu._stageSelectBtns[i] = Child(stageSelect, "stage0" + (i + 1));
			menu._stageSelectBtnLabels[i] = Label(menu._stageSelectBtns[i], "Label");
			menu._stageSelectSimpleRecords[i] = Child(menu._stageSelectBtns[i], "record").AddComponent<UISprite>();
		}
		menu._raceTitle = Label(raceInfo, "title");
		menu._raceInformation = Label(raceInfo, "Label");
		menu._coursePic01 = Child(raceInfo, "coursePic01").AddComponent<UISprite>();
		menu._coursePic02 = Child(raceInfo, "coursePic02").AddComponent<UISprite>();
		menu._coursePic01Tw = Tween(menu._coursePic01.gameObject);
		menu._coursePic02Tw = Tween(menu._coursePic02.gameObject);
		menu._prizeBox = Child(raceInfo, "prizeBox");
		menu._prize1st = Label(Child(menu._prizeBox, "prize_gold"), "Label");
		menu._prize2nd = Label(Child(menu._prizeBox, "prize_gold (1)"), "Label");
		menu._prize3rd = Label(Child(menu._prizeBox, "prize_gold (2)"), "Label");
		menu._recordBox = Child(raceInfo, "recordBox");
		menu._tatkMyRecord = Label(menu._recordBox, "myRecord");
		menu._tatkGlobalTime = Label(menu._recordBox, "globalTime");
		menu._raceStartBtn = Child(raceInfo, "btnStart");
		menu._backBtnSelect = Child(raceInfo, "btnBack");
		// One step before returning, so the component's first frame has run before any test calls
		// it.
		EngineLoop.Step();
		return menu;
	}

	/// <summary>
	/// Twenty frames let the name input tween reach 1. The name is then written straight into the
	/// label and submitted, and one more step must make loading the active scene.
	/// </summary>
	private static void EnterName(singleData menu, string name)
	{
		EngineLoop.Run(20);
		Assert.Equal(1f, menu._offlineTatkInputName.tweenFactor);
		menu._offlineTatkInputValue.text = name;
		menu.offlineTatkGotoRace();
		EngineLoop.Step();
		Assert.Equal("loading", SceneManager.GetActiveScene().name);
	}

	private static bool[] LevelsOpen(singleData menu)
	{
		return menu._lvSelectBtns.Select(b => b.isEnabled).ToArray();
	}

	/// <summary>
	/// Expected level button states: the first levels buttons are open, and the tenth also opens
	/// when exRace is set. For example, Open(3, false) is three true then seven false, and Open(9,
	/// true) is all true.
	/// </summary>
	private static bool[] Open(int levels, bool exRace)
	{
		return Enumerable.Range(0, 10).Select(i => i < levels || (i == 9 && exRace)).ToArray();
	}

	[Fact]
	public void GrandPrixSelectionSetsUpTheRaceAndLoadsItsFirstCourse()
	{
		Defaults();
		// gp_1_1 set to 2 is what makes the title end in [Record: 2nd].
		SaveData.SetInt("gp_1_1", 2);
		singleData menu = Menu();

		menu.setDefaultGp();
		menu.setCurrentLv01();
		menu.setCurrentStage01();
		EngineLoop.Run(20);

		Assert.Equal("GRAND PRIX - Beginner's Summit", menu._stageSelectBtnLabels[0].text);
		Assert.Equal("GRAND PRIX - Beginner's Summit [Record: 2nd]", menu._raceTitle.text);
		// $10500, $8750 and $7000 are 3, 2.5 and 2 times the base prize of 3500 asserted after
		// loading.
		Assert.Equal("$10500", menu._prize1st.text);
		Assert.Equal("$8750", menu._prize2nd.text);
		Assert.Equal("$7000", menu._prize3rd.text);
		Assert.Contains("[Course] Memoried Ocean, for RacerV27", menu._raceInformation.text);
		Assert.Equal(1f, menu._raceInfoTw.tweenFactor);
		Assert.True(menu._raceStartBtn.activeSelf);

		menu.playRace();
		EnterName(menu, "Rowan");

		Assert.Equal("raceC03", commonVariables._loadSceneName);
		Assert.Equal(2, commonVariables._raceMode);
		Assert.Equal(1, commonVariables._singleSelectLv);
		Assert.Equal(1, commonVariables._singleSelectNum);
		Assert.Equal(3, commonVariables._currentCourseNumber);
		// This grand prix has two courses, 3 then 1, so it loads raceC03 first and _maxRaceCount
		// is 2.
		Assert.Equal(new[] { 3, 1, 0, 0, 0, 0, 0, 0, 0 }, commonVariables._courseNumbers);
		Assert.Equal(2, commonVariables._maxRaceCount);
		Assert.Equal(1, commonVariables._maxLap);
		Assert.Equal(9, commonVariables._maxChkPoints);
		// Six slots matching six racers: slot 0 stays null, and the other five carry CPU codes
		// with levels 10, 14, 12, 18 and 10.
		Assert.Equal(new[] { null, "001", "013", "211", "302", "313" }, commonVariables._cpuUsing);
		Assert.Equal(new[] { 10, 14, 12, 18, 10 }, commonVariables._cpuLevel.Take(5));
		Assert.Equal(6, commonVariables._currentRacingPlayerNumbers);
		Assert.Equal(3500, commonVariables._basePrize);
		Assert.False(commonVariables._isOnline);
		Assert.True(PhotonNetwork.offlineMode);
		Assert.Equal("Rowan", commonVariables._offlineTatkPlayerName);
	}

	[Fact]
	public void UnlimitedRaceSelectionSetsUpTheRace()
	{
		Defaults();
		singleData menu = Menu();

		menu.setDefaultUr();
		menu.setCurrentLv01();

		// Unlimited level 1 has four stages, so the last two slots are hidden.
		Assert.Equal(new[] { true, true, true, true, false, false }, menu._stageSelectBtns.Select(b => b.activeSelf).ToArray());
		Assert.Equal(new[] { "Racing Tutorial", "Mt.SCRAP vol.01", "CLUB 99 Class01", "BH CUP" }, menu._stageSelectBtnLabels.Take(4).Select(l => l.text));

		menu.setCurrentStage01();
		Assert.Equal("Racing Tutorial [No Record]", menu._raceTitle.text);
		Assert.Equal("$1500", menu._prize1st.text);

		menu.playRace();
		EnterName(menu, "Rowan");

		Assert.Equal("raceC01", commonVariables._loadSceneName);
		Assert.Equal(2, commonVariables._raceMode);
		Assert.Equal(1, commonVariables._maxRaceCount);
		Assert.Equal(1, commonVariables._currentCourseNumber);
		Assert.Equal(1, commonVariables._courseNumbers[0]);
		Assert.Equal(1, commonVariables._maxLap);
		Assert.Equal(11, commonVariables._maxChkPoints);
		// Three CPUs plus the racer in slot 0 make four racers; the unused slots stay null.
		Assert.Equal(new[] { null, "001", "002", "003", null, null }, commonVariables._cpuUsing);
		Assert.Equal(new[] { 6, 6, 6 }, commonVariables._cpuLevel.Take(3));
		Assert.Equal(4, commonVariables._currentRacingPlayerNumbers);
		Assert.Equal(500, commonVariables._basePrize);
		// Defaults turned the tutorial flag off, and choosing Racing Tutorial turns it back on.
		Assert.True(commonVariables._showRacingTutorial);
	}

	[Fact]
	public void TimeAttackSelectionShowsTheRecordsAndSetsUpTheRun()
	{
		Defaults();
		playerParameter._currentGrade = 3;
		// A saved record for course 2, rank 1. The time 61.234 is shown and copied into
		// _offlineTatkData as 61.23, rounded to two decimals.
		PlayerPrefs.SetString("otak_name_2_1", "Ace");
		PlayerPrefs.SetFloat("otak_time_2_1", 61.234f);
		singleData menu = Menu();

		menu.setDefaultTatk();

		Assert.Equal(new[] { "for RacerV27", "Fairy Clouds", "Memoried Ocean", "A2 - AMBIVALENT ATTITUDE", "CRYSTAL RIVER", "BA IN WONDERLAND" }, menu._stageSelectBtnLabels.Select(l => l.text));
		Assert.True(menu._stageSelectBtns.All(b => b.activeSelf));
		// In time attack the prize box is hidden and the record box is shown instead.
		Assert.False(menu._prizeBox.activeSelf);
		Assert.True(menu._recordBox.activeSelf);

		menu.setCurrentStage02();

		Assert.Equal("Fairy Clouds", menu._raceTitle.text);
		Assert.Equal("Lap: 3\nBonus Targets: 4\nResult: $3000", menu._raceInformation.text);
		Assert.Equal("[global time]\n01 Ace - 61.23s\n02 - no record\n03 - no record\n04 - no record\n05 - no record", menu._tatkGlobalTime.text);
		Assert.True(menu._raceStartBtn.activeSelf);

		menu.playRace();
		EnterName(menu, "Rowan");

		Assert.Equal("raceC02", commonVariables._loadSceneName);
		Assert.Equal(3, commonVariables._raceMode);
		Assert.Equal(2, commonVariables._offlineTatkSelectNum);
		Assert.Equal(new[] { "Ace", "61.23" }, new[] { commonVariables._offlineTatkData[0, 0], commonVariables._offlineTatkData[0, 1] });
		Assert.Equal(3, commonVariables._maxLap);
		Assert.Equal(7, commonVariables._maxChkPoints);
		Assert.Equal(new[] { null, "101", "102", "106", "110", null }, commonVariables._cpuUsing);
		Assert.Equal(new[] { 14, 14, 14, 14 }, commonVariables._cpuLevel.Take(4));
		Assert.Equal(5, commonVariables._currentRacingPlayerNumbers);
		Assert.Equal("10203040", commonVariables._defaultPositions);
		Assert.Equal(1000, commonVariables._basePrize);
		Assert.Equal("Rowan", commonVariables._offlineTatkPlayerName);
	}

	[Fact]
	public void RegenesysGrandPrixReadsTheModTablesAndRecords()
	{
		Defaults();
		// Only the Rgp table counts in the Regenesys grand prix: the 3rd place there gives the
		// bronze mark and title even though gp_1_1 holds a 1st.
		SaveData.SetInt("Rgp_1_1", 3);
		SaveData.SetInt("gp_1_1", 1);
		singleData menu = Menu();

		menu.setDefaultModGp();
		menu.setCurrentLv01();

		// The stage label and the end of the race information come from the
		// ModSingleData._modGPData table.
		Assert.Equal(ModSingleData._modGPData[0, 0, 0], menu._stageSelectBtnLabels[0].text);
		Assert.Equal(Bronze, menu._stageSelectSimpleRecords[0].color);

		menu.setCurrentStage01();

		Assert.Equal("RGN_GP01 [Record: 3rd]", menu._raceTitle.text);
		// The mod grand prix pays $21000 for first, 3 times its base prize of 7000, and loads
		// course 7 before course 3.
		Assert.Equal("$21000", menu._prize1st.text);
		Assert.Contains("[Course] DISTRICT 72, Memoried Ocean", menu._raceInformation.text);
		Assert.EndsWith(ModSingleData._modGPData[0, 0, 9], menu._raceInformation.text);
		Assert.Same(_modAtlas, menu._coursePic01.atlas);
		Assert.Equal("c07", menu._coursePic01.spriteName);
		Assert.Equal("c07_visual", menu._coursePic02.spriteName);

		menu.playRace();
		EnterName(menu, "Rowan");

		Assert.Equal("raceC07", commonVariables._loadSceneName);
		Assert.Equal(4, commonVariables._raceMode);
		Assert.Equal(new[] { 7, 3, 0, 0, 0, 0, 0, 0, 0 }, commonVariables._courseNumbers);
		Assert.Equal(2, commonVariables._maxRaceCount);
		Assert.Equal(9, commonVariables._maxChkPoints);
		Assert.Equal(7000, commonVariables._basePrize);
		Assert.Equal(new[] { null, "001", "013", "211", "302", "313" }, commonVariables._cpuUsing);
	}

	[Fact]
	public void RecordMarksAndTitlesFollowTheBestRankOfEachTable()
	{
		Defaults();
		// Ranks 1, 2, 3 and 5 for the four races. Rank 5 gets no mark and shows as [No Record], so
		// only ranks 1 to 3 count as records here.
		SaveData.SetInt("ur_1_1", 1);
		SaveData.SetInt("ur_1_2", 2);
		SaveData.SetInt("ur_1_3", 3);
		SaveData.SetInt("ur_1_4", 5);
		SaveData.SetInt("Rur_1_2", 2);
		singleData menu = Menu();

		menu.setDefaultUr();
		menu.setCurrentLv01();

		UISprite[] marks = menu._stageSelectSimpleRecords;
		Assert.Equal(new[] { true, true, true, false }, marks.Take(4).Select(s => s.enabled));
		Assert.Equal(new[] { Gold, Silver, Bronze }, marks.Take(3).Select(s => s.color));
		menu.setCurrentStage01();
		Assert.EndsWith("[Record: 1st]", menu._raceTitle.text);
		menu.setCurrentStage02();
		Assert.EndsWith("[Record: 2nd]", menu._raceTitle.text);
		menu.setCurrentStage03();
		Assert.EndsWith("[Record: 3rd]", menu._raceTitle.text);
		menu.setCurrentStage04();
		Assert.EndsWith("[No Record]", menu._raceTitle.text);

		// Switching to the mod unlimited table re-reads the marks from Rur records. Only race 2 is
		// marked, in silver, and the first title uses the _modQRData name.
		menu.setDefaultModUr();
		menu.setCurrentLv01();

		Assert.Equal(new[] { false, true, false, false }, marks.Take(4).Select(s => s.enabled));
		Assert.Equal(Silver, marks[1].color);
		menu.setCurrentStage01();
		Assert.Equal(ModSingleData._modQRData[0, 0, 0] + " [No Record]", menu._raceTitle.text);
	}

	[Fact]
	public void LevelsOpenWithTheRecordPointsOfTheirOwnMode()
	{
		Defaults();
		// _allSingleRaceOpen opens all ten buttons, including the tenth, with no records at all.
		config._allSingleRaceOpen = true;
		singleData menu = Menu();
		menu.setDefaultGp();
		Assert.Equal(Open(10, true), LevelsOpen(menu));

		config._allSingleRaceOpen = false;
		menu.setDefaultGp();
		Assert.Equal(Open(1, false), LevelsOpen(menu));

		// Grand prix records at levels 1 and 2 open three levels. The mod grand prix and unlimited
		// modes ignore these gp records and keep only level 1 open.
		SaveData.SetInt("gp_1_1", 1);
		SaveData.SetInt("gp_2_1", 3);
		menu.setDefaultGp();
		Assert.Equal(Open(3, false), LevelsOpen(menu));
		menu.setDefaultModGp();
		Assert.Equal(Open(1, false), LevelsOpen(menu));
		menu.setDefaultUr();
		Assert.Equal(Open(1, false), LevelsOpen(menu));

		// All four level 1 unlimited races recorded open three unlimited levels.
		for (int race = 1; race <= 4; race++)
		{
			SaveData.SetInt("ur_1_" + race, 1);
		}
		menu.setDefaultUr();
		Assert.Equal(Open(3, false), LevelsOpen(menu));

		for (int lv = 1; lv <= 9; lv++)
		{
			SaveData.SetInt("gp_" + lv + "_1", 1);
			for (int race = 1; race <= 4; race++)
			{
				SaveData.SetInt("ur_" + lv + "_" + race, 1);
			}
		}
		// Records at every level from 1 to 9 open nine levels plus the tenth in both modes;
		// _keepSecret then keeps the tenth closed.
		menu.setDefaultGp();
		Assert.Equal(Open(9, true), LevelsOpen(menu));
		menu.setDefaultUr();
		Assert.Equal(Open(9, true), LevelsOpen(menu));
		config._keepSecret = true;
		menu.setDefaultUr();
		Assert.Equal(Open(9, false), LevelsOpen(menu));
	}

	[Fact]
	public void RaceInformationFollowsTheRaceDataAndTheLanguage()
	{
		Defaults();
		config._allSingleRaceOpen = true;
		commonVariables._useReverseshift = false;
		singleData menu = Menu();

		menu.setDefaultUr();
		menu.setCurrentLv04();
		menu.setCurrentStage01();

		// Unlimited level 4, stage 1 allows reverse shift: the text says Yes and _useReverseshift
		// turns on, though the test set it off first.
		Assert.Contains("\n[Reverse-Shift]Yes\n", menu._raceInformation.text);
		Assert.True(commonVariables._useReverseshift);
		Assert.Same(_vanillaAtlas, menu._coursePic01.atlas);
		Assert.Equal("c02", menu._coursePic01.spriteName);

		config._language = 0;
		menu.setCurrentStage02();

		// Language 0 switches the race information to the Japanese headings and text.
		Assert.StartsWith("[難度] [ffcc00]★[-]4\n[コース] CRYSTAL RIVER\n[リバースシフト]使用可能\nシュルレアリスムとは", menu._raceInformation.text);

		menu.setDefaultUr();
		menu.setCurrentLv01();
		menu.setCurrentStage02();

		// Level 1 stage 2 does not allow reverse shift, so the flag turns off again; since this is
		// not the tutorial stage, playRace leaves the tutorial flag off.
		Assert.Contains("\n[リバースシフト]使用不可\n", menu._raceInformation.text);
		Assert.False(commonVariables._useReverseshift);
		menu.playRace();
		Assert.False(commonVariables._showRacingTutorial);
	}

	[Fact]
	public void GrandPrixPicturesCycleThroughItsCoursesUntilTheMenuIsLeft()
	{
		Defaults();
		singleData menu = Menu();

		menu.setDefaultGp();
		menu.setCurrentLv01();
		menu.setCurrentStage01();
		Assert.Equal("c03", menu._coursePic01.spriteName);

		// Course pictures cycle through the grand prix's two courses: c03 at the start, c01 after
		// 2.6 s, and c03 again after 2.5 s more.
		EngineLoop.RunFor(2.6f);
		Assert.Equal("c01", menu._coursePic01.spriteName);
		Assert.Equal("c01_visual", menu._coursePic02.spriteName);
		EngineLoop.RunFor(2.5f);
		Assert.Equal("c03", menu._coursePic01.spriteName);

		// After exitSingleMode and 5 s, the picture reads c03 and all four tweens are back at 0.
		menu.exitSingleMode();
		EngineLoop.RunFor(5f);

		Assert.Equal("c03", menu._coursePic01.spriteName);
		Assert.Equal(0f, menu._coursePic01Tw.tweenFactor);
		Assert.Equal(0f, menu._lvSelectTw.tweenFactor);
		Assert.Equal(0f, menu._stageSelectTw.tweenFactor);
		Assert.Equal(0f, menu._raceInfoTw.tweenFactor);
	}

	[Fact]
	public void OfflineTimeAttackRecordsAreListedAndShiftDClearsThoseOfTheCourse()
	{
		Defaults();
		// With _runningMod off, the start button stays hidden for this course.
		ModEngine._runningMod = false;
		// Course 1 has a rank 1 record and a rank 2 record with an empty name. The empty name is
		// listed as no record, but its time still reaches _offlineTatkData as 70.00.
		PlayerPrefs.SetString("otak_name_1_1", "Ace");
		PlayerPrefs.SetFloat("otak_time_1_1", 59.5f);
		PlayerPrefs.SetString("otak_name_1_2", string.Empty);
		PlayerPrefs.SetFloat("otak_time_1_2", 70f);
		PlayerPrefs.SetString("otak_name_2_1", "Other");
		PlayerPrefs.SetFloat("otak_time_2_1", 80f);
		singleData menu = Menu();

		menu.setDefaultTatk();
		menu.setCurrentStage01();

		Assert.Equal("[global time]\n01 Ace - 59.50s\n02 - no record\n03 - no record\n04 - no record\n05 - no record", menu._tatkGlobalTime.text);
		Assert.Equal("70.00", commonVariables._offlineTatkData[1, 1]);
		Assert.False(menu._raceStartBtn.activeSelf);

		// Shift held while D is pressed clears every otak key of the selected course 1; course 2's
		// key stays. The list then shows no records, and the data time becomes 9999.
		Input.SetKey(KeyCode.LeftShift, true);
		Input.PressKey(KeyCode.D);
		EngineLoop.Step();
		Input.SetKey(KeyCode.LeftShift, false);
		EngineLoop.Step();

		Assert.False(PlayerPrefs.HasKey("otak_time_1_1"));
		Assert.False(PlayerPrefs.HasKey("otak_name_1_2"));
		Assert.True(PlayerPrefs.HasKey("otak_time_2_1"));
		Assert.Equal("[global time]\n01 - no record\n02 - no record\n03 - no record\n04 - no record\n05 - no record", menu._tatkGlobalTime.text);
		Assert.Equal("9999", commonVariables._offlineTatkData[0, 1]);
	}

	[Fact]
	public void RankingRequestsEndInTheConnectionErrorWithoutAServer()
	{
		Defaults();
		// The server time starts at 0 so the test can see when the menu copies its own value
		// across.
		commonVariables._serverTime = "0";
		singleData menu = Menu();
		menu.setDefaultTatk();
		menu.setCurrentStage01();

		// registUser is private and is called by reflection; it must not save an id or ps key.
		typeof(singleData).GetMethod("registUser", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(menu, null);

		Assert.False(PlayerPrefs.HasKey("id"));
		Assert.False(PlayerPrefs.HasKey("ps"));

		// Two seconds of getServerTime leave the shared server time at 0.
		menu.StartCoroutine("getServerTime");
		EngineLoop.RunFor(2f);

		Assert.Equal("0", commonVariables._serverTime);

		// Writing the menu's private _serverTime field lets the next 1.5 s copy it into
		// commonVariables and finish the ranking display with the connection error texts.
		typeof(singleData).GetField("_serverTime", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(menu, "1500000000000");
		EngineLoop.RunFor(1.5f);

		Assert.Equal("1500000000000", commonVariables._serverTime);
		Assert.Equal("[global time]\nConnection Error\nCheck your network and restart game.", menu._tatkGlobalTime.text);
		Assert.Equal("Best Record: Connection Error", menu._tatkMyRecord.text);
	}

	// The test play menu: course, CPU and rank labels and the course picture, with the menu's thumbnail atlas.
	private testplayUI TestPlay()
	{
		// Registers a sumbnail prefab under ui/sumbnail with its own atlas and material, and sets
		// a new core AssetBundle, before building the testplay panel and its labels.
		_vanillaAtlas = new GameObject("MenuAtlas").AddComponent<UIAtlas>();
		UIAtlas thumbnails = new GameObject("SumbnailAtlas").AddComponent<UIAtlas>();
		thumbnails.spriteMaterial = new Material(Shader.Find("Unlit/Transparent Colored"));
		GameObject sumbnail = new GameObject("sumbnail");
		sumbnail.AddComponent<UISprite>().atlas = thumbnails;
		Resources.Register("ui/sumbnail", sumbnail);
		ModPartManagment._coreBundle = new AssetBundle();
		GameObject root = new GameObject("UI Root");
		GameObject panel = Child(root, "testplay");
		testplayUI testplay = panel.AddComponent<testplayUI>();
		testplay._value01 = Label(panel, "course");
		testplay._value02 = Label(panel, "cpuNum");
		testplay._value03 = Label(panel, "cpuLevel");
		testplay._value04 = Label(panel, "rules");
		testplay._value05 = Label(panel, "rank");
		testplay._coursePic = Child(panel, "coursePic").AddComponent<UISprite>();
		testplay._coursePic.atlas = _vanillaAtlas;
		EngineLoop.Step();
		return testplay;
	}

	[Fact]
	public void TestPlaySetsCourseCpusAndLevelAndLoadsTheCourse()
	{
		Defaults();
		playerParameter._partsCodeMain = "test-play-machine";
		testplayUI testplay = TestPlay();

		// Two rights from the first course give Memoried Ocean with sprite c03. Three CPU rights
		// give 3, one level right gives 22 and one rank right gives 1.
		testplay.courseRight();
		testplay.courseRight();
		testplay.cpuNumRight();
		testplay.cpuNumRight();
		testplay.cpuNumRight();
		testplay.cpuLevelRight();
		testplay.fixedRankRight();

		Assert.Equal("Memoried Ocean", testplay._value01.text);
		Assert.Equal("c03", testplay._coursePic.spriteName);
		Assert.Equal("3", testplay._value02.text);
		Assert.Equal("22", testplay._value03.text);
		Assert.Equal("1", testplay._value05.text);

		// Loading expects 4 racers, the 3 CPUs plus the player, and every one of the six CPU level
		// entries set to 22. It also expects _maxLap 999, race mode 0 and the parts code saved
		// under pPartsCodeMain.
		testplay.playStart();
		EngineLoop.Step();

		Assert.Equal("loading", SceneManager.GetActiveScene().name);
		Assert.Equal("raceC03", commonVariables._loadSceneName);
		Assert.Equal(3, commonVariables._currentCourseNumber);
		Assert.Equal(4, commonVariables._currentRacingPlayerNumbers);
		Assert.Equal(new[] { 22, 22, 22, 22, 22, 22 }, commonVariables._cpuLevel);
		Assert.Equal(1, commonVariables._lockRank);
		Assert.Equal(0, commonVariables._raceMode);
		Assert.Equal(999, commonVariables._maxLap);
		Assert.True(commonVariables._useReverseshift);
		Assert.False(commonVariables._isOnline);
		Assert.Equal("test-play-machine", SaveData.GetString("pPartsCodeMain"));
	}

	[Fact]
	public void TestPlayChoicesStayInTheirRangesAndSkipHiddenTracks()
	{
		Defaults();
		testplayUI testplay = TestPlay();

		// Each left is taken at the bottom of its range. _lastSE then reads 2, the same value
		// heard later when courseRight cannot move past the last track.
		testplay.courseLeft();
		testplay.cpuNumLeft();
		testplay.cpuLevelLeft();
		testplay.fixedRankLeft();
		Assert.Equal(2, SoundManager.Instance._lastSE);
		// Eight rounds show each limit. Courses stop at BA IN WONDERLAND, and CPUs stop at 5. The
		// CPU level falls from 21 (one right gave 22) toward 12 after nine lefts but stops at 10.
		// Rank stops at 6 instead of 8.
		for (int i = 0; i < 8; i++)
		{
			testplay.courseRight();
			testplay.cpuNumRight();
			testplay.cpuLevelLeft();
			testplay.fixedRankRight();
		}
		Assert.Equal("BA IN WONDERLAND", testplay._value01.text);
		Assert.Same(_vanillaAtlas, testplay._coursePic.atlas);
		Assert.Equal("5", testplay._value02.text);
		Assert.Equal("10", testplay._value03.text);
		Assert.Equal("6", testplay._value05.text);

		// With a 0 prefix, the mod track follows the last vanilla course. Its picture moves to the
		// mod atlas with sprite c07, and one more right does not move.
		ModTrackManager._ModTrackNames = new string[] { "0raceC07" };
		testplay.courseRight();
		Assert.Equal("DISTRICT 72", testplay._value01.text);
		Assert.Same(ModPartManagment._ModAtlas, testplay._coursePic.atlas);
		Assert.Equal("c07", testplay._coursePic.spriteName);
		Assert.NotNull(ModPartManagment._ModAtlas.GetSprite("c07"));
		testplay.courseRight();
		Assert.Equal(2, SoundManager.Instance._lastSE);
		testplay.courseLeft();
		Assert.Equal("BA IN WONDERLAND", testplay._value01.text);
		Assert.Same(_vanillaAtlas, testplay._coursePic.atlas);
		// Restores the track list Defaults sets, since the static outlives this test.
		ModTrackManager._ModTrackNames = new string[] { "1raceC07" };
	}
}
