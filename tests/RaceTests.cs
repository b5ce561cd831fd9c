/*
 * Runs races end to end through the game's own race code, on scenes made from plain GameObjects.
 * Defaults resets the static race settings; Assets registers part prefabs and an inactive Player3
 * machine prefab and copies its codes into playerParameter. Scene creates the game system, racing
 * UI, checkpoints chk01 to chk11, autopilot targets and course effects, and Race runs Assets then
 * Scene. Frames run through EngineLoop until the race reaches a status, while Cross and Lap move
 * racers by sending checkpoint triggers straight to them. Tests assert on commonVariables,
 * playerParameter, the racers' components and the saved data.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RaceTests : GameTest
{
	// A single race set up as the single play menu leaves it: course 1, two laps, the player and one CPU
	// (the CPU list names three), a record and a prize to win.
	private static void Defaults()
	{
		config._isGameSaving = true;
		config._keepSecret = false;
		config._usingDebug = false;
		config._language = 1;
		config._uiType = 0;
		config._alwaysSpVoice = false;
		config._cameraPositionType = 0;
		config._sSEvol = 8;
		config._gAlwaysSimple = false;
		ModEngine._runningMod = true;
		ModEngine._usingDebug = false;
		ModEngine._ExperimentalMechLoader = false;
		PhotonNetwork.offlineMode = true;
		// Saved prefs are cleared before the race reads them; the result tests then read money and
		// records back from SaveData and PlayerPrefs.
		PlayerPrefs.DeleteAll();
		Directory.CreateDirectory(Application.persistentDataPath + "/save");//the folders the start makes
		Directory.CreateDirectory(Application.persistentDataPath + "/screenshot");
		commonVariables._raceMode = 2;
		commonVariables._isOnline = false;
		commonVariables._currentCourseNumber = 1;
		commonVariables._loadSceneName = "raceC01";
		commonVariables._maxRaceCount = 1;
		commonVariables._raceCurrentProgress = 0;
		commonVariables._maxLap = 2;
		commonVariables._currentRacingPlayerNumbers = 2;
		commonVariables._cpuUsing = new[] { string.Empty, "002", "003", "004", string.Empty, string.Empty };
		commonVariables._cpuLevel = new[] { 6, 6, 6, 6, 6, 6 };
		commonVariables._singleSelectLv = 1;
		commonVariables._singleSelectNum = 1;
		commonVariables._basePrize = 500;
		commonVariables._lockRank = 0;
		commonVariables._useReverseshift = false;
		commonVariables._playerGpPoints = new int[6];
		// Racer names get their index in front, so the player's machine is named 0 followed by
		// this name.
		playerParameter._networkName = "Rowan";
		playerParameter._currentMoney = 1000;
		playerParameter._currentHealth = 1;
		ModTrackManager._beginMachineInstantiation = false;
		ModTrackManager._refreshCruiseTargetsOnce = false;
		ModTrackManager._forceReloadTrigger = false;
		myAnimControl._setWpPose = false;
		racingUI._mesNumber = 0;
		cameraActionControl._forceCameraZoom = false;
		new GameObject("keyAssign").AddComponent<keyAssignSetup>();
		EngineLoop.Step();
		cInput.ResetInputs();
	}

	/// <summary>
	/// Five connectors named connector1 to connector5, the count that both machine and weapon parts
	/// get here.
	/// </summary>
	private static partsData Part(GameObject parent, string name)
	{
		GameObject part = Child(parent, name);
		partsData data = part.AddComponent<partsData>();
		data._connectors = Enumerable.Range(1, 5).Select(i => Child(part, "connector" + i).transform).ToArray();
		return data;
	}

	// The parts that the default machine and weapon codes load, as the parts prefabs hold them: status points,
	// five connectors, a trail on the boosters and the joint animation of the M parts.
	private static void RegisterParts(GameObject holder)
	{
		foreach (string name in DefaultMachineParts)
		{
			partsData data = Part(holder, name);
			data._armor = data._generation = data._corneringForce = data._bstForce = data._sbstForce = 1;
			data._energyCapcity = 3;
			data._maxSpeed = data._maxWeight = 2;
			data._etc = -3;
			if (name.StartsWith("B"))
			{
				// B parts get a hidden trail driven by a trailManager; the camera test expects
				// exactly one on the player's machine and that it emits while boosting.
				data._trail = Child(data.gameObject, "trail");
				data._trail.SetActive(false);
				data._trail.AddComponent<trailManager>()._trail = data._trail.AddComponent<PigeonCoopToolkit.Effects.Trails.SmoothTrail>();
			}
			if (name.StartsWith("M"))
			{
				data.gameObject.AddComponent<partsAnimControl>();
			}
			Resources.Register("models/parts/main/" + name, data.gameObject);
		}
		foreach (string name in DefaultWeaponParts)
		{
			partsData data = Part(holder, name);
			data._wEtc = 3;
			// Every weapon part gets _wEtc 3, and only E parts get power and capacity.
			if (name.StartsWith("E"))
			{
				data._wPow = 1000f;
				data._wCapacity = 3;
			}
			Resources.Register("models/parts/weapon/" + name, data.gameObject);
		}
	}

	// Sets each unset public reference of a scene component: the machine's own scripts (the one on the same object
	// first; the right-hand one for names ending in R), else a new child holding what the field asks for: an engine
	// or UI component, a transform, or an object (hidden until the game shows it).
	private static T Wire<T>(T c, GameObject machine = null) where T : Component
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			// With two or more found, a field ending in R takes the second, so a field such as
			// _buildWepR gets the wepR buildWeapon, because wepR is created after wepL. Without a
			// machine, or for arrays, these fields stay as they are.
			if (type.Assembly == typeof(machineStatus).Assembly || type == typeof(Rigidbody) || type == typeof(PhotonView))
			{
				if (machine != null && !f.FieldType.IsArray && f.GetValue(c) == null)
				{
					Component[] found = c.GetComponent(type) != null ? new[] { c.GetComponent(type) } : machine.GetComponentsInChildren(type, true);
					f.SetValue(c, found.Length > 1 && f.Name.EndsWith("R") ? found[1] : found.FirstOrDefault());
				}
				continue;
			}
			// Abstract types cannot be added and only GameObjects and components can be made, so
			// everything else is skipped.
			if (type.IsAbstract || (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type)))
			{
				continue;
			}
			Func<string, object> make = name =>
			{
				GameObject go = Child(c.gameObject, name);
				// A Transform field gets the new child's own transform, since a Transform cannot
				// be added.
				go.SetActive(type != typeof(GameObject));
				return type == typeof(GameObject) ? go : type == typeof(Transform) ? go.transform : (object)go.AddComponent(type);
			};
			if (!f.FieldType.IsArray)
			{
				// ?? tests plain C# null, so any reference already set is kept.
				f.SetValue(c, f.GetValue(c) ?? make(f.Name));
				continue;
			}
			Array items = (Array)f.GetValue(c);
			// A null or empty array becomes ten slots, and null slots are filled as the field name
			// plus index, such as _wpPos0 to _wpPos9.
			items = items == null || items.Length == 0 ? Array.CreateInstance(type, 10) : items;
			for (int i = 0; i < items.Length; i++)
			{
				items.SetValue(items.GetValue(i) ?? make(f.Name + i), i);
			}
			f.SetValue(c, items);
		}
		return c;
	}

	// The racers' machine "Player3" as the race loads it from the resources: the machine's scripts on its root,
	// the model with the parts connectors and the two weapons, its effects and its camera.
	private static GameObject Machine(GameObject holder)
	{
		GameObject root = Child(holder, "Player3");
		// Tagged Player, but its holder is inactive and FindGameObjectsWithTag returns only active
		// objects, so the prefab does not show up in the mod track test's search.
		root.tag = "Player";
		root.AddComponent<Rigidbody>();
		PhotonView view = root.AddComponent<PhotonView>();
		machineBuildingData data = root.AddComponent<machineBuildingData>();
		// The prefab starts painted with its own main color code.
		data._colorCode = data._colorMain;
		foreach (Type type in new[] { typeof(machineStatus), typeof(machineInitialize), typeof(buildMachine), typeof(movingPlayer), typeof(autoCruise), typeof(aiMaster), typeof(attitudeControl), typeof(statusManagement), typeof(chkPointReceiver), typeof(photonSender), typeof(battleSoundsController), typeof(lockonSystem), typeof(breakExplosion) })
		{
			root.AddComponent(type);
		}
		// Driving and AI scripts start disabled on the prefab; the grand prix test expects
		// aiMaster enabled on the CPU machines once the race runs.
		root.GetComponent<movingPlayer>().enabled = false;
		root.GetComponent<autoCruise>().enabled = false;
		root.GetComponent<aiMaster>().enabled = false;
		GameObject modelBase = Child(root, "modelBase");
		GameObject model = Child(modelBase, "model");
		model.AddComponent<myAnimControl>();
		root.GetComponent<movingPlayer>()._playerModelBase = modelBase;
		root.GetComponent<autoCruise>()._playerModelBase = modelBase;
		buildMachine build = root.GetComponent<buildMachine>();
		build._leftLegConnector = Connectors(model, "leftLeg", 10);
		build._rightLegConnector = Connectors(model, "rightLeg", 10);
		build._leftArmConnector = Connectors(model, "leftArm", 4);
		build._rightArmConnector = Connectors(model, "rightArm", 4);
		build._bodyConnector = Connectors(model, "body", 10);
		build._neck = Child(model, "neck");
		// The camera test expects no guide marker on the racing player's machine.
		guideMarkerManager marker = build._bodyConnector[0].AddComponent<guideMarkerManager>();
		marker._guideMarker = Child(marker.gameObject, "partsConnectGuide");
		marker._guideMarker.AddComponent<MeshFilter>();
		foreach (string side in new[] { "wepL", "wepR" })
		{
			GameObject wep = Child(model, side);
			wep.AddComponent<weaponSystem>()._isLeft = side == "wepL";
			// Each weapon's root part has five connectors and becomes its buildWeapon's root.
			wep.AddComponent<buildWeapon>()._rootObj = Part(wep, "root").gameObject;
			wep.AddComponent<autoWeaponControl>().enabled = false;
		}
		GameObject effects = Child(root, "effects");
		effects.AddComponent<distortionControler>();
		// Rates are 1 to 10, so _rates[1] is 2; the camera test expects particle 1's emission at
		// velocity × 2 × 0.005 + 2, for example 4 at velocity 200.
		effects.AddComponent<particleRateControler>()._rates = Enumerable.Range(1, 10).Select(i => (float)i).ToArray();
		GameObject cam = Child(root, "camera");
		// Both this camera and the break camera are tagged MainCamera; this one starts inactive.
		cam.SetActive(false);
		cam.tag = "MainCamera";
		cameraActionControl camAction = cam.AddComponent<cameraActionControl>();
		camAction._isMain = true;
		camAction.mainCam = cam.AddComponent<Camera>();
		camAction.breakCamera = Child(root, "breakCamera");
		camAction.breakCamera.tag = "MainCamera";
		camAction.breakCamera.AddComponent<Camera>();
		camAction.breakCamera.SetActive(false);
		cam.AddComponent<setCourseCamPreset>();
		root.GetComponent<machineInitialize>()._camera = cam;
		GameObject hitbox = Child(root, "hitbox");
		hitbox.layer = 20;
		hitbox.AddComponent<BoxCollider>();
		view.ObservedComponents.Add(root.AddComponent<PhotonTransformView>());
		view.ObservedComponents.Add(model.AddComponent<PhotonAnimatorView>());
		// ToArray takes the script list before wiring, because Wire adds children and components
		// to the machine as it runs; scripts on inactive children are included.
		foreach (MonoBehaviour script in root.GetComponentsInChildren<MonoBehaviour>(true).Where(s => s.GetType().Assembly == typeof(machineStatus).Assembly).ToArray())
		{
			Wire(script, root);
		}
		// Registered only after wiring, so the prefab carries all those references.
		Resources.Register("Player3", root);
		return root;
	}

	private static GameObject[] Connectors(GameObject model, string name, int count)
	{
		return Enumerable.Range(0, count).Select(i => Child(model, name + i)).ToArray();
	}

	// The race scene: the game system, the racing UI, the checkpoints, the course's autopilot targets and effects.
	private static void Scene()
	{
		GameObject system = new GameObject("gameSystem");
		system.AddComponent<PhotonView>();
		system.AddComponent<forcefeedbackManage>();
		// Wired before use: _debugObj2 and the _wpPos entries exist only after Wire.
		racingSystem race = Wire(system.AddComponent<racingSystem>());
		race._debugObj2.SetActive(false);
		for (int i = 0; i < race._wpPos.Length; i++)
		{
			// Waypoints sit 10 apart in x at z −100, so _wpPos[1] is at (10, 0, −100), where the
			// short race test expects the rival after the result.
			race._wpPos[i].position = new Vector3(10f * i, 0f, -100f);
		}
		GameObject ui = new GameObject("racingUI");
		GameObject container = Child(ui, "Container");
		racingUI racing = ui.AddComponent<racingUI>();
		racing._rootUI01 = Meters(container, "UI01");
		racing._rootUI02 = Meters(container, "UI02");
		racing._uiCommonRoot = Child(container, "Common");
		racing._uiReloadL = Child(racing._uiCommonRoot, "reloadL");
		racing._uiReloadR = Child(racing._uiCommonRoot, "reloadR");
		racing._uiCommonRoot.SetActive(false);
		racing._uiPoslap = Child(ui, "poslap").AddComponent<UILabel>();
		racing._uiPoslapTween = racing._uiPoslap.gameObject.AddComponent<TweenAlpha>();
		GameObject tags = Child(ui, "nameTags");
		racing._playerNameTag = Enumerable.Range(0, 6).Select(i => Child(tags, "tag" + i).transform).ToArray();
		Wire(racing);
		// Wire leaves GameObject children inactive, so the loading object is switched on here; the
		// start test expects it hidden again by the start signal.
		racing._stLoadingObj.SetActive(true);
		for (int i = 1; i <= 11; i++)
		{
			// Names use two digits, chk01 to chk11, the names Cross looks up.
			new GameObject("chk" + i.ToString("d2")).AddComponent<BoxCollider>().isTrigger = true;
		}
		// Courses 7 and up use an untagged autoPilotTargets object, the others a tagged
		// cruiseTargets one; twelve targets sit 50 apart along z.
		GameObject targets = new GameObject(commonVariables._currentCourseNumber >= 7 ? "autoPilotTargets" : "cruiseTargets");
		targets.tag = commonVariables._currentCourseNumber >= 7 ? "Untagged" : "cruiseTargets";
		for (int i = 0; i < 12; i++)
		{
			Child(targets, "target" + i).transform.position = new Vector3(0f, 0f, 50f * i);
		}
		targets.AddComponent<autoCruiseTargetsContainer>();
		Wire(new GameObject("lapEffects").AddComponent<courseLapEffects>());
		new GameObject("energyBonus").AddComponent<courseBonusEffects>()._type = 1;
		// The minimap camera starts disabled; the camera test expects the race to enable it.
		Wire(new GameObject("minimap").AddComponent<minimapCam>())._thisCam.enabled = false;
	}

	// A meter pair of the racing UI (energy and health: a label and two bars each), shown at the start.
	private static GameObject Meters(GameObject container, string name)
	{
		GameObject meters = Child(container, name);
		meters.AddComponent<TweenAlpha>();
		foreach (string meter in new[] { "Energy", "Health" })
		{
			GameObject bar = Child(meters, meter);
			Child(bar, "Label").AddComponent<UILabel>();
			GameObject box = Child(bar, "Container");
			Child(box, "barRight").AddComponent<UISprite>();
			Child(box, "barLeft").AddComponent<UISprite>();
			// The value label is named in lower case, energy or health.
			Child(box, meter.ToLower()).AddComponent<UILabel>();
		}
		// Hidden until the race shows it; the start test expects _rootUI01 active by the start
		// signal.
		meters.SetActive(false);
		return meters;
	}

	// The race's input: the parts, the machine prefab and the player's codes, the mod's bundles.
	private GameObject Assets()
	{
		GameObject assets = new GameObject("assets");
		assets.SetActive(false);
		RegisterParts(assets);
		machineBuildingData codes = Machine(assets).GetComponent<machineBuildingData>();
		// Main and sub both take the prefab's default codes.
		playerParameter._partsCodeMain = playerParameter._partsCodeSub = codes._partsCodeMain;
		playerParameter._wepLCodeMain = playerParameter._wepLCodeSub = codes._wepLCodeMain;
		playerParameter._wepRCodeMain = playerParameter._wepRCodeSub = codes._wepRCodeMain;
		playerParameter._colorMain = codes._colorMain;
		playerParameter._colorSub = codes._colorSub;
		// Fresh empty bundles, so nothing added in an earlier test is found.
		ModPartManagment._partBundle = new AssetBundle();
		ModPartManagment._coreBundle = new AssetBundle();
		// Returns the prefab root, which the grand prix result test copies for its podium.
		return codes.gameObject;
	}

	private void Race()
	{
		// Parts and the machine prefab are registered before the scene exists; the mod track test
		// calls the two itself, with scene loads between them.
		Assets();
		Scene();
	}

	// A racer crosses a checkpoint: the trigger that the checkpoint's collider sends to the machine.
	private static void Cross(GameObject racer, int checkpoint)
	{
		// Sent to the racer, not to the checkpoint, as the racer's own trigger callback; five
		// frames then run before the caller checks the result.
		racer.SendMessage("OnTriggerEnter", GameObject.Find("chk" + checkpoint.ToString("d2")).GetComponent<Collider>());
		EngineLoop.Run(5);
	}

	private static void Lap(GameObject racer)
	{
		// Reads _maxChkPoints at call time, so it follows the course the race set up: with 11 it
		// crosses chk02 to chk11, then chk01 to close the lap.
		for (int i = 2; i <= commonVariables._maxChkPoints; i++)
		{
			Cross(racer, i);
		}
		Cross(racer, 1);
	}

	/// <summary>
	/// Looked up by name on each use.
	/// </summary>
	private static racingUI UI => GameObject.Find("racingUI").GetComponent<racingUI>();

	[Fact]
	public void ShortRaceRunsFromTheStartSignalThroughTheLapsToTheResult()
	{
		Defaults();
		Race();
		// W is held from before the start signal.
		Input.SetKey(KeyCode.W, true);

		Assert.True(EngineLoop.RunUntil(() => commonVariables._raceStartUIstate == 4, 2000));
		racingUI ui = UI;
		Assert.True(ui._stSignObj.activeSelf);
		Assert.False(ui._stLoadingObj.activeSelf);
		Assert.True(ui._rootUI01.activeSelf);
		Assert.Equal(1, commonVariables._cv_raceStatus);
		Assert.Equal(0f, commonVariables._currentVelocity);
		GameObject me = commonVariables._myPlayer;
		GameObject rival = commonVariables._otherPlayers[1];
		// The player is both _myPlayer and racer 0, and racer names carry their index in front.
		Assert.Same(me, commonVariables._otherPlayers[0]);
		Assert.Equal("0Rowan", me.name);
		Assert.Equal("1Water", rival.name);
		Assert.Equal(1200f, playerParameter._maxEnergy);
		Assert.Equal(8500, playerParameter._maxHealth);
		Assert.Equal(1200f, rival.GetComponent<machineStatus>()._maxEnergy);
		Assert.Equal(80f, rival.GetComponent<autoCruise>()._pBstEn);
		Assert.True(rival.GetComponent<autoCruise>()._enebledAutocruise);

		Assert.True(EngineLoop.RunUntil(() => commonVariables._cv_raceStatus == 2, 300));
		EngineLoop.RunFor(2f);
		Input.SetKey(KeyCode.W, false);
		float energy = playerParameter._currentEnergy;
		EngineLoop.Step();
		Assert.True(commonVariables._currentVelocity > 150f);
		// The energy label is energy / 12 rounded down, a percentage of 1200: 1150 shows 95%.
		Assert.Equal(Mathf.FloorToInt(energy / 12f) + "%", ui._ui01EnergyPer.text);
		Assert.Equal("1/2\n1/2", ui._uiPoslap.text);

		// The rival laps first, then the player, so both reach the final lap.
		Lap(rival);
		Lap(me);
		Assert.Equal("2/2\n2/2", ui._uiPoslap.text);
		Assert.Equal("Final Lap", ui._mesLabel.text);
		Assert.True(GameObject.Find("lapEffects").GetComponent<courseLapEffects>()._effectObj[1].activeSelf);
		// The two alternate, the player crossing each checkpoint first.
		for (int i = 2; i <= 11; i++)
		{
			Cross(me, i);
			Cross(rival, i);
		}
		Assert.Equal("1/2\n2/2", ui._uiPoslap.text);
		Cross(me, 1);
		chkPointReceiver clock = me.GetComponent<chkPointReceiver>();
		Assert.Equal(3, commonVariables._cv_raceStatus);
		Assert.True(commonVariables._goalMe);
		// The player's time is stored rounded to hundredths: 83.456 s becomes 83.46.
		Assert.Equal(Mathf.Round(clock._racingTime * 100) * 0.01f, commonVariables._timePlayer[0, 0]);

		Assert.True(EngineLoop.RunUntil(() => ui._resultUI.activeSelf, 1500));
		racingSystem race = GameObject.Find("gameSystem").GetComponent<racingSystem>();
		Assert.Equal(new[] { "Rowan", "Water" }, race._resultPlayerNames.Take(2).Select(l => l.text));
		Assert.Equal(race._wpPos[1].position, rival.transform.position);
		Assert.Equal("YOUR RECORD - 1st", ui._resultRankLabel.text);
		Assert.Equal("Capital: +1500", ui._resultExpLabel.text);
		// Starting money 1000 plus the 1500 capital gives the saved 2500.
		Assert.Equal(2500, SaveData.GetInt("pMoney"));
		Assert.Equal(1, SaveData.GetInt("ur_1_1"));

		ui.exitRace();
		EngineLoop.Step();
		// Leaving loads the loading scene with mainMenu as the next scene name.
		Assert.Equal("loading", SceneManager.GetActiveScene().name);
		Assert.Equal("mainMenu", commonVariables._loadSceneName);
	}

	[Fact]
	public void CheckpointsCountInOrderLapsFromTheLastOneAndRanksByLapThenTime()
	{
		Defaults();
		Race();
		Assert.True(EngineLoop.RunUntil(() => commonVariables._cv_raceStatus == 2, 2000));
		GameObject me = commonVariables._myPlayer;
		GameObject rival = commonVariables._otherPlayers[1];
		chkPointReceiver mine = me.GetComponent<chkPointReceiver>();

		// Crossing chk03 before chk02 does not count, nor does touching the energy bonus collider,
		// so position and lap both stay at 1.
		Cross(me, 3);
		Cross(me, 1);
		me.SendMessage("OnTriggerEnter", GameObject.Find("energyBonus").AddComponent<BoxCollider>());
		Assert.Equal(1, mine._currentPos);
		Assert.Equal(1, mine._currentLap);
		for (int i = 2; i <= 10; i++)
		{
			Cross(me, i);
		}
		// Skipping chk11 keeps the lap at 1 even after chk01; crossing chk11 and then chk01 starts
		// lap 2.
		Cross(me, 1);
		Assert.Equal(10, mine._currentPos);
		Assert.Equal(1, commonVariables._currentLap);
		Cross(me, 11);
		Cross(me, 1);
		Assert.Equal(1, commonVariables._currentPos);
		Assert.Equal(2, commonVariables._currentLap);
		// Player first: the player is on lap 2 and the rival on lap 1.
		Assert.Equal(new[] { 2, 1 }, commonVariables._lapPlayer.Take(2));

		Lap(rival);
		// At equal progress the player, who got there first, stays ahead; once both cross chk02
		// the rival, who crossed first, ranks first and has the lower time at checkpoint 2.
		Assert.Equal(2, rival.GetComponent<machineStatus>()._currentRank);
		Cross(rival, 2);
		Cross(me, 2);
		Assert.Equal(1, rival.GetComponent<machineStatus>()._currentRank);
		Assert.Equal(2, commonVariables._currentRank);
		Assert.True(commonVariables._timePlayer[1, 2] < commonVariables._timePlayer[0, 2]);

		// With _lockRank at 1 the player's rank reads 1, although the rival crossed chk03 first.
		commonVariables._lockRank = 1;
		Cross(rival, 3);
		Cross(me, 3);
		Assert.Equal(1, commonVariables._currentRank);
	}

	[Fact]
	public void GrandPrixRaceRanksFinishersByTimeBeforeTheOthersAndGivesPoints()
	{
		Defaults();
		GameObject menu = new GameObject("singlePlay");
		menu.SetActive(false);
		singleData._currentSelectRace = 1;
		// startGp on an inactive singleData sets up race 1 of the grand prix before the race is
		// built, replacing the lap, checkpoint and racer settings from Defaults.
		menu.AddComponent<singleData>().startGp();
		Race();
		Assert.True(EngineLoop.RunUntil(() => commonVariables._cv_raceStatus == 2, 2000));
		Assert.Equal(1, commonVariables._maxLap);
		Assert.Equal(9, commonVariables._maxChkPoints);
		GameObject me = commonVariables._myPlayer;
		GameObject[] cpus = commonVariables._otherPlayers.Skip(1).ToArray();
		Assert.Equal(new[] { "1Heat", "2Pathfire", "3Burn Harmer", "4Water", "5Emanation Calamity" }, cpus.Select(c => c.name));
		// Each CPU builds 38 main parts from the default machine parts, not counting parts under
		// weapons, plus 11 parts for each weapon.
		Assert.All(cpus, c => Assert.Equal(38, c.GetComponentsInChildren<partsData>().Count(p => DefaultMachineParts.Contains(p.name) && p.GetComponentInParent<buildWeapon>() == null)));
		Assert.All(cpus, c => Assert.All(c.GetComponentsInChildren<buildWeapon>(), w => Assert.Equal(11, w.ModelDataList.Count)));
		Assert.All(cpus, c => Assert.True(c.GetComponent<aiMaster>().enabled && c.GetComponent<autoCruise>()._enebledAutocruise));

		// Racer 1 finishes first: the race reaches status 3 while the player has not yet reached
		// the goal.
		Lap(commonVariables._otherPlayers[1]);
		Assert.Equal(3, commonVariables._cv_raceStatus);
		Assert.False(commonVariables._goalMe);
		// Racer 3 stops after chk07 and racer 2 after chk05, so neither finishes; racer 3 still
		// ranks ahead on progress.
		for (int i = 2; i <= 7; i++)
		{
			Cross(commonVariables._otherPlayers[3], i);
		}
		for (int i = 2; i <= 5; i++)
		{
			Cross(commonVariables._otherPlayers[2], i);
		}
		Lap(me);
		Assert.True(commonVariables._goalMe);

		racingUI ui = UI;
		Assert.True(EngineLoop.RunUntil(() => ui._resultUI.activeSelf, 1500));
		// Points by racer index: player 15, racer 1 25, racer 2 0, racer 3 10; _gpPlayerRanks
		// lists racers 1, 0 and 3 as the top three.
		Assert.Equal(new[] { 15, 25, 0, 10 }, commonVariables._playerGpPoints.Take(4));
		Assert.Equal(new[] { 1, 0, 3 }, commonVariables._gpPlayerRanks);
		Assert.Equal("YOUR RECORD - 2nd", ui._resultRankLabel.text);
		Assert.Equal(string.Empty, ui._resultExpLabel.text);
		Assert.True(ui._gpScoreObj.activeSelf);
		Assert.Equal(new[] { "Heat 25pts", "Rowan 15pts", "Burn Harmer 10pts", "Pathfire 0pts" }, Enumerable.Range(0, 4).Select(i => ui._gpPlayerName[i].text + " " + ui._gpPlayerScore[i].text));
		// This grand prix race pays no capital: the label is empty and money stays at 1000.
		Assert.Equal(1000, playerParameter._currentMoney);

		ui.exitRace();
		EngineLoop.Step();
		// Leaving sets raceC01 as the next scene, with course 1.
		Assert.Equal("raceC01", commonVariables._loadSceneName);
		Assert.Equal(1, commonVariables._currentCourseNumber);
	}

	[Fact]
	public void GrandPrixResultShowsTheTopThreeAndPaysAndSavesThePlayersPlace()
	{
		Defaults();
		// Four racers, the second of two races, base prize 3500 and racers 1, 0 and 3 as the top
		// three; the saved grand prix place starts at 0.
		commonVariables._currentPlace = 1;
		commonVariables._currentRacingPlayerNumbers = 4;
		commonVariables._maxRaceCount = 2;
		commonVariables._basePrize = 3500;
		commonVariables._gpPlayerRanks = new[] { 1, 0, 3 };
		SaveData.SetInt("gp_1_1", 0);
		GameObject machine = Assets();
		machineBuildingData codes = machine.GetComponent<machineBuildingData>();
		string[] names = { "0Rowan", "1Rival", "2Ace", "3Bolt" };
		for (int i = 0; i < 4; i++)
		{
			// Each racer row holds parts, left weapon, right weapon, color and name, in that
			// order, with the same machine for all four.
			string[] data = { codes._partsCodeMain, codes._wepLCodeMain, codes._wepRCodeMain, codes._colorMain, names[i] };
			for (int j = 0; j < 5; j++)
			{
				commonVariables._onlinePlayerBuildingData[i, j] = data[j];
			}
		}
		gpResultSystem result = new GameObject("resultSystem").AddComponent<gpResultSystem>();
		result._resultObj = new GameObject("resultObjects");
		result._resultObj.SetActive(false);
		// Three podium copies of the prefab, marked complete along with their weapons.
		result._Players = Enumerable.Range(0, 3).Select(i => (GameObject)UnityEngine.Object.Instantiate(machine, result._resultObj.transform)).ToArray();
		foreach (GameObject podium in result._Players)
		{
			podium.GetComponent<machineInitialize>()._gpInit = true;
			podium.GetComponent<buildMachine>()._isComplete = true;
			podium.GetComponentsInChildren<buildWeapon>(true).ToList().ForEach(w => w._isComplete = true);
		}
		Wire(result);
		// The connecting object starts on; the test expects the result to hide it.
		result._connectingSysObj.SetActive(true);

		Assert.True(EngineLoop.RunUntil(() => result._resultUI.activeSelf, 1000));

		// Podium order follows _gpPlayerRanks, so the player, racer 0, stands on podium 1 and is
		// the one marked _isMine.
		Assert.Equal(new[] { "Rival", "Rowan", "Bolt" }, result._nameLabel.Take(3).Select(l => l.text));
		Assert.True(result._Players[1].GetComponent<machineInitialize>()._isMine);
		Assert.Equal(38, result._Players[0].GetComponentsInChildren<partsData>().Count(p => DefaultMachineParts.Contains(p.name) && p.GetComponentInParent<buildWeapon>() == null));
		Assert.Equal("Capital: +8750", result._myResultLabel.text);
		Assert.Equal("YOUR RECORD - 2nd", result._myRankLabel.text);
		// Starting money 1000 plus 8750 capital is saved as 9750, and the saved place becomes 2.
		Assert.Equal(9750, SaveData.GetInt("pMoney"));
		Assert.Equal(2, SaveData.GetInt("gp_1_1"));
		Assert.False(result._connectingSysObj.activeSelf);

		result.endRace();
		EngineLoop.Step();
		Assert.Equal("loading", SceneManager.GetActiveScene().name);
		Assert.Equal("mainMenu", commonVariables._loadSceneName);
	}

	/// <summary>
	/// Waits for race status 2 and returns the player's machine.
	/// </summary>
	private static GameObject Started()
	{
		Assert.True(EngineLoop.RunUntil(() => commonVariables._cv_raceStatus == 2, 2000));
		return commonVariables._myPlayer;
	}

	[Fact]
	public void BoostRisesThroughTheAutomaticGearsWhileFastEnoughAndTheBrakeAndSteeringFollowTheKeys()
	{
		Defaults();
		Race();
		GameObject me = Started();
		machineStatus status = me.GetComponent<machineStatus>();
		Input.SetKey(KeyCode.W, true);

		// Held boost climbs through the automatic gears; this waits for gear 3 at a speed above
		// ModEngine.GearSpd[2].
		Assert.True(EngineLoop.RunUntil(() => ModPlayerParameter._currentGear == 3 && commonVariables._currentVelocity > ModEngine.GearSpd[2], 300));
		Assert.Equal(6, ModPlayerParameter._maxGear);
		Input.SetKey(KeyCode.W, false);
		// After W is released, the gear drop starts within 0.6 s while top speed still includes
		// gear 3's bonus; gear 3 holds through 9 s in all and drops to 2 by 9.6 s.
		EngineLoop.RunFor(0.6f);
		Assert.True(ModPlayerParameter._isDroppingGear);
		Assert.Equal(status._calcCruise + ModEngine.GearMultiplier[3], status._maxSpeed, 3);
		EngineLoop.RunFor(8.4f);
		Assert.Equal(3, ModPlayerParameter._currentGear);
		EngineLoop.RunFor(0.6f);
		Assert.Equal(2, ModPlayerParameter._currentGear);

		Input.SetKey(KeyCode.W, true);
		// Boost, brake and right steering at once: the brake takes over from boosting, and
		// steering turns the machine to positive yaw.
		Input.SetKey(KeyCode.S, true);
		Input.SetKey(KeyCode.D, true);
		EngineLoop.Run(3);
		Assert.True(status._animBrake);
		Assert.False(commonVariables._isBoosting);
		Assert.Equal(1f, commonVariables._xAxis);
		Assert.True(me.GetComponent<Rigidbody>().angularVelocity.y > 0f);
	}

	[Fact]
	public void ManualGearsShiftOnTheKeysWithABonusForTheirTiming()
	{
		Defaults();
		Race();
		((GameObject)Resources.Load("models/parts/main/J14_01")).GetComponent<partsData>()._extraAbility = 7;
		// The race builds the machines while Started runs, after J14_01's prefab was given
		// _extraAbility 7, so the built machine counts one manual-shift part.
		machineStatus status = Started().GetComponent<machineStatus>();
		racingUI ui = UI;
		Input.SetKey(KeyCode.W, true);

		// Waits until the shift timer reads _manualTiming while the machine is still in gear 0.
		Assert.True(EngineLoop.RunUntil(() => ModPlayerParameter._manualShiftTimer == ModEngine._manualTiming, 300));
		Assert.Equal(1, ModPlayerParameter._ManualModCount);
		Assert.Equal(0, ModPlayerParameter._currentGear);
		EngineLoop.Step();
		Assert.Equal("[[00ff00]1.00[-]]", ui._UIShiftLeftPercentage.text);
		// Shifting at the timing mark gives a 30 bonus; the next shift, straight after, comes
		// early and gives about −12.
		Input.PressKey(KeyCode.LeftShift);
		EngineLoop.Step();
		Assert.Equal(1, ModPlayerParameter._currentGear);
		Assert.Equal(30f, ModPlayerParameter._manualSpeedBonus);
		Input.PressKey(KeyCode.LeftShift);
		EngineLoop.Step();
		Assert.Equal(2, ModPlayerParameter._currentGear);
		float early = ModPlayerParameter._manualSpeedBonus;
		Assert.InRange(early, -12.5f, -12f);
		EngineLoop.RunFor(0.6f);
		// Both bonuses count: top speed is cruise plus gear 2's multiplier plus 30 plus the early
		// penalty.
		Assert.Equal(status._calcCruise + ModEngine.GearMultiplier[2] + 30f + early, status._maxSpeed, 0.001f);

		// CapsLock shifts down to gear 1, dropping the early shift's penalty while the 30 stays;
		// releasing W returns to gear 0 with no bonus.
		Input.PressKey(KeyCode.CapsLock);
		EngineLoop.RunFor(0.6f);
		Assert.Equal(1, ModPlayerParameter._currentGear);
		Assert.Equal(status._calcCruise + ModEngine.GearMultiplier[1] + 30f, status._maxSpeed, 3);
		Input.SetKey(KeyCode.W, false);
		EngineLoop.RunFor(0.6f);
		Assert.Equal(0, ModPlayerParameter._currentGear);
		Assert.Equal(status._calcCruise, status._maxSpeed, 3);
	}

	[Fact]
	public void BoostsSpendEnergyUntilTheBoostLocksAndTheCourseBonusRefillsIt()
	{
		Defaults();
		Race();
		GameObject me = Started();
		Rigidbody body = me.GetComponent<Rigidbody>();

		// Space alone gives a sideways burst, over 100 in local x, costing 37 to 40 of the 1200
		// energy.
		Input.PressKey(KeyCode.Space);
		EngineLoop.Run(2);
		Assert.True(me.transform.InverseTransformDirection(body.velocity).x > 100f);
		Assert.InRange(playerParameter._currentEnergy, 1160f, 1163f);

		Input.SetKey(KeyCode.W, true);
		EngineLoop.Step();
		Assert.True(commonVariables._isBoosting);
		// Holding W boosts until the boost locks with energy below 40; a sideways burst then
		// barely moves the machine.
		Assert.True(EngineLoop.RunUntil(() => !commonVariables._isBoosting, 600));
		Assert.True(playerParameter._currentEnergy < 40f);
		Input.PressKey(KeyCode.Space);
		EngineLoop.Run(2);
		Assert.True(me.transform.InverseTransformDirection(body.velocity).x < 1f);
		// Boost stays locked through 1.8 s and is back by 2.2 s.
		EngineLoop.RunFor(1.8f);
		Assert.False(commonVariables._isBoosting);
		EngineLoop.RunFor(0.4f);
		Assert.True(commonVariables._isBoosting);

		Input.SetKey(KeyCode.W, false);
		EngineLoop.Step();
		float energy = playerParameter._currentEnergy;
		GameObject bonus = GameObject.Find("energyBonus");
		// The bonus takes the machine's hitbox collider and adds 600 to 603 energy; a second pass
		// stops at the 1200 maximum.
		bonus.SendMessage("OnTriggerEnter", me.transform.Find("hitbox").GetComponent<Collider>());
		EngineLoop.Step();
		Assert.InRange(playerParameter._currentEnergy - energy, 600f, 603f);
		bonus.SendMessage("OnTriggerEnter", me.transform.Find("hitbox").GetComponent<Collider>());
		EngineLoop.Step();
		Assert.Equal(1200f, playerParameter._currentEnergy);
	}

	[Fact]
	public void HitsTakeHealthAndABrokenMachineComesBackAfterSixSeconds()
	{
		Defaults();
		Race();
		statusManagement mine = Started().GetComponent<statusManagement>();
		racingUI ui = UI;

		// 3000 damage takes health from 8500 to 5500; 50 more right after is not taken.
		mine.nonHitDam(3000, false, null);
		EngineLoop.Run(2);
		Assert.Equal(5500, playerParameter._currentHealth);
		Assert.Equal("5500", ui._ui01HealthPer.text);
		Assert.True(commonVariables._uiDam);
		mine.nonHitDam(50, false, null);
		EngineLoop.Step();
		Assert.Equal(5500, playerParameter._currentHealth);

		// Breaking down slows time to 0.2 and hides the meters; time is normal again by 5.5 s, but
		// health returns in full, with the meters, only by 6.5 s, and 3000 damage straight after
		// is not taken.
		mine.nonHitDam(6000, false, null);
		EngineLoop.Run(2);
		Assert.Equal(0, playerParameter._currentHealth);
		Assert.Equal(0.2f, Time.timeScale);
		Assert.False(ui._rootUI01.activeSelf);
		EngineLoop.RunFor(5.5f);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, playerParameter._currentHealth);
		EngineLoop.RunFor(1f);
		Assert.Equal(8500, playerParameter._currentHealth);
		Assert.True(ui._rootUI01.activeSelf);
		mine.nonHitDam(3000, false, null);
		EngineLoop.Step();
		Assert.Equal(8500, playerParameter._currentHealth);

		// Breaking the rival with the second argument true sets _uiHit and shows the broken-down
		// message.
		commonVariables._otherPlayers[1].GetComponent<statusManagement>().nonHitDam(9000, true, null);
		EngineLoop.Run(3);
		Assert.Equal(0, commonVariables._otherPlayers[1].GetComponent<machineStatus>()._currentHealth);
		Assert.True(commonVariables._uiHit);
		Assert.Equal("Water has broken down!", ui._mesLabel.text);
	}

	[Fact]
	public void ModTrackRaceWaitsForItsTrackSceneAndSetsUpDistrict72()
	{
		Defaults();
		commonVariables._currentCourseNumber = 7;
		commonVariables._loadSceneName = "raceC07";
		// raceC01 loads first with raceC07 added on top; the test expects raceC07 to become the
		// active scene and raceC01 to unload.
		SceneManager.LoadScene("raceC01");
		SceneManager.LoadScene("raceC07", LoadSceneMode.Additive);
		EngineLoop.Step();
		Assets();
		Texture2D road = new Texture2D(4, 4);
		// The core bundle holds the road texture under C07_color01; the test later finds it as the
		// Road material's _BumpMap.
		ModPartManagment._coreBundle.Add("C07_color01", road);
		Scene();
		Material[] ground = { new Material(Shader.Find("Standard")) { name = "Road" }, new Material(Shader.Find("Standard")) { name = "BuildingRoof" } };
		// Without District72 and initModdedTrack, no active Player-tagged racer appears in 100
		// frames.
		EngineLoop.Run(100);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Player"));

		new GameObject("District72").AddComponent<MeshRenderer>().sharedMaterials = ground;
		new GameObject("trackInit").AddComponent<initModdedTrack>();
		Started();

		Assert.Equal(9, commonVariables._maxChkPoints);
		Assert.Equal("raceC07", SceneManager.GetActiveScene().name);
		Assert.False(SceneManager.GetSceneByName("raceC01").isLoaded);
		Assert.Same(road, ground[0].GetTexture("_BumpMap"));
		// The roof material turns grey at 150, and the skybox uses a cubemap shader.
		Assert.Equal(new Color32(150, 150, 150, 255), (Color32)ground[1].color);
		Assert.Equal("Skybox/Cubemap", RenderSettings.skybox.shader.name);
		Assert.True(ModTrackManager.CheckModScene("raceC07"));
		Assert.False(ModTrackManager.CheckModScene("raceC01"));
		// Course 7 uses autoPilotTargets, and the rival steers for target0 first.
		Assert.True(EngineLoop.RunUntil(() => commonVariables._otherPlayers[1].GetComponent<autoCruise>()._lastTarget == GameObject.Find("autoPilotTargets/target0").transform, 100));
	}

	[Fact]
	public void CameraTrailsEffectsAndSoundsFollowTheMachine()
	{
		Defaults();
		Race();
		GameObject me = Started();
		cameraActionControl cam = me.GetComponentInChildren<cameraActionControl>();
		distortionControler distortion = me.GetComponentInChildren<distortionControler>();
		particleRateControler particles = me.GetComponentInChildren<particleRateControler>();
		battleSoundsController sound = me.GetComponent<battleSoundsController>();
		trailManager[] trails = me.GetComponentsInChildren<trailManager>();
		Assert.True(GameObject.Find("minimap").GetComponent<minimapCam>()._thisCam.enabled);
		// Checked right after the start: the course camera preset and particles, no guide marker,
		// a boost start volume of 0.8, a field of view of 75 and one idle trail.
		Assert.Equal(0.04f, cam.GetComponent<setCourseCamPreset>()._grading.eyeAdaptation.middleGrey);
		Assert.True(cam.GetComponent<setCourseCamPreset>()._corseParticle[0].activeSelf);
		Assert.Null(me.GetComponentInChildren<guideMarkerManager>());
		Assert.Equal(0.8f, sound._bstStart.volume);
		Assert.Equal(75f, cam.mainCam.fieldOfView);
		Assert.Single(trails);
		Assert.DoesNotContain(trails, t => t._trail.Emit);

		// Two seconds of boosting widen the view to about 90 and start the trails and distortion,
		// while the one-shot force feedback goes from about 0.5 back to 0.
		Input.SetKey(KeyCode.W, true);
		EngineLoop.Run(2);
		Assert.True(sound._bstStart.isPlaying);
		Assert.Equal(0.5f, forcefeedbackManage._powOneshot, 1);
		EngineLoop.RunFor(2f);
		Assert.All(trails, t => Assert.True(t._trail.Emit));
		Assert.InRange(cam.mainCam.fieldOfView, 89f, 92f);
		Assert.Equal(0.8f, sound._bstLoop.volume);
		Assert.True(distortion._2ndDist.enableEmission);
		Assert.Equal(200, distortion._spdFrontParticle.particleCount);
		Assert.Equal(0f, forcefeedbackManage._powOneshot);
		Assert.Equal(commonVariables._currentVelocity * particles._rates[1] * 0.005f + particles._rates[1], particles._particles[1].emissionRate, 1);

		Input.SetKey(KeyCode.W, false);
		// V sets the camera position type to 1 and moves the pivot under the second parent;
		// without boost the view narrows back to about 75.
		Input.PressKey(KeyCode.V);
		EngineLoop.RunFor(1f);
		Assert.InRange(cam.mainCam.fieldOfView, 74f, 75f);
		Assert.False(distortion._2ndDist.enableEmission);
		Assert.Equal(1, config._cameraPositionType);
		Assert.Same(cam._parents[1], cam.pivotObj.transform.parent);
	}

	[Fact]
	public void TimeAttackClockLosesTenSecondsPerBrokenTargetAndRanksAgainstTheOfflineRecords()
	{
		Defaults();
		// Time attack on course 2: three laps, two target CPUs, offline records of 5.00 and 60.00
		// with the other slots at 9999, and a base prize of 1000.
		commonVariables._raceMode = 3;
		commonVariables._currentCourseNumber = 2;
		commonVariables._maxLap = 3;
		commonVariables._currentRacingPlayerNumbers = 3;
		commonVariables._cpuUsing = new[] { string.Empty, "101", "102", string.Empty, string.Empty, string.Empty };
		commonVariables._defaultPositions = "0204";
		commonVariables._offlineTatkSelectNum = 2;
		commonVariables._offlineTatkPlayerName = "Rowan";
		commonVariables._offlineTatkData = new[,] { { "Ace", "5.00" }, { "Bee", "60.00" }, { string.Empty, "9999" }, { string.Empty, "9999" }, { string.Empty, "9999" } };
		commonVariables._basePrize = 1000;
		playerParameter._currentGrade = 3;
		Race();
		GameObject me = Started();
		GameObject target = commonVariables._otherPlayers[1];
		racingUI ui = UI;
		Assert.Equal(3400, target.GetComponent<machineStatus>()._currentHealth);

		EngineLoop.RunFor(1f);
		Assert.Equal(commonVariables._tatkTime.ToString("f2"), ui._info2label.text);
		target.GetComponent<statusManagement>().nonHitDam(9000, true, null);
		float time = commonVariables._tatkTime;
		EngineLoop.Step();
		// Breaking a target takes 10 s off the clock, which then runs on by one 0.02 s step: a
		// clock at 12.00 reads 2.02.
		Assert.Equal(time - 10f + 0.02f, commonVariables._tatkTime, 3);
		EngineLoop.RunFor(6f);
		// After 6 s the broken target is destroyed, so Unity's == reports it as null.
		Assert.True(commonVariables._otherPlayers[1] == null);
		Cross(commonVariables._otherPlayers[2], 2);
		// The other target's crossing of chk02 puts it at position 1.
		Assert.Equal(1, commonVariables._otherPlayers[2].GetComponent<chkPointReceiver>()._currentPos);
		EngineLoop.RunFor(10f);
		for (int lap = 0; lap < 3; lap++)
		{
			Lap(me);
		}
		Assert.Equal(3, commonVariables._cv_raceStatus);
		time = commonVariables._tatkTime;

		Assert.True(EngineLoop.RunUntil(() => ui._resultUI.activeSelf, 1500));
		// The player's time lands between the 5.00 and 60.00 records, giving rank 2, and the saved
		// names shift to put the player second.
		Assert.Equal("Rank: 2 (" + time.ToString("f2") + "s)", ui._resultRankLabel.text);
		Assert.Equal("Capital: +3000", ui._resultExpLabel.text);
		Assert.Equal(new[] { "Ace", "Rowan", "Bee" }, Enumerable.Range(1, 3).Select(i => PlayerPrefs.GetString("otak_name_2_" + i)));
		// The saved time is the clock rounded to two decimals.
		Assert.Equal(float.Parse(time.ToString("f2")), PlayerPrefs.GetFloat("otak_time_2_2"));
	}
}
