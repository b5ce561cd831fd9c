/*
 * Steers and powers a racing machine around a looped list of course waypoints, acting either as
 * the local player's autopilot or steering assist, or as a CPU opponent. Start launches
 * getCoursePoints, which waits for the waypoint container and sets _refreshed; until then Update
 * does nothing. Each frame Update advances the waypoint index, handles respawns, and turns
 * waypoint directions and raycasts into steer, throttle, boost and side-boost decisions, then
 * publishes smoothed axes to machineStatus. FixedUpdate turns those decisions into rigidbody
 * forces and torque. A parameter coroutine (player or CPU) recomputes mass, speeds, acceleration
 * and energy rates every 0.2 to 0.6 seconds, and CPUs also run characterProcess.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class autoCruise : MonoBehaviour
{
	/// <summary>
	/// When true, Update runs the full driving logic and writes axes and buttons to machineStatus,
	/// and FixedUpdate applies forces; when false only the assist value below can be produced.
	/// </summary>
	public bool _enebledAutocruise = true;
	/// <summary>
	/// Steering-only assist: Update feeds its averaged steering value to
	/// _movingPlayer._assistCruiseVal instead of driving the machine.
	/// </summary>
	public bool _enabledAssistCruise;
	/// <summary>
	/// Selects the local-player path (playerParameter energy and stats, commonVariables output,
	/// paramCalcPlayer) over the CPU path (machineStatus values, paramCalcCPU and
	/// characterProcess).
	/// </summary>
	public bool _isMine;
	public bool _pUseOverride;
	/// <summary>
	/// Radius of the random offset stored in _posRnd, divided by _levelValue; courses 4 override it
	/// to 1.5.
	/// </summary>
	public float _pAccuracy = 4f;
	/// <summary>
	/// Percent of max energy that must be available before a boost starts; 80 with max energy 1000
	/// requires 800.
	/// </summary>
	public float _pBstEn = 80f;
	/// <summary>
	/// Widens the steering window for boosting: boost is only considered while |steerSide| &lt;
	/// 0.31 * this, so 1.1 gives 0.341.
	/// </summary>
	public float _pBstPriority = 1.1f;
	public float _pSidebstEn = 60f;
	/// <summary>
	/// Scales both braking checks; larger values brake earlier.
	/// </summary>
	public float _pBrake = 0.9f;
	/// <summary>
	/// Behaviour profile read by characterProcess; only 2, 3 and 4 change anything there.
	/// </summary>
	public int _pAiCharacter = 1;
	/// <summary>
	/// Waypoint index the machine starts from; above 0 it is also teleported there once waypoints
	/// load.
	/// </summary>
	public int _startPosition;
	/// <summary>
	/// Skill level feeding _levelValue; level 2 is the neutral point of the level formula.
	/// </summary>
	public float _cpuLevel = 2f;
	public chkPointReceiver _chkPR;
	public Rigidbody myRigid;
	public attitudeControl _attitudeCtrl;
	public movingPlayer _movingPlayer;
	private autoCruiseTargetsContainer _cruiseContainer;
	/// <summary>
	/// Index of the waypoint currently being passed; _nextPos is the one ahead. getTarget moves the
	/// targets when the two become equal.
	/// </summary>
	private int _currentPos;
	private int _nextPos;
	private int _backPos;
	/// <summary>
	/// Last valid index of the waypoint array, used for wrap-around.
	/// </summary>
	private int _maxPos;
	private Transform _nextTargetOrigin;
	private Transform _nextTarget;
	private Vector3 _nextPosition;
	public Transform _lastTarget;
	private Transform _2nextTarget;
	private Vector3 _2nextPosition;
	private float _curveValue;
	private Vector3 _posRnd;
	public LayerMask _mask;
	public machineStatus _machineStatus;
	public LayerMask _trapMask;
	public buildMachine _buildMachine;
	/// <summary>
	/// 0 lets the CPU boost, 1 blocks boosting, 2 also forces full braking; set by
	/// characterProcess.
	/// </summary>
	private int _savingSpdLevel;
	private float _weightCoe;
	private float _energyRecovery;
	private float _acceleration;
	private float _cornering;
	private float _boostAcceleration;
	private float _boostConsumption;
	private bool _returnSideCheck = true;
	/// <summary>
	/// While true and boost is released, _bstLockTimer counts up and clears it after 3.5 seconds;
	/// new boosts cannot start while it is set.
	/// </summary>
	private bool _bstLock;
	/// <summary>
	/// Ramps from 0 to 1 after the boost start delay and multiplies the boost force, so thrust
	/// fades in over one second.
	/// </summary>
	private float _bstAccelTimer;
	/// <summary>
	/// Seconds since the current boost began; 0 marks the first frame, which plays the start sound.
	/// </summary>
	private float _bstDelayTimer;
	private float _bstLockTimer;
	/// <summary>
	/// Keeps a boost running for 1.5 seconds after it starts, even if the boost request drops.
	/// </summary>
	private float _bstKeepTimer;
	private float _sideBoostAcceleration;
	private float _sideBoostConsumption;
	private bool _sideBstLock;
	/// <summary>
	/// Set to 1 after each side boost and counted back down; side-boost requests are only accepted
	/// below 0.2, and lateral grip only returns at 0.
	/// </summary>
	private float _sideBstLockTimer;
	private float _currentDist;
	private float _backDist;
	private float _maxSpeed;
	private float _boostForce;
	/// <summary>
	/// Raw steer (-1..1) and throttle (0 or -1 for brake) chosen each frame; the _d versions below
	/// are smoothed copies that are published.
	/// </summary>
	private float _xAxis;
	private float _yAxis;
	private float _xAxis_d;
	private float _yAxis_d;
	/// <summary>
	/// Side-boost direction: +1 pushes right, -1 left.
	/// </summary>
	private float _LR;
	private bool _boostBtn;
	private bool _sideBoostBtn;
	/// <summary>
	/// Left wall distance minus right wall distance; positive means the right wall is nearer.
	/// </summary>
	private float _rayRatio;
	/// <summary>
	/// Skill multiplier derived from _cpuLevel and the course bonus by the parameter coroutines.
	/// </summary>
	private float _levelValue;
	public GameObject _playerModelBase;
	/// <summary>
	/// Current yaw in degrees of the model while turning around to face backwards.
	/// </summary>
	private float _turnTmp;
	private float _turnTimer;
	public battleSoundsController _sound;
	private bool _breakingMe;
	public statusManagement _sManage;
	public GameObject _rayStart;
	public bool _forceReturnFlag;
	/// <summary>
	/// Seconds left in a respawn freeze; velocity is zeroed every frame while positive.
	/// </summary>
	private float _returnLockTimer;
	private int _returnTargetNumber;
	public photonSender _sender;
	public Text debugText;
	/// <summary>
	/// Becomes true only after getCoursePoints has filled all waypoint fields.
	/// </summary>
	private bool _refreshed;

	private void Start()
	{
		// Waypoint loading runs as a coroutine, so Update must check _refreshed before using any
		// target.
		StartCoroutine(getCoursePoints());
		_refreshed = false;
		_sideBstLock = false;
		_sideBstLockTimer = 0f;
		_bstLock = false;
		_bstLockTimer = 0f;
		_bstAccelTimer = 0f;
		_bstDelayTimer = 0f;
		// The local player reads its stats from playerParameter; CPUs wait for their build and
		// also run the character routine.
		if (_isMine)
		{
			StartCoroutine(paramCalcPlayer());
		}
		else
		{
			StartCoroutine(paramCalcCPU());
			StartCoroutine(characterProcess());
		}
	}

	private void Update()
	{
		// Lets a track change trigger a reload of the waypoint list while this machine has not
		// finished loading.
		if (ModTrackManager._refreshCruiseTargetsOnce && !_refreshed)
		{
			StartCoroutine(getCoursePoints());
		}
		// Everything below dereferences the waypoint array and targets, so it is skipped until
		// loading completes.
		if (!_refreshed)
		{
			return;
		}
		if (commonVariables._goalMe)
		{
			Debug.Log("#_goalMe true");
			_enebledAutocruise = true;
		}
		// At race status 4 the body is frozen and the loops muted; Destroy is deferred to the end
		// of the frame, so the rest of this Update still runs once.
		if (commonVariables._cv_raceStatus == 4)
		{
			myRigid.isKinematic = true;
			_sound._bstLoop.volume = 0f;
			_sound._cuizeSnd.volume = 0f;
			Object.Destroy(this);
		}
		if (commonVariables._cv_raceStatus >= 2)
		{
			getTarget();
			_currentDist = Vector3.Distance(base.transform.position, _nextTarget.position);
			_backDist = Vector3.Distance(base.transform.position, _cruiseContainer._cruiseTargets[_currentPos].position);
			// Advances to the next waypoint when it is closer than the current one or within 100
			// units; e.g. current 150 away and next 120 away advances. getTarget then picks new
			// targets next frame.
			if (_currentDist < _backDist || _currentDist < 100f)
			{
				_backPos = _currentPos;
				_currentPos = _nextPos;
			}
			// Current is the respawn waypoint; only the first output is used here.
			getReturnPosition(out var Current, out var _);
			// On course 4 the lap parity decides which way is up on respawn, but only while the
			// respawn target is waypoint 0, so the choice is held for the rest of the lap.
			if (commonVariables._currentCourseNumber == 4)
			{
				if (_chkPR._currentLap % 2f == 0f && _returnTargetNumber == 0)
				{
					_returnSideCheck = true;
				}
				else if (_chkPR._currentLap % 2f != 0f && _returnTargetNumber == 0)
				{
					_returnSideCheck = false;
				}
			}
			// Respawn happens on the player's button (not paused, no active freeze), on an
			// external force request, or when the next target is over 500 units away.
			if ((cInput.GetButtonDown("rep") && _isMine && !commonVariables._isPause && _returnLockTimer <= 0f) || _forceReturnFlag || _currentDist > 500f)
			{
				base.transform.rotation = Quaternion.identity;
				if (commonVariables._currentCourseNumber == 4)
				{
					Debug.Log("Lap%: " + _chkPR._currentLap % 2f + " pos: " + _returnTargetNumber + " Flag: " + _returnSideCheck);
					// Course 4 respawns exactly on the waypoint, other courses 10 units above it;
					// either way the machine faces the next target.
					base.transform.position = new Vector3(Current.position.x, Current.position.y, Current.position.z);
					if (!_returnSideCheck)
					{
						base.transform.rotation = Quaternion.LookRotation(_nextTarget.position - base.transform.position, Current.transform.TransformDirection(Vector3.up));
					}
					else
					{
						base.transform.rotation = Quaternion.LookRotation(_nextTarget.position - base.transform.position, Current.transform.TransformDirection(-Vector3.up));
					}
				}
				else
				{
					base.transform.position = new Vector3(Current.position.x, Current.position.y + 10f, Current.position.z);
					base.transform.rotation = Quaternion.LookRotation(_nextTarget.position - base.transform.position, Current.transform.TransformDirection(Vector3.up));
				}
				// Freeze for 1 second normally, 0.2 seconds for forced returns.
				_returnLockTimer = 1f;
				if (_forceReturnFlag)
				{
					_returnLockTimer = 0.2f;
				}
				_forceReturnFlag = false;
				if (_isMine)
				{
					vanishHex._forceHexEffect = true;
				}
			}
			// Zeroes motion every frame of the freeze and clamps the timer at 0 so it never goes
			// negative.
			if (_returnLockTimer > 0f)
			{
				_returnLockTimer -= Time.deltaTime;
				myRigid.velocity = Vector3.zero;
				myRigid.angularVelocity = Vector3.zero;
				if (_returnLockTimer < 0f)
				{
					_returnLockTimer = 0f;
				}
			}
			if (_isMine)
			{
				commonVariables._returnTimer = _returnLockTimer;
			}
		}
		if (commonVariables._cv_raceStatus >= 2 && (_enebledAutocruise || _enabledAssistCruise))
		{
			// Positions are copied only when a target exists; otherwise the previous copies are
			// reused.
			if (_nextTarget != null)
			{
				_nextPosition = new Vector3(_nextTarget.position.x, _nextTarget.position.y, _nextTarget.position.z);
				_2nextPosition = new Vector3(_2nextTarget.position.x, _2nextTarget.position.y, _2nextTarget.position.z);
			}
			Vector3 forward = base.transform.TransformDirection(Vector3.forward);
			Vector3 right = base.transform.TransformDirection(Vector3.right);
			Debug.DrawRay(_rayStart.transform.position, right * 300f, Color.yellow);
			Vector3 toNext = (_nextPosition - base.transform.position).normalized;
			Debug.DrawRay(_rayStart.transform.position, toNext * 300f, Color.white);
			// Dot of the machine's right axis with the direction to a target: +1 fully right, -1
			// fully left, 0 straight ahead or behind. steerSide averages the next two targets to
			// anticipate the curve.
			float nextSide = Vector3.Dot(right, toNext);
			Vector3 toSecondNext = (_2nextPosition - base.transform.position).normalized;
			Debug.DrawRay(_rayStart.transform.position, toSecondNext * 300f, Color.white);
			float secondNextSide = Vector3.Dot(right, toSecondNext);
			float steerSide = (nextSide + secondNextSide) / 2f;
			float[] wallDistances = new float[2];
			RaycastHit[] wallHits = new RaycastHit[2];
			// Side walls are probed up to 100 units; a miss counts as 100, so open space on both
			// sides gives a ratio of 0.
			if (Physics.Raycast(_rayStart.transform.position, base.transform.TransformDirection(Vector3.left), out wallHits[0], 100f, _mask.value))
			{
				wallDistances[0] = wallHits[0].distance;
			}
			else
			{
				wallDistances[0] = 100f;
			}
			if (Physics.Raycast(_rayStart.transform.position, base.transform.TransformDirection(-Vector3.left), out wallHits[1], 100f, _mask.value))
			{
				wallDistances[1] = wallHits[1].distance;
			}
			else
			{
				wallDistances[1] = 100f;
			}
			_rayRatio = wallDistances[0] - wallDistances[1];
			// Steering is updated only when not turning toward a wall that is more than 20 units
			// nearer; otherwise the previous _xAxis is kept. The value is squared with sign and
			// scaled: steerSide 0.1 gives 0.3, -0.2 gives -1.2, clamped to -1.
			if (steerSide < 0f)
			{
				if (_rayRatio > -20f)
				{
					_xAxis = steerSide * steerSide * Mathf.Sign(steerSide) * 30f;
				}
			}
			else if (_rayRatio < 20f)
			{
				_xAxis = steerSide * steerSide * Mathf.Sign(steerSide) * 30f;
			}
			if (_xAxis > 1f)
			{
				_xAxis = 1f;
			}
			else if (_xAxis < -1f)
			{
				_xAxis = -1f;
			}
			// Assist steering is full strength in override mode and two thirds otherwise.
			if (_enabledAssistCruise)
			{
				if (_machineStatus._enabledOverride)
				{
					_movingPlayer._assistCruiseVal = steerSide;
				}
				else
				{
					_movingPlayer._assistCruiseVal = steerSide / 1.5f;
				}
			}
			else
			{
				_movingPlayer._assistCruiseVal = 0f;
			}
			if (_enebledAutocruise)
			{
				RaycastHit hitInfo = default(RaycastHit);
				Vector3 rayDirection;
				// Above speed 100 the obstacle probe follows the actual velocity; slower, it looks
				// forward and slightly up.
				if (_machineStatus._currentVelocity > 100f)
				{
					rayDirection = myRigid.velocity.normalized;
				}
				else
				{
					rayDirection = base.transform.TransformDirection(new Vector3(0f, 0.1f, 0.9f));
				}
				float distance;
				if (Physics.Raycast(_rayStart.transform.position, rayDirection, out hitInfo, 800f, _mask.value))
				{
					distance = hitInfo.distance;
					Debug.DrawRay(_rayStart.transform.position, base.transform.TransformDirection(new Vector3(0f, 0.1f, 0.9f)) * 800f, Color.yellow);
				}
				else
				{
					distance = 800f;
					Debug.DrawRay(_rayStart.transform.position, base.transform.TransformDirection(new Vector3(0f, 0.1f, 0.9f)) * 800f, Color.black);
				}
				float currentVelocity = _machineStatus._currentVelocity;
				// Stopping estimate grows with speed and mass: mass 100 at speed 200 gives (20 +
				// 200) / 1.3 ≈ 169. Brake when the obstacle distance times _levelValue is under
				// that times _pBrake.
				float brakingDistance = (myRigid.mass * currentVelocity / 1000f + currentVelocity) / 1.3f;
				_yAxis = 0f;
				if (_savingSpdLevel == 2)
				{
					_yAxis = -1f;
				}
				if (distance * _levelValue < brakingDistance * _pBrake)
				{
					_yAxis = -1f;
				}
				// Corner braking: with _pBrake 0.9 and _cornering 1, brake when |steerSide| >
				// 0.468 and speed exceeds 90 * _levelValue. Better cornering raises the speed
				// limit and the steering threshold.
				if (Mathf.Abs(steerSide) > 0.52f * _pBrake * (2f - _cornering) && _machineStatus._currentVelocity > _pBrake * _cornering * 100f * _levelValue)
				{
					_yAxis = -1f;
				}
				// Very sharp turns always brake regardless of speed.
				if (Mathf.Abs(steerSide) > 0.77f)
				{
					_yAxis = -1f;
				}
				// Below this speed braking is cancelled: mass 1000 gives 100, and mass 1700 or
				// more hits the floor of 30.
				float minimumSpeed = 200f - myRigid.mass * 0.1f;
				if (minimumSpeed < 30f)
				{
					minimumSpeed = 30f;
				}
				if (currentVelocity < minimumSpeed)
				{
					_yAxis = 0f;
				}
				// Energy regenerates at _energyRecovery per second until it reaches the maximum.
				if (_isMine)
				{
					if ((float)playerParameter._maxEnergy > playerParameter._currentEnergy)
					{
						playerParameter._currentEnergy += Time.deltaTime * _energyRecovery;
					}
				}
				else if ((float)_machineStatus._maxEnergy > _machineStatus._currentEnergy)
				{
					_machineStatus._currentEnergy += Time.deltaTime * _energyRecovery;
				}
				// Boost is requested only when steering is nearly straight, not braking, not
				// saving speed, not locked out, and energy is at least _pBstEn percent of max;
				// outside that window it is released unless override is active.
				if (Mathf.Abs(steerSide) < 0.31f * _pBstPriority && _yAxis >= 0f && _savingSpdLevel == 0 && !_machineStatus._lockBst)
				{
					if (_isMine)
					{
						if ((float)playerParameter._maxEnergy * (_pBstEn * 0.01f) <= playerParameter._currentEnergy && !_bstLock)
						{
							_boostBtn = true;
						}
					}
					else if ((float)_machineStatus._maxEnergy * (_pBstEn * 0.01f) <= _machineStatus._currentEnergy && !_bstLock)
					{
						_boostBtn = true;
					}
				}
				else if (!_machineStatus._enabledOverride)
				{
					_boostBtn = false;
				}
				// A CPU with _isBldAtk above 0 boosts whenever it has more than 50 energy and is
				// not braking.
				if (!_isMine && !_bstLock && _machineStatus._currentEnergy > 50f && _machineStatus._isBldAtk > 0 && _yAxis >= 0f)
				{
					_boostBtn = true;
				}
				// CPU override: engages when the gauge is full and a boost is wanted, disengages
				// when the gauge is empty, and forces boosting while on.
				if (!_isMine && _pUseOverride && !_breakingMe && _sManage._errOrTimer == 0f)
				{
					if (_machineStatus._currentOrGage >= 100f)
					{
						if (_boostBtn)
						{
							_machineStatus._enabledOverride = true;
						}
					}
					else if (_machineStatus._currentOrGage <= 0f)
					{
						_machineStatus._enabledOverride = false;
					}
					if (_machineStatus._enabledOverride)
					{
						_boostBtn = true;
					}
				}
				// Outside override an active boost-error timer or a turned-around machine cancels
				// the boost request.
				if (!_machineStatus._enabledOverride && _sManage._errBstTimer > 0f)
				{
					_boostBtn = false;
				}
				if (_machineStatus._isTurned)
				{
					_boostBtn = false;
				}
				// Boost sequence: the first frame plays the start sound and holds the boost 1.5 s;
				// after 0.3 s the accel ramp starts and reaches 1 one second later. FixedUpdate
				// only applies boost force once the delay passes 0.5 s.
				if (_boostBtn || _bstKeepTimer > 0f)
				{
					if (_bstDelayTimer == 0f)
					{
						_sound._bstStart.Play();
						_bstKeepTimer = 1.5f;
						if (_sender._pv.isMine)
						{
							_sender._pv.RPC("sendSe", PhotonTargets.Others, 0, null);
						}
					}
					_bstDelayTimer += Time.deltaTime;
					if (_bstDelayTimer > 0.3f)
					{
						_bstAccelTimer += Time.deltaTime;
					}
					if (_bstAccelTimer > 1f)
					{
						_bstAccelTimer = 1f;
					}
					_bstKeepTimer -= Time.deltaTime;
					if (_bstKeepTimer < 0f)
					{
						_bstKeepTimer = 0f;
					}
					if (_isMine)
					{
						// Boost ends when energy falls under 10 percent of max; energy drains at
						// _boostConsumption per second unless override is on.
						if (0.1f * (float)playerParameter._maxEnergy > playerParameter._currentEnergy)
						{
							_boostBtn = false;
							_bstKeepTimer = 0f;
						}
						if (!commonVariables._enabledOverride)
						{
							playerParameter._currentEnergy -= _boostConsumption * Time.deltaTime;
						}
					}
					else
					{
						if (0.1f * (float)_machineStatus._maxEnergy > _machineStatus._currentEnergy && !_machineStatus._enabledOverride)
						{
							_boostBtn = false;
							_bstKeepTimer = 0f;
						}
						if (!_machineStatus._enabledOverride)
						{
							_machineStatus._currentEnergy -= _boostConsumption * Time.deltaTime;
						}
					}
				}
				else
				{
					_bstAccelTimer = 0f;
					_bstDelayTimer = 0f;
				}
				if (_bstLock && !_boostBtn)
				{
					_bstLockTimer += Time.deltaTime;
					if (_bstLockTimer > 3.5f)
					{
						_bstLockTimer = 0f;
						_bstLock = false;
					}
				}
				// CPUs at level 2 or above turn around after one second with a target behind and
				// none ahead, and turn back after one second once turned with no target or when
				// boosting.
				if (!_machineStatus._isTurnStart && _cpuLevel >= 2f && !_isMine)
				{
					if (_machineStatus._lockTargetBehind != null && _machineStatus._lockTarget == null && !_boostBtn && !_machineStatus._runningScc)
					{
						if (!_machineStatus._isTurned)
						{
							_turnTimer += Time.deltaTime;
							if (_turnTimer > 1f)
							{
								_turnTimer = 0f;
								_machineStatus._isTurnStart = true;
							}
						}
					}
					else if ((_machineStatus._lockTarget == null && _machineStatus._isTurned) || _boostBtn)
					{
						if (_machineStatus._isTurned)
						{
							_turnTimer += Time.deltaTime;
							if (_turnTimer > 1f)
							{
								_turnTimer = 0f;
								_machineStatus._isTurnStart = true;
							}
						}
					}
				}
				// The yaw eases toward 184 (or -4 when turning back) at rate 5 per second; aiming
				// past 180 and 0 lets the 178 and 2 thresholds be reached in finite time.
				// Completing the turn swaps the rear lock target to the front.
				if (_machineStatus._isTurnStart)
				{
					if (!_machineStatus._isTurned)
					{
						if (_turnTmp >= 178f)
						{
							_machineStatus._isTurnStart = false;
							_machineStatus._isTurned = true;
							_machineStatus._lockTarget = _machineStatus._lockTargetBehind;
							_machineStatus._lockTargetBehind = null;
						}
						else
						{
							_turnTmp += (184f - _turnTmp) * 5f * Time.deltaTime;
							_playerModelBase.transform.localRotation = Quaternion.Euler(0f, _turnTmp, 0f);
						}
					}
					else if (_turnTmp <= 2f)
					{
						_machineStatus._isTurnStart = false;
						_machineStatus._isTurned = false;
					}
					else
					{
						_turnTmp += (-4f - _turnTmp) * 5f * Time.deltaTime;
						_playerModelBase.transform.localRotation = Quaternion.Euler(0f, _turnTmp * -1f, 0f);
					}
				}
				// When attitude control reports the ground edge, a side boost is requested away
				// from the nearer wall: a negative _rayRatio (left nearer) gives _LR +1, pushing
				// right. The direction is fixed while a request is pending.
				if (_attitudeCtrl.gndOutHit)
				{
					if (_sideBstLockTimer < 0.2f)
					{
						if (!_sideBoostBtn)
						{
							_LR = Mathf.Sign(_rayRatio) * -1f;
						}
						if (_isMine)
						{
							if ((float)playerParameter._maxEnergy * (_pSidebstEn * 0.01f) <= playerParameter._currentEnergy)
							{
								_sideBoostBtn = true;
							}
						}
						else if ((float)_machineStatus._maxEnergy * (_pSidebstEn * 0.01f) <= _machineStatus._currentEnergy)
						{
							_sideBoostBtn = true;
						}
					}
					else
					{
						_sideBoostBtn = false;
					}
				}
				bool trapAhead = false;
				RaycastHit hitInfo2 = default(RaycastHit);
				// A trap counts only if the probe hits within 30 units and its rigidbody is
				// heavier than 25; this path checks _machineStatus energy for both player and CPU.
				if (Physics.Raycast(_rayStart.transform.position, base.transform.TransformDirection(new Vector3(0f, 0.1f, 0.9f)), out hitInfo2, 30f, _trapMask.value) && hitInfo2.rigidbody.mass > 25f)
				{
					trapAhead = true;
				}
				if (trapAhead)
				{
					if (_sideBstLockTimer < 0.2f)
					{
						if (!_sideBoostBtn)
						{
							_LR = Mathf.Sign(_rayRatio) * -1f;
						}
						if ((float)_machineStatus._maxEnergy * (_pSidebstEn * 0.01f) <= _machineStatus._currentEnergy)
						{
							_sideBoostBtn = true;
						}
					}
					else
					{
						_sideBoostBtn = false;
					}
				}
				// While locked, the timer climbs to 1 second then unlocks; unlocked, it decays
				// back to 0.
				if (_sideBstLock)
				{
					_sideBstLockTimer += Time.deltaTime;
					if (_sideBstLockTimer > 1f)
					{
						_sideBstLockTimer = 0f;
						_sideBstLock = false;
					}
				}
				else if (_sideBstLockTimer > 0f)
				{
					_sideBstLockTimer -= Time.deltaTime;
					if (_sideBstLockTimer < 0f)
					{
						_sideBstLockTimer = 0f;
					}
				}
			}
		}
		// Resets the turn-around yaw and the shared respawn timer at race end.
		if (commonVariables._cv_raceStatus == 4)
		{
			_playerModelBase.transform.localRotation = Quaternion.identity;
			commonVariables._returnTimer = 0f;
		}
		if (_enebledAutocruise)
		{
			// Exponential smoothing at rate 2 per second: at 60 fps a jump from 0 to 1 moves the
			// output about 0.033 on the first frame.
			_xAxis_d += (_xAxis - _xAxis_d) * 2f * Time.deltaTime;
			_yAxis_d += (_yAxis - _yAxis_d) * 2f * Time.deltaTime;
			// The local player's values go through commonVariables and are then mirrored into
			// machineStatus; CPUs write machineStatus directly.
			if (_isMine)
			{
				commonVariables._xAxis = _xAxis_d;
				commonVariables._yAxis = _yAxis_d;
				commonVariables._sbstLR = _LR;
				commonVariables._enabledSbst = _sideBoostBtn;
				commonVariables._enabledBst = _boostBtn;
				_machineStatus._xAxis = commonVariables._xAxis;
				_machineStatus._yAxis = commonVariables._yAxis;
				_machineStatus._sbstLR = commonVariables._sbstLR;
				_machineStatus._enabledSbst = commonVariables._enabledSbst;
				_machineStatus._enabledBst = commonVariables._enabledBst;
			}
			else
			{
				_machineStatus._xAxis = _xAxis_d;
				_machineStatus._yAxis = _yAxis_d;
				_machineStatus._sbstLR = _LR;
				_machineStatus._enabledSbst = _sideBoostBtn;
				_machineStatus._enabledBst = _boostBtn;
			}
		}
	}

	private void getTarget()
	{
		// Targets move only after Update has advanced _currentPos onto _nextPos, then both
		// lookahead targets wrap past the end. With _maxPos 9: current 9 gives next 0 and second
		// 1; current 8 gives next 9 and second 0.
		if (_currentPos == _nextPos)
		{
			if (_currentPos == _maxPos)
			{
				_lastTarget = _nextTarget;
				_nextTarget = _cruiseContainer._cruiseTargets[0];
				_nextPos = 0;
			}
			else
			{
				_lastTarget = _nextTarget;
				_nextTarget = _cruiseContainer._cruiseTargets[_currentPos + 1];
				_nextPos = _currentPos + 1;
			}
			if (_currentPos == _maxPos)
			{
				_2nextTarget = _cruiseContainer._cruiseTargets[1];
			}
			else if (_currentPos + 1 == _maxPos)
			{
				_2nextTarget = _cruiseContainer._cruiseTargets[0];
			}
			else
			{
				_2nextTarget = _cruiseContainer._cruiseTargets[_currentPos + 2];
			}
			// New random offset each time targets advance, smaller at higher _levelValue.
			_posRnd = Random.insideUnitSphere * _pAccuracy / _levelValue;
		}
	}

	private void getReturnPosition(out Transform Current, out Transform Next)
	{
		// Current always comes out as the waypoint before _currentPos, wrapping -1 to _maxPos;
		// Next is _currentPos's waypoint unless that one is at least as close to the machine, in
		// which case it is that same previous waypoint.
		Transform transform = _cruiseContainer._cruiseTargets[_currentPos];
		int num = _currentPos - 1;
		if (num < 0)
		{
			num = _maxPos;
		}
		_returnTargetNumber = num;
		Transform transform2 = _cruiseContainer._cruiseTargets[num];
		if (Vector3.Distance(transform.position, base.transform.position) <= Vector3.Distance(transform2.position, base.transform.position))
		{
			transform = transform2;
			int num2 = _currentPos - 1;
			if (num2 < 0)
			{
				num2 = _maxPos;
			}
			transform2 = _cruiseContainer._cruiseTargets[num2];
		}
		Current = transform2;
		Next = transform;
	}

	private void FixedUpdate()
	{
		// Physics driving runs only during the race and only with autocruise enabled.
		if (commonVariables._cv_raceStatus < 2 || !_enebledAutocruise)
		{
			return;
		}
		if (!_breakingMe)
		{
			// Throttle applies unless braking below -0.5; forces are multiplied by mass so the
			// resulting acceleration does not depend on weight.
			if (_yAxis >= -0.5f)
			{
				if (!_boostBtn || _boostAcceleration <= 0f)
				{
					if (_maxSpeed > _machineStatus._currentVelocity)
					{
						myRigid.AddForce(base.transform.TransformDirection(Vector3.forward) * _acceleration * myRigid.mass * adjustValue._adj_acceleration);
					}
					_sound._cuizeSnd.volume = _machineStatus._currentVelocity / 200f * (config._sSEvol * 0.1f);
					_sound._bstLoop.volume = 0f;
				}
				else
				{
					float currentVelocity = _machineStatus._currentVelocity;
					// Boost thrust starts after a 0.5 s delay; until then normal acceleration is
					// used. Weak boosts are topped up to 20, and above max speed a drag is
					// subtracted: speed 200 with max 180 gives 200 * 20 * 0.003 = 12, capped at 90
					// percent of boost.
					if (_bstDelayTimer > 0.5f)
					{
						float lowBoostBonus = 0f;
						if (_boostAcceleration < 20f)
						{
							lowBoostBonus = 20f - _boostAcceleration;
						}
						if (_maxSpeed < _machineStatus._currentVelocity)
						{
							float overSpeedDrag = currentVelocity * (currentVelocity - _maxSpeed) * 0.003f;
							if (overSpeedDrag > _boostAcceleration * 0.9f)
							{
								overSpeedDrag = _boostAcceleration * 0.9f;
							}
							myRigid.AddForce(base.transform.TransformDirection(Vector3.forward) * (_boostAcceleration + lowBoostBonus - overSpeedDrag) * myRigid.mass * adjustValue._adj_bstForce * _bstAccelTimer);
						}
						else
						{
							myRigid.AddForce(base.transform.TransformDirection(Vector3.forward) * (_boostAcceleration + lowBoostBonus) * myRigid.mass * adjustValue._adj_bstForce * _bstAccelTimer);
						}
					}
					else if (_maxSpeed > _machineStatus._currentVelocity)
					{
						myRigid.AddForce(base.transform.TransformDirection(Vector3.forward) * _acceleration * myRigid.mass * adjustValue._adj_acceleration);
					}
					_sound._cuizeSnd.volume = 0f;
					_sound._bstLoop.volume = _bstDelayTimer * (config._sSEvol * 0.1f);
				}
			}
			// Side boost is one impulse along the right axis times _LR; afterwards the request
			// clears and the 1 second timer blocks repeats and grip.
			if (!_sideBstLock && _sideBoostBtn)
			{
				myRigid.AddForce(base.transform.TransformDirection(Vector3.right) * _sideBoostAcceleration * myRigid.mass * _LR * adjustValue._adj_sideBstForce * 2f, ForceMode.Impulse);
				_sound._sbstSnd.Play();
				if (_sender._pv.isMine)
				{
					_sender._pv.RPC("sendSe", PhotonTargets.Others, 1, null);
				}
				if (_isMine)
				{
					playerParameter._currentEnergy -= _sideBoostConsumption * Time.deltaTime;
				}
				else if (!_machineStatus._enabledOverride)
				{
					_machineStatus._currentEnergy -= _sideBoostConsumption * Time.deltaTime;
				}
				_sideBoostBtn = false;
				_sideBstLockTimer = 1f;
			}
			float overrideTurnCoe = 1f;
			if (_machineStatus._enabledOverride)
			{
				overrideTurnCoe = 1.75f;
			}
			// Yaw torque scales with cornering, mass and steer; override turns 1.75 times harder.
			myRigid.AddTorque(base.transform.TransformDirection(Vector3.up) * _cornering * myRigid.mass * _xAxis * adjustValue._adj_cornering * overrideTurnCoe * 1.45f);
			if (_yAxis < -0.5f)
			{
				// Equals -_yAxis: full brake -1 gives power 1. It uses the raw axis, so braking is
				// immediate rather than smoothed.
				float brakePower = 1f - (1f + _yAxis);
				if (_isMine)
				{
					myRigid.AddForce(-myRigid.velocity.normalized * 1600f * adjustValue._adf_brake * brakePower * _machineStatus._brakingCoe);
				}
				else
				{
					myRigid.AddForce(-myRigid.velocity.normalized * 1800f * adjustValue._adf_brake * brakePower * _machineStatus._brakingCoe * _levelValue);
				}
				// The brake sound and network cue fire only on the first step of a brake, tracked
				// by _animBrake.
				if (!_machineStatus._animBrake)
				{
					_sound._brakeSnd.volume = commonVariables._currentVelocity / 300f * (config._sSEvol * 0.1f);
					_sound._brakeSnd.Play();
					if (_sender._pv.isMine)
					{
						_sender._pv.RPC("sendSe", PhotonTargets.Others, 2, null);
					}
				}
				_machineStatus._animBrake = true;
				_sound._cuizeSnd.volume = commonVariables._currentVelocity / 200f * (config._sSEvol * 0.1f);
				_sound._bstLoop.volume = 0f;
			}
			else
			{
				_machineStatus._animBrake = false;
			}
			// Lateral grip: an impulse against the sideways velocity, skipped while side boosting
			// so the side push is not cancelled.
			if (!_sideBstLock && _sideBstLockTimer <= 0f)
			{
				Vector3 localVelocity = base.transform.InverseTransformDirection(myRigid.velocity);
				myRigid.AddForce(base.transform.TransformDirection(Vector3.left) * localVelocity.x * 400f, ForceMode.Impulse);
			}
			// Spin is damped every physics step, less strongly in override.
			if (_machineStatus._enabledOverride)
			{
				myRigid.angularVelocity *= 0.7f;
			}
			else
			{
				myRigid.angularVelocity *= 0.8f;
			}
			// When the side walls differ by more than 7 units, a force pushes toward the farther
			// wall, proportional to the difference.
			if (Mathf.Abs(_rayRatio) > 7f)
			{
				myRigid.AddForce(base.transform.TransformDirection(Vector3.left) * _rayRatio * myRigid.mass * 3f);
			}
		}
		// Zero health without override stops the machine and disables the driving forces on the
		// following steps.
		if (_machineStatus._currentHealth <= 0 && !_machineStatus._enabledOverride)
		{
			myRigid.velocity = Vector3.zero;
			myRigid.angularVelocity = Vector3.zero;
			_breakingMe = true;
		}
		else
		{
			_breakingMe = false;
		}
	}

	private IEnumerator characterProcess()
	{
		// Runs every 0.2 seconds for CPUs. Profile 2 holds back when close to its lock target
		// unless ranked below 3rd: under 60 percent of lock-on range it brakes, under 80 percent
		// it stops boosting. Profile 3 brakes during the first 8 seconds; profile 4 stops boosting
		// near a target ahead or behind.
		while (true)
		{
			if (_pAiCharacter == 2)
			{
				float targetDistance = 9999f;
				if (_machineStatus._lockTarget != null)
				{
					targetDistance = Vector3.Distance(_machineStatus._lockTarget.transform.position, base.gameObject.transform.position);
				}
				if (_machineStatus._currentRank > 3)
				{
					_savingSpdLevel = 0;
				}
				else if (targetDistance < _machineStatus._lockonRange * 0.6f)
				{
					_savingSpdLevel = 2;
				}
				else if (targetDistance < _machineStatus._lockonRange * 0.8f)
				{
					_savingSpdLevel = 1;
				}
				else
				{
					_savingSpdLevel = 0;
				}
			}
			else if (_pAiCharacter == 3)
			{
				if (_chkPR._racingTime < 8f)
				{
					_yAxis = -1f;
				}
			}
			else if (_pAiCharacter == 4)
			{
				if (_machineStatus._lockTarget != null)
				{
					if (Vector3.Distance(_machineStatus._lockTarget.transform.position, base.gameObject.transform.position) < _machineStatus._lockonRange * 0.35f)
					{
						_savingSpdLevel = 1;
					}
					else
					{
						_savingSpdLevel = 0;
					}
				}
				else if (_machineStatus._lockTargetBehind != null)
				{
					if (Vector3.Distance(_machineStatus._lockTargetBehind.transform.position, base.gameObject.transform.position) < _machineStatus._lockonRange * 0.6f)
					{
						_savingSpdLevel = 1;
					}
					else
					{
						_savingSpdLevel = 0;
					}
				}
				else
				{
					_savingSpdLevel = 0;
				}
			}
			yield return new WaitForSeconds(0.2f);
		}
	}

	private IEnumerator paramCalcPlayer()
	{
		float levelBonus = 0f;
		// Course tuning is applied once, before the loop, so these multipliers do not compound.
		if (commonVariables._currentCourseNumber == 1)
		{
			_pBstPriority *= 1.2f;
			_pBrake *= 0.95f;
		}
		else if (commonVariables._currentCourseNumber == 2)
		{
			_pBstPriority *= 1f;
			_pBrake *= 1.3f;
		}
		else if (commonVariables._currentCourseNumber == 3)
		{
			_pBstPriority *= 1.2f;
			_pBrake *= 1.1f;
		}
		else if (commonVariables._currentCourseNumber == 4)
		{
			_pBstPriority *= 1.4f;
			_pBrake *= 1.2f;
			_pAccuracy = 1.5f;
			levelBonus = 0.05f;
		}
		else if (commonVariables._currentCourseNumber == 5)
		{
			_pBstPriority *= 1f;
			_pBrake *= 0.8f;
			levelBonus = -0.06f;
		}
		else if (commonVariables._currentCourseNumber == 6)
		{
			_pBstPriority *= 3f;
			_pBrake *= 0.6f;
			levelBonus = 0.15f;
		}
		else if (commonVariables._currentCourseNumber == 7)
		{
			_pBstPriority *= 1.2f;
			_pBrake *= 0.95f;
		}
		while (true)
		{
			// With _cpuLevel 2 and no course bonus, _levelValue is 1.1 and levelBonus2 is 1.05;
			// levelBonus2 scales recovery, top speed and boost.
			_levelValue = (_cpuLevel - 2f) * 0.4f + 1.1f + levelBonus * _cpuLevel;
			float levelBonus2 = 0.5f + _levelValue / 2f;
			float totalWeight = playerParameter._currentWeight + _machineStatus._wepLweight + _machineStatus._wepRweight;
			// Mass is weight / 10, with any excess over 1100 doubled: 1300 becomes 1500.
			float rigidMass = totalWeight / 10f;
			if (rigidMass > 1100f)
			{
				rigidMass += (rigidMass - 1100f) * 1f;
			}
			myRigid.mass = rigidMass;
			// 1 at max weight and 2 when empty, so its log term adds recovery for light builds;
			// generator 19 contributes nothing.
			_weightCoe = 2f - totalWeight / playerParameter._maxWeight;
			_energyRecovery = Mathf.Log10(_weightCoe) * 300f + Mathf.Log10((float)playerParameter._defaultGenerator / 19f) * 145f;
			_energyRecovery *= levelBonus2;
			// Recovery above 150 counts half (200 becomes 175) and never goes negative.
			if (_energyRecovery > 150f)
			{
				_energyRecovery = 150f + (_energyRecovery - 150f) * 0.5f;
			}
			if (_energyRecovery < 0f)
			{
				_energyRecovery = 0f;
			}
			// Top speed has a floor of 10 and two soft caps: 400 becomes 290 after the first, then
			// 270 after the second.
			playerParameter._maxSpeed = Mathf.Log10(playerParameter._thrust * 0.3f / (totalWeight * 2f) * 1200f) * 250f;
			playerParameter._maxSpeed *= levelBonus2;
			if (playerParameter._maxSpeed < 10f)
			{
				playerParameter._maxSpeed = 10f;
			}
			if (playerParameter._maxSpeed > 180f)
			{
				playerParameter._maxSpeed = 180f + (playerParameter._maxSpeed - 180f) * 0.5f;
			}
			if (playerParameter._maxSpeed > 250f)
			{
				playerParameter._maxSpeed = 250f + (playerParameter._maxSpeed - 250f) * 0.5f;
			}
			_acceleration = Mathf.Log10(playerParameter._thrust * 90f / totalWeight) * 200f / totalWeight * 9000f + Mathf.Log10(totalWeight) * 7f - totalWeight * 0.0007f;
			if (_acceleration < 20f)
			{
				_acceleration = 20f;
			}
			if (_acceleration > 120f)
			{
				_acceleration = 120f + (_acceleration - 120f) * 0.5f;
			}
			_cornering = Mathf.Log10(playerParameter._corneringForce * 0.1f / (totalWeight * 2f) * 1200f) * 2.15f;
			_cornering *= _levelValue;
			if (_cornering < 0f)
			{
				_cornering = 0f;
			}
			// Rank scaling: rank 1 gives boost factor 1.0 and consumption factor 1.0; rank 3 gives
			// 1.4 boost and 0.7 consumption, so trailing machines boost harder and cheaper.
			float rankBoostCoe = (float)_machineStatus._currentRank * 0.2f + 0.8f;
			_boostAcceleration = (_boostAcceleration = (Mathf.Log10(playerParameter._boostForce * 0.15f * rankBoostCoe) - 1.4f) * 280f - totalWeight * 0.0027f);
			_boostAcceleration *= levelBonus2;
			if (_boostAcceleration < 0f)
			{
				_boostAcceleration = 0f;
			}
			if (_boostAcceleration > 200f)
			{
				_boostAcceleration = 200f + (_boostAcceleration - 200f) * 0.7f;
			}
			float rankBoostConsumeCoe = 1.15f - 0.15f * (float)_machineStatus._currentRank;
			_boostConsumption = (playerParameter._boostForce * 0.29f + 35f) * rankBoostConsumeCoe;
			_sideBoostAcceleration = Mathf.Log10(playerParameter._sideBoostForce * 0.1f / (totalWeight * 3f) * 1500f) * 750f;
			if (_sideBoostAcceleration < 0f)
			{
				_sideBoostAcceleration = 0f;
			}
			float rankSideBoostConsumeCoe = 1.05f - 0.05f * (float)_machineStatus._currentRank;
			_sideBoostConsumption = playerParameter._sideBoostForce * 0.2f * rankSideBoostConsumeCoe;
			_maxSpeed = playerParameter._maxSpeed;
			_boostForce = playerParameter._boostForce;
			// A random interval spreads recalculation across machines instead of all on the same
			// frame.
			yield return new WaitForSeconds(Random.Range(0.2f, 0.6f));
		}
	}

	private IEnumerator paramCalcCPU()
	{
		// Waits for the CPU machine to be built before reading its weights and stats from
		// machineStatus.
		yield return new WaitForSeconds(1.5f);
		while (!_buildMachine._isComplete)
		{
			yield return null;
		}
		float levelBonus = 0f;
		if (commonVariables._currentCourseNumber == 1)
		{
			_pBstPriority *= 1.2f;
			_pBrake *= 0.95f;
		}
		else if (commonVariables._currentCourseNumber == 2)
		{
			_pBstPriority *= 1f;
			_pBrake *= 1.2f;
			levelBonus = -0.06f;
		}
		else if (commonVariables._currentCourseNumber == 3)
		{
			_pBstPriority *= 1.2f;
			_pBrake *= 1.1f;
		}
		else if (commonVariables._currentCourseNumber == 4)
		{
			_pBstPriority *= 1.4f;
			_pBrake *= 1.3f;
			_pAccuracy = 1.5f;
			levelBonus = 0.09f;
		}
		else if (commonVariables._currentCourseNumber == 5)
		{
			_pBstPriority *= 1f;
			_pBrake *= 0.8f;
			levelBonus = -0.1f;
		}
		else if (commonVariables._currentCourseNumber == 6)
		{
			_pBstPriority *= 3f;
			_pBrake *= 0.6f;
			levelBonus = 0.12f;
		}
		else if (commonVariables._currentCourseNumber == 7)
		{
			_pBstPriority *= 1.2f;
			_pBrake *= 0.95f;
		}
		while (true)
		{
			// CPU level formula: level 3 with no bonus gives 1.48. Unlike the player path, mass
			// has no surcharge, recovery is scaled after clamping, cornering is capped at 2.3, and
			// boost and top speed are multiplied by _levelValue.
			_levelValue = (_cpuLevel - 2f) * 0.39f + 1.09f + levelBonus * _cpuLevel;
			float levelBonus2 = 0.5f + _levelValue / 2f;
			float totalWeight = _machineStatus._currentWeight + _machineStatus._wepLweight + _machineStatus._wepRweight;
			myRigid.mass = totalWeight / 10f;
			_weightCoe = 2f - totalWeight / _machineStatus._maxWeight;
			_energyRecovery = Mathf.Log10(_weightCoe) * 300f + Mathf.Log10((float)_machineStatus._defaultGenerator / 19f) * 145f;
			if (_energyRecovery > 150f)
			{
				_energyRecovery = 150f + (_energyRecovery - 150f) * 0.5f;
			}
			if (_energyRecovery < 0f)
			{
				_energyRecovery = 0f;
			}
			_energyRecovery *= levelBonus2;
			_machineStatus._maxSpeed = Mathf.Log10(_machineStatus._thrust * 0.3f / (totalWeight * 2f) * 1200f) * 250f;
			_machineStatus._maxSpeed *= levelBonus2;
			if (_machineStatus._maxSpeed < 10f)
			{
				_machineStatus._maxSpeed = 10f;
			}
			if (_machineStatus._maxSpeed > 180f)
			{
				_machineStatus._maxSpeed = 180f + (_machineStatus._maxSpeed - 180f) * 0.5f;
			}
			if (_machineStatus._maxSpeed > 250f)
			{
				_machineStatus._maxSpeed = 250f + (_machineStatus._maxSpeed - 250f) * 0.5f;
			}
			_acceleration = Mathf.Log10(_machineStatus._thrust * 90f / totalWeight) * 200f / totalWeight * 9000f + Mathf.Log10(totalWeight) * 7f - totalWeight * 0.0007f;
			if (_acceleration < 20f)
			{
				_acceleration = 20f;
			}
			if (_acceleration > 120f)
			{
				_acceleration = 120f + (_acceleration - 120f) * 0.5f;
			}
			_cornering = Mathf.Log10(_machineStatus._corneringForce * 0.1f / (totalWeight * 2f) * 1200f) * 2.15f;
			_cornering *= _levelValue;
			if (_cornering < 0f)
			{
				_cornering = 0f;
			}
			else if (_cornering > 2.3f)
			{
				_cornering = 2.3f;
			}
			float rankBoostCoe = (float)_machineStatus._currentRank * 0.2f + 0.8f;
			_boostAcceleration = (Mathf.Log10(_machineStatus._boostForce * 0.15f * rankBoostCoe) - 1.4f) * 280f - totalWeight * 0.0027f;
			_boostAcceleration *= _levelValue;
			if (_boostAcceleration < 0f)
			{
				_boostAcceleration = 0f;
			}
			if (_boostAcceleration > 200f)
			{
				_boostAcceleration = 200f + (_boostAcceleration - 200f) * 0.7f;
			}
			float rankBoostConsumeCoe = 1.15f - 0.15f * (float)_machineStatus._currentRank;
			_boostConsumption = (_machineStatus._boostForce * 0.29f + 35f) * rankBoostConsumeCoe;
			_sideBoostAcceleration = Mathf.Log10(_machineStatus._sideBoostForce * 0.1f / (totalWeight * 3f) * 1500f) * 750f;
			if (_sideBoostAcceleration < 0f)
			{
				_sideBoostAcceleration = 0f;
			}
			float rankSideBoostConsumeCoe = 1.09f - 0.09f * (float)_machineStatus._currentRank;
			_sideBoostConsumption = _machineStatus._sideBoostForce * 0.2f * rankSideBoostConsumeCoe;
			_maxSpeed = _machineStatus._maxSpeed * _levelValue;
			_boostForce = _machineStatus._boostForce * _levelValue;
			yield return new WaitForSeconds(Random.Range(0.2f, 0.6f));
		}
	}

	private IEnumerator getCoursePoints()
	{
		// Courses 7 and above find the waypoint container by name, earlier ones by tag.
		if (commonVariables._currentCourseNumber >= 7)
		{
			_cruiseContainer = GameObject.Find("autoPilotTargets").GetComponent<autoCruiseTargetsContainer>();
		}
		else
		{
			_cruiseContainer = GameObject.FindGameObjectWithTag("cruiseTargets").GetComponent<autoCruiseTargetsContainer>();
		}
		// Waits until the container holds at least 10 waypoints, then one more second before
		// indexing.
		while (_cruiseContainer._cruiseTargets.Length < 10)
		{
			yield return null;
		}
		yield return new WaitForSeconds(1f);
		_maxPos = _cruiseContainer._cruiseTargets.Length - 1;
		// Requires _startPosition + 2 to be a valid index. _backPos starts at the last waypoint,
		// as if the previous one were behind the start.
		_currentPos = _startPosition;
		_lastTarget = _cruiseContainer._cruiseTargets[_currentPos];
		_nextTarget = _cruiseContainer._cruiseTargets[_currentPos + 1];
		_2nextTarget = _cruiseContainer._cruiseTargets[_currentPos + 2];
		_nextPos = _currentPos + 1;
		_backPos = _cruiseContainer._cruiseTargets.Length - 1;
		// Non-zero starts are placed at height 50 above their waypoint, facing the next one.
		if (_startPosition > 0)
		{
			Vector3 position = _cruiseContainer._cruiseTargets[_startPosition].position;
			base.transform.position = new Vector3(position.x, 50f, position.z);
			Vector3 forward = _cruiseContainer._cruiseTargets[_startPosition + 1].position - position;
			base.transform.rotation = Quaternion.LookRotation(forward);
		}
		// Set last so Update only runs once every target field is filled.
		_refreshed = true;
	}
}
