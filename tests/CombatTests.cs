/*
 * Builds a small race scene by hand and drives the game's combat through it: weapons built from a
 * parts code, lock-on, heat and energy limits, blades, special bullets, breakables, assists and
 * self-destruct. Race resets the shared static state and comes first in every test. WeaponParts,
 * Blast and Prefab then register prefab assets, and Player, Machine, Weapon and Assist assemble
 * racers from components, wiring the references a scene would hold. Tests advance time with
 * EngineLoop, press keys through Input, and read results from machine fields and the static
 * commonVariables. Shoot and Hit stand in for the trigger and the physics contact, so single shots
 * can be checked.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class CombatTests : GameTest
{
	/// <summary>
	/// Passed whole to the weapon builder and never taken apart here; WeaponParts registers the
	/// prefabs the build is expected to load for it.
	/// </summary>
	private const string WeaponCode = "C3LDE0000101MVCDC1LDA0000101EDAL";

	/// <summary>
	/// Created on first use by Asset; xUnit makes a new class instance per test, so each test gets
	/// its own holder.
	/// </summary>
	private GameObject _assets;

	/// <summary>
	/// Static game state outlives a test, so every test calls this first to get a running offline
	/// race with known settings.
	/// </summary>
	private static void Race()
	{
		commonVariables.initVarBeforeRace();
		commonVariables._currentPlace = 1;
		commonVariables._cv_raceStatus = 2;
		commonVariables._raceMode = 2;
		commonVariables._fleezeControl = 0;
		commonVariables._buildRefreshing = 0;
		config._gBaseQuality = 1;
		config._gBreakEffects = true;
		config._usingDebug = false;
		ModEngine._runningMod = true;
		ModEngine.AdjustBaseData();
		ModPlayerParameter._canZoomSnipe = false;
		ModPlayerParameter._isZoomed = false;
		vanishHex._forceHexEffect = false;
		// The lock test depends on these two values: a machine 300 away is in range and one 400
		// away is not, and a full lock is expected 100/120 s after a target is taken.
		playerParameter._lockonRange = 370f;
		playerParameter._processingSpeed = 120f;
		// Offline mode lets the PhotonView and sender components run without a server.
		PhotonNetwork.offlineMode = true;
		new GameObject("keys").AddComponent<keyAssignSetup>();
	}

	// An asset: kept out of the running scene until the game makes a copy of it.
	private GameObject Asset(string name)
	{
		if (_assets == null)
		{
			// The holder is inactive, so every asset under it stays out of play and is skipped by
			// FindObjectsOfType and by Bullets().
			_assets = new GameObject("assets");
			_assets.SetActive(false);
		}
		return Child(_assets, name);
	}

	private GameObject Prefab(string path)
	{
		// Example: "models/parts/weapon/E01_01" gives an asset named "E01_01", registered under
		// the full path; the mine test reads one back with Resources.Load.
		GameObject asset = Asset(path.Substring(path.LastIndexOf('/') + 1));
		Resources.Register(path, asset);
		return asset;
	}

	// A blast the game loads by name: it goes off where it touches the ground.
	private void Blast(string path, float radius)
	{
		nonHitBombSystem blast = Prefab(path).AddComponent<nonHitBombSystem>();
		blast._fireLight = blast.gameObject.AddComponent<Light>();
		blast._mainBomb = Child(blast.gameObject, "bomb");
		blast._myRigid = blast.gameObject.AddComponent<Rigidbody>();
		// The grenade blast is registered with radius 0, yet its copy is expected to have radius
		// 9.2, so the game sets the radius on the copy.
		blast._radius = radius;
	}

	private static void Ground(GameObject blast)
	{
		// Nothing moves the blast onto a collider, so a layer-10 collider is handed to
		// OnTriggerEnter directly; the three frames let the explosion deal its damage before the
		// test reads health.
		GameObject ground = new GameObject("ground");
		ground.layer = 10;
		blast.SendMessage("OnTriggerEnter", ground.AddComponent<BoxCollider>());
		EngineLoop.Run(3);
	}

	// A racer as the race scene holds it: body, status, damage, network sender, sounds, units and its lock-on point.
	private static machineStatus Machine(string name, int number, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		machineStatus status = go.AddComponent<machineStatus>();
		// The number indexes _otherPlayers and matches the digit that starts each machine's name;
		// a bullet fired by "0Player" is named "BLT_0Player".
		status._myNumber = number;
		status.statusLoader();
		status._photonview = go.AddComponent<PhotonView>();
		go.AddComponent<machineBuildingData>()._colorCode = "100100100080080080040040040100085030020075100";
		go.AddComponent<machineInitialize>()._machineStatus = status;
		photonSender sender = go.AddComponent<photonSender>();
		sender._pv = status._photonview;
		sender._ptv = go.AddComponent<PhotonTransformView>();
		sender._myRigid = go.AddComponent<Rigidbody>();
		sender._myRigid.mass = 1300f;
		sender._status = status;
		battleSoundsController sound = go.AddComponent<battleSoundsController>();
		// Fills every public AudioSource field of battleSoundsController, however many it has, so
		// no sound field is left null.
		foreach (FieldInfo f in typeof(battleSoundsController).GetFields().Where(f => f.FieldType == typeof(AudioSource)))
		{
			f.SetValue(sound, go.AddComponent<AudioSource>());
		}
		sound._status = status;
		statusManagement manage = go.AddComponent<statusManagement>();
		manage._machineStatus = status;
		manage._myRigid = sender._myRigid;
		manage._sender = sender;
		manage._sound = sound;
		manage._prc = go.AddComponent<particleRateControler>();
		// Six particle children, matching the six rates on the next line.
		manage._prc._particles = Enumerable.Range(0, 6).Select(i => Child(go, "particle" + i).AddComponent<ParticleSystem>()).ToArray();
		manage._prc._rates = new float[6];
		manage._prc._status = status;
		manage._autoCruise = go.AddComponent<autoCruise>();
		manage._autoCruise.enabled = false;
		Child(go, "allUnits");
		// Bullets aim at this child, one unit above the body: a rival at (0,0,100) is aimed at
		// (0,1,100).
		Child(go, "lockTarget").transform.localPosition = Vector3.up;
		commonVariables._otherPlayers[number] = go;
		return status;
	}

	private static machineStatus Player()
	{
		// The player is number 0 at the origin, and rivals placed along +z are ahead of it.
		machineStatus player = Machine("0Player", 0, Vector3.zero);
		player.GetComponent<statusManagement>()._isMine = true;
		player.GetComponent<machineInitialize>()._isMine = true;
		player.GetComponent<autoCruise>()._enebledAutocruise = false;
		// Only the player gets a lock-on system here; the lock test adds one to a CPU machine
		// itself.
		lockonSystem lockon = player.gameObject.AddComponent<lockonSystem>();
		lockon._isMine = true;
		lockon._machineStatus = player;
		player._myAnim = player.gameObject.AddComponent<myAnimControl>();
		// The animation control is disabled, and the blade test reads the Animator's "bld" integer
		// directly.
		player._myAnim.enabled = false;
		player._myAnim.myAnim = player.gameObject.AddComponent<Animator>();
		player._myAnim._playerModelInner = Child(player.gameObject, "model");
		commonVariables._myPlayer = player.gameObject;
		return player;
	}

	// The parts of WeaponCode (an emitter with its muzzle and a barrel on it that the muzzle moves to), its bullet and flash.
	private partsData WeaponParts()
	{
		GameObject emitter = Prefab("models/parts/weapon/E01_01");
		partsData e = emitter.AddComponent<partsData>();
		e._isEmitter = true;
		// The emitter's stats feed the built weapon; tests change them through the returned
		// emitter, and they must do so before calling Weapon.
		e._connectors = new[] { Child(emitter, "c1").transform };
		e._miscObj = Child(emitter, "mouse");
		e._miscObj.AddComponent<moveMouse>()._obj = emitter;
		e._wPow = 2000f;
		e._wSpd = 300f;
		e._wTime = 3f;
		e._wBulletSize = 1f;
		e._wBulletWeight = 0.1f;
		e._wHeatCoe = 0.5f;
		e._wCooling = 50;
		e._wGeneration = 20;
		e._wCapacity = 10;
		e._wHomingHalf = 1;
		GameObject barrel = Prefab("models/parts/weapon/A01_01");
		partsData b = barrel.AddComponent<partsData>();
		b._connectors = new[] { Child(barrel, "c1").transform };
		b._miscObj = Child(barrel, "end");
		// The barrel's end sits 2 units ahead, so with the weapon 1 unit right of a machine at the
		// origin, a shot starts at (1,0,2).
		b._miscObj.transform.localPosition = new Vector3(0f, 0f, 2f);
		b._wAddPow = 10;
		GameObject bullet = Prefab("models/bullets/bullet02");
		bulletSystem shot = bullet.AddComponent<bulletSystem>();
		shot._myRigid = bullet.AddComponent<Rigidbody>();
		shot._myCollision = Child(bullet, "collision");
		shot._myCollision.AddComponent<SphereCollider>();
		// The collision child stays inactive; Hit finds its collider by including inactive
		// children.
		shot._myCollision.SetActive(false);
		shot._bombEffectObj = Asset("bomb").AddComponent<bombSystem>().gameObject;
		GameObject flash = Prefab("effects/wepFlash");
		flash.AddComponent<ParticleSystem>();
		// The first test expects an effectsColorChanger under the muzzle after a shot, a copy of
		// this flash.
		flash.AddComponent<effectsColorChanger>()._type = 2;
		Blast("models/bullets/grenade_bomb", 0f);
		return e;
	}

	// The right weapon on the machine, built from its parts code by the machine's weapon builder.
	private static weaponSystem Weapon(machineStatus machine, string code)
	{
		GameObject wep = Child(machine.transform.Find("allUnits").gameObject, "wepR");
		// The right-hand weapon sits 1 unit right of the machine.
		wep.transform.localPosition = Vector3.right;
		weaponSystem sys = wep.AddComponent<weaponSystem>();
		sys._isMine = true;
		sys._machineStatus = machine;
		sys._myRigid = machine.GetComponent<Rigidbody>();
		sys._buildData = machine.GetComponent<machineBuildingData>();
		sys._sender = machine.GetComponent<photonSender>();
		sys._sound = machine.GetComponent<battleSoundsController>();
		// Both the left and right slots of statusManagement point to this one weapon.
		machine.GetComponent<statusManagement>()._wepL = machine.GetComponent<statusManagement>()._wepR = sys;
		buildWeapon build = wep.AddComponent<buildWeapon>();
		build._wepSys = sys;
		build._awc = wep.AddComponent<autoWeaponControl>();
		build._rootObj = Child(wep, "root");
		partsData root = build._rootObj.AddComponent<partsData>();
		root._connectors = new[] { "c1", "c2", "c3", "c4" }.Select(c => Child(build._rootObj, c).transform).ToArray();
		// The first two of the root's four connectors are the cover bases.
		build._covBase = new[] { root._connectors[0].gameObject, root._connectors[1].gameObject };
		build._cover = new[] { Child(wep, "cover1"), Child(wep, "cover2") };
		build._connectorObj = new MeshRenderer[3];
		// The code is set last, after every reference the builder reads; the builder then
		// assembles the weapon over the following frames.
		build._partsCode = code;
		// The build counts as done when muzzle 0 has moved under the barrel's "end" child; the
		// test fails if that takes over 200 frames.
		Assert.True(EngineLoop.RunUntil(() => sys._mouse[0] != null && sys._mouse[0].parent.name == "end", 200));
		return sys;
	}

	private static bulletSystem[] Bullets()
	{
		// Leaves out the inactive prefab assets and any bullet that has not finished initialising.
		return Object.FindObjectsOfType<bulletSystem>().Where(b => b.gameObject.activeInHierarchy && b._initFinished).ToArray();
	}

	// Runs until the weapon's next shot and gives its time.
	private static float NextShot(int maxFrames)
	{
		bulletSystem[] before = Bullets();
		// Compares against the snapshot so that bullets already in flight don't count.
		Assert.True(EngineLoop.RunUntil(() => Bullets().Except(before).Any(), maxFrames));
		return Time.time;
	}

	// A shot as the weapon fires it once heat and energy allow.
	private static bulletSystem Shoot(weaponSystem wep)
	{
		bulletSystem[] before = Bullets();
		wep.fireBullet(false);
		// Single throws unless exactly one bullet appears, so a shot held back by heat or energy
		// fails the test here.
		return Bullets().Except(before).Single();
	}

	// The physics engine's part: the bullet flies to the target and their colliders meet.
	private static void Hit(bulletSystem bullet, GameObject target)
	{
		bullet.transform.position = target.transform.position;
		// One step after the move, so the bullet is at the target before the contact is sent.
		EngineLoop.Step();
		target.SendMessage("OnCollisionEnter", new Collision(bullet.GetComponentInChildren<Collider>(true)));
		// Two frames for the damage to apply and the bullet to be removed.
		EngineLoop.Run(2);
	}

	private static breakableObject Breakable(Vector3 position)
	{
		GameObject crate = new GameObject("2Crate");
		// The tag makes the crate a lock-on target, and its name returns as "2Crate (exploded)"
		// when it bursts.
		crate.tag = "breakable";
		crate.transform.position = position;
		return crate.AddComponent<breakableObject>();
	}

	private static assistSystem Assist(machineStatus machine, int key, int type, int count, string bullet)
	{
		// The part is named by key: key 1 is the assist fired with Alpha1.
		GameObject part = Child(machine.transform.Find("allUnits").gameObject, "assist" + key);
		assistSystem assist = part.AddComponent<assistSystem>();
		assist._name = "AST" + type;
		assist._usingKeyNum = key;
		assist._type = type;
		assist._usableNum = count;
		// With a 1 s reload, the mine test reads about 30 to 35 on the reload gauge 0.3 s after a
		// use.
		assist._reloadTime = 1f;
		assist._bulletName = bullet;
		assist._anim = part.AddComponent<Animator>();
		assist._fireEffects = part.AddComponent<ParticleSystem>();
		assist._actSound = part.AddComponent<AudioSource>();
		assist._fireMouse = Child(part, "mouse");
		assist._builtinAmmo = new GameObject[2];
		return assist;
	}

	[Fact]
	public void AWeaponBuiltFromItsCodeLocksOnFiresAndItsBulletDamagesTheRival()
	{
		Race();
		WeaponParts();
		machineStatus player = Player();
		machineStatus rival = Machine("1Rival", 1, new Vector3(0f, 0f, 100f));
		weaponSystem wep = Weapon(player, WeaponCode);

		// The built weapon's power, which becomes the bullet's damage: 20000 full health less 3000
		// leaves 17000.
		Assert.Equal(3000, wep._wepPow[0]);
		Assert.Equal("models/bullets/bullet02", wep._wepBulletName);
		Assert.True(EngineLoop.RunUntil(() => commonVariables._lockProgress >= 1f, 100));
		Assert.Same(rival.gameObject, commonVariables._lockTarget);

		// Holding the right mouse button fires the weapon.
		Input.SetKey(KeyCode.Mouse1, true);
		NextShot(50);
		bulletSystem bullet = Bullets().Single();
		// One more step so the new bullet's position and velocity are set before they are read.
		EngineLoop.Step();

		Assert.Equal("BLT_0Player", bullet.name);
		Assert.True(bullet.transform.position == new Vector3(1f, 0f, 2f), bullet.transform.position.ToString());
		Assert.Equal(3000, bullet._wepPow);
		Assert.Same(rival.transform.Find("lockTarget").gameObject, bullet._targetObj);
		// The expected direction runs from the muzzle (1,0,2) to the rival's lock point (0,1,100):
		// (-1,1,98).
		Assert.True(Vector3.Angle(bullet._myRigid.velocity, new Vector3(-1f, 1f, 98f)) < 0.1f, bullet._myRigid.velocity.ToString());
		Assert.NotNull(wep._mouse[0].GetComponentInChildren<effectsColorChanger>());
		Assert.Equal(1f, commonVariables._wepCoolingVal[1], 0.01f);
		// Energy after one shot: capacity 700 less fire energy 300 is 400 of 700.
		Assert.Equal(400f / 700f, commonVariables._wepEnergyVal[1], 0.01f);

		Hit(bullet, rival.gameObject);

		Assert.Equal(17000, rival._currentHealth);
		Assert.True(commonVariables._uiHit);
		// Unity's == null is true for a destroyed object, so this checks that the bullet is gone
		// after the hit.
		Assert.True(bullet == null);
	}

	[Fact]
	public void HeatAndThenEnergyHoldTheNextShotAndABrokenMachineDoesNotFire()
	{
		Race();
		// The emitter is changed before Weapon builds from it; the weapon still reports a
		// generation of 20.
		WeaponParts()._wGeneration = 2;
		machineStatus player = Player();
		weaponSystem wep = Weapon(player, WeaponCode);
		Assert.Equal(1500f, wep._wepFireHeat);
		Assert.Equal(300f, wep._wepFireEnergy);
		Assert.Equal(500, wep._wepCooling);
		Assert.Equal(20, wep._wepGeneration);
		Assert.Equal(700f, wep._wepCapacity);

		Input.SetKey(KeyCode.Mouse1, true);
		float start = Time.time;
		float first = NextShot(50);
		Assert.Equal(0.5f, first - start, 0.05f);
		EngineLoop.RunFor(1.5f);
		// Both values fit the weapon's stats: 1.5 s of cooling at 500 removes 750 of the 1500
		// heat, leaving 0.5, and energy grows from 400 by 1.5 × 20 to 430.
		Assert.Equal(0.5f, commonVariables._wepCoolingVal[1], 0.01f);
		Assert.Equal(430f / 700f, commonVariables._wepEnergyVal[1], 0.01f);
		Assert.True(player._animReloadR);
		float second = NextShot(500);
		// Heat holds the second shot until all 1500 heat has cooled at 500 per second: 3 s.
		Assert.Equal(3f, second - first, 0.05f);
		float third = NextShot(500);
		// Energy holds the third: at the second shot it is 400 + 3 × 20 − 300 = 160, and reaching
		// 300 again takes 140 / 20 = 7 s.
		Assert.Equal(7f, third - second, 0.05f);

		player._enabledOverride = true;
		Assert.Equal(7.5f, NextShot(500) - third, 0.05f);
		player._enabledOverride = false;
		Input.SetKey(KeyCode.Mouse1, false);
		// Sixteen seconds lets heat and energy recover, so only the zero health can stop the next
		// shot.
		EngineLoop.RunFor(16f);
		player._currentHealth = 0;
		Input.SetKey(KeyCode.Mouse1, true);
		bulletSystem[] before = Bullets();
		Assert.False(EngineLoop.RunUntil(() => Bullets().Except(before).Any(), 50));
		Assert.True(player._animReloadR);
	}

	[Fact]
	public void TheLockTakesTheFarthestLiveMachineAheadInRangeAndFillsAtTheProcessingSpeed()
	{
		Race();
		machineStatus player = Player();
		machineStatus near = Machine("1Near", 1, new Vector3(0f, 0f, 100f));
		machineStatus far = Machine("2Far", 2, new Vector3(0f, 0f, 300f));
		// 400 is beyond the 370 lock-on range set in Race.
		Machine("3OutOfRange", 3, new Vector3(0f, 0f, 400f));
		// About 320 away, so in range, but off to the side, and the test expects it never to be
		// taken.
		Machine("4Aside", 4, new Vector3(200f, 0f, 250f));
		machineStatus behind = Machine("5Behind", 5, new Vector3(0f, 0f, -350f));
		Assert.True(EngineLoop.RunUntil(() => commonVariables._lockTarget != null, 40));
		// Of the two machines ahead and in range, the farther one (300) wins over the nearer one
		// (100).
		Assert.Same(far.gameObject, commonVariables._lockTarget);
		Assert.Same(behind.gameObject, player._lockTargetBehind);
		float locked = Time.time;
		Assert.True(EngineLoop.RunUntil(() => commonVariables._lockProgress >= 1f, 100));
		// Progress fills in 100/120 s, about 0.83 s, at the processing speed of 120 set in Race.
		Assert.Equal(100f / 120f, Time.time - locked, 0.05f);
		Assert.Equal(1f, player._lockProgress);

		// A target whose health drops to zero is dropped, its progress resets to 0, and the nearer
		// machine is taken next.
		far._currentHealth = 0;
		Assert.True(EngineLoop.RunUntil(() => commonVariables._lockTarget == null, 20));
		Assert.Equal(0f, commonVariables._lockProgress);
		Assert.True(EngineLoop.RunUntil(() => commonVariables._lockTarget != null, 20));
		Assert.Same(near.gameObject, commonVariables._lockTarget);

		lockonSystem cpu = behind.gameObject.AddComponent<lockonSystem>();
		cpu._machineStatus = behind;
		cpu._aiMaster = behind.gameObject.AddComponent<aiMaster>();
		cpu._aiMaster.enabled = false;
		cpu._aiMaster._cpuLevel = 10f;
		// The CPU machine is 350 from the player: a 300 range finds no target and 400 does.
		behind._lockonRange = 300f;
		EngineLoop.RunFor(1f);
		Assert.Null(behind._lockTarget);
		behind._lockonRange = 400f;
		Assert.True(EngineLoop.RunUntil(() => behind._lockTarget != null, 30));
		Assert.Same(player.gameObject, behind._lockTarget);

		// Once the player is turned, the machine behind becomes its lock target and the near one
		// becomes the one behind.
		player._isTurned = true;
		Assert.True(EngineLoop.RunUntil(() => commonVariables._lockTarget == behind.gameObject, 40));
		Assert.Same(near.gameObject, player._lockTargetBehind);
	}

	[Fact]
	public void ABladeIsHeldOutPassesThroughTheRivalThenDashesAndGivesTheWeaponsBack()
	{
		Race();
		partsData emitter = WeaponParts();
		// Type 2 makes the weapon a blade; the speed 80 comes back below as the dash velocity.
		emitter._wType = 2;
		emitter._wSpd = 80f;
		bulletSystem blade = Prefab("models/bullets/bullet02_blade").AddComponent<bulletSystem>();
		blade._myRigid = blade.gameObject.AddComponent<Rigidbody>();
		blade.gameObject.AddComponent<BoxCollider>();
		Prefab("models/bullets/blade01_bomb");
		machineStatus player = Player();
		machineStatus rival = Machine("1Rival", 1, new Vector3(0f, 0f, 100f));
		weaponSystem wep = Weapon(player, WeaponCode);
		Assert.Equal("models/bullets/bullet02_blade", wep._wepBulletName);

		Input.SetKey(KeyCode.Mouse1, true);
		NextShot(50);
		bulletSystem swing = Bullets().Single();
		EngineLoop.Step();
		// The blade prefab's box collider is expected to be swapped for a sphere of radius 1.8
		// once it is fired.
		Assert.Equal(1.8f, swing.GetComponent<SphereCollider>().radius);
		Assert.Null(swing.GetComponent<BoxCollider>());
		Assert.True(player._lockLwep && player._lockRwep);
		Assert.Equal(1, player._isBldAtk);
		// While the blade is out the player's layer is 29, and it goes back to 0 when the attack
		// ends.
		Assert.Equal(29, player.gameObject.layer);
		Assert.Equal(1, player._myAnim.myAnim.GetInteger("bld"));
		Hit(swing, rival.gameObject);
		Assert.Equal(17000, rival._currentHealth);
		// The blade deals its 3000 damage and still exists, passing through the rival rather than
		// being spent.
		Assert.True(swing != null);

		EngineLoop.RunFor(0.5f);
		Input.SetKey(KeyCode.Mouse1, false);
		EngineLoop.Step();
		// After the button is let go, the player dashes straight ahead at the emitter speed of 80.
		Assert.True(player.GetComponent<Rigidbody>().velocity == new Vector3(0f, 0f, 80f), player.GetComponent<Rigidbody>().velocity.ToString());
		Assert.Equal(2, player._myAnim.myAnim.GetInteger("bld"));
		EngineLoop.RunFor(1.1f);
		Assert.True(swing == null);
		EngineLoop.RunFor(1f);
		Assert.False(player._lockLwep || player._lockRwep);
		Assert.Equal(0, player._isBldAtk);
		Assert.Equal(0, player.gameObject.layer);
	}

	[Fact]
	public void VirusShotsDoubleTheDamageGrenadesHurtByTheirBlastAndAShotSparesItsOwnerForASecond()
	{
		Race();
		WeaponParts();
		machineStatus player = Player();
		machineStatus rival = Machine("1Rival", 1, new Vector3(0f, 0f, 100f));
		statusManagement manage = rival.GetComponent<statusManagement>();
		weaponSystem wep = Weapon(player, WeaponCode);

		// The value is set only while this one shot is fired, and the bullet carries it as its
		// _errDam flag.
		player._errDam = 34;
		bulletSystem virus = Shoot(wep);
		player._errDam = 0;
		Assert.True(virus._errDam);
		Hit(virus, rival.gameObject);
		// Twice the 3000 power: 20000 − 6000 = 14000.
		Assert.Equal(14000, rival._currentHealth);
		Assert.Equal(6.25f, manage._errDamTimer, 0.1f);
		Hit(Shoot(wep), rival.gameObject);
		// The next plain shot also takes 6000 while the rival's 6.25 s timer is running; 6.5 s are
		// then waited out before the grenade.
		Assert.Equal(8000, rival._currentHealth);

		EngineLoop.RunFor(6.5f);
		wep._wepSpBullet = 1;
		bulletSystem grenade = Shoot(wep);
		Assert.True(grenade._isGrenade);
		Hit(grenade, rival.gameObject);
		// The grenade's impact does no damage itself; its blast of 3000 takes the rival to 5000
		// and leaves the player, 100 away, at full health.
		Assert.Equal(8000, rival._currentHealth);
		nonHitBombSystem blast = Object.FindObjectOfType<nonHitBombSystem>();
		Assert.Equal(3000f, blast._pow);
		Assert.Equal(9.2f, blast._radius, 0.01f);
		Ground(blast.gameObject);
		Assert.Equal(5000, rival._currentHealth);
		Assert.Equal(20000, player._currentHealth);

		wep._wepSpBullet = 0;
		// A plain shot is moved ahead and sent back into its owner.
		bulletSystem own = Shoot(wep);
		own.transform.position = new Vector3(0f, 0f, 20f);
		EngineLoop.Step();
		Hit(own, player.gameObject);
		// No damage and no damage flag within the first second of the shot's life.
		Assert.Equal(20000, player._currentHealth);
		Assert.False(commonVariables._uiDam);
		EngineLoop.RunFor(1f);
		Hit(own, player.gameObject);
		Assert.Equal(17000, player._currentHealth);
		// After a second the owner takes the full 3000, and the copy in playerParameter follows.
		Assert.Equal(17000, playerParameter._currentHealth);
		Assert.True(commonVariables._uiDam);
	}

	[Fact]
	public void ABreakableIsLockedShownWornDownAndBurstsAtZero()
	{
		Race();
		WeaponParts();
		machineStatus player = Player();
		weaponSystem wep = Weapon(player, WeaponCode);
		breakableObject breakable = Breakable(new Vector3(0f, 0f, 50f));
		GameObject crate = breakable.gameObject;
		breakable._maxHealth = 5000;
		breakable._meshExploder = crate.AddComponent<MeshExploder>();
		breakable._breakEffectObj = Asset("burst");
		((GameObject)breakable._breakEffectObj).AddComponent<vanishObject>()._deathTime = 1f;
		GameObject panel = Child(new GameObject("racingUI"), "moreInfo");
		// The panel stays inactive until the crate is locked; its shield fill then shows the
		// crate's health.
		panel.SetActive(false);
		moreInfomationAstUI info = panel.AddComponent<moreInfomationAstUI>();
		info._breakableObj = true;
		info._shield = Child(panel, "shield").AddComponent<UISprite>();

		Assert.True(EngineLoop.RunUntil(() => commonVariables._lockProgress >= 1f, 100));
		Assert.Same(crate, commonVariables._lockTarget);
		panel.SetActive(true);
		Assert.Equal(1f, info._shield.fillAmount);
		bulletSystem bullet = Shoot(wep);
		EngineLoop.Step();
		Assert.Same(crate, bullet._targetObj);
		Hit(bullet, crate);
		Assert.Equal(2000, breakable._currentHealth);
		// Health left over maximum: 2000 / 5000 = 0.4.
		Assert.Equal(0.4f, info._shield.fillAmount);
		Assert.True(commonVariables._uiHit);

		// The second 3000 is more than the 2000 left, so the crate bursts.
		Hit(Shoot(wep), crate);
		Assert.NotNull(GameObject.Find("burst(Clone)"));
		Assert.NotNull(GameObject.Find("2Crate (exploded)"));
		EngineLoop.RunFor(0.2f);
		Assert.False(crate.activeSelf);
		Assert.Null(commonVariables._lockTarget);
		Assert.Equal(0f, info._shield.fillAmount);
		EngineLoop.RunFor(1f);
		// The burst effect is removed after its 1 s death time.
		Assert.Null(GameObject.Find("burst(Clone)"));
	}

	[Fact]
	public void SelfDestructBreaksTheMachineBlastsTheRivalAndTheMachineComesBack()
	{
		Race();
		// Status 1 while the machine and its parts initialise; the test moves to 2, the running
		// race, two frames later.
		commonVariables._cv_raceStatus = 1;
		Blast("models/bullets/selfBomb", 100f);
		machineStatus player = Player();
		machineStatus rival = Machine("1Rival", 1, new Vector3(0f, 0f, 50f));
		// Type 2 on key 1 with one use; its value 8000 becomes the bomb's power.
		Assist(player, 1, 2, 1, "selfBomb")._val01 = 8000f;
		breakExplosion burst = player.gameObject.AddComponent<breakExplosion>();
		burst._isMine = true;
		burst._status = player;
		burst._buildData = player.GetComponent<machineBuildingData>();
		burst._meshExploder = player.gameObject.AddComponent<MeshExploder>();
		burst._breakParticle = Child(player.gameObject, "break1").AddComponent<ParticleSystem>();
		burst._breakParticle2 = Child(player.gameObject, "break2").AddComponent<ParticleSystem>();
		burst._breakParticle3 = Child(player.gameObject, "break3").AddComponent<ParticleSystem>();
		burst._breakParticleOthers = Child(player.gameObject, "breakOthers").AddComponent<ParticleSystem>();
		GameObject body = Child(Child(player.transform.Find("allUnits").gameObject, "body"), "model");
		MeshRenderer skin = body.AddComponent<MeshRenderer>();
		// After the break the first slot is expected to show the wireframe material, and after the
		// return the body material is back.
		skin.materials = new[] { new Material(Shader.Find("Standard")) { name = "body" }, new Material(Shader.Find("Standard")) { name = "color5light" } };
		breakWireframe wireframe = body.AddComponent<breakWireframe>();
		wireframe._obj = body;
		wireframe._wireframeMaterial = new Material(Shader.Find("Standard")) { name = "wireframe" };
		vanishHex hex = Child(player.gameObject, "hex").AddComponent<vanishHex>();
		MeshRenderer shell = hex.gameObject.AddComponent<MeshRenderer>();
		shell.enabled = false;
		vanishHex hexCamera = Child(player.gameObject, "hexCamera").AddComponent<vanishHex>();
		hexCamera._isCamera = true;
		hexCamera._camObj = hexCamera.gameObject;
		hexCamera.gameObject.AddComponent<Camera>().enabled = false;
		EngineLoop.Run(2);
		commonVariables._cv_raceStatus = 2;
		EngineLoop.RunFor(1f);

		Input.PressKey(KeyCode.Alpha1);
		EngineLoop.Run(2);
		Assert.Equal(0, player._currentHealth);
		// Time slows to 0.2 at the break and is back to 1 after 0.3 s.
		Assert.Equal(0.2f, Time.timeScale);
		nonHitBombSystem bomb = Object.FindObjectOfType<nonHitBombSystem>();
		Assert.Equal(8000f, bomb._pow);
		Ground(bomb.gameObject);
		// The rival, 50 away inside the radius of 100, loses 4000.
		Assert.Equal(16000, rival._currentHealth);
		Assert.True(burst._breakParticle.isPlaying);
		EngineLoop.RunFor(0.3f);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, player._astRemaining[0]);
		Assert.NotNull(GameObject.Find("0Player (exploded)"));
		Assert.Equal(new[] { "wireframe", "color5light (Instance)" }, skin.sharedMaterials.Select(m => m.name));

		// The machine comes back on its own within 400 frames, at full health and with the
		// forced-return flag set.
		Assert.True(EngineLoop.RunUntil(() => player._currentHealth > 0, 400));
		Assert.Equal(20000, player._currentHealth);
		Assert.True(player.GetComponent<autoCruise>()._forceReturnFlag);
		EngineLoop.Step();
		Assert.True(shell.enabled);
		Assert.True(hexCamera.GetComponent<Camera>().enabled);
		Assert.Equal(new[] { "body (Instance)", "color5light (Instance)" }, skin.sharedMaterials.Select(m => m.name));
		EngineLoop.RunFor(2.1f);
		// The hex shell shows on return and is hidden again about 2 s later.
		Assert.False(shell.enabled);
		Assert.False(vanishHex._forceHexEffect);
		player.GetComponent<statusManagement>().nonHitDam(5000, false, null);
		EngineLoop.Run(2);
		// Non-hit damage right after the return leaves health at 20000.
		Assert.Equal(20000, player._currentHealth);
	}

	[Fact]
	public void AssistUsesAreCountedAndWaitForTheReloadAndAMineGoesOffWhenARivalComesNear()
	{
		Race();
		commonVariables._cv_raceStatus = 1;
		Blast("models/bullets/mine01", 30f);
		// Resources.Load returns the registered prefab, so the flag set here is carried by every
		// mine dropped from it.
		Resources.Load<nonHitBombSystem>("models/bullets/mine01")._rangeExplode = true;
		machineStatus player = Player();
		machineStatus rival = Machine("1Rival", 1, new Vector3(0f, 0f, 200f));
		// 15 behind a mine dropped at the origin, inside its 30 radius.
		breakableObject breakable = Breakable(new Vector3(0f, 0f, -15f));
		assistSystem mines = Assist(player, 1, 4, 2, "mine01");
		mines._val01 = 6000f;
		mines._val02 = 5f;
		// One step fills the HUD tables from the assist.
		EngineLoop.Step();
		Assert.Equal(2, player._astRemaining[0]);
		Assert.Equal("AST4", commonVariables._astNames[0]);
		Assert.Equal(2, commonVariables._astRemanings[0]);
		Assert.Equal(2, commonVariables._astMaxNum[0]);
		commonVariables._cv_raceStatus = 2;
		EngineLoop.RunFor(1f);
		// The reload gauge reads 100 when the assist is ready.
		Assert.Equal(100, commonVariables._astReloading[0]);

		Input.PressKey(KeyCode.Alpha1);
		EngineLoop.Step();
		nonHitBombSystem mine = Object.FindObjectOfType<nonHitBombSystem>();
		Assert.Same(player.gameObject, mine._ignore);
		Assert.Equal(6000f, mine._pow);
		// The upward speed 5 comes from _val02; the mine ignores its owner.
		Assert.True(mine._myRigid.velocity == new Vector3(0f, 5f, 0f), mine._myRigid.velocity.ToString());
		Assert.Equal(2, commonVariables._astRemanings[0]);
		EngineLoop.RunFor(0.3f);
		// The use is counted 0.3 s later, not on the frame of the press.
		Assert.Equal(1, commonVariables._astRemanings[0]);
		Assert.InRange(commonVariables._astReloading[0], 30, 35);
		Input.PressKey(KeyCode.Alpha1);
		EngineLoop.Step();
		// A press during the reload drops nothing, so there is still one mine.
		Assert.Single(Object.FindObjectsOfType<nonHitBombSystem>());

		// Moving 200 back drops the second mine far from the first and puts the player out of
		// reach of the first one's blast.
		player.transform.position = new Vector3(0f, 0f, -200f);
		EngineLoop.RunFor(1f);
		Input.PressKey(KeyCode.Alpha1);
		EngineLoop.RunFor(1.5f);
		Assert.Equal(0, player._astRemaining[0]);
		Input.PressKey(KeyCode.Alpha1);
		EngineLoop.Step();
		// With no uses left a further press drops nothing: still two mines.
		Assert.Equal(2, Object.FindObjectsOfType<nonHitBombSystem>().Length);

		EngineLoop.RunFor(7.5f);
		// Inside the 30 radius of the first mine, which is expected to go off on its own.
		rival.transform.position = new Vector3(0f, 0f, 20f);
		Assert.True(EngineLoop.RunUntil(() => mine._explode, 20));
		EngineLoop.Run(5);
		Assert.Equal(18000, rival._currentHealth);
		// The rival and the crate near the first mine are damaged; the player, far away, is not.
		Assert.Equal(7000, breakable._currentHealth);
		Assert.Equal(20000, player._currentHealth);
		Assert.True(commonVariables._uiHit);
	}

	[Fact]
	public void MissileCannonAndAutoDriveAssistsDoTheirWork()
	{
		Race();
		commonVariables._cv_raceStatus = 1;
		WeaponParts();
		bulletSystem missile = Prefab("models/bullets/missile01").AddComponent<bulletSystem>();
		// The prefab is disabled; the fired copy is expected to be enabled.
		missile.enabled = false;
		missile._isAutoLockMissile = true;
		Blast("models/bullets/cannon01", 50f);
		machineStatus player = Player();
		machineStatus rival = Machine("1Rival", 1, new Vector3(0f, 0f, 300f));
		Weapon(player, WeaponCode);
		assistSystem pod = Assist(player, 1, 5, 2, "missile01");
		pod.transform.localRotation = Quaternion.Euler(0f, -90f, 0f);
		assistSystem cannon = Assist(player, 2, 0, 1, "cannon01");
		cannon._val01 = 5000f;
		cannon._val02 = 100f;
		assistSystem drive = Assist(player, 3, 1, 1, null);
		// The drive lasts 3 s: 1.5 s in, 1.5 s are left.
		drive._val03 = 3f;
		EngineLoop.Run(2);
		// The pod holds two missile copies, one per use.
		Assert.Equal(2, pod.GetComponentsInChildren<bulletSystem>(true).Length);
		commonVariables._cv_raceStatus = 2;
		EngineLoop.RunFor(1f);

		// While _preOverride is set the drive assist is not started, and its use count stays at 1.
		commonVariables._preOverride = true;
		Input.PressKey(KeyCode.Alpha1);
		Input.PressKey(KeyCode.Alpha2);
		Input.PressKey(KeyCode.Alpha3);
		EngineLoop.Step();
		// The fired missile is the only bulletSystem without a parent; the rest stay in the pod or
		// under the inactive assets.
		bulletSystem fired = Object.FindObjectsOfType<bulletSystem>().Single(b => b.transform.parent == null);
		Assert.True(fired.enabled);
		Assert.Same(player.gameObject, fired._ownerObject);
		Assert.True(fired._myBullet);
		Assert.True(fired._myRigid.velocity == new Vector3(0f, 0f, 50f), fired._myRigid.velocity.ToString());
		nonHitBombSystem shell = Object.FindObjectOfType<nonHitBombSystem>();
		Assert.Equal(5000f, shell._pow);
		Assert.True(shell._myRigid.velocity == new Vector3(0f, 100f, 0f), shell._myRigid.velocity.ToString());
		Assert.Equal(1, cannon._anim.GetInteger("act"));
		Assert.False(player._currentyAutoDrive);
		EngineLoop.RunFor(0.3f);
		Assert.Equal(new[] { 1, 0, 1 }, player._astRemaining.Take(3));

		commonVariables._preOverride = false;
		Input.PressKey(KeyCode.Alpha3);
		EngineLoop.Step();
		autoCruise auto = player.GetComponent<autoCruise>();
		Assert.True(auto._enebledAutocruise);
		Assert.True(player._currentyAutoDrive);
		// The drive runs the auto cruise at CPU level 3.5, which is 2 again once the drive ends.
		Assert.Equal(3.5f, auto._cpuLevel);
		EngineLoop.RunFor(1.5f);
		Assert.Equal(1.5f, commonVariables._astAutoDriveRemaining, 0.05f);
		Assert.Same(rival.transform.Find("lockTarget").gameObject, fired._targetObj);
		EngineLoop.RunFor(1.6f);
		Assert.Equal(0, cannon._anim.GetInteger("act"));
		Assert.False(auto._enebledAutocruise);
		Assert.False(player._currentyAutoDrive);
		Assert.Equal(2f, auto._cpuLevel);
		Assert.Equal(new[] { 1, 0, 0 }, player._astRemaining.Take(3));
	}

	[Fact]
	public void SnipeModeOpensTheScopeFiresAShotThatHomesOnWhatIsAheadAndTheZoomAssistNarrowsTheView()
	{
		Race();
		commonVariables._cv_raceStatus = 1;
		partsData emitter = WeaponParts();
		// Ability 3 gives the weapon snipe mode; homing comes from the scope value instead of
		// _wHomingHalf.
		emitter._wExtraAbility = 3;
		emitter._wHomingHalf = 0;
		emitter._wHomingScope = 1;
		emitter._snipeCam = Child(emitter.gameObject, "scopeCam");
		emitter._snipeCam.SetActive(false);
		emitter._snipeCam.AddComponent<snipeCamFovEffect>()._camera = emitter._snipeCam.AddComponent<Camera>();
		machineStatus player = Player();
		machineStatus rival = Machine("1Rival", 1, new Vector3(0f, 0f, 100f));
		Assist(player, 1, 6, 1, null);
		weaponSystem wep = Weapon(player, WeaponCode);
		Camera scope = wep._scopeCam.GetComponent<Camera>();
		ModPlayerParameter._canZoomSnipe = true;
		RenderSettings.fog = true;
		commonVariables._cv_raceStatus = 2;
		EngineLoop.RunFor(1f);

		Input.SetKey(KeyCode.Mouse1, true);
		EngineLoop.Step();
		Assert.True(player._isSnipeMode);
		Assert.True(player._lockLwep);
		EngineLoop.RunFor(1.4f);
		// The scope camera opens between 1.4 and 1.7 s into snipe mode, turning fog off and
		// setting a field of view of 30.
		Assert.False(wep._scopeCam.activeSelf);
		EngineLoop.RunFor(0.3f);
		Assert.True(wep._scopeCam.activeSelf);
		Assert.False(RenderSettings.fog);
		Assert.True(commonVariables._changeScopeView);
		Assert.Equal(30f, scope.fieldOfView);
		// No shot is fired before the scope opens.
		Assert.Empty(Bullets());
		NextShot(20);
		bulletSystem shot = Bullets().Single();
		EngineLoop.Run(10);
		Assert.Same(rival.transform.Find("lockTarget").gameObject, shot._targetObj);
		Assert.True(shot._wepHomingable);

		Input.PressKey(KeyCode.Alpha1);
		EngineLoop.RunFor(0.5f);
		Assert.True(ModPlayerParameter._isZoomed);
		// Assist type 6 on key 1 zooms the scope from 30 to 5.
		Assert.Equal(5f, scope.fieldOfView);
		Input.SetKey(KeyCode.Mouse1, false);
		Input.PressKey(KeyCode.W);
		EngineLoop.Step();
		Assert.False(wep._scopeCam.activeSelf);
		Assert.True(RenderSettings.fog);
		Assert.False(player._isSnipeMode);
		Assert.Equal(60f, scope.fieldOfView);
		// Letting go of the button and pressing W closes the scope: fog returns, the view is back
		// at 60 and the zoom is cleared.
		Assert.False(ModPlayerParameter._isZoomed);
	}
}
