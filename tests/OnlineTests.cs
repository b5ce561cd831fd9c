/*
 * Drives the online lobby, room rules, spectator switching, network sync, racer RPCs, the
 * spectator camera and the showroom by building each scene's objects by hand, stepping EngineLoop
 * and asserting on UI text, Photon properties and commonVariables. Each test first calls Defaults,
 * which resets the shared statics and puts Photon in offline mode, so state from one test does not
 * carry into the next. Builders such as Lobby, Showroom, RacerPrefab, Racer and Bar create the
 * hierarchy a component expects. Fill then assigns every public reference still null, through
 * Part. Prefab registers an inactive object under the path that a later call loads.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class OnlineTests : GameTest
{
	/// <summary>
	/// Resets the statics the tests read or assert on to one baseline. Each test calls it first,
	/// because static fields and PlayerPrefs outlive a single test.
	/// </summary>
	private static void Defaults()
	{
		// Offline mode is set before Disconnect, so the disconnect leaves Photon offline rather
		// than ready to reach a server.
		PhotonNetwork.offlineMode = true;
		PhotonNetwork.Disconnect();
		// Clears any preferences an earlier test saved, so the lobby starts from empty prefs.
		PlayerPrefs.DeleteAll();
		config._language = 1;
		config._usingDebug = false;
		config._devMatchMode = false;
		ModEngine._runningMod = true;
		ModEngine._soloOnline = false;
		ModEngine._modLeadMode = false;
		ModEngine._modStaffMode = false;
		// A single known track name, so the mod track list is never empty.
		ModTrackManager._ModTrackNames = new string[] { "1raceC07" };
		ModPlayerParameter._modGrade = 1;
		ModPartManagment._coreBundle = new AssetBundle();
		playerParameter._networkName = "Tester";
		playerParameter._currentRating = 1000;
		playerParameter._currentGrade = 1;
		// A fresh machineBuildingData supplies the default codes. Main and sub therefore share one
		// parts code, and all four weapon slots share its left-main weapon code. The tests later
		// compare Photon properties such as "pcm" against these values.
		machineBuildingData garage = new GameObject("garage").AddComponent<machineBuildingData>();
		playerParameter._partsCodeMain = playerParameter._partsCodeSub = garage._partsCodeMain;
		playerParameter._wepLCodeMain = playerParameter._wepRCodeMain = playerParameter._wepLCodeSub = playerParameter._wepRCodeSub = garage._wepLCodeMain;
		// Runs before the three assignments below it, so those overrides win over whatever
		// initVarBeforeRace sets.
		commonVariables.initVarBeforeRace();
		// Region 0 is the baseline. In the region test, code 2 shows "REGION: US" and regionEu
		// changes it to 3.
		commonVariables._regionCode = 0;
		commonVariables._errNumber = 0;
		commonVariables._fleezeControl = 0;
	}

	// Every scene reference of a component the test leaves unset: a child object, with the component when the field asks for one.
	private static void Fill(MonoBehaviour target)
	{
		// Only public instance fields are visited. A field that must come from elsewhere has to be
		// set before Fill runs.
		foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type type = field.FieldType;
			// Fields already set are kept. This is why builders assign the references they care
			// about before calling Fill.
			if (field.GetValue(target) != null)
			{
				continue;
			}
			// Every array gets six elements, each on its own child named after the field plus an
			// index. For example, _uiInRoomPlayersName gets children _uiInRoomPlayersName0 to
			// _uiInRoomPlayersName5.
			if (type.IsArray)
			{
				Array items = Array.CreateInstance(type.GetElementType(), 6);
				for (int i = 0; i < 6; i++)
				{
					items.SetValue(Part(target.gameObject, field.Name + i, type.GetElementType()), i);
				}
				field.SetValue(target, items);
			}
			else if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				field.SetValue(target, Part(target.gameObject, field.Name, type));
			}
		}
	}

	/// <summary>
	/// Makes a child under parent and hands back the kind of object the field asks for.
	/// </summary>
	private static object Part(GameObject parent, string name, Type type)
	{
		GameObject go = Child(parent, name);
		if (type == typeof(GameObject))
		{
			return go;
		}
		// A GameObject always carries its Transform and cannot take a second one, so the existing
		// transform is returned. Any other type is added as a new component.
		return type == typeof(Transform) ? go.transform : go.AddComponent(type);
	}

	// The online lobby as its scene holds it: the room list, the room creation and course panels, the in-room panel with chat, the machine on show.
	private static lobbyMain Lobby()
	{
		// The atlas gets a material, so the room list background sprite that uses it has something
		// to draw with.
		UIAtlas atlas = new GameObject("LobbyAtlas").AddComponent<UIAtlas>();
		atlas.spriteMaterial = new Material(Shader.Find("Unlit/Transparent Colored"));
		GameObject main = Child(new GameObject("UI Root"), "main");
		GameObject roomList = Child(main, "roomList");
		Child(roomList, "bg").AddComponent<UISprite>().atlas = atlas;
		Child(roomList, "FAQ").AddComponent<UILabel>();
		Child(Child(Child(main, "inRoom"), "players"), "help").AddComponent<UILabel>();
		Child(Child(Child(Child(main, "createRoom"), "createRoom"), "cHnd"), "name").AddComponent<UILabel>();
		GameObject courses = Child(Child(Child(main, "selectCourse"), "selectCourse"), "courseList");
		// Seven course entries, c01 to c07, each with a button, an event trigger and a label
		// child.
		for (int i = 1; i <= 7; i++)
		{
			GameObject course = Child(courses, "c0" + i);
			course.AddComponent<UIButton>();
			course.AddComponent<UIEventTrigger>();
			Child(course, "Label").AddComponent<UILabel>();
		}
		MeshRenderer bg = Child(new GameObject("BG"), "onlineBg").AddComponent<MeshRenderer>();
		// The online background renderer gets four materials.
		bg.materials = new[] { new Material(Shader.Find("Standard")), new Material(Shader.Find("Standard")), new Material(Shader.Find("Standard")), new Material(Shader.Find("Standard")) };
		GameObject go = Child(main, "lobby");
		// The object stays inactive while lobbyMain is added and filled. Unity does not run Awake
		// or OnEnable on an inactive object, so the lobby starts only at the SetActive(true)
		// below, with every reference in place.
		go.SetActive(false);
		lobbyMain lobby = go.AddComponent<lobbyMain>();
		// Both fields are set before Fill so that Fill keeps them. The room list parent is a
		// UIPanel, and Bar later adds room entries under it.
		lobby._photonview = go.AddComponent<PhotonView>();
		lobby._uiRoomListParent = Child(roomList, "list").AddComponent<UIPanel>().transform;
		Fill(lobby);
		// _chatSys exists only after Fill(lobby) has created it, so it must be filled second.
		Fill(lobby._chatSys);
		// The three builders that Fill created have automatic building locked.
		lobby._buildMachine._autoBuildLock = true;
		lobby._buildLwep._autoBuildLock = true;
		lobby._buildRwep._autoBuildLock = true;
		// Fill created these panels active. They start hidden so the tests can assert when the
		// lobby shows them.
		foreach (GameObject hidden in new[] { lobby._errPanel, lobby._err01, lobby._errReConnect, lobby._passwordInputWindow, lobby._allSpectators, lobby._uiInRoomPcd })
		{
			hidden.SetActive(false);
		}
		go.SetActive(true);
		return lobby;
	}

	private static GameObject Prefab(string path)
	{
		// Each call makes its own inactive holder. The registered object under it is therefore
		// inactive in the hierarchy and does not run as a scene object.
		GameObject holder = new GameObject("prefabs");
		holder.SetActive(false);
		GameObject prefab = Child(holder, path);
		Resources.Register(path, prefab);
		return prefab;
	}

	// The lobby once it has asked for its region: offline mode stands in for the master server reached.
	private static lobbyMain ConnectedLobby()
	{
		lobbyMain lobby = Lobby();
		// One step lets the started lobby run its first frame. Offline mode is applied after that
		// step, not before it.
		EngineLoop.Step();
		PhotonNetwork.offlineMode = true;
		return lobby;
	}

	[Fact]
	public void PlayerCreatesARoomEntersItAndGoesToTheShowroom()
	{
		Defaults();
		// Debug output goes to this writer so the failed chat connection can be asserted. It is
		// reset to null afterwards so later tests do not write into it.
		StringWriter log = new StringWriter();
		Debug.Writer = log;
		lobbyMain lobby = ConnectedLobby();
		// One crRacecountUp before creating leads to _maxRaceCount 2 once the game is readied.
		lobby.crRacecountUp();
		lobby.csSelect03();
		lobby.csSelect05();
		lobby._uiRoomCrName.value = "Night Run";
		// Text is placed in the chat body so the later empty assertion shows that entering the
		// room cleared it.
		lobby._chatSys._uiInRoomChatBody.text = "...";
		lobby.createRoom();
		EngineLoop.RunFor(1f);
		Debug.Writer = null;

		Assert.True(PhotonNetwork.inRoom);
		// The nickname is the network name behind a two-character prefix. The tests see 10 as a
		// racer in a room, 00 after leaving, and #0 while spectating.
		Assert.Equal("10Tester", PhotonNetwork.player.NickName);
		Assert.Equal("Night Run", lobby._uiInRoomName.text);
		Assert.Equal("Tester\n[MASTER]", lobby._uiInRoomPlayersName[0].text);
		Assert.Equal("[cccccc]NO PLAYER[-]", lobby._uiInRoomPlayersName[1].text);
		Assert.Equal("01: Memoried Ocean\n02: CRYSTAL RIVER", lobby._csSelectedCourses.text);
		Assert.False(lobby._uiCreateBtn.isEnabled);
		Assert.Contains("Error: Connect() to the chat name server failed: no network.", log.ToString());
		Assert.Equal("", lobby._chatSys._uiInRoomChatBody.text);

		// With _soloOnline set, readyGame goes ahead with only one player in the room.
		ModEngine._soloOnline = true;
		lobby.readyGame();
		EngineLoop.RunFor(0.5f);

		Assert.Equal(playerParameter._partsCodeMain, PhotonNetwork.player.CustomProperties["pcm"]);
		Assert.False(PhotonNetwork.room.IsOpen);
		Assert.Equal(2, commonVariables._maxRaceCount);
		Assert.Equal(1, commonVariables._currentRacingPlayerNumbers);
		Assert.False(commonVariables._spectatorMode);
		Assert.NotNull(GameObject.Find("NetworkSync"));
		Assert.Equal("showroom", commonVariables._loadSceneName);
		Assert.Equal("loading", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void RegionConnectFailureShowsTheErrorRetriesAndAnotherRegionReloadsTheLobby()
	{
		Defaults();
		commonVariables._regionCode = 2;
		lobbyMain lobby = Lobby();
		EngineLoop.Run(3);

		Assert.Equal(1, commonVariables._errNumber);
		Assert.True(lobby._errPanel.activeSelf);
		Assert.True(lobby._err01.activeSelf);
		Assert.False(lobby._uiCreateBtn.isEnabled);
		Assert.False(lobby._uiRegionBtn.isEnabled);
		Assert.EndsWith("REGION: US", lobby._uiMachineInfo.text);

		// After the error has been shown for a while, the first error gives way to the reconnect
		// panel and Photon is disconnected.
		EngineLoop.RunFor(2.5f);

		Assert.False(lobby._err01.activeSelf);
		Assert.True(lobby._errReConnect.activeSelf);
		Assert.True(lobby._errPanel.activeSelf);
		Assert.Equal(ClientState.Disconnected, PhotonNetwork.connectionStateDetailed);

		// Choosing another region stores its code and reloads the lobby through the loading scene.
		lobby.regionEu();
		EngineLoop.Step();

		Assert.Equal(3, commonVariables._regionCode);
		Assert.Equal("omLobby", commonVariables._loadSceneName);
		Assert.Equal("loading", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void RoomRulesGoIntoTheRoomPropertiesAndBackIntoTheRoomInformation()
	{
		Defaults();
		lobbyMain lobby = ConnectedLobby();
		// Two presses of crRaceruleUp give rule 1, shown as TEAM.
		lobby.crRaceruleUp();
		lobby.crRaceruleUp();
		// Ten presses of each show the limits: the race count stops at 9 and the player limit at
		// 2.
		for (int i = 0; i < 10; i++)
		{
			lobby.crRacecountUp();
			lobby.crMaxRacingPlayerSub();
		}
		lobby.crRsDown();
		lobby.crHndDown();
		// A private room ends up not visible in the room list.
		lobby.crPrivateUp();
		// Two presses of crModuleLimitOn give an mlimit of 2.
		lobby.crModuleLimitOn();
		lobby.crModuleLimitOn();
		lobby.crUsingSpectatorOff();
		lobby._uiRoomCrPass.value = "abc";
		lobby.csSelect02();

		Assert.Equal("TEAM", lobby._uiRoomCrRaceruleValue.text);
		Assert.Equal("GP 09", lobby._uiRoomCrRacecountValue.text);
		Assert.Equal("2", lobby._uiRoomCrMaxPlayerValue.text);
		Assert.Equal(ModLocalization.LocalizationEditor(11), lobby._uiRoomCrMLimitValue.text);

		lobby.createRoom();
		// Adds a CPU in slot 2, raises its level twice and changes its type. The in-room info then
		// reads SPEED, level 22.
		lobby.player03();
		lobby.cpuLvUp();
		lobby.cpuLvUp();
		lobby.cpuTypeChange();
		EngineLoop.RunFor(1f);

		// Each setting made on the creation panel is read back from the room's custom properties.
		ExitGames.Client.Photon.Hashtable rules = PhotonNetwork.room.CustomProperties;
		Assert.Equal(1, rules["rule"]);
		Assert.Equal(9, rules["round"]);
		Assert.Equal(false, rules["rs"]);
		Assert.Equal(false, rules["hnd"]);
		Assert.Equal("abc", rules["pass"]);
		Assert.Equal(2, rules["mlimit"]);
		Assert.Equal(2, rules["max"]);
		Assert.Equal(false, rules["spe"]);
		Assert.StartsWith("Room # ", (string)rules["name"]);
		Assert.False(PhotonNetwork.room.IsVisible);
		Assert.Equal(2, commonVariables._courseNumbers[0]);
		// Course 2 is picked first, and every course number stays between 1 and 6.
		Assert.All(commonVariables._courseNumbers, c => Assert.InRange(c, 1, 6));

		Assert.Equal("No. of Races: Grand Prix ( 9 )\nReverse Shift: No\n" + ModLocalization.LocalizationEditor(4) + "\n" + ModLocalization.LocalizationEditor(6) + "\nParticipant Limit: 2", lobby._uiInRoomRaceInfo.text);
		Assert.Equal("Disabled", lobby._spectatorNumber.text);
		Assert.False(commonVariables._useReverseshift);
		Assert.False(commonVariables._usingHnd);
		Assert.Equal(2, commonVariables._newModuleLimit);
		Assert.Equal("CPU TYPE: SPEED\nLEVEL: 22", lobby._uiInRoomPlayersInfo[2].text);
		Assert.Equal("1st: $28350 2nd: $23625 3rd: $18900", lobby._uiInRoomPrize.text);
	}

	[Fact]
	public void ListedRoomsOpenDirectlyOrWithTheirPassword()
	{
		Defaults();
		lobbyMain lobby = ConnectedLobby();
		// The entry with a password opens the password window; the one with an empty password
		// joins at once.
		roomInfomation locked = Bar(lobby, "room-b", "abc");
		roomInfomation open = Bar(lobby, "room-a", "");

		locked.intoRoom();
		Assert.True(lobby._passwordInputWindow.activeSelf);
		// A wrong password leaves the player outside the room, and the window stays open for
		// another try.
		lobby._passwordValueLabel.text = "abd";
		lobby.inputPasswordDecided();
		Assert.False(PhotonNetwork.inRoom);
		lobby._passwordValueLabel.text = "abc";
		lobby.inputPasswordDecided();
		// The joined room gets the full rule set from Rules, so the lobby has every key to read
		// while it runs the next second.
		PhotonNetwork.room.SetCustomProperties(Rules());

		Assert.False(lobby._passwordInputWindow.activeSelf);
		Assert.Equal("room-b", PhotonNetwork.room.Name);

		EngineLoop.RunFor(1f);
		// Leaving sets the nickname back to the 00 form, clears "ready" and re-enables the create
		// button.
		lobby.leaveRoom();
		EngineLoop.Step();

		Assert.False(PhotonNetwork.inRoom);
		Assert.True(lobby._uiCreateBtn.isEnabled);
		Assert.Equal("00Tester", PhotonNetwork.player.NickName);
		Assert.Equal(false, PhotonNetwork.player.CustomProperties["ready"]);

		open.intoRoom();

		Assert.False(lobby._passwordInputWindow.activeSelf);
		Assert.Equal("room-a", PhotonNetwork.room.Name);
		lobby.leaveRoom();
	}

	[Fact]
	public void APlayerTurnedSpectatorIsListedAmongTheSpectatorsUntilTheRoomHasNoRacer()
	{
		Defaults();
		// The spectator row is registered and filled before the lobby starts, so the spectator
		// list can use it.
		GameObject row = Prefab("UI/SpectatorRow");
		inRoomSpectatorDetail detail = row.AddComponent<inRoomSpectatorDetail>();
		Fill(detail);
		lobbyMain lobby = ConnectedLobby();
		lobby.createRoom();
		EngineLoop.RunFor(6f);

		// The only racer becomes a spectator: the nickname takes the #0 form, the racer count
		// "num" drops to 0 and the spectator button hides.
		lobby.changeSpectator();

		Assert.Equal("#0Tester", PhotonNetwork.player.NickName);
		Assert.Equal(0, PhotonNetwork.room.CustomProperties["num"]);
		Assert.False(lobby._changeSpectatorBtn.activeSelf);

		EngineLoop.RunFor(0.6f);
		lobby.viewAllSpectators();
		EngineLoop.Step();

		inRoomSpectatorDetail listed = lobby._spectatorColumnRoot.GetComponentInChildren<inRoomSpectatorDetail>();
		Assert.Equal("1", lobby._spectatorNumber.text);
		Assert.Equal("Tester", listed._playerName.text);
		Assert.True(listed._kickBtn.activeSelf);
		// While the list is open, the nickname shows the 00 form.
		Assert.Equal("00Tester", PhotonNetwork.player.NickName);

		// With no racer left in the room, the player is made a racer again within two seconds: the
		// 10 nickname returns and "num" goes back to 1.
		lobby.closeAllSpectators();
		EngineLoop.RunFor(2f);

		Assert.Null(lobby._spectatorColumnRoot.GetComponentInChildren<inRoomSpectatorDetail>());
		Assert.False(lobby._allSpectators.activeSelf);
		Assert.Equal("10Tester", PhotonNetwork.player.NickName);
		Assert.Equal(1, PhotonNetwork.room.CustomProperties["num"]);
	}

	private static void OfflineRoom()
	{
		// An offline room with the racer nickname set directly, for tests that skip the lobby.
		PhotonNetwork.offlineMode = true;
		PhotonNetwork.CreateRoom("room", new RoomOptions(), TypedLobby.Default);
		PhotonNetwork.player.NickName = "10Tester";
	}

	[Fact]
	public void NetworkSyncStampsThePlayerAndKeepsItsRejectedIdsUntilTheSyncEnds()
	{
		Defaults();
		OfflineRoom();
		// syncTime starts at 0, and after StartSync and the showroom load it is 1.
		PhotonNetwork.player.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { "syncTime", 0 } });
		NetworkSync.StartSync();
		SceneManager.LoadScene("showroom");
		EngineLoop.RunFor(1.5f);

		Assert.Equal(1, PhotonNetwork.player.CustomProperties["syncTime"]);
		Assert.NotNull(GameObject.Find("NetworkSync"));

		// The player's ID in this offline room is 1, as the next assertion shows. A second
		// StartSync empties the reject list.
		NetworkSync.AddRejectID(PhotonNetwork.player.ID);
		Assert.True(NetworkSync.IsRejectID(1));
		NetworkSync.StartSync();
		Assert.False(NetworkSync.IsRejectID(1));

		NetworkSync.AddRejectID(1);
		// Connecting to a region removes the NetworkSync object and clears the reject list with
		// it.
		PhotonNetwork.ConnectToRegion(CloudRegionCode.jp, "ba2");
		EngineLoop.Run(3);

		Assert.Null(GameObject.Find("NetworkSync"));
		Assert.False(NetworkSync.IsRejectID(1));
	}

	private static GameObject RacerPrefab()
	{
		// The racer has a root PhotonView that observes its transform view and the sender. A
		// second view on the model child observes the animator view.
		GameObject racer = Prefab("Player3");
		photonSender sender = racer.AddComponent<photonSender>();
		sender._pv = racer.AddComponent<PhotonView>();
		sender._ptv = racer.AddComponent<PhotonTransformView>();
		sender._myRigid = racer.AddComponent<Rigidbody>();
		sender._status = racer.AddComponent<machineStatus>();
		sender._buildData = racer.AddComponent<machineBuildingData>();
		sender._sManage = racer.AddComponent<statusManagement>();
		// statusManagement needs its sender reference before any RPC reaches it.
		sender._sManage._sender = sender;
		sender._sManage._buildWepL = Child(racer, "wepL").AddComponent<buildWeapon>();
		sender._sManage._buildWepL._autoBuildLock = true;
		GameObject model = Child(racer, "model");
		sender._pv2 = model.AddComponent<PhotonView>();
		sender._pav = model.AddComponent<PhotonAnimatorView>();
		sender._pv.ObservedComponents.AddRange(new Component[] { sender._ptv, sender });
		sender._pv2.ObservedComponents.Add(sender._pav);
		return racer;
	}

	[Fact]
	public void RacerRpcsReachThePlayersComponentsUntilTheRaceEnds()
	{
		Defaults();
		RacerPrefab();
		OfflineRoom();
		// The object created at place 2 loses its photonSender after one step; the one created at
		// place 1 keeps it and is the racer under test.
		commonVariables._currentPlace = 2;
		GameObject model = PhotonNetwork.Instantiate("Player3", Vector3.zero, Quaternion.identity, 0);
		EngineLoop.Step();
		commonVariables._currentPlace = 1;
		GameObject racer = PhotonNetwork.Instantiate("Player3", Vector3.zero, Quaternion.identity, 0);
		EngineLoop.Step();
		photonSender sender = racer.GetComponent<photonSender>();

		// Each call below is checked against the field it should reach. syncAstRemain(false, 1, 3)
		// sets sub slot 1 to 3, and syncFinalTime(2, 95.5) stores the time in row 2 and sets race
		// status 3.
		sender._sManage.sendDamage(25, Vector3.up, 3f);
		sender._sManage.sendHitAlert(PhotonNetwork.player);
		sender._pv.RPC("syncAstRemain", PhotonTargets.All, false, 1, 3);
		sender._pv.RPC("syncBuildData", PhotonTargets.All, true, 1);
		sender._pv.RPC("syncFinalTime", PhotonTargets.All, 2, 95.5f);

		Assert.Null(model.GetComponent<photonSender>());
		Assert.Equal(25, sender._sManage._damageValue);
		Assert.Equal(Vector3.up, sender._sManage._shockVec);
		Assert.True(commonVariables._uiHit);
		Assert.Equal(3, sender._status._astRemainingSub[1]);
		Assert.Equal(presets.presetN[0, 3], sender._buildData._wepLCodeMain);
		Assert.Equal(presets.presetN[0, 3], sender._sManage._buildWepL._partsCode);
		Assert.True(sender._sManage._buildWepL._rebuildSw);
		Assert.Equal(95.5f, commonVariables._timePlayer[2, 0]);
		Assert.Equal(3, commonVariables._cv_raceStatus);

		// Race status 4 ends the race, and within three frames every Photon view and the transform
		// view are gone from the racer and its model.
		commonVariables._cv_raceStatus = 4;
		EngineLoop.Run(3);

		Assert.Null(racer.GetComponent<PhotonTransformView>());
		Assert.Null(racer.GetComponent<PhotonView>());
		Assert.Null(racer.transform.Find("model").GetComponent<PhotonView>());
	}

	private static GameObject Racer(int slot, string name)
	{
		// Each racer starts inactive, carries the components the spectator reads, and is placed in
		// its _otherPlayers slot. The name carries the same two-character prefix as the nicknames.
		GameObject racer = new GameObject(name);
		racer.SetActive(false);
		racer.AddComponent<machineStatus>();
		racer.AddComponent<statusManagement>();
		racer.AddComponent<machineInitialize>()._camera = Child(racer, "camera");
		commonVariables._otherPlayers[slot] = racer;
		return racer;
	}

	[Fact]
	public void SpectatorViewFollowsOnePlayerAndSwitchesOnlyToPlayersThere()
	{
		Defaults();
		// Players occupy slots 0, 2 and 4 only, so the other buttons have no player behind them.
		commonVariables._spectatorMode = true;
		GameObject alpha = Racer(0, "10Alpha");
		GameObject gamma = Racer(2, "30Gamma");
		GameObject epsilon = Racer(4, "50Epsilon");
		new GameObject("keyAssign").AddComponent<keyAssignSetup>();
		multiplaySpectator spectator = new GameObject("spectator").AddComponent<multiplaySpectator>();
		spectator._specterCam = Child(spectator.gameObject, "specterCam").AddComponent<specterCam>();
		spectator._specterCam.enabled = false;
		spectator._specterCam._camera = spectator._specterCam.gameObject.AddComponent<Camera>();
		Fill(spectator);
		// The root starts hidden and appears once _raceStartUIstate reaches 1, following Alpha's
		// camera with move type 1.
		spectator._spectatorRoot.SetActive(false);
		EngineLoop.Step();
		commonVariables._raceStartUIstate = 1;
		EngineLoop.Step();

		Assert.True(spectator._spectatorRoot.activeSelf);
		Assert.True(alpha.GetComponent<machineStatus>()._isSpectatorTarget);
		Assert.Equal(1, spectator._specterCam._cameraMoveType);
		Assert.Same(alpha.transform.Find("camera").gameObject, spectator._specterCam._relativeTarget);

		commonVariables._raceStartUIstate = 2;
		commonVariables._cv_raceStatus = 2;
		EngineLoop.Step();
		// The shown name drops the two-character prefix, so "10Alpha" shows as Alpha.
		Assert.Equal("Alpha", spectator._playerName.text);

		Input.PressKey(KeyCode.V);
		EngineLoop.Step();
		spectator.switchViewP02();
		EngineLoop.Step();

		Assert.Equal("Gamma", spectator._playerName.text);
		Assert.False(alpha.GetComponent<machineStatus>()._isSpectatorTarget);
		Assert.True(gamma.GetComponent<machineStatus>()._noSimpleView);

		// V moves to the next occupied slot and wraps: from Gamma in slot 2, two presses pass
		// Epsilon in slot 4 and return to Alpha in slot 0.
		Input.PressKey(KeyCode.V);
		EngineLoop.Step();
		Input.PressKey(KeyCode.V);
		EngineLoop.Step();
		Assert.True(alpha.GetComponent<machineStatus>()._isSpectatorTarget);

		// Free move sets camera type 0 and releases the followed player.
		spectator.SwitchFreeMove();
		Assert.Equal(0, spectator._specterCam._cameraMoveType);
		Assert.False(alpha.GetComponent<machineStatus>()._isSpectatorTarget);

		// Epsilon is removed just after being chosen, and after 0.6 seconds the view is on Gamma.
		// Only the buttons for slots 0 and 2 stay enabled.
		spectator.switchViewP05();
		UnityEngine.Object.Destroy(epsilon);
		EngineLoop.RunFor(0.6f);

		Assert.Equal("Gamma", spectator._playerName.text);
		Assert.Equal(new[] { true, false, true, false, false, false }, Array.ConvertAll(spectator._playerBtns, b => b.isEnabled));
		Assert.Equal("No Player", spectator._playerBtnLabels[1].text);
		Assert.Equal("Gamma", spectator._playerBtnLabels[2].text);
	}

	// The showroom scene: the shown player's main and sub machine, each with its builders and its posing model.
	private static showroomSc Showroom()
	{
		showroomSc show = new GameObject("showroom").AddComponent<showroomSc>();
		show._photonview = show.gameObject.AddComponent<PhotonView>();
		// Index 0 of each array is the main machine and index 1 is the sub machine.
		show._buildMachine = new buildMachine[2];
		show._buildLwep = new buildWeapon[2];
		show._buildRwep = new buildWeapon[2];
		show._buildData = new machineBuildingData[2];
		show._machineStatus = new machineStatus[2];
		show._myAnimControl = new myAnimControl[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject machine = Child(show.gameObject, "machine" + i);
			show._machineStatus[i] = machine.AddComponent<machineStatus>();
			show._buildData[i] = machine.AddComponent<machineBuildingData>();
			show._buildMachine[i] = machine.AddComponent<buildMachine>();
			show._buildMachine[i]._autoBuildLock = true;
			show._buildLwep[i] = Weapon(machine, "wepL", show._machineStatus[i]);
			show._buildRwep[i] = Weapon(machine, "wepR", show._machineStatus[i]);
			myAnimControl anim = show._myAnimControl[i] = machine.AddComponent<myAnimControl>();
			anim._machineStatus = show._machineStatus[i];
			// The weapon systems come from the builders Weapon has just made, so Weapon must run
			// before these lines.
			anim._wepSysL = show._buildLwep[i]._wepSys;
			anim._wepSysR = show._buildRwep[i]._wepSys;
			anim._forcePoseMode = true;
			Fill(anim);
			// _sound exists only after Fill(anim), so it is filled second.
			Fill(anim._sound);
		}
		// Runs after the loop, so the arrays set above are kept, and only the other references are
		// created.
		Fill(show);
		// The base object starts hidden; the test sees it shown after about 1.2 seconds.
		show._baseObj.SetActive(false);
		return show;
	}

	private static buildWeapon Weapon(GameObject machine, string name, machineStatus status)
	{
		// A weapon builder with automatic building locked, whose weapon system is tied to the
		// machine's status.
		buildWeapon build = Child(machine, name).AddComponent<buildWeapon>();
		build._autoBuildLock = true;
		build._wepSys = build.gameObject.AddComponent<weaponSystem>();
		build._wepSys._machineStatus = status;
		return build;
	}

	[Fact]
	public void ShowroomShowsThePlayersMachinesFromTheirPropertiesInTheirPoses()
	{
		Defaults();
		commonVariables._currentPlace = 0;
		// Course 3 comes first, so the maximum lap count is read from the course data for 3, and
		// the skip loads raceC03.
		commonVariables._courseNumbers = new int[] { 3, 0, 0, 0, 0, 0, 0, 0, 0 };
		commonVariables._cpuUsing = new string[] { "", "", "12203", "", "", "" };
		// The main parts code has its last four characters replaced with "0305", and the test
		// checks that main machine 0 shows win pose 5.
		string main = playerParameter._partsCodeMain.Substring(0, playerParameter._partsCodeMain.Length - 4) + "0305";
		OfflineRoom();
		// The player's properties carry the codes the showroom builds from, and "ready" is
		// expected to be reset to false.
		PhotonNetwork.player.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { "ready", true }, { "pcm", main }, { "pcs", playerParameter._partsCodeSub }, { "wlm", playerParameter._wepLCodeMain }, { "wrm", playerParameter._wepRCodeMain }, { "crm", playerParameter._colorMain } });
		showroomSc show = Showroom();
		Animator pose = show._myAnimControl[0].myAnim;
		EngineLoop.RunFor(0.6f);

		Assert.Equal("Tester", show._title.text);
		// Slot 0 is the player, slot 1 has no one and slot 2 holds the CPU from _cpuUsing.
		Assert.Equal(new[] { "Tester", "[cccccc]NO ARTIST[-]", "AI ARTIST" }, Array.ConvertAll(show._playerName, l => l.text)[..3]);
		Assert.Equal(main, show._buildMachine[0]._partsCode);
		Assert.Equal(playerParameter._partsCodeSub, show._buildMachine[1]._partsCode);
		Assert.Equal(playerParameter._wepRCodeMain, show._buildRwep[0]._partsCode);
		Assert.Equal("", show._buildRwep[1]._partsCode);
		Assert.Equal(playerParameter._colorMain, show._buildData[0]._colorCode);
		Assert.Equal(5, show._machineStatus[0]._winPose);
		Assert.Equal(1, show._machineStatus[1]._winPose);
		Assert.Equal(false, PhotonNetwork.player.CustomProperties["ready"]);
		Assert.Equal(int.Parse(singleData._courseData[3, 2]), commonVariables._maxLap);
		// At 0.6 seconds the pose is still 0. At 1.2 seconds it is 5, with animator layer 8 at
		// full weight.
		Assert.Equal(0, pose.GetInteger("pose"));

		EngineLoop.RunFor(0.6f);

		Assert.True(show._baseObj.activeSelf);
		Assert.Equal(5, pose.GetInteger("pose"));
		Assert.Equal(1f, pose.GetLayerWeight(8));
		Assert.Equal(1, show._myAnimControl[1].myAnim.GetInteger("pose"));

		EngineLoop.RunFor(2f);

		// Two seconds later the pose animation is halted at speed 0.
		Assert.Equal(0f, pose.speed);
		Assert.True(myAnimControl._setWpPose);

		// A skip request disables the skip button and, within 1.1 seconds, loads the race scene
		// through the loading scene.
		show.sendSkipRequest();
		EngineLoop.RunFor(1.1f);

		Assert.False(show._skipBtn.isEnabled);
		Assert.Equal("raceC03", commonVariables._loadSceneName);
		Assert.Equal("loading", SceneManager.GetActiveScene().name);
	}

	private static roomInfomation Bar(lobbyMain lobby, string name, string password)
	{
		// A room list entry under the lobby's list parent, with its server name and password,
		// linked back to the lobby.
		roomInfomation bar = Child(lobby._uiRoomListParent.gameObject, name).AddComponent<roomInfomation>();
		bar._roomName_serverside = name;
		bar._roomPassword = password;
		bar._lobbyMain = lobby;
		Fill(bar);
		return bar;
	}

	private static ExitGames.Client.Photon.Hashtable Rules()
	{
		// A complete rule set using the same keys that the room rules test reads back.
		return new ExitGames.Client.Photon.Hashtable { { "rule", 0 }, { "round", 1 }, { "rate", 1000 }, { "rs", true }, { "hnd", true }, { "pass", "" }, { "name", "Open" }, { "mlimit", 3 }, { "max", 6 }, { "spe", true }, { "num", 1 } };
	}
}
