/*
 * Drives one projectile from spawn to explosion. Start turns on the spawn effects and minimap
 * marker, resolves the target and may start one of two coroutines that later overwrite _targetObj
 * with their own pick. The collider activation in Update and all of FixedUpdate wait until
 * initBullet has set _initFinished, so initBullet must be called after the public fields are
 * filled in. FixedUpdate steers by turning the bullet and then replacing the rigidbody velocity
 * along the new facing. OnDestroy spawns the blast from the power, mass and error flags copied
 * onto this component.
 */
using UnityEngine;
using System.Collections;

public class bulletSystem : MonoBehaviour{

	public Rigidbody _myRigid;
	public Object _bombEffectObj;
	public GameObject _startEffects;
	public TrailRenderer _trail;
	public GameObject _minimapObj;
	public int _wepType;
	public bool _myBullet;
	public int _wepPow;
	public float _deathTime;
	public GameObject _targetObj;
	public Rigidbody _targetRigidbody;
	public bool _wepLockonable;
	public bool _wepHomingable;
	public float _startSpd;
	public Vector3 _startVec;
	public float _mass;
	public bool _isGrenade;
	public bool _isAutoLockMissile;
	public bool _usingSnipeScope;
	public GameObject _ownerObject;
	float _adjustTimer;
	float _homingTime;
	Vector3 _targetPos;
	bool _sendDam;
	public bool _errBst;
	public bool _errDam;
	public bool _errOr;

	GameObject _hitObj;

	public bool _initFinished;
	bool _collisionEnableOnce;

	public GameObject _myCollision;
	public bool _noVanishGnd;

	public bool _worldFitRotation;
	public float _scopeLockValue = 0.016f;
	float _massTmp;
	public Vector3 _currentVel;
	Vector3[] _velocityRecords = new Vector3[5];
	bool _finishedHoming;
	public LayerMask _mask;
	float _startHeight;

	public Vector3 _trpLockPos;
	float diff;
	public Transform _parentTransform;

	Vector3 _startPos;
	
	public string _networkTargetID;
	public bool _unLocalBullet;
	public PhotonPlayer _owner;
	
	public AudioSource _sound;
	
	void Start()
	{
		if(_startEffects != null)
			_startEffects.SetActive(true);
		if(_minimapObj != null)
			_minimapObj.SetActive(true);
		
		// _networkTargetID holds the target object's name; GameObject.Find looks it up in the
		// scene.
		if(_unLocalBullet && _networkTargetID != string.Empty)
		{
			_targetObj = GameObject.Find(_networkTargetID);
		}
		
		if(_targetObj != null)
		{
			// A machine is aimed at through its child named "lockTarget", and a breakable object
			// is aimed at directly; both coroutines apply the same rule to their pick.
			if(_targetObj.tag != "breakable")
				_targetObj = _targetObj.transform.FindChild("lockTarget").gameObject;
		}
		
		if(_isAutoLockMissile)
			StartCoroutine(autoLock());

		if(_usingSnipeScope)
			StartCoroutine(snipeScopeLock());

		_startPos = this.transform.position;

		if(_sound != null)
			_sound.volume = config._sSEvol * 0.1f;
	}
	
	// Update is called once per frame
	void Update()
	{
		if(_initFinished)
		{
			_adjustTimer += Time.deltaTime;
			
			float sqlen = 0;
			// Distance to the owner is measured only until the collider has been enabled, so
			// _ownerObject must be set before initBullet; afterwards sqlen stays 0 and control
			// always falls to the else branch.
			if(!_collisionEnableOnce)
			{
				sqlen = Vector3.Distance(this.transform.position, _ownerObject.transform.position);
			}

			if(15f < sqlen && !_collisionEnableOnce)
			{
				_collisionEnableOnce = true;

				// The collider object stays inactive until the bullet is more than 15 units from
				// its owner.
				if(_myCollision != null)
					_myCollision.SetActive(true);
			}
			else
			{
				// This branch runs both while the bullet is within 15 units and on every frame
				// after the collider is on; after one second, bullets of any type but 2 take a
				// generic name.
				if(_adjustTimer > 1 && _wepType != 2)
				{
                    this.name = "BLT_anonymous";
				}
			}
		}

		// A bullet with a parent transform copies the parent's pose every frame.
		if(_parentTransform != null)
		{
			this.transform.position = _parentTransform.position;
			this.transform.rotation = _parentTransform.rotation;
		}

		if(_wepType == 1 && _adjustTimer > 0.2f)
		{
			if(!_isAutoLockMissile)
			{
				float t45oy = this.transform.position.y;
				// With the factor 8 × deltaTime, about 0.13 at 60 fps, roughly 13% of the height
				// gap to _trpLockPos closes each frame; x and z are left to the rigidbody.
				t45oy = Mathf.Lerp(this.transform.position.y, _trpLockPos.y, 8f * Time.deltaTime);
				this.transform.position = new Vector3(this.transform.position.x, t45oy, this.transform.position.z);
			}
		}

		if(_minimapObj != null){
			_minimapObj.transform.position = new Vector3 (this.transform.position.x, 70f, this.transform.position.z);

		}
	}
	
	void FixedUpdate()
	{
		if(_initFinished)
		{
			// Once _finishedHoming is set, nothing here touches the velocity again, so the bullet
			// keeps its last heading and speed.
			if(!_isAutoLockMissile)
			{
				if(!_finishedHoming)
				{
					if(_targetObj != null)
					{
						
						// Lock-on weapons face the target every step and stop steering once within
						// 25 units.
						if(_wepLockonable)
						{
							this.transform.rotation = Quaternion.LookRotation(_targetObj.transform.position - this.transform.position);
							float tlen = Vector3.Distance(this.transform.position, _targetObj.transform.position);
							if(tlen < 25f)
								_finishedHoming = true;
						}
						else if(_wepHomingable)
						{
							// Lerp starts at the look rotation and moves toward the current
							// rotation by 0.8 × the fixed step (0.016 at the default 0.02 s), so
							// each step ends about 98% of the way to facing the target.
							this.transform.rotation = Quaternion.Lerp(Quaternion.LookRotation(_targetObj.transform.position - this.transform.position), this.transform.rotation, 0.8f * Time.deltaTime);
						}
						else
						{
							this.transform.rotation = Quaternion.LookRotation(_targetObj.transform.position - this.transform.position);
							// Any other targeted bullet snaps to face the target and stops
							// steering after 0.25 s.
							if(_adjustTimer > 0.25f)
								_finishedHoming = true;
						}

						if(_wepType != 2)
						{
							// Zeroing and re-adding the speed of _startVec along the new forward
							// keeps the speed constant while the direction follows the rotation;
							// type 2 keeps its own velocity.
							_myRigid.velocity = Vector3.zero;
							_myRigid.AddRelativeForce(Vector3.forward * _startVec.magnitude, ForceMode.VelocityChange);
						}
					}
					else
					{
						if(_wepType != 2)
						{
							_myRigid.velocity = Vector3.zero;
							_myRigid.AddRelativeForce(Vector3.forward * _startVec.magnitude, ForceMode.VelocityChange);
						}
					}
				}
			}
			else
			{
				if(_targetObj != null)
				{
					float distA = Vector3.Distance(this.transform.position, _targetObj.transform.position);
					// Lerp with 0.7 keeps 70% of the current rotation, so an auto-lock missile
					// turns 30% of the way toward the target per step.
					this.transform.rotation = Quaternion.Lerp(Quaternion.LookRotation(_targetObj.transform.position - this.transform.position), this.transform.rotation, 0.7f);
					
					if(distA > 150f)
					{
						// Beyond 150 units the speed moves halfway toward _startSpd + 250 each
						// step, e.g. 100 with _startSpd 100 gives 225, then 287.5.
						float tForce = Mathf.Lerp(_myRigid.velocity.magnitude, _startSpd + 250f, 0.5f);
						_myRigid.velocity = Vector3.zero;
						_myRigid.AddRelativeForce(Vector3.forward * tForce, ForceMode.VelocityChange);
					}
					else
					{
						// Within 150 units the aim speed is 100 plus the target rigidbody's speed,
						// again reached halfway per step.
						float tTargetSpd = 100f;
						if(_targetRigidbody != null)
							tTargetSpd += _targetRigidbody.velocity.magnitude;
						
						float tForce = Mathf.Lerp(_myRigid.velocity.magnitude, tTargetSpd, 0.5f);
						_myRigid.velocity = Vector3.zero;
						_myRigid.AddRelativeForce(Vector3.forward * tForce, ForceMode.VelocityChange);
					}
				}
				else
				{
					// With no target, including the 1.5 s before autoLock picks one, a continuous
					// 150 force pushes forward until the speed reaches _startSpd + 300.
					if(_myRigid.velocity.magnitude < _startSpd + 300f)
						_myRigid.AddForce(this.transform.forward * 150f);
				}
			}
		}
	}

	
	public void initBullet()
	{
		GameObject.Destroy(this.gameObject, _deathTime);
		
		if(_wepHomingable && _trail != null)
			_trail.time *= 4f;
		
		if(_worldFitRotation)
			this.transform.rotation = Quaternion.identity;
		
		// The mass is kept for the blast force computed in OnDestroy.
		_massTmp = _mass;
		
		_initFinished = true;
	}
	
	IEnumerator autoLock()
	{
		yield return new WaitForSeconds(1.5f);
		
		GameObject tObj = null;
		float tdist = 3000f;
		
		GameObject[] EgfObjs = GameObject.FindGameObjectsWithTag("breakable");
		// Candidates are the other players followed by every object tagged "breakable"; each must
		// carry either machineStatus or breakableObject.
		GameObject[] EgParts = new GameObject[commonVariables._otherPlayers.Length + EgfObjs.Length];
		commonVariables._otherPlayers.CopyTo(EgParts, 0);
		EgfObjs.CopyTo(EgParts, commonVariables._otherPlayers.Length);
		foreach(GameObject gb in EgParts)
		{
			if(gb != _ownerObject && gb != null)
			{
				int tHp = 0;
				if(gb.GetComponent<machineStatus>() != null)
					tHp = gb.GetComponent<machineStatus>()._currentHealth;
				else
					tHp = gb.GetComponent<breakableObject>()._currentHealth;

				if(tHp > 0)
				{
					float distA = Vector3.Distance(gb.transform.position, this.transform.position);
					if(distA < tdist)
					{
						Vector3 dirToTgt = gb.transform.position - this.transform.position;
						Vector3 right = this.transform.TransformDirection(Vector3.right);
						Vector3 forward = this.transform.TransformDirection(Vector3.forward);
						float dir = Vector3.Dot(right, dirToTgt.normalized);
						float dirF = Vector3.Dot(forward, dirToTgt.normalized);

						// dirF > 0 keeps only candidates in front; of those, the nearest living
						// one within 3000 units wins.
						if(Mathf.Abs(dir) < 1.2f && dirF > 0)
						{
							tObj = gb;
							tdist = distA;
						}
					}
				}
			}

			// Yielding after each entry spreads the scan over one frame per candidate; the null
			// check also skips objects destroyed meanwhile.
			yield return null;
		}
		
		if(tObj != null)
		{
			_targetRigidbody = tObj.GetComponent<Rigidbody>();
			
			if(tObj != null)
			{
				if(tObj.tag != "breakable")
					tObj = tObj.transform.FindChild("lockTarget").gameObject;
			}
		
			// The current speed becomes _startSpd, the base for the far-range speed in
			// FixedUpdate.
			_startSpd = _myRigid.velocity.magnitude;
		}
		
		// _targetObj is overwritten even when nothing was found, clearing any target set in Start.
		_targetObj = tObj;
	}

	IEnumerator snipeScopeLock()
	{
		GameObject tObj = null;
		// Here tdist holds the smallest sideways offset found so far, not a distance; starting at
		// 5 lets the first valid candidate through.
		float tdist = 5f;
		
		GameObject[] EgfObjs = GameObject.FindGameObjectsWithTag("breakable");
		GameObject[] EgParts = new GameObject[commonVariables._otherPlayers.Length + EgfObjs.Length];
		commonVariables._otherPlayers.CopyTo(EgParts, 0);
		EgfObjs.CopyTo(EgParts, commonVariables._otherPlayers.Length);
		foreach(GameObject gb in EgParts)
		{
			if(gb != _ownerObject && gb != null)
			{
				int tHp = 0;
				if(gb.GetComponent<machineStatus>() != null)
					tHp = gb.GetComponent<machineStatus>()._currentHealth;
				else
					tHp = gb.GetComponent<breakableObject>()._currentHealth;
				
				if(tHp > 0)
				{
					{
						Vector3 dirToTgt = gb.transform.position - this.transform.position;
						Vector3 right = this.transform.TransformDirection(Vector3.right);
						Vector3 forward = this.transform.TransformDirection(Vector3.forward);
						float dir = Vector3.Dot(right, dirToTgt.normalized);
						
						float fabsDir = Mathf.Abs(dir);
						
						float dirF = Vector3.Dot(forward, dirToTgt.normalized);
						
						// A candidate must lie within _scopeLockValue sideways (0.016 by default,
						// under one degree) and within 60° of forward (dirF > 0.5); the most
						// centred one wins.
						if(fabsDir < tdist && fabsDir < _scopeLockValue && dirF > 0.5f)
						{
							tObj = gb;
							tdist = fabsDir;
						}
					}
				}
			}

			yield return null;
		}
		
		if(tObj != null)
		{
			_targetRigidbody = tObj.GetComponent<Rigidbody>();
			
			if(tObj != null)
			{
				if(tObj.tag != "breakable")
					tObj = tObj.transform.FindChild("lockTarget").gameObject;
			}
			
			// A scope lock switches the bullet to the gradual-turn branch of FixedUpdate, unless
			// _wepLockonable is set, which is checked first.
			_wepHomingable = true;
		}
		
		_targetObj = tObj;
	}

	
	void OnCollisionEnter (Collision col)
	{
		// Only weapon type 0 is destroyed on touching layer 10, and _noVanishGnd exempts it.
		if(col.gameObject.layer == 10 && _noVanishGnd == false && _wepType == 0)
		{
			GameObject.Destroy(this.gameObject);
		}
	}

	void OnDestroy()
	{
		if(_bombEffectObj != null)
		{
			// This also runs when the timer from initBullet expires; the blast is created only if
			// initBullet ran and the shared game-state values match.
			if(commonVariables._currentPlace == 1 && _initFinished && (commonVariables._cv_raceStatus == 2 || commonVariables._cv_raceStatus == 3))
			{
				{
					if(_isGrenade)
					{
						// Grenades load their blast from Resources, though _bombEffectObj must
						// still be set to reach here; the radius is 8 × the x scale, e.g. 4 at
						// scale 0.5.
						GameObject obl = Instantiate(Resources.Load("models/bullets/grenade_bomb"),this.transform.position, Quaternion.identity) as GameObject;
						nonHitBombSystem ganno = obl.GetComponent<nonHitBombSystem>();
						ganno._pow = _wepPow;
						ganno._radius = this.transform.localScale.x * 8f;
						ganno._errBst = _errBst;
						ganno._errDam = _errDam;
						ganno._errOr = _errOr;
						ganno._isGranade = true;
						ganno._owner = _owner;
					}
					else
					{
						GameObject obl = Instantiate(_bombEffectObj,this.transform.position, Quaternion.identity) as GameObject;
						bombSystem ganno = obl.GetComponent<bombSystem>();
						if(ganno != null)
						{
							// Blast force is the saved mass × 0.01, e.g. 3 for mass 300, and the
							// radius is 10 × the x scale.
							ganno._bombForce = _massTmp * 0.01f;
							ganno._bombRadius = this.transform.localScale.x * 10f;

							if(_wepType == 2)
							{
								ganno._parentTransform = _parentTransform;
							}
						}

					}
				}
			}
		}
	}
}
