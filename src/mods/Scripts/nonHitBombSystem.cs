/*
 * Drives a bomb that detonates once, when it crosses y = 0 away from the side it started on, when
 * it enters a layer-10 trigger, or, in range mode, when another player on its own side comes
 * within `_radius`. While `_gravity` is set, `FixedUpdate` pulls it toward the plane and, after
 * 1.7 seconds, steers it at the nearest player, locked in once. `Update` sets `_state` to 1 and
 * starts `explosionProcess`. That coroutine pushes and damages players, then breakable objects,
 * then fades the light. `rangeExp` only raises `_explode`, so every detonation path runs through
 * `Update`.
 */
using UnityEngine;
using System.Collections;

public class nonHitBombSystem : MonoBehaviour {
	public Rigidbody		_myRigid;

	public GameObject		_preBomb;
	public GameObject		_mainBomb;
	public Light 			_fireLight;
	public float			_pow;
	public float			_radius;
	public GameObject		_ignore;

	public MeshExploder		_meshEx;
	public MeshRenderer		_meshRenderer;

	public bool				_explode;
	private int				_state = 0;
	private Vector3			_startPos;
	private int				_upOrDown = 1;
	public Vector3			_addVec;
	public bool				_gravity;
	private float			_gravityTimer;

	public bool				_isMine;
	public PhotonPlayer		_owner;

	public AudioSource		_actSound;

	public bool				_isGranade;
	public bool				_errBst;
	public bool				_errDam;
	public bool				_errOr;

	public bool				_onlyShock;

	public bool				_rangeExplode;

	private bool			_lockOnce;
	private GameObject		_target;

	void Start(){
		_startPos	= transform.position; 
		_fireLight.intensity = 30;

		if(_isGranade){
			_fireLight.range *= _radius;
			_mainBomb.transform.localScale *= _radius;
		}
		
		// Starting below zero flips `_upOrDown`, so the test in `Update` still means crossing the
		// plane. For example, starting at y = -3 gives -3 * -1 = 3, and the bomb fires only once y
		// rises above 0.
		if(transform.position.y < 0){
			_upOrDown = -1;
			transform.rotation = Quaternion.Inverse(transform.rotation);
		}

		if(_rangeExplode){
			StartCoroutine(rangeExp());
		}

		if(_actSound != null){
			_actSound.volume = config._sSEvol * 0.1f;
		}
	}


	void Update () {
		if(_explode || transform.position.y * _upOrDown < 0){
			// `_state` makes the explosion run only once, even though the trigger condition stays
			// true on later frames.
			if(_state == 0){
				_state = 1;
				if(_myRigid != null){
					_myRigid.isKinematic = true;
				}
				// The 6-second delay gives `explosionProcess` time to finish. The light fade alone
				// takes about 0.2 s plus ten 0.1 s steps.
				Destroy(gameObject,6);
				if(_actSound != null){
					_actSound.Play();
				}
				if(_meshEx != null){
					_meshEx.Explode(transform);
					_meshRenderer.enabled = false;
				}
				StartCoroutine(explosionProcess());
				return;
			}
		}
		// `_gravityTimer` advances only when `_gravity` is set, so the forces in `FixedUpdate`
		// never apply otherwise.
		if(_gravity){
			_gravityTimer += Time.deltaTime;
		}
	}

	void FixedUpdate(){
		if(_myRigid != null){
			// Past 1.7 s, the push toward the plane is -30 with a target or -10 without one, plus
			// a pull of 70 toward the target. Between 1 and 1.7 s, it is -20.
			if(_gravityTimer > 1.7f && _state == 0){

				if(!_lockOnce){
					_lockOnce = true;

					// The nearest player is picked once, and only among players closer than 9999.
					// If none is found, `_target` stays null for good.
					float minDistance = 9999;

					foreach(GameObject obj in commonVariables._otherPlayers){
						if(obj != null){
							float Distance = Vector3.Distance(this.gameObject.transform.position , obj.transform.position);
							if (minDistance > Distance){
								_target = obj;
								minDistance = Distance;
							}
						}
					}
				}

				if(_target != null){
					Vector3 vToTarget = (_target.gameObject.transform.position - this.gameObject.transform.position).normalized ;

					_myRigid.AddForce(vToTarget * 70);

					_myRigid.AddForce(Vector3.up * -20 * _upOrDown);
					_myRigid.drag = 0.3f;
					Debug.DrawRay(transform.position,vToTarget * 600,Color.red);
				}
				_myRigid.AddForce(Vector3.up * -10 * _upOrDown);
				return;
			}
			if(_gravityTimer > 1f && _state == 0){
				_myRigid.AddForce(Vector3.up * -20 * _upOrDown);
			}
		}
	}

	void OnTriggerEnter(Collider col){
		if(col.gameObject.layer == 10){
			_explode = true;
		}
	}

	IEnumerator explosionProcess(){
		if(_mainBomb != null){
			_mainBomb.SetActive(true);
		}
		if(_preBomb != null){
			_preBomb.SetActive(false);
		}

		GameObject[] _machines = commonVariables._otherPlayers;

		// Falloff is linear. With `_pow` 100, `_radius` 10 and a distance of 4, damage is 0.6, so
		// 60 is dealt, and the impulse is 400.
		for(int getI=0;getI<_machines.Length;getI++){
			if(_machines[getI] != null){
				if(_ignore != _machines[getI]){
					float distAtTarget = Vector3.Distance(_machines[getI].transform.position,transform.position);
					if(distAtTarget <= _radius){
						Rigidbody _rigid = _machines[getI].GetComponent<Rigidbody>();
						_rigid.AddExplosionForce(_pow * 4,transform.position,_radius,0,ForceMode.Impulse);
						float _damage = 1f - distAtTarget / _radius;

						statusManagement _statusManager = _machines[getI].GetComponent<statusManagement>();

						if(!_onlyShock){
							_statusManager.nonHitDam(Mathf.RoundToInt(_pow * _damage),_isMine,_owner);
						}else{
							_statusManager.nonHitDam(10,_isMine,_owner);
						}

						// Error timers are set only for the locally owned machine or in offline
						// mode. Each timer is set only while it is 0, so a running timer is not
						// restarted.
						if(_statusManager._sender._pv.owner == PhotonNetwork.player || PhotonNetwork.offlineMode){
							if(_statusManager._noDamageTimer <= 0){
								float _errTime = 750 / _statusManager._machineStatus._processingSpeed;

								if(_errBst){
									if(_statusManager._errBstTimer == 0){
										_statusManager._errBstTimer = _errTime;
										ModPlayerParameter._systemErrorMax = 750 / _statusManager._machineStatus._processingSpeed;
									}
								}
								if(_errDam){
									if(_statusManager._errDamTimer == 0){
										_statusManager._errDamTimer = _errTime;
										ModPlayerParameter._systemErrorMax = 750 / _statusManager._machineStatus._processingSpeed;
									}
								}
								if(_errOr){
									if(_statusManager._errOrTimer == 0){
										_statusManager._errOrTimer = _errTime;
										ModPlayerParameter._systemErrorMax = 750 / _statusManager._machineStatus._processingSpeed;
									}
								}
							}
						}

						// Waiting one frame per player hit lets the impulse act before spin is cut
						// to 20%.
						yield return null;
						_rigid.angularVelocity *= 0.2f;
					}
				}
			}
		}

		// Breakable objects are damaged with the same falloff, and `_ignore` is not checked here.
		GameObject[] _blocks = GameObject.FindGameObjectsWithTag("breakable");

		for (int loop = 0; loop < _blocks.Length; loop++) {
			float distAtTarget = Vector3.Distance(_blocks[loop].transform.position,transform.position);
			if(distAtTarget <= _radius){
				breakableObject _bObj = _blocks[loop].GetComponent<breakableObject>();
				float _damage = 1f - distAtTarget / _radius;
				_bObj._currentHealth -= Mathf.RoundToInt(_pow * _damage);
			}	
        }

		yield return new WaitForSeconds(0.2f);
		_fireLight.intensity = 2;
		do {
			yield return new WaitForSeconds(0.1f);
			_fireLight.intensity -= 0.2f;
		} while(_fireLight.intensity > 0);
	}

	/// <summary>
	/// Polling starts after 10 seconds and waits two frames per player and two per pass. Because
	/// `Mathf.Sign` returns 1 for zero, the sum reaches 2 in magnitude only when both heights are
	/// the same sign, with zero counted as positive.
	/// </summary>
	IEnumerator rangeExp(){
		yield return new WaitForSeconds(10f);
		while(true){
			GameObject[] _machines = commonVariables._otherPlayers;
			for(int i=0;i<_machines.Length;i++){
				if(_machines[i] != null && _ignore != _machines[i]){
					if(Vector3.Distance(_machines[i].transform.position,transform.position) <= _radius){
						float side = Mathf.Sign(transform.position.y);
						float targetside = Mathf.Sign(_machines[i].transform.position.y);
						if(Mathf.Abs(side + targetside) >= 2){
							Debug.Log("Range Explode");

							_explode = true;
							yield break;
						}
					}
				}
				yield return null;
				yield return null;
			}
			yield return null;
			yield return null;
		}
	}
}
