/*
 * Builds the garage scene in code from plain GameObjects and drives it through xUnit tests. The
 * Garage constructor registers part and UI prefabs, then assembles the player's machine, the
 * weapon editor, the builder UI and the design system under inactive roots. It fills every
 * remaining public reference by reflection and only then activates the roots, so the game's own
 * scripts start with everything in place. Open resets the static player and game state first,
 * because the builds read their codes from playerParameter, then runs frames until the machine and
 * both weapons report complete. Each test calls the game's menu and design methods, steps
 * EngineLoop and asserts on components and statics.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The garage scene as machineDesign and machineBuilderUI look it up: the player's machine with its
// connectors and weapons, the builder UI, the paint menu, the save/load panel, and the parts the
// builds load, registered with Resources and the mod's bundles.
public class Garage
{
	/// <summary>
	/// One weapon code for both sides of main and sub; the round-trip test expects CreateWepCodeNew
	/// to write it back unchanged.
	/// </summary>
	public const string Wep = "C3LDE0000101MVCDC1LDA0000101MVPRMVPREDAL";

	public machineDesign Design;

	public machineBuilderUI UI;

	public buildMachine Machine;

	public buildWeapon WepL;

	public buildWeapon WepR;

	public machineStatus Status;

	public machineBuildingData Data;

	public sumbnailLoader Menu;

	public sumbnailLoaderSvld SaveLoad;

	public colorSelect Colors;

	public ParticleSystem Particles;

	public PigeonCoopToolkit.Effects.Trails.SmoothTrail Trail;

	/// <summary>
	/// Holder of the part prefabs, deactivated before any part is added, so no part component runs
	/// on the prefabs themselves.
	/// </summary>
	private GameObject _assets;

	// A machine code: the 38 bases (the ones given, the others empty), then head and pose.
	public static string Code(string head, params (int index, string parts)[] bases)
	{
		string code = string.Empty;
		for (int i = 0; i < 38; i++)
		{
			// FirstOrDefault yields null for an index with no parts, and null concatenates as
			// nothing, so that base is just its EDAL ending; a repeated index keeps its first
			// parts, and indexes outside 0 to 37 are ignored. Code("0101") is EDAL 38 times
			// followed by 0101.
			code += bases.Where(b => b.index == i).Select(b => b.parts).FirstOrDefault() + "EDAL";
		}
		return code + head;
	}

	/// <summary>
	/// Only bases 0, 28 and 29 are filled; the first test expects armor A02_01 under left leg
	/// connector 0, and B02_01 and M02_01 under body connectors 0 and 1.
	/// </summary>
	public static string Machine1 = Code("0102", (0, "A0900201MVCDC1LDJ0001401MVPRMVPR"), (28, "B00002011000MVPR"), (29, "M0000201080B3070MVPR"));

	/// <summary>
	/// Statics outlive each test in the process, so each Open resets them here; PlayerPrefs is
	/// cleared first so no saved value carries into the next garage.
	/// </summary>
	public static void Defaults()
	{
		PlayerPrefs.DeleteAll();
		config._language = 1;
		config._usingDebug = false;
		config._keepSecret = false;
		config._usingCreativeMode = false;
		config._isGameSaving = true;
		ModEngine._runningMod = true;
		ModEngine._usingDebug = false;
		ModEngine._modStaffMode = false;
		ModEngine._modLeadMode = false;
		ModEngine._ExperimentalMechLoader = false;
		ModPlayerParameter._JKRmodCount = 0;
		ModPlayerParameter._modGrade = 10;
		commonVariables._currentPlace = 0;
		ModPartManagment.PartCategories();
		commonVariables._currentSelectedSaveSlot = 0;
		commonVariables._partsCollisionError = 0;
		commonVariables._currentSelectPartsName = string.Empty;
		commonVariables._alwaysRepaintMode = false;
		commonVariables._isSaving = false;
		commonVariables._cv_raceStatus = 0;
		machineDesign._partsSelecting = false;
		machineDesign._presetLoadTrigger = false;
		machineDesign._headRefresh = false;
		ModSaveData._isCustomData = false;
		ModSaveData._isDebugCD = false;
		sumbnailLoaderSvld._currentSelectSlot = 0;
		// Main gets the three-base machine and sub an all-empty one with head 0101; the rename
		// test overwrites the sub code before it switches.
		playerParameter._partsCodeMain = Machine1;
		playerParameter._partsCodeSub = Code("0101");
		playerParameter._wepLCodeMain = Wep;
		playerParameter._wepRCodeMain = Wep;
		playerParameter._wepLCodeSub = Wep;
		playerParameter._wepRCodeSub = Wep;
		playerParameter._colorMain = "100100100080080080040040040100085030020075100";
		playerParameter._colorSub = "000100100080080080040040040100085030020075100";
		playerParameter._machineNameMain = "Main";
		playerParameter._machineNameSub = "Sub";
		playerParameter._wName = string.Empty;
	}

	// A part prefab, kept out of the running scene: partsData with its values, connectors C1..Cn, hit collider with its check.
	private partsData Part(string path, int connectors, Action<partsData> values = null)
	{
		// The prefab's name is the last path segment, so models/parts/main/A02_01 becomes A02_01,
		// the name the tests look up under the connectors.
		GameObject part = Child(_assets, path.Substring(path.LastIndexOf('/') + 1));
		Resources.Register(path, part);
		partsData data = part.AddComponent<partsData>();
		// Connectors are numbered from 1, so a count of 0 leaves an empty array, as head01 and
		// B02_01 get.
		data._connectors = Enumerable.Range(1, connectors).Select(i => Child(part, "C" + i).transform).ToArray();
		data._hitCol = Child(part, "hit");
		// A trigger collider with partsHitCheck, which the collision test drives by sending
		// OnTriggerEnter and OnTriggerExit to it.
		data._hitCol.AddComponent<BoxCollider>().isTrigger = true;
		data._hitCol.AddComponent<partsHitCheck>();
		data._outlines = new GameObject[0];
		// Runs after the defaults, so a caller can replace the trail, connectors or outlines as
		// well as set stats.
		values?.Invoke(data);
		return data;
	}

	private void Parts()
	{
		_assets = new GameObject("assets");
		_assets.SetActive(false);
		Part("models/parts/main/head01", 0);
		partsData armor = Part("models/parts/main/A02_01", 1, d => { d._armor = 200; d._maxWeight = 100; d._corneringForce = 50; });
		// Only the armor gets a renderer with four named materials and a colorChanger; no other
		// part set up here carries paint.
		MeshRenderer mesh = armor.gameObject.AddComponent<MeshRenderer>();
		mesh.materials = new[] { Paint("color1"), Paint("color2"), Paint("color5"), Paint("LCD") };
		armor.gameObject.AddComponent<colorChanger>();
		Part("models/parts/main/J14_01", 2, d => { d._processing = 20; d._lockRange = 10; });
		// The booster's trail starts hidden; the first test expects it active once the build
		// finishes.
		Part("models/parts/main/B02_01", 0, d => { d._bstForce = 40; d._sbstForce = 20; d._trail = Child(d.gameObject, "trail"); d._trail.SetActive(false); });
		partsData motor = Part("models/parts/main/M02_01", 1, d => { d._maxSpeed = 7; d._generation = 2; });
		// The motor gets joint animation with its own Animator; the first test reads its _startVal
		// and actBst after the build.
		partsAnimControl anim = motor.gameObject.AddComponent<partsAnimControl>();
		anim.isJoints = true;
		anim._animator = motor.gameObject.AddComponent<Animator>();
		Part("models/parts/weapon/E01_01", 4, d => { d._wPow = 600; d._wSpd = 100; d._wCapacity = 2; d._wGeneration = 3; d._wUsage = 5; d._isEmitter = true; });
		Part("models/parts/weapon/A01_01", 0, d => { d._wArmor = 4; d._wCooling = 1; });
		Part("models/parts/weapon/J07_02", 1);
		// The other parts of the game's default machine and weapon codes, which the presets build.
		foreach (string name in GameTest.DefaultMachineParts.Where(n => Resources.Load("models/parts/main/" + n) == null))
		{
			Part("models/parts/main/" + name, 5, d => d._trail = Child(d.gameObject, "trail")).gameObject.AddComponent<partsAnimControl>();
		}
		foreach (string name in GameTest.DefaultWeaponParts.Where(n => Resources.Load("models/parts/weapon/" + n) == null))
		{
			Part("models/parts/weapon/" + name, 5);
		}
	}

	private static Material Paint(string name)
	{
		return new Material(Shader.Find("Standard")) { name = name };
	}

	/// <summary>
	/// Passing false keeps the child's local position, rotation and scale at their defaults
	/// relative to the parent.
	/// </summary>
	private static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform, false);
		return child;
	}

	private static T Add<T>(GameObject parent, string name) where T : Component
	{
		return Child(parent, name).AddComponent<T>();
	}

	// Every scene reference the component has and the test did not set: a child object of that name with the component.
	private static void Wire(Component target, GameObject holder)
	{
		// For arrays of engine objects only null slots are filled, named after the field and index
		// such as _rgbSlider0, and a null array is skipped, which is why _rgbSlider and _rgbValues
		// are sized before Wire runs. Single fields are tested with Unity's ==, so a destroyed
		// object counts as empty as well. Fields of any other type are left alone.
		foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type type = field.FieldType;
			if (type.IsArray && typeof(UnityEngine.Object).IsAssignableFrom(type.GetElementType()))
			{
				Array array = (Array)field.GetValue(target);
				if (array == null)
				{
					continue;
				}
				for (int i = 0; i < array.Length; i++)
				{
					if (array.GetValue(i) == null)
					{
						array.SetValue(Make(type.GetElementType(), holder, field.Name + i), i);
					}
				}
			}
			else if (typeof(UnityEngine.Object).IsAssignableFrom(type) && (UnityEngine.Object)field.GetValue(target) == null)
			{
				field.SetValue(target, Make(type, holder, field.Name));
			}
		}
	}

	private static UnityEngine.Object Make(Type type, GameObject holder, string name)
	{
		// A Material needs no GameObject; a GameObject field gets the new child itself, and any
		// other type is added to that child.
		if (type == typeof(Material))
		{
			return new Material(Shader.Find("Standard"));
		}
		GameObject go = Child(holder, name);
		if (type == typeof(GameObject))
		{
			return go;
		}
		Component c = go.AddComponent(type);
		// Tweeners are disabled so they stay still until the game enables them, and the 0.2 s
		// duration makes a played tween end quickly.
		if (c is UITweener tween)
		{
			tween.enabled = false;
			tween.duration = 0.2f;
		}
		return c;
	}

	public Garage()
	{
		// Parts come first, so the prefabs are registered before any build can load them.
		Parts();
		GameObject core = new GameObject("breakartsIIcore");
		// Kept inactive; its children only serve as bundle and Resources entries.
		core.SetActive(false);
		GameObject items = Child(core, "GarageItems");
		// Registered in the core bundle under GarageItems, carrying its reflection probe.
		items.AddComponent<ModGarageItems>()._modProbe = Add<ReflectionProbe>(items, "probe");
		ModPartManagment._coreBundle = new AssetBundle();
		ModPartManagment._coreBundle.Add("GarageItems", items);
		ModPartManagment._partBundle = new AssetBundle();
		ModPartManagment._hdAssets = false;
		UIAtlas atlas = new GameObject("sumbnailAtlas").AddComponent<UIAtlas>();
		atlas.spriteMaterial = new Material(Shader.Find("Unlit/Transparent Colored"));
		for (int i = 0; i < 160; i++)
		{
			atlas.spriteList.Add(new UISpriteData());
		}
		GameObject sumbnail = Child(core, "sumbnail");
		sumbnail.AddComponent<UISprite>().atlas = atlas;
		sumbnail.AddComponent<UIButton>();
		sumbnail.AddComponent<partsSelectBtn>()._unlockLabel = Add<UILabel>(sumbnail, "unlock");
		// The same object serves as both the parts and the weapon thumbnail prefab.
		Resources.Register("UI/sumbnail", sumbnail);
		Resources.Register("UI/sumbnailWep", sumbnail);
		GameObject svld = Child(core, "sumbnailSvld");
		svldSumbBtn slot = svld.AddComponent<svldSumbBtn>();
		slot.selectedObj = Child(svld, "selected");
		slot._dataName = Add<UILabel>(svld, "name");
		slot._dataPic = Add<UITexture>(svld, "pic");
		Resources.Register("UI/sumbnailSvld", svld);

		GameObject lights = new GameObject("lights");
		Child(lights, "Reflection Probe");
		Child(lights, "Directional light");
		Add<Animator>(new GameObject("daiza"), "model");
		// Tagged MainCamera so Camera.main finds it when UI._mainCam is set further down; creating
		// it after that line would leave the field null.
		new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();

		GameObject root = new GameObject("playerAssembly");
		// Stays inactive until the end of the constructor, so no component under it wakes while
		// references are still unset.
		root.SetActive(false);
		GameObject player = Child(root, "Player3");
		Status = player.AddComponent<machineStatus>();
		Data = player.AddComponent<machineBuildingData>();
		GameObject units = Child(player, "allUnits");
		Machine = player.AddComponent<buildMachine>();
		Machine._isMine = true;
		Machine._status = Status;
		Machine._leftLegConnector = Connectors(units, "ll", 10);
		Machine._rightLegConnector = Connectors(units, "rl", 10);
		Machine._leftArmConnector = Connectors(units, "la", 4);
		Machine._rightArmConnector = Connectors(units, "ra", 4);
		Machine._bodyConnector = Connectors(units, "bd", 10);
		Machine._breastCover = Child(units, "breastCover");
		Machine._neck = Child(units, "neck");
		Machine._connectorObj = Add<MeshRenderer>(units, "connector");
		autoCruise cruise = player.AddComponent<autoCruise>();
		cruise.enabled = false;
		cruise._movingPlayer = player.AddComponent<movingPlayer>();
		cruise._movingPlayer.enabled = false;
		Machine._autoCruise = cruise;
		WepL = Weapon(root, "wepL", Status, true, false);
		WepR = Weapon(root, "wepR", Status, false, false);
		Machine._buildWepL = WepL;
		Machine._buildWepR = WepR;
		statusManagement manage = player.AddComponent<statusManagement>();
		manage.enabled = false;
		manage._wepL = WepL._wepSys;
		manage._wepR = WepR._wepSys;
		GameObject effects = Child(units, "effects");
		Particles = Add<ParticleSystem>(effects, "particles");
		Particles.gameObject.AddComponent<effectsColorChanger>()._type = 2;
		Trail = Add<PigeonCoopToolkit.Effects.Trails.SmoothTrail>(effects, "trail");
		Trail.gameObject.AddComponent<effectsColorChanger>()._type = 1;

		GameObject wepObj = new GameObject("weaponAssembly");
		wepObj.SetActive(false);
		// The editor's builder assembles and starts marked complete; Built never checks it, so the
		// tests wait on weapon edits through ModelDataList, the parts count or _currentPlace
		// instead.
		buildWeapon edit = Weapon(wepObj, "wepEdit", Status, true, true);
		edit._isComplete = true;

		GameObject uiRoot = new GameObject("UI Root");
		uiRoot.SetActive(false);
		GameObject vanish = Child(uiRoot, "vanish");
		GameObject container = Child(Child(vanish, "leftSide"), "Container");
		GameObject partsMenu = Child(container, "partsMenu");
		Menu = partsMenu.AddComponent<sumbnailLoader>();
		Menu._scrollview = Child(partsMenu, "scroll");
		Menu._scrollview.AddComponent<UIPanel>();
		// Each side menu gets ten buttons, btn01 to btn10, under a sideMenu child; the paint
		// menu's first five buttons become colorSelect's paint buttons below.
		Buttons(Child(Child(partsMenu, "sideMenu"), "sideMenu"), "btn", 10);
		Buttons(Child(Child(partsMenu, "sideMenuWep"), "sideMenu"), "btn", 10);
		GameObject[] paint = Buttons(Child(container, "paintMenu"), "btn", 8);
		Buttons(Child(container, "saveMenu"), "btn_page", 6);
		GameObject svldPanel = Child(vanish, "svld");
		SaveLoad = svldPanel.AddComponent<sumbnailLoaderSvld>();
		SaveLoad._scrollview = Child(svldPanel, "scroll");
		SaveLoad._scrollview.AddComponent<UIPanel>();
		// The scroll object carries both a UIPanel and the UIScrollView that the loader keeps.
		SaveLoad._svScrollView = SaveLoad._scrollview.AddComponent<UIScrollView>();

		GameObject builder = Child(uiRoot, "BuilderUI");
		UI = builder.AddComponent<machineBuilderUI>();
		GameObject system = new GameObject("system");
		system.SetActive(false);
		Design = system.AddComponent<machineDesign>();
		Colors = system.AddComponent<colorSelect>();
		Colors._buildData = Data;
		Colors._paintBtns = paint.Take(5).Select(b => b.GetComponent<UIButton>()).ToArray();
		Colors._rgbSlider = new UISlider[3];
		Colors._rgbValues = new UILabel[3];
		// Runs after the explicit settings, so it only fills what is still empty, creating the
		// rest under vanish.
		Wire(Colors, vanish);

		UI._machineDesign = Design;
		UI._status = Status;
		UI._bData = Data;
		UI._vanishUI = vanish;
		// Index 0 is the main icon and 1 the sub icon; the switch test expects index 1 active
		// while the sub machine is shown.
		UI._mainSubIcons = new[] { Child(vanish, "main"), Child(vanish, "sub") };
		UI._alertLockBtns = new UIButton[] { Add<UIButton>(vanish, "btnSave") };
		UI._moduleLimitAlertTexts = new[] { Child(vanish, "limitMachine"), Child(vanish, "limitWeapon") };
		UI._currentAnimEnabledMarker = new GameObject[0];
		// Eight entries, motion0 to motion7, each with an animTime of 4.
		UI._motionCondition = Enumerable.Range(0, 8).Select(i => new machineBuilderUI.MotionCondition { motionName = "motion" + i, animTime = 4 }).ToArray();
		UI._cameraSettingPanel = Hidden(uiRoot, "currentCamSetting");
		UI._mainCam = Camera.main;
		UI._machineNameInput = Hidden(vanish, "nameInput");
		UI._wepNameInput = Hidden(vanish, "wepNameInput");
		UI._helpPanel = Hidden(vanish, "help");
		UI._loadingObj = Hidden(uiRoot, "loading");
		Wire(UI, vanish);
		// Wire has filled the empty label slots by now, so each label can take a TweenAlpha,
		// disabled until played.
		foreach (UILabel label in UI._weaponStatusLabels)
		{
			label.gameObject.AddComponent<TweenAlpha>().enabled = false;
		}
		// Slots follow the order of rows, not the bars' own order: slot 2 scales bar 6 and slot 17
		// bar 11. Each bar from 0 to 19 appears once, so _machineStatusBars needs at least 20
		// entries.
		int[] rows = { 0, 1, 6, 3, 4, 5, 7, 8, 9, 12, 13, 14, 15, 17, 16, 18, 19, 11, 2, 10 };
		for (int i = 0; i < rows.Length; i++)
		{
			BarScaling bar = UI._machineStatusBars[rows[i]].gameObject.AddComponent<BarScaling>();
			bar._slot = (BarScaling.Slot)i;
			bar._statusRow = rows[i];
			bar.barScaling = UI._machineStatusBars[rows[i]];
		}
		Machine._buildUI = UI;
		Machine._machineDesign = Design;
		edit._machineDesign = Design;
		edit._buildUI = UI;

		Design._buildMachine = Machine;
		Design._buildWepL = WepL;
		Design._buildWepR = WepR;
		Design._buildWepEdit = edit;
		Design._buildData = Data;
		Design._buildUI = UI;
		Design._neck = Machine._neck;
		Design._machineObj = root;
		Design._wepObj = wepObj;
		Design._vanishUI = vanish;
		Design._sumbLoader = SaveLoad;
		Design._detailCamera = Child(uiRoot, "detailCamera");
		Design._detailCamera.AddComponent<Camera>();
		Design._pcStartAndEndObj = new GameObject[0];
		Design._partsConfigWindow = Hidden(vanish, "partsConfig");
		Design._partsConfigWindow2 = Hidden(vanish, "partsConfig2");
		Design._partsConfigWindowAst = Hidden(vanish, "partsConfigAst");
		Design._detailRoot = Hidden(vanish, "detail");
		// Wire creates _svldPanelAlpha, so its value can only be set to zero after this call.
		Wire(Design, vanish);
		Design._svldPanelAlpha.value = 0f;

		// Roots wake in this order, with the design system last, after everything it points at is
		// active.
		root.SetActive(true);
		wepObj.SetActive(true);
		uiRoot.SetActive(true);
		system.SetActive(true);
	}

	private static GameObject[] Connectors(GameObject parent, string name, int count)
	{
		return Enumerable.Range(0, count).Select(i => Child(parent, name + i)).ToArray();
	}

	private static GameObject Hidden(GameObject parent, string name)
	{
		GameObject go = Child(parent, name);
		go.SetActive(false);
		return go;
	}

	// Menu buttons name01, name02...: a button sprite with its label and marker.
	private static GameObject[] Buttons(GameObject parent, string name, int count)
	{
		GameObject[] buttons = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			// ToString("00") numbers from 01, so a count of 6 gives btn_page01 to btn_page06.
			buttons[i] = Child(parent, name + (i + 1).ToString("00"));
			buttons[i].AddComponent<UISprite>();
			buttons[i].AddComponent<UIButton>();
			Add<UILabel>(buttons[i], "Label");
			Add<UISprite>(buttons[i], "marker");
		}
		return buttons;
	}

	/// <summary>
	/// Makes a weapon object: a weaponSystem on the shared status, a buildWeapon with
	/// autoWeaponControl, and a core partsData with four connectors as the assembly root. It also
	/// adds two covers based on the first two core connectors and three connector renderers; only
	/// the editor passes assemble as true.
	/// </summary>
	private static buildWeapon Weapon(GameObject parent, string name, machineStatus status, bool left, bool assemble)
	{
		GameObject go = Child(parent, name);
		weaponSystem system = go.AddComponent<weaponSystem>();
		system._machineStatus = status;
		system._isLeft = left;
		system._isMine = true;
		buildWeapon builder = go.AddComponent<buildWeapon>();
		builder._wepSys = system;
		builder._awc = go.AddComponent<autoWeaponControl>();
		builder._isAssemble = assemble;
		GameObject coreObj = Child(go, "core");
		partsData core = coreObj.AddComponent<partsData>();
		core._connectors = Enumerable.Range(1, 4).Select(i => Child(coreObj, "C" + i).transform).ToArray();
		core._outlines = new GameObject[0];
		builder._rootObj = coreObj;
		builder._cover = new[] { Child(go, "cover1"), Child(go, "cover2") };
		builder._covBase = new[] { core._connectors[0].gameObject, core._connectors[1].gameObject };
		builder._connectorObj = new MeshRenderer[] { Add<MeshRenderer>(go, "c1"), Add<MeshRenderer>(go, "c2"), Add<MeshRenderer>(go, "c3") };
		return builder;
	}

	// The garage opened with the default state, once its first builds have finished.
	public static Garage Open()
	{
		// Must run before the constructor, since activating the roots starts builds from the codes
		// it sets.
		Defaults();
		Garage g = new Garage();
		// Allows up to 1000 frames for the first builds; the extra Step runs one more frame after
		// completion before the test begins.
		Assert.True(EngineLoop.RunUntil(g.Built, 1000));
		EngineLoop.Step();
		return g;
	}

	public bool Built()
	{
		// _fleezeControl must also be back at zero, so builds that finished while controls are
		// still frozen do not count yet.
		return Machine._isComplete && WepL._isComplete && WepR._isComplete && commonVariables._fleezeControl == 0;
	}

	// Frames until the builds started by the code have run and finished.
	public bool Rebuilt()
	{
		// Waiting for Built to turn false first keeps the pre-change state from passing; the
		// result is ignored, so if the build never shows as unfinished within 100 frames, the
		// second wait returns at once.
		EngineLoop.RunUntil(() => !Built(), 100);
		return EngineLoop.RunUntil(Built, 1000);
	}

	public static partsData Prefab(string path)
	{
		// Returns the registered prefab's own partsData, so edits to it change every later build
		// in that garage, as the alert test does with J14_01.
		return Resources.Load<GameObject>(path).GetComponent<partsData>();
	}
}

public class GarageTests : GameTest
{
	[Fact]
	public void TheGarageBuildsTheMachineFromItsCodeAndShowsItsStatus()
	{
		Garage g = Garage.Open();

		// Base parts hang as children of their connectors, and a part's own connectors hold the
		// parts fitted to it, as J14_01 under the armor's first connector shows.
		Transform armor = g.Machine._leftLegConnector[0].transform.GetChild(0);
		Assert.Equal("A02_01", armor.name);
		Assert.Equal(90f, armor.localEulerAngles.z, 3);
		Assert.Equal("J14_01", armor.GetComponent<partsData>()._connectors[0].GetChild(0).name);
		Assert.True(g.Machine._bodyConnector[0].transform.Find("B02_01").GetComponent<partsData>()._trail.activeSelf);
		partsAnimControl motor = g.Machine._bodyConnector[1].transform.Find("M02_01").GetComponent<partsAnimControl>();
		Assert.Equal(80f, motor._startVal);
		Assert.True(motor.actBst);
		Assert.Equal(2, g.Status._winPose);
		Assert.Equal(8600f, g.Status._currentWeight);
		Assert.Equal(14000f, g.Status._maxWeight);
		Assert.Equal(25800, g.Status._maxHealth);
		Assert.Equal(700f, playerParameter._corneringForce);
		Assert.Equal("Shield Endurance: [33ff00][C][-] 25800", g.UI._machineStatusLabels[0].text);
		Assert.Equal("Data Load: [00ccff][A][-] 9000 / 14000[-]", g.UI._machineStatusLabels[1].text);
		Assert.Equal("Turning Thrust: 700", g.UI._machineStatusLabels[19].text);
		Assert.Equal(string.Empty, g.UI._alertLabel.text);
		Assert.Equal("Main", g.UI._machineName.text);
	}

	[Fact]
	public void CodesWrittenFromTheBuiltMachineAndWeaponsAreTheCodesTheyWereBuiltFrom()
	{
		Garage g = Garage.Open();

		// Writes codes back from the built objects; matching the inputs shows that building and
		// writing round-trip.
		ModPartManagment.CreateMachineAssiCodeNew();
		ModPartManagment.CreateWepCodeNew();

		Assert.Equal(Garage.Machine1, playerParameter._partsCodeMain);
		Assert.Equal(Garage.Wep, playerParameter._wepLCodeMain);
		Assert.Equal(Garage.Wep, playerParameter._wepRCodeMain);

		g.UI.currentlyWeaponDesignL();
		// Three partsData in the weapon assembly mark the editor as built, and the machine object
		// is hidden while a weapon is edited.
		Assert.True(EngineLoop.RunUntil(() => g.Design._wepObj.GetComponentsInChildren<partsData>().Length == 3 && commonVariables._fleezeControl == 0, 500));
		Assert.False(g.Design._machineObj.activeSelf);
		// Clearing the left code shows that rebuildcodeWep rewrites it from the edited weapon
		// before returning to place 2.
		playerParameter._wepLCodeMain = string.Empty;
		g.Design.rebuildcodeWep();
		Assert.True(EngineLoop.RunUntil(() => commonVariables._currentPlace == 2, 500));

		Assert.Equal(Garage.Wep, playerParameter._wepLCodeMain);
		Assert.True(g.Design._machineObj.activeSelf);
	}

	[Fact]
	public void TheAlertsNameTheBrokenRuleAndLockTheButtons()
	{
		Garage g = Garage.Open();
		Transform armor = g.Machine._leftLegConnector[0].transform.GetChild(0);
		Collider armorHit = armor.Find("hit").GetComponent<Collider>();
		Collider jointHit = armor.GetComponent<partsData>()._connectors[0].GetChild(0).Find("hit").GetComponent<Collider>();
		// Each collider is told about the other, as both sides of an overlap would be; Step then
		// lets the UI pick up the alert.
		armorHit.gameObject.SendMessage("OnTriggerEnter", jointHit);
		jointHit.gameObject.SendMessage("OnTriggerEnter", armorHit);
		EngineLoop.Step();

		Assert.True(g.UI._alertList[0]);
		Assert.False(g.UI._mDesignExitBtn.isEnabled);

		armorHit.gameObject.SendMessage("OnTriggerExit", jointHit);
		jointHit.gameObject.SendMessage("OnTriggerExit", armorHit);
		EngineLoop.Step();

		Assert.False(g.UI._alertList[0]);
		Assert.True(g.UI._mDesignExitBtn.isEnabled);

		// Clearing the design leaves a 2000 weight, below the 8000 minimum, which locks both the
		// exit button and the save button.
		g.Design.machineDesignInitialize();
		Assert.True(g.Rebuilt());
		EngineLoop.Step();

		Assert.Equal(2000f, g.Status._currentWeight);
		Assert.Equal("[Minimum required data load of 8000]\n", g.UI._alertLabel.text);
		Assert.False(g.UI._mDesignExitBtn.isEnabled);
		Assert.False(g.UI._alertLockBtns[0].isEnabled);

		// Raising J14_01's stats on its prefab makes Machine1 heavier than its maximum; this alert
		// leaves exit enabled but still locks saving.
		Garage.Prefab("models/parts/main/J14_01")._etc = 400;
		Garage.Prefab("models/parts/main/J14_01")._energyCapcity = 100;
		g.Machine._partsCode = Garage.Machine1;
		g.Design.initBuild();
		Assert.True(g.Rebuilt());
		EngineLoop.Step();

		Assert.Equal(16100f, g.Status._currentWeight);
		Assert.Equal("[Data Load exceeds maximum limit]\n", g.UI._alertLabel.text);
		Assert.True(g.UI._mDesignExitBtn.isEnabled);
		Assert.False(g.UI._alertLockBtns[0].isEnabled);
	}

	[Fact]
	public void CodesItCannotReadBuildWhatCanBeRead()
	{
		Garage g = Garage.Open();

		// Base 0 holds parts that cannot be loaded and stays empty while base 1 builds; a head of
		// EDAL falls back to head01 and win pose 1.
		g.Machine._partsCode = Garage.Code("EDAL", (0, "X0000201MVPR"), (1, "A0000201MVPR"));
		// The left weapon code stops partway and the right one is not a code at all; the left
		// keeps what was read before the cut, the right only its core and zero weight.
		g.WepL._partsCode = "C3LDE0000101MVCDC1";
		g.WepR._partsCode = "barrac gamers";
		g.Machine._rebuildSw = true;
		g.WepL._rebuildSw = true;
		g.WepR._rebuildSw = true;
		Assert.True(g.Rebuilt());

		Assert.Equal(0, g.Machine._leftLegConnector[0].transform.childCount);
		Assert.Equal("A02_01", g.Machine._leftLegConnector[1].transform.GetChild(0).name);
		Assert.Equal("head01", machineDesign._currentSelectHead);
		Assert.Equal(1, g.Status._winPose);
		Assert.Equal(new[] { "core", "E01_01" }, g.WepL.ModelDataList.Select(p => p.name));
		Assert.Single(g.WepR.ModelDataList);
		Assert.Equal(0f, g.WepR._wepSys._wepWeight);
	}

	[Fact]
	public void APartPickedInTheMenuIsHeldAndALockedGradeIsNot()
	{
		Garage g = Garage.Open();
		g.UI.currentlyMachineDesign();
		g.Menu.loadMachineArmor();
		Transform thumbnails = g.Menu._scrollview.transform;
		partsSelectBtn armor = thumbnails.Find("A02_01").GetComponent<partsSelectBtn>();
		// A20_27 is one of the fallback parts registered in Parts; its thumbnail shows the grade
		// that unlocks it.
		partsSelectBtn locked = thumbnails.Find("A20_27").GetComponent<partsSelectBtn>();

		Assert.Equal("UNLOCK GRADE\n36", locked._unlockLabel.text);
		locked.selectParts();
		EngineLoop.Run(10);
		Assert.Equal(string.Empty, commonVariables._currentSelectPartsName);

		armor.selectParts();
		EngineLoop.Run(10);
		// The held part is the only partsData with no parent.
		partsData held = UnityEngine.Object.FindObjectsOfType<partsData>().Single(p => p.transform.parent == null);
		Assert.Equal("A02_01", held.name);
		Assert.Equal("A02_01", commonVariables._currentSelectPartsName);
		Assert.True(commonVariables._markerReady);
		Assert.False(commonVariables._partsCollisionEnable);

		// R drops the held part: it is destroyed, so Unity's == reports it as null, and the
		// selection name is cleared.
		Input.PressKey(KeyCode.R);
		EngineLoop.Run(2);
		Assert.True(held == null);
		Assert.Equal(string.Empty, commonVariables._currentSelectPartsName);
	}

	[Fact]
	public void APresetConfirmedFromThePartsMenuRebuildsTheMachineAndAWeaponPresetTheWeapon()
	{
		Garage g = Garage.Open();
		g.UI.currentlyMachineDesign();
		g.Menu.loadMachinePreset();
		EngineLoop.Step();
		// Picking a preset only opens the confirmation; designPresetSwitch applies it.
		g.Menu._scrollview.transform.Find("preset001").GetComponent<partsSelectBtn>().selectParts();
		EngineLoop.Run(5);
		Assert.True(g.Design._presetConfirmTw.enabled);

		g.Design.designPresetSwitch();
		Assert.True(g.Rebuilt());
		Assert.Equal("Heat", playerParameter._machineNameMain);
		Assert.Equal("T03_01", g.Machine._leftLegConnector[0].transform.GetChild(0).name);

		g.UI.currentlyWeaponDesignL();
		Assert.True(EngineLoop.RunUntil(() => commonVariables._currentPlace == 4 && commonVariables._fleezeControl == 0, 500));
		g.Menu.loadWepPreset();
		EngineLoop.Step();
		g.Menu._scrollview.transform.Find("preset01").GetComponent<partsSelectBtn>().selectParts();
		EngineLoop.Run(5);
		g.Design.designPresetSwitch();
		// Eleven entries in the editor's model list show that the weapon preset was built.
		Assert.True(EngineLoop.RunUntil(() => g.Design._buildWepEdit.ModelDataList.Count == 11 && commonVariables._fleezeControl == 0, 500));
	}

	[Fact]
	public void LockedPartsAreNotOfferedAndAreBuiltAsTheStandardPart()
	{
		Garage g = Garage.Open();
		// J50_05 exists only in the mod part bundle, inactive, with armor 500.
		GameObject special = new GameObject("J50_05");
		special.SetActive(false);
		special.AddComponent<partsData>()._armor = 500;
		ModPartManagment._partBundle.Add("J50_05", special);
		g.UI.currentlyMachineDesign();
		g.Menu.loadMachineJointSpecial();
		Transform thumbnails = g.Menu._scrollview.transform;

		Assert.Null(thumbnails.Find("J50_05"));
		Assert.NotNull(thumbnails.Find("M02_01"));
		// A code using it builds the standard part instead, and the neck holds a plain head01
		// clone.
		g.Machine._partsCode = Garage.Code("1201", (0, "J0005005MVPR"));
		g.Design.initBuild();
		Assert.True(g.Rebuilt());
		Assert.Equal(5800, g.Status._maxHealth);
		Assert.Equal("head01(Clone)", g.Machine._neck.transform.GetChild(0).name);
		// The swapped code ends in EDAL0101 rather than the 1201 head it was given.
		Assert.EndsWith("EDAL0101", ModLockedModules.BuildCodeHeadSwapper(g.Machine._partsCode));

		// Staff mode plus PartAccessRefresh unlocks it, so it is offered and builds, raising max
		// health from 5800 to 55800.
		ModEngine._modStaffMode = true;
		ModLockedModules.PartAccessRefresh();
		g.Menu.loadMachineJointSpecial();
		EngineLoop.Step();
		Assert.NotNull(thumbnails.Find("J50_05"));
		g.Design.initBuild();
		Assert.True(g.Rebuilt());
		Assert.Equal(55800, g.Status._maxHealth);
	}

	[Fact]
	public void RenamingAndSwitchingBetweenMainAndSubKeepEachMachine()
	{
		Garage g = Garage.Open();
		// Sub gets a single armor on base 1, so each switch can be checked by which left leg
		// connector holds the armor.
		playerParameter._partsCodeSub = Garage.Code("0101", (1, "A0000201MVPR"));

		g.UI.showRenameBox();
		Assert.True(g.UI._machineNameInput.activeSelf);
		Assert.Equal("Main", g.UI._machineNameInputSc.value);
		g.UI._machineNameInputLabel.text = "Falcon";
		// The new name is typed into the input label before it is submitted.
		g.UI.submitNewName();
		EngineLoop.Step();
		Assert.Equal("Falcon", playerParameter._machineNameMain);
		Assert.Equal("Falcon", g.UI._machineName.text);

		// Switching rebuilds from the other slot's codes and colors; switching back restores the
		// renamed main machine.
		g.UI.switchMainSub();
		Assert.True(g.Rebuilt());
		Assert.False(commonVariables._asmCurrentBuildingIsMain);
		Assert.Equal("Sub", g.UI._machineName.text);
		Assert.True(g.UI._mainSubIcons[1].activeSelf);
		Assert.StartsWith(playerParameter._colorSub, g.Data._colorCode);
		Assert.Equal(0, g.Machine._leftLegConnector[0].transform.childCount);
		Assert.Equal("A02_01", g.Machine._leftLegConnector[1].transform.GetChild(0).name);

		g.UI.switchMainSub();
		Assert.True(g.Rebuilt());
		Assert.True(commonVariables._asmCurrentBuildingIsMain);
		Assert.Equal("Falcon", g.UI._machineName.text);
		Assert.Equal("A02_01", g.Machine._leftLegConnector[0].transform.GetChild(0).name);
	}
}
