/*
 * Runs one assist slot on a machine: it checks input or an AI loop, spends uses, and fires the
 * action picked by _type. Start calls initializeAst, which finds the root's machineStatus,
 * statusManagement and, for most types, photonSender. It seeds the remaining-use arrays, the HUD
 * arrays in commonVariables, and the sender's assist slots. During race status 2 or 3, Update
 * counts down the reload, reads the remaining uses for the current form, and on the slot's key
 * starts that type's routine. Each routine spawns effects and projectiles, pushes them with
 * impulses, and sends an RPC to the other clients. The public sync methods start the same routines
 * without the input and reload checks, and every use is subtracted 0.3 seconds later by
 * subUsableDelay.
 */
using System;
using UnityEngine;
using System.Collections;
using Random = UnityEngine.Random;

/// <summary>
/// Needs to sit under a root object that carries machineStatus, machineInitialize and
/// statusManagement, because initializeAst looks them up through transform.root.
/// </summary>
public class assistSystem : MonoBehaviour
{

	/// <summary>
	/// Shown on the HUD through commonVariables._astNames when _isMine.
	/// </summary>
	public string _name;
	public bool _isStackable;
	/// <summary>
	/// Slot number starting at 1; every array access uses _usingKeyNum - 1, so key 1 maps to index
	/// 0 and the input button name becomes "ast1".
	/// </summary>
	public int _usingKeyNum;
	/// <summary>
	/// Starting number of uses, written into the remaining array of the current form and into
	/// commonVariables._astMaxNum.
	/// </summary>
	public int _usableNum;
	/// <summary>
	/// Seconds between uses; keep it above zero, because the HUD percent in Update divides by it.
	/// </summary>
	public float _reloadTime;
	/// <summary>
	/// Counts down to 0 and is clamped there; 0 means ready. Start sets it to the full _reloadTime,
	/// so the first use waits one whole reload.
	/// </summary>
	private float _reloadTimer;

	/// <summary>
	/// Picks the action: 0 cannonball, 1 ADC, 2 SBomb, 3 scc, 4 mine, 5 msl, 6 loramil, 7
	/// Harbinger, 8 Mod Missile, as labelled in Update.
	/// </summary>
	public int _type;
	/// <summary>
	/// Power of spawned bombs; the scc beam code overwrites it each hit with the computed damage.
	/// </summary>
	public float _val01;
	/// <summary>
	/// Scales the upward part of the launch impulse for the cannon, mine and Harbinger.
	/// </summary>
	public float _val02;
	/// <summary>
	/// Auto-drive length in seconds for type 1.
	/// </summary>
	public float _val03;

	public Animator _anim;

	/// <summary>
	/// Copied from machineInitialize; it gates key input, HUD writes and camera shake. When false,
	/// an AI loop may run instead.
	/// </summary>
	public bool _isMine;

	/// <summary>
	/// Refreshed by Update each eligible frame and read by aiAssistControl, so the AI sees the
	/// count from the last frame where Update got that far.
	/// </summary>
	private int _remaining;
	/// <summary>
	/// When true, uses are never subtracted.
	/// </summary>
	public bool _uncountRemain;
	/// <summary>
	/// Local mount point of missile slot 0; slot 1 uses the same point with Y negated.
	/// </summary>
	private Vector3 _missileLoadPos = new Vector3(-0.0497f, 0.0384f, 0.0381f);

	public ParticleSystem _fireEffects;
	public GameObject _chargeEffects;

	public GameObject _laserEffects;

	public String _bulletName;
	/// <summary>
	/// Spawn point for projectiles, and origin and direction of the scc sphere casts.
	/// </summary>
	public GameObject _fireMouse;

	private bool _isRunningLaser;
	public LayerMask _laserMask;
	/// <summary>
	/// Names of machines already hit during the current scc firing; six entries, allocated only for
	/// type 3.
	/// </summary>
	private string[] _laserMultiHitSaver;

	private machineStatus _status;
	private statusManagement _sManage;
	private photonSender _sender;

	private float _timer;

	/// <summary>
	/// While true, Update drains commonVariables._astAutoDriveRemaining.
	/// </summary>
	private bool _adStart;

	public AudioSource _actSound;

	/// <summary>
	/// Two loaded missile objects, index 0 and 1, parented to this transform until fired; the array
	/// needs at least two entries.
	/// </summary>
	public GameObject[] _builtinAmmo;

	/// <summary>
	/// Turned toward the locked target by homingScc.
	/// </summary>
	public Transform _sccPivot;

	/// <summary>
	/// Grows only for type 5 during race status 2 or 3; the AI missile check refuses until it
	/// reaches 30 seconds.
	/// </summary>
	private float _missileWait;

	public GameObject _harbingerBullet;

	// Use this for initialization
	void Start()
	{
		// Setup and all per-frame logic are limited to place 1; elsewhere the assist stays inert
		// except for the missile loading below.
		if (commonVariables._currentPlace == 1)
		{
			initializeAst();
			_reloadTimer = _reloadTime;
		}

		// Missiles are loaded even outside place 1; there setMissile falls back to a count of 2
		// and loads both slots.
		if (_type == 5)
			StartCoroutine(setMissile());

		if (_type == 8)
			StartCoroutine(setModMissile());
	}

	// Update is called once per frame
	private float elapsed = 0;
	void Update()
	{
		elapsed += Time.deltaTime;

		// _status stays null when initializeAst finds no machineStatus on the root, which switches
		// this whole block off.
		if (commonVariables._currentPlace == 1 && _status != null)
		{
			if (commonVariables._cv_raceStatus == 2 || commonVariables._cv_raceStatus == 3)
			{
				// A machine with zero health can still act while _enabledOverride is set.
				if (_status._currentHealth > 0 || _status._enabledOverride)
				{ 
					// Reload and input are both frozen while the machine is shifting.
					if (!_status._isShifting)
					{
						_reloadTimer -= Time.deltaTime;
						if (_reloadTimer < 0)
						{
							_reloadTimer = 0;
						}
						if (_isMine)
						{
							// HUD reload percent: with _reloadTime 10 and 2.5 s left, 100 -
							// RoundToInt(25) = 75.
							commonVariables._astReloading[_usingKeyNum - 1] = 100 - Mathf.RoundToInt(_reloadTimer * 100 / _reloadTime);
						}

						// The main and sub forms keep separate remaining counts, so the count read
						// depends on the current form.
						_remaining = 0;
						if (_sManage._currentFormIsMain)
						{
							_remaining = _status._astRemaining[_usingKeyNum - 1];
						}
						else
						{
							_remaining = _status._astRemainingSub[_usingKeyNum - 1];
						}

						// Only the owner's key press fires; it also needs a finished reload, a use
						// left and no pause.
						if ((_isMine && cInput.GetButtonDown("ast"+_usingKeyNum)) && _reloadTimer == 0 && _remaining > 0 && !commonVariables._isPause)
						{
							// The reload starts before the type dispatch, so every branch begins a
							// new reload unless it sets the timer back to 0.
							_reloadTimer = _reloadTime;

							//cannonball
							if (_type == 0)
							{
								subUsableNum();
								StartCoroutine(fireCannonProcess());

								forcefeedbackManage._powOneshot += 1;
							}

							//ADC
							if (_type == 1)
							{
								// Refused while an override is pending or active, or while auto
								// drive already runs; the reset to 0 below keeps the assist ready.
								if (!commonVariables._preOverride && !commonVariables._enabledOverride && !_status._currentyAutoDrive)
								{
									subUsableNum();
									enableAutoDrive();
								}
								else
								{
									_reloadTimer = 0;
								}
							}

							//SBomb
							if (_type == 2)
							{
								subUsableNum();
								selfDestruct();

								forcefeedbackManage._powOneshot += 1;
							}

							//scc
							if (_type == 3)
							{
								subUsableNum();
								StartCoroutine(fireGravCannon());
							}

							//mine
							if (_type == 4)
							{
								subUsableNum();
								StartCoroutine(setAstMine());
							}

							//msl
							if (_type == 5)
							{
								subUsableNum();
								StartCoroutine(fireMissile(true, Vector3.zero, Vector3.zero, Vector3.zero));
							}

							//loramil
							if (_type == 6)
							{
								// Toggles zoom only while the zoom lock is set; it spends no use
								// but still starts the reload.
								if (snipeCamFovEffect._zoomLock)
								{
									ModPlayerParameter._isZoomed = !ModPlayerParameter._isZoomed;
								}
							}

							//Harbinger
							if (_type == 7)
							{
								subUsableNum();
								StartCoroutine(fireHarbingerProcess());
							}

							//Mod Missile
							if (_type == 8)
							{
								subUsableNum();
								StartCoroutine(fireModMissile(true, Vector3.zero, Vector3.zero, Vector3.zero));
							}
						}
					}
				}

				// This countdown only feeds the shared remaining-time value; autoDrive ends the
				// drive on its own timer.
				if (_adStart)
				{
					commonVariables._astAutoDriveRemaining -= Time.deltaTime;
					if (commonVariables._astAutoDriveRemaining < 0)
					{
						commonVariables._astAutoDriveRemaining = 0;
						_adStart = false;
					}
				}

				RaycastHit _hit;
				// While the beam runs, a sphere cast of radius ModEngine._sccRange along
				// _fireMouse's forward checks for a hit every frame.
				if (_isRunningLaser)
				{
					if (Physics.SphereCast(_fireMouse.transform.position, ModEngine._sccRange, _fireMouse.transform.forward, out _hit, 9999, _laserMask))
					{
						// Breakable objects take damage on every frame they are hit, without using
						// the hit list.
						if (_hit.collider.gameObject.tag == "breakable")
						{
							// Damage grows with the firing machine's own max health: 1000 max
							// health with a 0.5 multiplier gives 500 per hit.
							_val01 = _status._maxHealth * ModEngine._sccArmorDamageMultiplier;
							_hit.collider.gameObject.GetComponent<breakableObject>()._currentHealth -= Mathf.RoundToInt(_val01);
						}
						else
						{
							// Hits are skipped when the collider name is already in the list or
							// matches this machine's own name.
							bool _passer = false;
							for (int i = 0; i < 6; i++)
							{
								if (_laserMultiHitSaver[i] == _hit.collider.name)
								{
									_passer = true;
									break;
								}
							}
						   if (_hit.collider.name == _status.gameObject.name)
								_passer = true;

							if (!_passer)
							{
								Debug.Log("#SCC hit: " + _hit.collider.gameObject.name);
								
								// The name goes into the first empty slot; when all six are
								// filled, nothing is stored.
								for (int i = 0; i < 6; i++)
								{
									if (_laserMultiHitSaver[i] == String.Empty || _laserMultiHitSaver[i] == null)
									{
										_laserMultiHitSaver[i] = _hit.collider.name;
										break;
									}
								}

								GameObject _takerObj = _hit.collider.gameObject;
								_val01 = _status._maxHealth * ModEngine._sccArmorDamageMultiplier;

								_takerObj.GetComponent<statusManagement>().nonHitDam(Mathf.RoundToInt(_val01), _isMine, _sender._pv.owner);
								
								Rigidbody _rigid = _takerObj.GetComponent<Rigidbody>();
								// Pushes the target away from this assist along the line between
								// them, with an impulse equal to the damage value.
								Vector3 _dir = (_takerObj.transform.position - transform.position).normalized;
								_rigid.AddForce(_dir * _val01, ForceMode.Impulse);
							}
						}
					}
				}


				if (_type == 5)
				{
					_missileWait += Time.deltaTime;
				}
			}
		}
	}

	/// <summary>
	/// Must run before Update can act: it fills _status, _sManage and _sender, which Update and the
	/// action routines use without null checks.
	/// </summary>
	private void initializeAst()
	{
		// Builds a text log in movingPlayer._debugPlayerAssists as each step succeeds.
		movingPlayer._debugPlayerAssists += "Initializing AST" + _usingKeyNum + "...\n";
		movingPlayer._debugPlayerAssists += "Setting properties: ";

		_status = transform.root.GetComponent<machineStatus>();
		if (_status == null)
			return;

		movingPlayer._debugPlayerAssists += "STATUS, ";

		_isMine = _status.gameObject.GetComponent<machineInitialize>()._isMine;
		movingPlayer._debugPlayerAssists += "IsMine(" + _isMine.ToString() + "), ";

		_sManage = _status.gameObject.GetComponent<statusManagement>();
		movingPlayer._debugPlayerAssists += "SMANAGER\n";

		movingPlayer._debugPlayerAssists += "Type: " + _type + "\n";

		// Types 1 and 6 leave _sender null; their action paths do not use it.
		if (_type == 0 || _type == 2 || _type == 3 || _type == 4 || _type == 5 || _type == 7 || _type == 8)
		{ 
			_sender = _status.gameObject.GetComponent<photonSender>();
			movingPlayer._debugPlayerAssists += "PhotonSender Set. (Name: " + _sender.gameObject.name + ")\n";

			Debug.Log(_sender.gameObject.name);
		}

		// The starting count is seeded and broadcast only before the race reaches status 2.
		if (commonVariables._cv_raceStatus <= 1)
		{
			if (_sManage._currentFormIsMain)
            {
                Debug.Log("SET AST " + this.name + " # " + _status.gameObject.name);

				movingPlayer._debugPlayerAssists += "AST Name: " + base.name + "\n";

				_status._astRemaining[_usingKeyNum - 1] = _usableNum;
				movingPlayer._debugPlayerAssists += "AST KEY: " + _usingKeyNum 
					+ "\nREMAINING: " + _status._astRemaining[_usingKeyNum - 1] + "\n";

				if (_sender != null)
				{
					// RPC arguments: whether the main form is current, the slot index and the
					// starting count.
					_sender._pv.RPC("syncAstRemain", PhotonTargets.Others, true, _usingKeyNum - 1, _usableNum);

					movingPlayer._debugPlayerAssists += "Sender working. Sending RPC with data: (True, KeyNum " +
						(_usingKeyNum - 1) + " , UsableNum " + _usableNum + ")\n";
				}
			}
			else
			{
				_status._astRemainingSub[_usingKeyNum - 1] = _usableNum;

				if (_sender != null)
				{
					_sender._pv.RPC("syncAstRemain", PhotonTargets.Others, false, _usingKeyNum - 1, _usableNum);

					movingPlayer._debugPlayerAssists += "Sender working. Sending RPC with data: (False, KeyNum " +
						(_usingKeyNum - 1) + " , UsableNum " + _usableNum + ")\n";
				}
			}
		}

		// Only the owner writes the HUD name, remaining count and maximum for this slot.
		if (_isMine)
		{
			commonVariables._astNames[_usingKeyNum - 1] = _name;
			if (_sManage._currentFormIsMain)
			{
				commonVariables._astRemanings[_usingKeyNum - 1] = _status._astRemaining[_usingKeyNum - 1];
			}
			else
			{
				commonVariables._astRemanings[_usingKeyNum - 1] = _status._astRemainingSub[_usingKeyNum - 1];
			}
			commonVariables._astMaxNum[_usingKeyNum - 1] = _usableNum;

			movingPlayer._debugPlayerAssists += "Setting CommonVariables for player assist...\nASTRemainings - C:"
				+ commonVariables._astRemanings[_usingKeyNum - 1] + " S:" + _status._astRemaining[_usingKeyNum - 1]
				+ "\nMaxNum - C:" + commonVariables._astMaxNum[_usingKeyNum - 1] + " S:" + _usableNum + "\n";
		}
		else
		{
			// The AI loop runs in offline mode, or for a scene-owned machine whose view is
			// controlled here.
			if (PhotonNetwork.offlineMode || (_status._photonview.isSceneView && _status._photonview.isMine))
			{
				movingPlayer._debugPlayerAssists += "Launching AI Control\n";

				StartCoroutine(aiAssistControl());
			}
		}

		if (_actSound != null)
		{
			movingPlayer._debugPlayerAssists += "Setting Sound Volume\n";
			// Volume scales the config value by a tenth: 7 gives 0.7.
			_actSound.volume = config._sSEvol * 0.1f;
		}

		if (_sender != null && _sender._assist != null)
		{
			movingPlayer._debugPlayerAssists += "Checking PhotonSender Assist Array length: " + _sender._assist.Length + "\n";
		}

		// Only types 3 and 5 register themselves in the sender's assist array at slot _usingKeyNum
		// - 1. Type 3 also allocates the hit list that the beam code needs.
		if (_type == 3)
		{
			movingPlayer._debugPlayerAssists += "Type: SCC - Setting Assist on sender slot " + _usingKeyNum + " for assist name: " + this.name + "\n";
			_laserMultiHitSaver = new string[6];

            _sender._assist[_usingKeyNum - 1] = this;
		}
		else
		if (_type == 5)
		{
			movingPlayer._debugPlayerAssists += "Type: MSL - Setting Assist on sender slot " + _usingKeyNum + " for assist name: " + this.name + "\n";


			_sender._assist[_usingKeyNum - 1] = this;
		}

		movingPlayer._debugPlayerAssists += "------/AST" + _usingKeyNum + " Complete/------\n";
	}

	/// <summary>
	/// Every action that spends a use goes through here instead of decrementing directly.
	/// </summary>
	private void subUsableNum()
	{
		StartCoroutine(subUsableDelay());
	}

	/// <summary>
	/// After 0.3 s, subtracts one from the array of whichever form is current at that moment and
	/// mirrors it to the HUD for the owner.
	/// </summary>
	private IEnumerator subUsableDelay()
	{
		yield return new WaitForSeconds(0.3f);

		if (_uncountRemain)
		{
			yield break;
		}

		if (_sManage._currentFormIsMain)
		{
			_status._astRemaining[_usingKeyNum - 1] -= 1;
			if (_isMine)
			{
				commonVariables._astRemanings[_usingKeyNum - 1] = _status._astRemaining[_usingKeyNum - 1];
			}
		}
		else
		{
			_status._astRemainingSub[_usingKeyNum - 1] -= 1;
			if (_isMine)
			{
				commonVariables._astRemanings[_usingKeyNum - 1] = _status._astRemainingSub[_usingKeyNum - 1];
			}
		}
	}

	/// <summary>
	/// Remaining uses for the current form; used by the missile loaders to decide how many slots to
	/// fill.
	/// </summary>
	private int getUsableNum()
	{
		var _out = 0;
		if (_sManage._currentFormIsMain)
		{
			_out = _status._astRemaining[_usingKeyNum - 1];
		}
		else
		{
			_out = _status._astRemainingSub[_usingKeyNum - 1];
		}

		return _out;
	}

	//Motorcade Cannon
	private IEnumerator fireCannonProcess()
	{
		_actSound.Play();
		if (_isMine)
		{
			camFlash._shakeSw = true;
			camFlash._shakePos = new Vector3(0, 0, 0.1f);
			camFlash._shakeMagnitude = 16f;
			camFlash._flashSw = true;
		}
		_fireEffects.Play(true);
		_anim.SetInteger("act", 1);

		// Launch impulse is the machine's velocity plus _fireMouse's up axis times _val02:
		// velocity (0,0,100), up (0,1,0) and _val02 20 give (0,20,100).
		Vector3 _sendMove = _status.gameObject.GetComponent<Rigidbody>().velocity + _fireMouse.transform.TransformDirection(Vector3.up) * _val02;

		GameObject _newBullet =
			(GameObject)Instantiate(Resources.Load("models/bullets/" + _bulletName), _fireMouse.transform.position, Quaternion.identity);
		nonHitBombSystem _new = _newBullet.GetComponent<nonHitBombSystem>();
		_new._pow = _val01;
		_new._isMine = _isMine;
		_new._owner = _sender._pv.owner;
		_newBullet.GetComponent<Rigidbody>().AddForce(_sendMove, ForceMode.Impulse);
		// Other clients get position, impulse, resource path and power; the last flag is false
		// here and true for mines.
		_sender._pv.RPC("syncAssist", PhotonTargets.Others, _fireMouse.transform.position, _sendMove, "models/bullets/" + _bulletName, _val01, false);

		yield return new WaitForSeconds(2);

		_anim.SetInteger("act", 0);
	}

	//Zeppelin
	private void enableAutoDrive()
	{
		if (_isMine)
		{
			SoundManager.Instance.PlaySE(13);

			StartCoroutine(autoDrive());
		}
	}

	/// <summary>
	/// Turns on autoCruise at cpu level 3.5 for _val03 seconds, then sets level 2.0.
	/// _currentyAutoDrive blocks a second use meanwhile.
	/// </summary>
	private IEnumerator autoDrive()
	{
		autoCruise _auto = _status.gameObject.GetComponent<autoCruise>();
		_auto._cpuLevel = 3.5f;
		_auto._enebledAutocruise = true;
		_adStart = true;
		commonVariables._astAutoDriveRemaining = _val03;
		_status._currentyAutoDrive = true;

		yield return new WaitForSeconds(_val03);

		_auto._enebledAutocruise = false;
		_auto._cpuLevel = 2.0f;
		_status._currentyAutoDrive = false;
	}

	//Casard
	private void selfDestruct()
	{
		if (_isMine)
		{
			camFlash._shakeSw = true;
			camFlash._shakePos = new Vector3(0.02f, 0.02f, 0.08f);
			camFlash._shakeMagnitude = 30f;
			camFlash._flashSw = true;
			if (!_status._enabledOverride)
			{
				_status._currentHealth = 0;
			}
		}

		GameObject _newB = (GameObject)Instantiate(Resources.Load("models/bullets/" + _bulletName), _fireMouse.transform.position, Quaternion.identity);
		nonHitBombSystem _bombProp = _newB.GetComponent<nonHitBombSystem>();
		_bombProp._pow = _val01;
		_bombProp._isMine = _isMine;
		_bombProp._owner = _sender._pv.owner;
		
		_sender._pv.RPC("syncAssist", PhotonTargets.Others, _fireMouse.transform.position, Vector3.zero, "models/bullets/" + _bulletName, _val01, false);
	}

	//SCC
	private IEnumerator fireGravCannon()
	{
		_actSound.Play();

		_status._runningScc = true;

		// Only the controlling view sends the laser RPC, with the slot index.
		if (_sender._pv.isMine)
		{ 
			_sender._pv.RPC("syncAssistLaser", PhotonTargets.Others, _usingKeyNum -1);
		}

		_anim.SetInteger("act", 1);

		yield return new WaitForSeconds(3);

		_chargeEffects.SetActive(true);

		yield return new WaitForSeconds(2);

		if (_isMine)
		{
			camFlash._shakeSw = true;
			camFlash._shakePos = new Vector3(0, 0, 0.1f);
			camFlash._shakeMagnitude = 16f;
			camFlash._flashSw = true;

			forcefeedbackManage._powOneshot += 1;
		}

		_isRunningLaser = true;
		StartCoroutine(homingScc());

		_laserEffects.SetActive(true);

		yield return new WaitForSeconds(5);

		_isRunningLaser = false;
		// Emptying the hit list lets the next firing hit the same machines again.
		System.Array.Clear(_laserMultiHitSaver, 0, 6);

		_laserEffects.SetActive(false);

		yield return new WaitForSeconds(1);

		_chargeEffects.SetActive(false);

		_anim.SetInteger("act", 0);

		_status._runningScc = false;
	}

	/// <summary>
	/// Spends a use and fires the beam without checking reload or the remaining count.
	/// </summary>
	public void syncSGC()
	{
		subUsableNum();
		StartCoroutine(fireGravCannon());
	}

	/// <summary>
	/// Aims _sccPivot each frame while the beam runs. The target list is built once at start from
	/// other players plus breakable-tagged objects, so later spawns are not tracked.
	/// </summary>
	private IEnumerator homingScc()
	{
		Vector3 _tgDir = new Vector3(0, 0, 0);
		GameObject[] _targets = GameObject.FindGameObjectsWithTag("breakable");
		GameObject[] _sumTarget = new GameObject[commonVariables._otherPlayers.Length + _targets.Length];

		commonVariables._otherPlayers.CopyTo(_sumTarget, 0);
		_targets.CopyTo(_sumTarget, commonVariables._otherPlayers.Length);


		while (_isRunningLaser)
		{
			GameObject _lockOnTg = null;
			float _valC = 0;

			foreach (GameObject _t in _sumTarget)
			{
				if (_t != _status.gameObject && _t != null)
				{
					int _tHp;
					// Each target must carry machineStatus or breakableObject to read its health.
					if (_t.GetComponent<machineStatus>() != null)
						_tHp = _t.GetComponent<machineStatus>()._currentHealth;
					else
						_tHp = _t.GetComponent<breakableObject>()._currentHealth;


					if (_tHp > 0)
					{
						Vector3 _tDir = _t.transform.position - this.transform.position;
						float _eyeC = Vector3.Dot(this.transform.TransformDirection(Vector3.forward), _tDir.normalized);

						// A dot product above 0.95 keeps targets within about 18 degrees of
						// forward, and the largest dot wins.
						if (_eyeC > 0.95f && _eyeC > _valC)
						{
							_lockOnTg = _t;
							_valC = _eyeC;
						}
					}
				}
			}

			if (_lockOnTg != null)
			{
				// Machines are aimed at through their child named "lockTarget"; breakables are
				// aimed at directly.
				if (_lockOnTg.tag != "breakable")
					_lockOnTg = _lockOnTg.transform.FindChild("lockTarget").gameObject;

				_tgDir = _lockOnTg.transform.position - this.transform.position;
				// Lerp weights the look rotation by 1 - t: at 60 fps t is 0.2, giving 80% target
				// rotation and 20% current.
				_sccPivot.rotation = Quaternion.Lerp(Quaternion.LookRotation(_tgDir), _sccPivot.rotation, Time.deltaTime * 12);
			}
			else
			{
				_sccPivot.localRotation = Quaternion.Lerp(Quaternion.identity, _sccPivot.localRotation, Time.deltaTime * 12);
			}

			yield return null;
		}
	}

	//Assist: Mine

	private IEnumerator setAstMine()
	{
		_actSound.Play();

		_fireEffects.Play(true);
		_anim.SetInteger("act", 1);

		GameObject _newBullet =
			(GameObject)Instantiate(Resources.Load("models/bullets/" + _bulletName), _fireMouse.transform.position, Quaternion.identity);

		nonHitBombSystem _new = _newBullet.GetComponent<nonHitBombSystem>();
		_new._pow = _val01;
		_new._isMine = _isMine;
		_new._owner = _sender._pv.owner;
		_new._ignore = _status.gameObject;

		Vector3 _sendMove = _status.gameObject.GetComponent<Rigidbody>().velocity + _fireMouse.transform.TransformDirection(Vector3.up) * _val02;

		_newBullet.GetComponent<Rigidbody>().AddForce(_sendMove, ForceMode.Impulse);
		_sender._pv.RPC("syncAssist", PhotonTargets.Others, _fireMouse.transform.position, _sendMove, "models/bullets/" + _bulletName, _val01, true);

		yield return new WaitForSeconds(1);

		_anim.SetInteger("act", 0);
	}

	//Missiles

	private IEnumerator setMissile()
	{
		yield return null;

		int _remain = 2;
		if (commonVariables._currentPlace == 1 && _sManage != null)
		{
			_remain = getUsableNum();
		}

		if (_remain == 1)
		{
			_builtinAmmo[1] = Instantiate(Resources.Load("models/bullets/" + _bulletName), Vector3.zero, Quaternion.identity, this.transform) as GameObject;
			_builtinAmmo[1].transform.localPosition = new Vector3(_missileLoadPos.x, -_missileLoadPos.y, _missileLoadPos.z);
			_builtinAmmo[1].transform.localRotation = Quaternion.Euler(0, 90, 0);
		}
		else
		if (_remain >= 2) { 
			_builtinAmmo[0] = Instantiate(Resources.Load("models/bullets/" + _bulletName), Vector3.zero, Quaternion.identity, this.transform) as GameObject;
			_builtinAmmo[1] = Instantiate(Resources.Load("models/bullets/" + _bulletName), Vector3.zero, Quaternion.identity, this.transform) as GameObject;
			
			_builtinAmmo[0].transform.localPosition = _missileLoadPos;
			_builtinAmmo[1].transform.localPosition = new Vector3(_missileLoadPos.x, -_missileLoadPos.y, _missileLoadPos.z);
			
			_builtinAmmo[0].transform.localRotation = 
			_builtinAmmo[1].transform.localRotation = Quaternion.Euler(0, 90, 0);
		}
	}
	
	/// <summary>
	/// Fires slot 0 first, then slot 1; with both empty it returns before launching. It then starts
	/// reloading slots through setMissile.
	/// </summary>
	private IEnumerator fireMissile(bool isLocal, Vector3 _start, Vector3 _force, Vector3 _vel)
	{
		_actSound.Play();
		_fireEffects.Play(true);

		GameObject _cMunition;

		if (_builtinAmmo[0] != null)
		{
			_cMunition = _builtinAmmo[0];
			_builtinAmmo[0] = null;
		}
		else
		if (_builtinAmmo[1] != null)
		{
			_cMunition = _builtinAmmo[1];
			_builtinAmmo[1] = null;
        }
		else
		{
			yield break;
		}

		StartCoroutine(setMissile());

		Vector3 _rDm = _cMunition.transform.position;

		// Detaching keeps the world position, so the missile launches from where it hung.
		_cMunition.transform.SetParent(null, true);
		_cMunition.transform.position = _rDm;

		// Stops if no Rigidbody came back; otherwise the body flies without gravity and with
		// continuous collision checks.
		Rigidbody _newRigid = _cMunition.AddComponent<Rigidbody>();
		if (_newRigid == null)
		{
			yield break;
		}

		_newRigid.mass = 1;
		_newRigid.useGravity = false;
		_newRigid.drag = 0;
		_newRigid.angularDrag = 0.1f;
		_newRigid.interpolation = RigidbodyInterpolation.Interpolate;
		_newRigid.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;

		bulletSystem _bulletSys = _cMunition.GetComponent<bulletSystem>();
		_bulletSys.enabled = true;

		_bulletSys._myRigid = _newRigid;
		_bulletSys._ownerObject = _status.gameObject;
		_bulletSys._startSpd = _sManage._myRigid.velocity.magnitude;
		_bulletSys._startVec = _sManage._myRigid.velocity;

		if (!_sender._pv.isSceneView)
		{
			_bulletSys._owner = _sender._pv.owner;
		}

		if (_sManage._wepL._isMine)
		{
			_bulletSys._myBullet = true;
		}

		_bulletSys._initFinished = true;

		// Launch velocity is the missile's forward times 50 plus the machine's velocity: forward
		// (1,0,0) and velocity (0,0,80) give (50,0,80).
		Vector3 _sendMove = _cMunition.transform.forward * 50 + _sManage._myRigid.velocity;

		if (isLocal)
		{
			_newRigid.AddForce(_sendMove, ForceMode.VelocityChange);
		}

		// Each fired missile is destroyed after 15 s.
		Destroy(_cMunition, 15);

		if (_sender._pv.isMine)
		{
			_sender._pv.RPC("syncMissile", PhotonTargets.Others, _usingKeyNum - 1, _cMunition.transform.position, _sendMove, _bulletSys._startVec);
		}

		// For a replayed launch, the given start point, force and velocity replace the local ones,
		// since the local push above was skipped.
		if (!isLocal)
		{
			_bulletSys._startSpd = _vel.magnitude;
			_bulletSys._startVec = _vel;
			_cMunition.transform.position = _start;
			_newRigid.AddForce(_force, ForceMode.VelocityChange);
		}
	}

	//Assist Delay Fixer - Syncer

	public void syncMissile(int _num, Vector3 _start, Vector3 _force, Vector3 _vel)
	{
		subUsableNum();
		StartCoroutine(fireMissile(false, _start, _force, _vel));
	}

	//Assist - AI Handle Code

	private IEnumerator aiAssistControl()
	{
		while (true)
		{
			if (commonVariables._currentPlace == 1 && _status != null)
			{
				if (commonVariables._cv_raceStatus == 2 || commonVariables._cv_raceStatus == 3)
				{
					if (_reloadTimer == 0 && _remaining > 0 && !_status._currentlyUsingAst[0] && !_status._currentlyUsingAst[1] &&
						!_status._currentlyUsingAst[2] && !_status._currentlyUsingAst[3] && !_status._currentlyUsingAst[4])
					{
						_reloadTimer = _reloadTime;

						//Blazing Sun
						if (_type == 0)
						{
							if (_aiFireCnnChk())
							{
								subUsableNum();
								// Locks this slot in _currentlyUsingAst until releaseAstLock
								// clears it 3 to 10 s later; the mine and missile branches set no
								// lock.
								_status._currentlyUsingAst[_usingKeyNum - 1] = true;
								StartCoroutine(fireCannonProcess());
								StartCoroutine(releaseAstLock());
							}
						}

						//Casard
						if (_type == 2)
						{
							// Fires only when override is on, a 4% roll passes, and some other
							// player is within 450 units.
							bool _doIt = false;
							foreach (GameObject _er in commonVariables._otherPlayers)
							{
								if (_er != _status.gameObject && _er != null)
								{ 
									if (Vector3.Distance(_status.gameObject.transform.position, _er.transform.position) < 450)
									{
										_doIt = true;
									}
								}
							}

							if ((_status._enabledOverride && Random.Range(0f, 1f) > 0.96f) && _doIt)
							{
								subUsableNum();

								_status._currentlyUsingAst[_usingKeyNum - 1] = true;
								selfDestruct();
								StartCoroutine(releaseAstLock());
							}
						}

						//SCC
						if (_type == 3)
						{
							// After a clear sphere cast, a 40% roll decides the shot.
							if (_aiLaserCheck())
							{
								if (_aiLaserCheck() && Random.Range(0f, 1f) > 0.6f)
								{
									Debug.Log("#AI SCC FIRE");

									subUsableNum();
									_status._currentlyUsingAst[_usingKeyNum - 1] = true;
									StartCoroutine(fireGravCannon());
									StartCoroutine(releaseAstLock());
								}
							}
						}

						//Mine
						if (_type == 4)
						{
							// Not placed at ranks 2, 3 or 4, and each check has a 6% chance.
							if (_status._currentRank != 3 && _status._currentRank != 2 && _status._currentRank != 4)
							{
								if (Random.Range(0f, 1f) > 0.94f)
								{
									Debug.Log("#AI MINE FIRE");

									subUsableNum();
									StartCoroutine(setAstMine());
								}
							}
						}

						//MSL

						if (_type == 5)
						{
							if (_aiFireMissileCheck())
							{
								Debug.Log("#FIRE AI MISSILE");
								movingPlayer._debugAIAssistC += "AI MISSILE FIRING! NAME: " + _name + " KEY " + _usingKeyNum + "\n";

								subUsableNum();
								StartCoroutine(fireMissile(true, Vector3.zero, Vector3.zero, Vector3.zero));
							}
						}
					}
				}
			}

			yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
		}
	}

	private IEnumerator releaseAstLock()
	{
		yield return new WaitForSeconds(Random.Range(3f, 10f));

		_status._currentlyUsingAst[_usingKeyNum - 1] = false;
		yield break;
	}

	/// <summary>
	/// True for the first other player that is more than 400 units away and within about 45 degrees
	/// of the assist's down axis, either way. The assist's down axis must also point slightly along
	/// the machine's up.
	/// </summary>
	private bool _aiFireCnnChk()
	{
		foreach (GameObject _er in commonVariables._otherPlayers)
		{
			if (_er != null && _er != _status.gameObject)
			{
				Vector3 _abTg = _er.transform.position - this.transform.position;
				Vector3 _atVc = transform.TransformDirection(Vector3.down);
				Vector3 _baseVc = _status.transform.TransformDirection(Vector3.up);
				float _dteT = Vector3.Dot(_atVc, _abTg.normalized);

				float _dteC = Vector3.Dot(_baseVc, _atVc);
				if (Mathf.Abs(_dteT) > 0.7f && _dteC > 0.05f && Vector3.Distance(_er.transform.position, this.transform.position) > 400)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Refuses when the machine is turned; otherwise any hit of a radius-10 cast along _fireMouse
	/// within the mask counts.
	/// </summary>
	private bool _aiLaserCheck()
	{
		if (_status._isTurned)
		{
			return false;
		}

		RaycastHit _rayCheck;
		if (Physics.SphereCast(_fireMouse.transform.position, 10, _fireMouse.transform.forward, out _rayCheck, 9999, _laserMask))
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Gates run in order: 30 s of _missileWait, rank not 1, 4, 5 or 6, not turned, then an integer
	/// roll 0 to 99 that passes on 0 to 60 (61 of 100).
	/// </summary>
	private bool _aiFireMissileCheck()
	{

		if (_missileWait < 30f)
		{
			return false;
		}

		if (_status._currentRank == 1 || _status._currentRank == 4 || _status._currentRank == 5 || _status._currentRank == 6)
		{
			return false;
		}

		if (_status._isTurned)
		{
			return false;
		}

		if (Random.Range(0, 100) > 60)
		{
			return false;
		}

		foreach (GameObject _er in commonVariables._otherPlayers)
		{
			if (_er != null)
			{
				Vector3 _abTg = _er.transform.position - this.transform.position;
				Vector3 _atVc = transform.TransformDirection(Vector3.right);
				Vector3 _baseVc = _status.transform.TransformDirection(Vector3.up);

				float _dteT = Vector3.Dot(_atVc, _abTg.normalized);

				float _dteC = Vector3.Dot(_baseVc, _atVc);


				// The target must be within about 53 degrees of the assist's right axis or its
				// opposite, more than 300 units away, and moving faster than 100.
				if (Mathf.Abs(_dteT) > 0.6f && _dteC > 0f && Vector3.Distance(_er.transform.position, this.transform.position) > 300)
				{
					if (_er.GetComponent<Rigidbody>().velocity.magnitude > 100)
					{
						movingPlayer._debugAIAssistC += "MSLCHECK TRUE FOR AST USING KEY " + _usingKeyNum + "\n";

						return true;
					}
				}
			}
		}
		return false;
	}


	//Harbinger

	private IEnumerator fireHarbingerProcess()
	{
		_actSound.Play();
		yield return new WaitForSeconds(2f);

		forcefeedbackManage._powOneshot += 1;

		if (_isMine)
		{
			camFlash._shakeSw = true;
			camFlash._shakePos = new Vector3(0,0,0.2f);
			camFlash._shakeMagnitude = 20f;
			camFlash._flashSw = true;
		}

		Vector3 _sendMove = _status.gameObject.GetComponent<Rigidbody>().velocity + _fireMouse.transform.TransformDirection(Vector3.up) * _val02;

		GameObject _newBullet =
			(GameObject)Instantiate(Resources.Load("models/bullets/hugeBomb1"), _fireMouse.transform.position, Quaternion.identity);

		nonHitBombSystem _new = ModAssistControl.AlterBombProperties(_newBullet.GetComponent<nonHitBombSystem>(), _bulletName);
			_new._pow = _val01;
			_new._isMine = _isMine;
			_new._owner = _sender._pv.owner;

		_newBullet.GetComponent<Rigidbody>().AddForce(_sendMove, ForceMode.Impulse);
		_sender._pv.RPC("syncAssistMod", PhotonTargets.Others, _fireMouse.transform.position, _sendMove, _bulletName, _val01, false);

		yield return new WaitForSeconds(2f);
	}

	//Moded Missiles

	private IEnumerator setMissileOG()
	{
		yield return null;

		int _remain = 2;
		if (commonVariables._currentPlace == 1 && _sManage != null)
		{
			_remain = getUsableNum();
		}

		if (_remain == 1)
		{
			_builtinAmmo[1] = Instantiate(Resources.Load("models/bullets/" + _bulletName), Vector3.zero, Quaternion.identity, this.transform) as GameObject;
			_builtinAmmo[1].transform.localPosition = new Vector3(_missileLoadPos.x, -_missileLoadPos.y, _missileLoadPos.z);
			_builtinAmmo[1].transform.localRotation = Quaternion.Euler(0, 90, 0);
		}
		else if (_remain >= 2)
        {
			_builtinAmmo[0] = Instantiate(Resources.Load("models/bullets/" + _bulletName), Vector3.zero, Quaternion.identity, this.transform) as GameObject;
			_builtinAmmo[1] = Instantiate(Resources.Load("models/bullets/" + _bulletName), Vector3.zero, Quaternion.identity, this.transform) as GameObject;

			_builtinAmmo[0].transform.localPosition = _missileLoadPos;
			_builtinAmmo[1].transform.localPosition = new Vector3(_missileLoadPos.x, -_missileLoadPos.y, _missileLoadPos.z);

			_builtinAmmo[0].transform.localRotation =
			_builtinAmmo[1].transform.localRotation = Quaternion.Euler(0, 90, 0);
		}
	}

	/// <summary>
	/// Same launch steps as fireMissile, without the sound; it reloads through setModMissile and
	/// sends syncModMissile.
	/// </summary>
	private IEnumerator fireModMissile(bool isLocal, Vector3 _start, Vector3 _force, Vector3 _vel)
	{
		_fireEffects.Play(true);

		GameObject _cMunition;

		if (_builtinAmmo[0] != null)
		{
			_cMunition = _builtinAmmo[0];
			_builtinAmmo[0] = null;
		}
		else
		if (_builtinAmmo[1] != null)
		{
			_cMunition = _builtinAmmo[1];
			_builtinAmmo[1] = null;
		}
		else
		{
			yield break;
		}

		StartCoroutine(setModMissile());

		Vector3 _rDm = _cMunition.transform.position;

		_cMunition.transform.SetParent(null, true);
		_cMunition.transform.position = _rDm;

		Rigidbody _newRigid = _cMunition.AddComponent<Rigidbody>();
		if (_newRigid == null)
		{
			yield break;
		}

		_newRigid.mass = 1;
		_newRigid.useGravity = false;
		_newRigid.drag = 0;
		_newRigid.angularDrag = 0.1f;
		_newRigid.interpolation = RigidbodyInterpolation.Interpolate;
		_newRigid.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;

		bulletSystem _bulletSys = _cMunition.GetComponent<bulletSystem>();
		_bulletSys.enabled = true;

		_bulletSys._myRigid = _newRigid;
		_bulletSys._ownerObject = _status.gameObject;
		_bulletSys._startSpd = _sManage._myRigid.velocity.magnitude;
		_bulletSys._startVec = _sManage._myRigid.velocity;

		if (!_sender._pv.isSceneView)
		{
			_bulletSys._owner = _sender._pv.owner;
		}

		if (_sManage._wepL._isMine)
		{
			_bulletSys._myBullet = true;
		}

		_bulletSys._initFinished = true;

		Vector3 _sendMove = _cMunition.transform.forward * 50 + _sManage._myRigid.velocity;

		if (isLocal)
		{
			_newRigid.AddForce(_sendMove, ForceMode.VelocityChange);
		}

		Destroy(_cMunition, 15);

		if (_sender._pv.isMine)
		{
			_sender._pv.RPC("syncModMissile", PhotonTargets.Others, _usingKeyNum - 1, _cMunition.transform.position, _sendMove, _bulletSys._startVec);
		}

		if (!isLocal)
		{
			_bulletSys._startSpd = _vel.magnitude;
			_bulletSys._startVec = _vel;
			_cMunition.transform.position = _start;
			_newRigid.AddForce(_force, ForceMode.VelocityChange);
		}
	}

	/// <summary>
	/// Spends a use and replays a mod missile launch with the given start, force and velocity.
	/// </summary>
	public void syncModMissile(int _num, Vector3 _start, Vector3 _force, Vector3 _vel)
	{
		subUsableNum();
		StartCoroutine(fireModMissile(false, _start, _force, _vel));
	}

	/// <summary>
	/// Same count rule as setMissile, but loads the prefab by name from
	/// ModPartManagment._partBundle.
	/// </summary>
	private IEnumerator setModMissile()
	{
		yield return null;

		int _remain = 2;
		if (commonVariables._currentPlace == 1 && _sManage != null)
		{
			_remain = getUsableNum();
		}

		if (_remain == 1)
		{
			_builtinAmmo[1] = Instantiate(ModPartManagment._partBundle.LoadAsset(_bulletName), Vector3.zero, Quaternion.identity, this.transform) as GameObject;
			_builtinAmmo[1].transform.localPosition = new Vector3(_missileLoadPos.x, -_missileLoadPos.y, _missileLoadPos.z);
			_builtinAmmo[1].transform.localRotation = Quaternion.Euler(0, 90, 0);
		}
		else if (_remain >= 2)
		{
			_builtinAmmo[0] = Instantiate(ModPartManagment._partBundle.LoadAsset(_bulletName), Vector3.zero, Quaternion.identity, this.transform) as GameObject;
			_builtinAmmo[1] = Instantiate(ModPartManagment._partBundle.LoadAsset(_bulletName), Vector3.zero, Quaternion.identity, this.transform) as GameObject;

			_builtinAmmo[0].transform.localPosition = _missileLoadPos;
			_builtinAmmo[1].transform.localPosition = new Vector3(_missileLoadPos.x, -_missileLoadPos.y, _missileLoadPos.z);

			_builtinAmmo[0].transform.localRotation =
			_builtinAmmo[1].transform.localRotation = Quaternion.Euler(0, 90, 0);
		}
	}
}
