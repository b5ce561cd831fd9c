/*
 * Picks lock targets for one machine, the local player when _isMine is set or otherwise an AI.
 * While race status is 2 or 3, every 0.25 s it scans other players and objects tagged "breakable"
 * for a front and a behind target within lockon range; a front target must appear in two scans in
 * a row before it is published. Each frame, lock progress then grows toward 1 while a lock is held
 * and resets to 0 when it is lost.
 */
using UnityEngine;

public class lockonSystem : MonoBehaviour {

	float _timer;
	float _lockTimer;
	GameObject _target;
	GameObject _targetTmp;
	GameObject _targetB;

	public bool _isMine;
	public machineStatus _machineStatus;

	public GameObject[] _allMachines;

	public float _targetRange;
	public aiMaster _aiMaster;

	// Use this for initialization
	void Start ()
	{
		// The random start offset puts different machines' scans on different frames.
		_timer = Random.Range(0f, 0.3f);
		_lockTimer = 0f;
	}
	 
	// Update is called once per frame
	void Update ()
	{
		if(commonVariables._cv_raceStatus == 2 || commonVariables._cv_raceStatus == 3)
		{
			_timer += Time.deltaTime;

			if(_timer > 0.25f)
			{
				_timer = 0f;
				_target = null;
				_targetB = null;
				
				// Facing normally, tdist starts at 0 and the test keeps the farthest candidate in
				// range; when _isTurned it starts at 9999 and keeps the nearest. Breakables pass
				// regardless, so a later breakable in the list replaces a machine.
				float tdist = 0f;
				if(_machineStatus._isTurned)
					tdist = 9999f;

				GameObject[] EgfObjs = GameObject.FindGameObjectsWithTag("breakable");
				GameObject[] EgParts = new GameObject[commonVariables._otherPlayers.Length + EgfObjs.Length];
				commonVariables._otherPlayers.CopyTo(EgParts, 0);
				EgfObjs.CopyTo(EgParts, commonVariables._otherPlayers.Length);

				foreach(GameObject gb in EgParts)
				{
					if(gb != this.gameObject && gb != null)
					{
						int tHp = 0;
						if(gb.GetComponent<machineStatus>() != null)
							tHp = gb.GetComponent<machineStatus>()._currentHealth;
						else
							tHp = gb.GetComponent<breakableObject>()._currentHealth;
						
						if(tHp > 0)
						{
							float distA = Vector3.Distance(gb.transform.position, this.transform.position);

							if(( distA > tdist && !_machineStatus._isTurned) || (distA < tdist && _machineStatus._isTurned) || (gb.tag == "breakable"))
							{
								float tLockonRange = playerParameter._lockonRange;
								if(_isMine == false)
									tLockonRange = _machineStatus._lockonRange;

								if(distA <= tLockonRange)
								{
									Vector3 dirToTgt = gb.transform.position - this.transform.position;
									Vector3 right = this.transform.TransformDirection(Vector3.right);
									Vector3 forward;
									if(!_machineStatus._isTurned)
										forward = this.transform.TransformDirection(Vector3.forward);
									else
										forward = this.transform.TransformDirection(-Vector3.forward);
									float dir = Vector3.Dot(right, dirToTgt.normalized);
									float dirF = Vector3.Dot(forward, dirToTgt.normalized);

									// |dir| < 0.6 keeps the target within about 37° of the facing
									// direction, and dirF > 0 keeps the front half.
									if(Mathf.Abs(dir) < 0.6f && dirF > 0)
									{
										_machineStatus._lockonAngle = dir;
										_target = gb;
										tdist = distA;
									}

									// Reversing the facing finds the behind target; the last
									// qualifying candidate in the list wins, with no distance
									// preference.
									forward = -forward;
									dirF = Vector3.Dot(forward, dirToTgt.normalized);

									if(Mathf.Abs(dir) < 0.6f && dirF > 0)
									{
										_targetB = gb;
									}
								}
							}
						}
					}
				}

				if(_isMine)
				{
					if(_target == null)
					{
						commonVariables._lockTarget = null;
						_targetTmp = null;
					}
					else
					{
						// A changed candidate clears the lock for one scan and is stored in
						// _targetTmp; it is published only if the next scan, about 0.25 s later,
						// picks it again.
						if(_targetTmp == _target)
						{
							commonVariables._lockTarget = _targetTmp;
						}
						else
						{
							if(_targetTmp != _target)
							{
								commonVariables._lockTarget = null;
								_targetTmp = _target;
							}
						}
					}

					_machineStatus._lockTarget = commonVariables._lockTarget;
					_machineStatus._lockTargetBehind = _targetB;
				}
				else
				{
					if(_target == null)
					{
						_machineStatus._lockTarget = null;
						_targetTmp = null;
					}
					else
					{
						if(_targetTmp == _target)
						{
							_machineStatus._lockTarget = _targetTmp;
						}
						else
						{
							if(_targetTmp != _target)
							{
								_machineStatus._lockTarget = null;
								_targetTmp = _target;
							}
						}
					}
					
					_machineStatus._lockTargetBehind = _targetB;
				}
			}
			
			if(_isMine)
			{
				if(commonVariables._lockTarget != null)
				{

					if(!_machineStatus._enabledOverride)
						_lockTimer += Time.deltaTime * playerParameter._processingSpeed;
					else
						_lockTimer += Time.deltaTime * playerParameter._processingSpeed * 2f;
					if(_lockTimer > 100f)
						_lockTimer = 100f;
					commonVariables._lockProgress = _lockTimer * 0.01f;
					_machineStatus._lockProgress = commonVariables._lockProgress;
				}
				else
				{
					_lockTimer = 0f;
					commonVariables._lockProgress = 0f;
					_machineStatus._lockProgress = commonVariables._lockProgress;
				}
			}
			else
			{
				// tlevel scales AI lock speed by _cpuLevel: level 10 gives 1, level 0 gives 0.5,
				// level 20 gives 1.5.
				float tlevel = (_aiMaster._cpuLevel * 0.1f - 1f) * 0.5f + 1f;

				if(_machineStatus._lockTarget != null)
				{
					if(!_machineStatus._enabledOverride)
						_lockTimer += Time.deltaTime * _machineStatus._processingSpeed * tlevel;
					else
						_lockTimer += Time.deltaTime * _machineStatus._processingSpeed * 2f * tlevel;

					if(_lockTimer > 100f)
						_lockTimer = 100f;
					_machineStatus._lockProgress = _lockTimer * 0.01f;
				}
				else
				{
					_lockTimer = 0f;
					_machineStatus._lockProgress = 0f;
				}
			}
		}
	}
}
