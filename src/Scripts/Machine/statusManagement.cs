/*
 * Tracks one racing machine's health, gauge, status-error timers and hit reactions each frame
 * while the race status is 2 or 3, for the local machine (_isMine) and for remote or CPU machines.
 * OnCollisionEnter and nonHitDam only record an incoming hit in the _blt fields or in
 * _damageValue. The next Update either turns that bullet into damage or forwards it over Photon
 * RPCs, then applies _damageValue to health, energy, knockback, camera effects and sounds. For the
 * local machine, values are mirrored into the static playerParameter and commonVariables. Zero
 * health starts a timed break-and-respawn sequence, and the "rs" button starts the reverseShift
 * coroutine, which swaps main and sub form stats and parts.
 */
using UnityEngine;
using System.Collections;
using System;

public class statusManagement : MonoBehaviour
{
	/// <summary>
	/// Chooses between the static playerParameter/commonVariables path and the per-machine
	/// _machineStatus path throughout.
	/// </summary>
	public bool _isMine;
	public machineStatus _machineStatus;
	public Rigidbody _myRigid;
	/// <summary>
	/// reverseShift flips this; syncShift first sets it from a remote peer and then runs the same
	/// coroutine.
	/// </summary>
	public bool _currentFormIsMain = true;
	/// <summary>
	/// Seconds counted while override is enabled; above 9 the override ends. It is scaled by 0.2
	/// while jkr is active, so that state lasts 45 s instead of 9 s.
	/// </summary>
	private float _orTimer;
	private float _jkrTimer;
	private bool _jkrAllLockReleaseOnce;
	/// <summary>
	/// Bullet data captured in OnCollisionEnter and consumed by the next Update; _bltAtk above 0
	/// marks a pending hit and is reset to 0 once handled.
	/// </summary>
	private GameObject _bltObj;
	private int _bltType;
	private int _bltAtk;
	private float _bltWeight;
	private Vector3 _bltVec;
	private bool _bltMine;
	private PhotonPlayer _bltOwner;
	/// <summary>
	/// Damage pending for this frame; Update discards values under 100 and zeroes it after
	/// applying.
	/// </summary>
	public int _damageValue;
	/// <summary>
	/// Invulnerability seconds; while positive any pending damage is cleared. Respawn sets it to 5.
	/// </summary>
	public float _noDamageTimer;
	public particleRateControler _prc;
	/// <summary>
	/// Knockback direction; a squared magnitude under 1000 (including zero) is handled as a trap
	/// hit that only scales velocity.
	/// </summary>
	public Vector3 _shockVec;
	public float _shockWeight;
	/// <summary>
	/// One-second cooldown after a knockback impulse, during which further impulses are skipped.
	/// </summary>
	private float _shockInvalidTimer;
	/// <summary>
	/// Seconds since health reached zero; selects the break, slow-motion and respawn stages.
	/// </summary>
	private float _rebirthTimer;
	/// <summary>
	/// Status error timers in seconds; 0 means inactive, and only a timer at exactly 0 can be
	/// started again.
	/// </summary>
	public float _errBstTimer;
	public float _errDamTimer;
	public float _errOrTimer;
	public bool _isShifting;
	public buildMachine _buildMachine;
	public buildWeapon _buildWepL;
	public buildWeapon _buildWepR;
	public machineBuildingData _buildData;
	public MeshExploder _rsExploder;
	public AmplifyMotionEffect myMblr;
	public weaponSystem _wepL;
	public weaponSystem _wepR;
	public photonSender _sender;
	public battleSoundsController _sound;
	private int _orVoiceState;
	public autoCruise _autoCruise;

	private void Start()
	{
		_orTimer = 0f;
		_damageValue = 0;
		_rebirthTimer = 0f;
		_noDamageTimer = 0f;
	}

	private void Update()
	{
		// Nothing advances while paused, including all timers.
		if (commonVariables._isPause)
		{
			return;
		}
		if (commonVariables._cv_raceStatus == 2 || commonVariables._cv_raceStatus == 3)
		{
			if (_isMine)
			{
				// Local gauge: it fills at 1.65 per second (0 to 100 in about 61 s) and drains at
				// 0.8 per second, clamped at 0, while _errOrTimer runs. During override it drains
				// at 11.1 per second, so a full 100 empties in about 9 s.
				if (!commonVariables._enabledOverride && playerParameter._currentOrGage < 100f)
				{
					if (_errOrTimer > 0f)
					{
						playerParameter._currentOrGage -= Time.deltaTime * 0.8f;
						if (playerParameter._currentOrGage < 0f)
						{
							playerParameter._currentOrGage = 0f;
						}
					}
					else
					{
						playerParameter._currentOrGage += Time.deltaTime * 1.65f;
					}
				}
				else if (commonVariables._enabledOverride)
				{
					playerParameter._currentOrGage -= Time.deltaTime * 11.1f;
				}
			}
			else if (!_machineStatus._enabledOverride && _machineStatus._currentOrGage < 100f)
			{
				if (_errOrTimer > 0f)
				{
					_machineStatus._currentOrGage -= Time.deltaTime * 0.8f;
					if (_machineStatus._currentOrGage < 0f)
					{
						_machineStatus._currentOrGage = 0f;
					}
				}
				else
				{
					_machineStatus._currentOrGage += Time.deltaTime * 1.65f;
				}
			}
			else if (_machineStatus._enabledOverride && !_machineStatus._jkrEnabled)
			{
				_machineStatus._currentOrGage -= Time.deltaTime * 11.1f;
			}
			if (_isMine)
			{
				if (commonVariables._enabledOverride)
				{
					if (commonVariables._jkrState > 0)
					{
						_orTimer += Time.deltaTime * 0.2f;
					}
					else
					{
						_orTimer += Time.deltaTime;
					}
					// Ending the override clears the override flag, the jkr state, the gauge and
					// the animation flag together, so none is left half-active.
					if (_orTimer > 9f)
					{
						_orTimer = 0f;
						commonVariables._enabledOverride = false;
						commonVariables._jkrState = 0;
						_machineStatus._jkrEnabled = false;
						playerParameter._currentOrGage = 0f;
						_machineStatus._animOr = false;
					}
				}
				// _orVoiceState goes 0→1 when the gauge is full, 1→2 when pre-override starts and
				// 2→0 when override ends, so each voice line plays once per cycle.
				if (_orVoiceState == 0)
				{
					if (playerParameter._currentOrGage >= 100f)
					{
						SoundManager.Instance.PlayVoice(config._voiceType, 11);
						_orVoiceState++;
					}
				}
				else if (_orVoiceState == 1)
				{
					if (commonVariables._preOverride)
					{
						if (commonVariables._jkrState > 0)
						{
							SoundManager.Instance.PlayVoice(99, 12);
						}
						else
						{
							SoundManager.Instance.PlayVoice(config._voiceType, 12);
						}
						forcefeedbackManage._powOneshot += 0.4f;
						_orVoiceState++;
					}
				}
				else if (_orVoiceState == 2 && !commonVariables._enabledOverride)
				{
					SoundManager.Instance.PlayVoice(config._voiceType, 13);
					_orVoiceState = 0;
				}
			}
			else if (PhotonNetwork.offlineMode)
			{
				// Offline CPU override only times out when jkr is off; a jkr override is not ended
				// here.
				if (_machineStatus._enabledOverride && !_machineStatus._jkrEnabled)
				{
					_orTimer += Time.deltaTime;
					if (_orTimer > 9f)
					{
						_orTimer = 0f;
						_machineStatus._enabledOverride = false;
						_machineStatus._currentOrGage = 0f;
					}
				}
			}
			else if (_machineStatus._enabledOverride)
			{
				// Online remote machines mirror the local timing, including the 0.2 scale during
				// jkr.
				if (_machineStatus._jkrEnabled)
				{
					_orTimer += Time.deltaTime * 0.2f;
				}
				else
				{
					_orTimer += Time.deltaTime;
				}
				if (_orTimer > 9f)
				{
					_orTimer = 0f;
					_machineStatus._enabledOverride = false;
					_machineStatus._currentOrGage = 0f;
				}
			}
			// After one second of jkr the animation flag is set. The local machine holds all three
			// locks while _jkrState is 1 and releases them a single time when it changes, rather
			// than every frame.
			if (_machineStatus._jkrEnabled)
			{
				_jkrTimer += Time.deltaTime;
				if (_jkrTimer > 1f)
				{
					_machineStatus._animJkr = true;
				}
				if (_isMine)
				{
					if (commonVariables._jkrState == 1)
					{
						_machineStatus._lockBst = true;
						_machineStatus._lockLwep = true;
						_machineStatus._lockRwep = true;
					}
					else if (!_jkrAllLockReleaseOnce)
					{
						_machineStatus._lockBst = false;
						_machineStatus._lockLwep = false;
						_machineStatus._lockRwep = false;
						_jkrAllLockReleaseOnce = true;
					}
				}
			}
			else
			{
				// Leaving jkr resets the timer, the animation flag and the one-shot release guard
				// for the next activation.
				_jkrTimer = 0f;
				_machineStatus._animJkr = false;
				_jkrAllLockReleaseOnce = false;
			}
			if (_noDamageTimer > 0f)
			{
				_noDamageTimer -= Time.deltaTime;
				_damageValue = 0;
			}
			if (_damageValue > 0)
			{
				// The threshold is checked before doubling: 99 becomes 0, while 150 stays 150 and
				// becomes 300 while _errDamTimer runs.
				if (_damageValue < 100)
				{
					_damageValue = 0;
				}
				if (_errDamTimer > 0f)
				{
					_damageValue *= 2;
				}
				if (_isMine)
				{
					// Force feedback grows by 0.0001 per damage point, e.g. 300 damage adds 0.03.
					forcefeedbackManage._powOneshot += (float)_damageValue * 0.0001f;
					_machineStatus._currentHealth -= _damageValue;
					if (_machineStatus._currentHealth < 0)
					{
						_machineStatus._currentHealth = 0;
					}
					playerParameter._currentHealth = _machineStatus._currentHealth;
					// Energy gain is absorb × 0.01 × damage; e.g. absorb 20 and damage 300 give
					// 60. With a mod running, its multiplier replaces 0.01. The result is clamped
					// to max energy.
					if (_machineStatus._absorbEnergy > 0f)
					{
						Debug.Log(_machineStatus._absorbEnergy + "_" + _damageValue);
						if (!ModEngine._runningMod)
						{
							playerParameter._currentEnergy += _machineStatus._absorbEnergy * 0.01f * (float)_damageValue;
						}
						else
						{
							playerParameter._currentEnergy += _machineStatus._absorbEnergy * ModEngine._hitAbsorptionMultiplier * (float)_damageValue;
						}
						if (playerParameter._currentEnergy > _machineStatus._maxEnergy)
						{
							playerParameter._currentEnergy = _machineStatus._maxEnergy;
						}
					}
					if (_shockVec.sqrMagnitude < 1000f)
					{
						Debug.Log("#Hit trap");
						// Trap slowdown: weight 30 gives 0.3 + 0.1 = 0.4, so 60% of velocity
						// remains; the loss is capped at 0.9.
						float speedLoss = _shockWeight * 0.01f + 0.1f;
						if (speedLoss > 0.9f)
						{
							speedLoss = 0.9f;
						}
						_myRigid.velocity *= 1f - speedLoss;
					}
					else if (_shockInvalidTimer <= 0f)
					{
						// shockCoe = 1300/(2 × mass) + 0.5: a mass of 1300 gives 1.0 and 2600
						// gives 0.75, so heavier machines are pushed less. The impulse is a direct
						// velocity change.
						float shockCoe = 1f / (_myRigid.mass / 1300f) / 2f + 0.5f;
						Vector3 force = _shockVec * _shockWeight * shockCoe * 15f;
						_myRigid.AddForce(force, ForceMode.VelocityChange);
						_shockInvalidTimer = 1f;
						StartCoroutine(anglerVelocityReduce());
					}
					// Cleared so a later hit without a direction takes the trap branch instead of
					// reusing this knockback.
					_shockVec = Vector3.zero;
					// Ratio against max health picks the feedback: 300 of 1000 gives 0.3, which
					// means heavy shake plus noise and the large sound; 0.1 to 0.3 gives a light
					// shake; below 0.1 gives a flash only.
					float damageRatio = (float)_damageValue / (float)playerParameter._maxHealth;
					camFlash._flashSw = true;
					if (damageRatio >= 0.3f)
					{
						camFlash._shakeSw = true;
						camFlash._shakePos = new Vector3(0.3f, 0.3f, 0.3f);
						camFlash._shakeMagnitude = 1.5f;
						camFlash._noiseSw = true;
					}
					else if (damageRatio >= 0.1f)
					{
						camFlash._shakeSw = true;
						camFlash._shakePos = new Vector3(0.1f, 0.1f, 0.1f);
						camFlash._shakeMagnitude = 1f;
					}
					_prc._damage = (float)_damageValue * 0.5f;
					if (damageRatio >= 0.3f)
					{
						_sound._damageLarge.Play();
						// Other clients play sound effect 4; the bool selects the large variant.
						_sender._pv.RPC("sendSe", PhotonTargets.Others, new object[]
						{
							4,
							true
						});
						SoundManager.Instance.PlayVoice(config._voiceType, 6);
					}
					else
					{
						_sound._damage.Play();
						_sender._pv.RPC("sendSe", PhotonTargets.Others, new object[]
						{
							4,
							false
						});
						SoundManager.Instance.PlayVoice(config._voiceType, UnityEngine.Random.Range(4, 6));
					}
					_damageValue = 0;
				}
				else
				{
					// Remote path: no playerParameter or camera updates, and the sound RPC is sent
					// only when this client owns the PhotonView.
					_machineStatus._currentHealth -= _damageValue;
					if (_machineStatus._currentHealth < 0)
					{
						_machineStatus._currentHealth = 0;
					}
					if (_machineStatus._absorbEnergy > 0f)
					{
						_machineStatus._currentEnergy += _machineStatus._absorbEnergy * 0.01f * (float)_damageValue;
						if (_machineStatus._currentEnergy > _machineStatus._maxEnergy)
						{
							_machineStatus._currentEnergy = _machineStatus._maxEnergy;
						}
					}
					if ((float)_damageValue / (float)_machineStatus._maxHealth >= 0.3f)
					{
						_sound._damageLarge.Play();
						if (_sender._pv.isMine)
						{
							_sender._pv.RPC("sendSe", PhotonTargets.Others, new object[]
							{
								4,
								true
							});
						}
					}
					else
					{
						_sound._damage.Play();
						if (_sender._pv.isMine)
						{
							_sender._pv.RPC("sendSe", PhotonTargets.Others, new object[]
							{
								4,
								false
							});
						}
					}
					if (_shockVec.sqrMagnitude < 1000f)
					{
						Debug.Log("#Hit trap");
						// Same slowdown as the local path, but with a 0.05 base instead of 0.1.
						float speedLoss = _shockWeight * 0.01f + 0.05f;
						if (speedLoss > 0.9f)
						{
							speedLoss = 0.9f;
						}
						_myRigid.velocity *= 1f - speedLoss;
					}
					else if (_shockInvalidTimer <= 0f)
					{
						float shockCoe = 1f / (_myRigid.mass / 1300f) / 2f + 0.5f;
						Vector3 force = _shockVec * _shockWeight * shockCoe * 15f;
						_myRigid.AddForce(force, ForceMode.VelocityChange);
						_shockInvalidTimer = 1f;
						StartCoroutine(anglerVelocityReduce());
					}
					_shockVec = Vector3.zero;
					_damageValue = 0;
				}
			}
			if (_shockInvalidTimer > 0f)
			{
				_shockInvalidTimer -= Time.deltaTime;
			}
			if (_isMine)
			{
				// The virus trigger flag is consumed even when the boost error is already running.
				// Duration is 750 / processingSpeed, e.g. a speed of 150 gives 5 s, and
				// _systemErrorMax keeps that value for the UI fraction.
				if (ModPlayerParameter._shiftVirusTrigger || (Input.GetKeyDown(KeyCode.F6) && config._usingDebug))
				{
					if (_errBstTimer == 0f)
					{
						_errBstTimer = 750f / _machineStatus._processingSpeed;
						ModPlayerParameter._systemErrorMax = 750f / _machineStatus._processingSpeed;
						SoundManager.Instance.PlayVoice(config._voiceType, 14);
					}
					ModPlayerParameter._shiftVirusTrigger = false;
				}
				if (Input.GetKeyDown(KeyCode.F7) && config._usingDebug && _errDamTimer == 0f)
				{
					_errDamTimer = 750f / _machineStatus._processingSpeed;
					ModPlayerParameter._systemErrorMax = 750f / _machineStatus._processingSpeed;
					SoundManager.Instance.PlayVoice(config._voiceType, 14);
				}
				if (Input.GetKeyDown(KeyCode.F8) && config._usingDebug && _errOrTimer == 0f)
				{
					_errOrTimer = 750f / _machineStatus._processingSpeed;
					ModPlayerParameter._systemErrorMax = 750f / _machineStatus._processingSpeed;
					SoundManager.Instance.PlayVoice(config._voiceType, 14);
				}
			}
			// Each timer is clamped to exactly 0 because starts test for == 0. For the local
			// machine, slots 0, 1 and 2 get the remaining fraction, which goes from 1 down to 0.
			if (_errBstTimer > 0f)
			{
				_errBstTimer -= Time.deltaTime;
				if (_errBstTimer < 0f)
				{
					_errBstTimer = 0f;
				}
				if (_isMine)
				{
					commonVariables._systemErrorAmounts[0] = _errBstTimer / ModPlayerParameter._systemErrorMax;
				}
			}
			if (_errDamTimer > 0f)
			{
				_errDamTimer -= Time.deltaTime;
				if (_errDamTimer < 0f)
				{
					_errDamTimer = 0f;
				}
				if (_isMine)
				{
					commonVariables._systemErrorAmounts[1] = _errDamTimer / ModPlayerParameter._systemErrorMax;
				}
			}
			if (_errOrTimer > 0f)
			{
				_errOrTimer -= Time.deltaTime;
				if (_errOrTimer < 0f)
				{
					_errOrTimer = 0f;
				}
				if (_isMine)
				{
					commonVariables._systemErrorAmounts[2] = _errOrTimer / ModPlayerParameter._systemErrorMax;
				}
			}
			if (config._usingDebug && Input.GetKeyDown(KeyCode.F4))
			{
				_machineStatus._currentHealth = 0;
				playerParameter._acvBreakCount += 49;
			}
			// The break sequence needs zero health with override off. Stage 0 s: slow motion and
			// effects; 0.2–6 s: restore time scale; past 6 s: respawn.
			if (_machineStatus._currentHealth <= 0 && !_machineStatus._enabledOverride)
			{
				if (_rebirthTimer > 6f)
				{
					// In race mode 3, non-local machines are removed instead of respawning.
					if (commonVariables._raceMode == 3 && !_isMine)
					{
						UnityEngine.Object.Destroy(base.gameObject);
						base.gameObject.SetActive(false);
						return;
					}
					// Respawn restores full health, grants 5 s of invulnerability and sets each
					// error timer to 0.1, so they run down to 0 and refresh the UI fractions.
					_machineStatus._currentHealth = _machineStatus._maxHealth;
					_noDamageTimer = 5f;
					_autoCruise._forceReturnFlag = true;
					_errBstTimer = 0.1f;
					_errDamTimer = 0.1f;
					_errOrTimer = 0.1f;
					if (_isMine)
					{
						vanishHex._forceHexEffect = true;
					}
					if (_isMine)
					{
						SoundManager.Instance.PlayVoice(config._voiceType, 10);
					}
				}
				else if (_rebirthTimer > 0.2f)
				{
					if (_isMine)
					{
						Time.timeScale = 1f;
					}
				}
				else if (_rebirthTimer == 0f)
				{
					if (_isMine)
					{
						Time.timeScale = 0.2f;
						SoundManager.Instance.PlayVoice(config._voiceType, 9);
						forcefeedbackManage._powOneshot += 3f;
						playerParameter._acvBreakCount++;
						// Making the timer nonzero here keeps this stage from repeating next
						// frame; the shared increment below still adds its own step.
						_rebirthTimer += Time.deltaTime;
						// A break count of 250 or more unlocks achievement 14; any lower positive
						// count unlocks 13.
						if (playerParameter._acvBreakCount >= 250)
						{
							Debug.Log("ACHIEVEMENT_14_" + _rebirthTimer);
							SteamAchievements.UnlockAchievement("ACHIEVEMENT_14");
						}
						else if (playerParameter._acvBreakCount > 0)
						{
							Debug.Log("ACHIEVEMENT_13_" + _rebirthTimer);
							SteamAchievements.UnlockAchievement("ACHIEVEMENT_13");
						}
					}
					else
					{
						racingUI._mesNumber = 1;

						// The name offset for the break message is 2 online and 1 offline.
						if(!PhotonNetwork.offlineMode){
							
							racingUI._mesTargetName = name.Substring(2);
						}else{
							
							racingUI._mesTargetName = name.Substring(1);
						}

						// Mode 3 takes 10 from _tatkTime and jumps the timer to 1 s, skipping the
						// first second of waiting.
						if (commonVariables._raceMode == 3)
						{
							commonVariables._tatkTime -= 10f;
							_rebirthTimer = 1f;
						}
					}
					_sound._breakSnd.Play();
				}
				_rebirthTimer += Time.deltaTime;
			}
			else
			{
				// Any nonzero health, or an active override, resets the sequence.
				_rebirthTimer = 0f;
			}
			if (_isMine && !_isShifting && !commonVariables._isPause)
			{
				playerParameter._currentHealth = _machineStatus._currentHealth;
				playerParameter._maxHealth = _machineStatus._maxHealth;
				// Shifting needs no override or pre-override, _isBldAtk of 0, reverse shift
				// enabled, health above 0, and neither auto drive nor snipe mode.
				if (cInput.GetButtonDown("rs") && !commonVariables._enabledOverride && !commonVariables._preOverride && _machineStatus._isBldAtk == 0 && commonVariables._useReverseshift && playerParameter._currentHealth > 0 && !_machineStatus._currentyAutoDrive && !_machineStatus._isSnipeMode)
				{
					// Copied first so reverseShift computes the energy ratio from the live local
					// value.
					_machineStatus._currentEnergy = playerParameter._currentEnergy;
					_isShifting = true;
					_machineStatus._isShifting = _isShifting;
					commonVariables._rsProgress = 1f;
					if (!PhotonNetwork.offlineMode)
					{
						// Sends the form before it is flipped; receivers store it in syncShift and
						// then flip it in their own reverseShift.
						_sender._pv.RPC("syncReverseShift", PhotonTargets.Others, new object[]
						{
							_currentFormIsMain
						});
					}
					forcefeedbackManage._powOneshot += 0.7f;
					StartCoroutine(reverseShift());
				}
			}
			if (_bltAtk <= 0)
			{
				return;
			}
			// Offline, the bullet applies directly. Online, type 1 applies locally and alerts the
			// shooter. For non-scene views, a non-owning client forwards damage to the target's
			// owner when it fired the bullet or the bullet has no owner. Scene-view CPUs take
			// damage via RPC from the local shooter, or directly on the master. Other cases drop
			// the hit.
			if (PhotonNetwork.offlineMode)
			{
				_damageValue = _bltAtk;
				_shockVec = _bltVec;
				_shockWeight = _bltWeight;
			}
			else if (_bltType == 1)
			{
				if (_bltOwner != null)
				{
					sendHitAlert(_bltOwner);
				}
				_damageValue = _bltAtk;
				_shockVec = _bltVec;
				_shockWeight = _bltWeight;
			}
			else if (!_sender._pv.isSceneView)
			{
				if (!_sender._pv.isMine && _bltOwner == PhotonNetwork.player)
				{
					sendDamAlert();
					sendDamage(_bltAtk, _bltVec, _bltWeight);
				}
				else if (!_sender._pv.isMine && _bltOwner == null)
				{
					sendDamAlert();
					sendDamage(_bltAtk, _bltVec, _bltWeight);
				}
			}
			else
			{
				if (_bltOwner != null)
				{
					Debug.Log(_bltOwner.NickName);
				}
				else
				{
					Debug.Log("No owner bullet");
				}
				if (!_sender._pv.isMine && _bltOwner == PhotonNetwork.player)
				{
					Debug.Log("#hit chk: local player to network cpu");
					sendDamageCPU(_bltAtk, _bltVec, _bltWeight);
				}
				else if (PhotonNetwork.isMasterClient && (_bltOwner == PhotonNetwork.player || _bltOwner != null))
				{
					Debug.Log("#hit chk: master to local cpu or local cpu to local cpu");
					_damageValue = _bltAtk;
					_shockVec = _bltVec;
					_shockWeight = _bltWeight;
				}
			}
			// Type 2 bullets survive hits; all others are destroyed, and clearing _bltAtk keeps
			// the hit from being handled twice.
			if (_bltType != 2 && _bltObj != null)
			{
				UnityEngine.Object.Destroy(_bltObj);
			}
			_bltAtk = 0;
		}
	}

private void OnCollisionEnter(Collision col){
		
		Debug.Log(col.gameObject.layer + "_" + col.gameObject.name +"#" + this.name);
		// Layer 14 contacts only force a return and never cause damage.
		if(col.gameObject.layer == 14){
			_autoCruise._forceReturnFlag = true;
			return;
		}
		
		// Compares the collider's name from index 5 with this machine's name from index 1 and
		// skips matches.
		if (col.gameObject.name.Substring(5) != name.Substring(1)){
			if (col.gameObject.GetComponent<bulletSystem>() != null)
			{
				bulletSystem bullet = col.gameObject.GetComponent<bulletSystem>();
				_bltType = bullet._wepType;
				if (bullet._isGrenade)
				{
					_bltAtk = 10;
				}
				else
				{
					_bltAtk = bullet._wepPow;
				}
				_bltOwner = bullet._owner;
				_bltMine = bullet._myBullet;
				_bltWeight = bullet._mass;
				_bltVec = bullet._startVec;
				_bltObj = col.gameObject;
				// Status errors are started only by the PhotonView owner or offline, never during
				// invulnerability; several can start from one bullet, but only one voice plays.
				if (_sender._pv.owner == PhotonNetwork.player || PhotonNetwork.offlineMode)
				{
					if (_noDamageTimer <= 0f)
					{
						float errorTime = 750f / _machineStatus._processingSpeed;
						bool errorHit = false;
						if (bullet._errBst && _errBstTimer == 0f)
						{
							_errBstTimer += errorTime;
							ModPlayerParameter._systemErrorMax = 750f / _machineStatus._processingSpeed;
							errorHit = true;
						}
						if (bullet._errDam && _errDamTimer == 0f)
						{
							_errDamTimer += errorTime;
							ModPlayerParameter._systemErrorMax = 750f / _machineStatus._processingSpeed;
							errorHit = true;
						}
						if (bullet._errOr && _errOrTimer == 0f)
						{
							_errOrTimer += errorTime;
							ModPlayerParameter._systemErrorMax = 750f / _machineStatus._processingSpeed;
							errorHit = true;
						}
						if (errorHit && _isMine)
						{
							SoundManager.Instance.PlayVoice(config._voiceType, 14);
						}
					}
				}
				// The local machine shows the damage marker and, online, destroys non-type-2
				// bullets. Other machines show the hit marker when the bullet is the local
				// player's.
				if (_isMine)
				{
					if (PhotonNetwork.offlineMode)
					{
						commonVariables._uiDam = true;
					}
					else if (_bltType == 1)
					{
						commonVariables._uiDam = true;
						UnityEngine.Object.Destroy(col.gameObject);
					}
					else if (_bltType != 2)
					{
						UnityEngine.Object.Destroy(col.gameObject);
					}
				}
				else if (PhotonNetwork.offlineMode)
				{
					if (_bltMine)
					{
						commonVariables._uiHit = true;
					}
				}
				else if (_bltType != 1 && _bltMine && _bltOwner == PhotonNetwork.player)
				{
					commonVariables._uiHit = true;
				}
			}
		}
	}

	/// <summary>
	/// Queues damage that has no collision. The zero shock vector sends it through the trap branch
	/// with weight 0, giving a 0.1 local or 0.05 remote speed loss.
	/// </summary>
	public void nonHitDam(int _pow, bool _isMyAtk, PhotonPlayer _owner)
	{
		if (PhotonNetwork.offlineMode)
		{
			if (_isMine)
			{
				commonVariables._uiDam = true;
			}
			if (_isMyAtk)
			{
				commonVariables._uiHit = true;
			}
		}
		else
		{
			if (_isMine)
			{
				commonVariables._uiDam = true;
			}
			sendHitAlert(_owner);
		}
		_damageValue = _pow;
		_shockVec = Vector3.zero;
		_shockWeight = 0f;
	}

	/// <summary>
	/// One frame after the knockback, pitch and roll spin are cleared and 20% of yaw spin is kept.
	/// </summary>
	private IEnumerator anglerVelocityReduce()
	{
		yield return null;
		_myRigid.angularVelocity = new Vector3(0f, _myRigid.angularVelocity.y * 0.2f, 0f);
		yield break;
	}

	private IEnumerator reverseShift()
	{
		_sound._breakSnd.Play();
		_currentFormIsMain = !_currentFormIsMain;
		// Health keeps its ratio across forms: 600/1000 with a sub maximum of 800 gives 480.
		float healthRatio = (float)_machineStatus._currentHealth / (float)_machineStatus._maxHealth;
		Debug.Log("Ratio: " + healthRatio);
		int maxHealth = _machineStatus._maxHealth;
		_machineStatus._maxHealth = _machineStatus._maxHealthSub;
		_machineStatus._maxHealthSub = maxHealth;
		_machineStatus._currentHealth = Mathf.RoundToInt((float)_machineStatus._maxHealth * healthRatio);
		// The ratio is taken before getBackupStatus, while _maxEnergy still belongs to the old
		// form, then applied to slot 5 of the new form's backup.
		float energyRatio = _machineStatus._currentEnergy / _machineStatus._maxEnergy;
		Debug.Log("E-Ratio: " + energyRatio);
		if (_currentFormIsMain)
		{
			_machineStatus._currentEnergy = energyRatio * _machineStatus._rsParamBackupMain[5];
		}
		else
		{
			_machineStatus._currentEnergy = energyRatio * _machineStatus._rsParamBackupSub[5];
		}
		_machineStatus.getBackupStatus(_currentFormIsMain);
		if (_isMine)
		{
			playerParameter._maxHealth = _machineStatus._maxHealth;
			playerParameter._currentHealth = _machineStatus._currentHealth;
			playerParameter._maxEnergy = _machineStatus._maxEnergy;
			playerParameter._currentEnergy = _machineStatus._currentEnergy;
		}
		// The local machine reads parts from playerParameter; others read them from _buildData.
		// All three builders then rebuild.
		if (_isMine)
		{
			if (_currentFormIsMain)
			{
				_buildMachine._partsCode = playerParameter._partsCodeMain2;
				_buildWepL._partsCode = playerParameter._wepLCodeMain2;
				_buildWepR._partsCode = playerParameter._wepRCodeMain2;
				_buildData._colorCode = playerParameter._colorMain;
			}
			else
			{
				_buildMachine._partsCode = playerParameter._partsCodeSub2;
				_buildWepL._partsCode = playerParameter._wepLCodeSub2;
				_buildWepR._partsCode = playerParameter._wepRCodeSub2;
				_buildData._colorCode = playerParameter._colorSub;
			}
		}
		else if (_currentFormIsMain)
		{
			_buildMachine._partsCode = _buildData._partsCodeMain;
			_buildWepL._partsCode = _buildData._wepLCodeMain;
			_buildWepR._partsCode = _buildData._wepRCodeMain;
			_buildData._colorCode = _buildData._colorMain;
		}
		else
		{
			_buildMachine._partsCode = _buildData._partsCodeSub;
			_buildWepL._partsCode = _buildData._wepLCodeSub;
			_buildWepR._partsCode = _buildData._wepRCodeSub;
			_buildData._colorCode = _buildData._colorSub;
		}
		_buildMachine._rebuildSw = true;
		_buildWepL._rebuildSw = true;
		_buildWepR._rebuildSw = true;
		commonVariables._alwaysRepaintMode = true;
		if (_isMine)
		{
			myMblr.enabled = false;
		}
		_machineStatus._lockBst = true;
		_machineStatus._lockLwep = true;
		_machineStatus._lockRwep = true;
		_rsExploder.Explode(base.transform);
		commonVariables._astNames = new string[5];
		if (_isMine)
		{
			playerParameter._currentEnergy = _machineStatus._currentEnergy;
		}
		// Weapons are emptied and given fire heat before and after the realtime wait, so values
		// set during the wait are overwritten.
		_wepL._currentEnergy = 0f;
		_wepL._currentHeat = (float)_wepL._wepFireHeat;
		_wepR._currentEnergy = 0f;
		_wepR._currentHeat = (float)_wepR._wepFireHeat;
		// Realtime waits are unaffected by the 0.2 time scale of a break.
		yield return new WaitForSecondsRealtime(1.5f);
		_wepL._currentEnergy = 0f;
		_wepL._currentHeat = (float)_wepL._wepFireHeat;
		_wepR._currentEnergy = 0f;
		_wepR._currentHeat = (float)_wepR._wepFireHeat;
		_wepL._requetFire = false;
		_wepR._requetFire = false;
		commonVariables._alwaysRepaintMode = false;
		_machineStatus._lockBst = false;
		_machineStatus._lockLwep = false;
		_machineStatus._lockRwep = false;
		camFlash._flashSw = true;
		_machineStatus._isShifting = false;
		// _isShifting stays true 2 s longer than the _machineStatus flag, which blocks another
		// shift during that time.
		yield return new WaitForSecondsRealtime(2f);
		yield return null;
		_isShifting = false;
		if (config._gMotionBlur == 2 && _isMine)
		{
			// Motion blur returns only after all three builders report complete, polling every 0.2
			// s.
			while (!_buildMachine._isComplete || (!_buildWepL._isComplete || !_buildWepR._isComplete))
			{
				yield return new WaitForSecondsRealtime(0.2f);
			}
			myMblr.enabled = true;
		}
		yield break;
	}

	public void syncShift(bool isMain)
	{
		_currentFormIsMain = isMain;
		StartCoroutine(reverseShift());
	}

	/// <summary>
	/// Asks the PhotonView owner to run "sendDam" with no arguments.
	/// </summary>
	public void sendDamAlert()
	{
		_sender._pv.RPC("sendDam", _sender._pv.owner, new object[0]);
	}

	public void sendHitAlert(PhotonPlayer _player)
	{
		// Notifies the given player (usually the shooter) with "sendHit".
		_sender._pv.RPC("sendHit", _player, new object[0]);
	}

	/// <summary>
	/// Forwards damage, direction and weight to the owner of the target machine's view, who applies
	/// it.
	/// </summary>
	public void sendDamage(int d, Vector3 v, float w)
	{
		_sender._pv.RPC("sendDamage", _sender._pv.owner, new object[]
		{
			d,
			v,
			w
		});
	}

	/// <summary>
	/// Sends the same "sendDamage" RPC to the view owner; used for scene-view CPU targets.
	/// </summary>
	public void sendDamageCPU(int d, Vector3 v, float w)
	{
		_sender._pv.RPC("sendDamage", _sender._pv.owner, new object[]
		{
			d,
			v,
			w
		});
	}
}
