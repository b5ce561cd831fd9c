/*
 * Drives the Animator of one machine part from the animation flags of the machineStatus it belongs
 * to. Start puts joints in their start pose and launches getStatus. getStatus finds that status,
 * waits until the machine and both weapons report built, then starts animSpeedCtrler and
 * animationProcess. Each frame Update turns the status flags that match this part's act flags into
 * the shared _isAnimFoward. The routine that animationProcess picks reads it: it toggles the "act"
 * integer, spins a part and brings it to rest at a cycle end, or runs the "angle" clip between
 * _startVal and _actVal with ease-out.
 */
using UnityEngine;
using System.Collections;

public class partsAnimControl : MonoBehaviour {
	//parts anim make from 2 types, joints and parts
	public bool			isJoints;
	public bool			isParts;
	public bool			isLeft;
	public bool			isRight;
	public bool			isLoop;
	public bool			hasSpdParts;

	public bool			actAlways;
	public bool			actBst;
	public bool			actReload;
	public bool			actFire;
	public bool			actKamae;
	public bool			actOr;
	public bool			actBrk;
	public bool			actJkr;

	/// <summary>
	/// _startVal, _actVal and _maxAngle share one unit; dividing by _maxAngle gives the normalized
	/// time of the "angle" clip, so 45 of 180 maps to 0.25.
	/// </summary>
	public float		_startVal;
	public float		_actVal;
	public float		_animationSpd;
	public Animator		_animator;
	public Animator		_animatorOutline;
	public GameObject	_animObj;
	public Vector3		_animVec;
	public float		_maxAngle;

	public GameObject	_animationEffects;

	public machineStatus	_status;

	private float	_alwaysAnimTimer;
	private bool	_alwaysAnimSwitch;
	/// <summary>
	/// Stops getStatus runs from searching at the same time, since Update may start a new one every
	/// frame while _status is null.
	/// </summary>
	private bool	_getStatusLock;

	private float	_currentAngle;
	private bool	_breakCoroutine;
	/// <summary>
	/// Direction request that Update writes and the animation routines read; for actAlways joints,
	/// animSetIsJoint also flips it at each end so they swing back and forth.
	/// </summary>
	private bool	_isAnimFoward;
	/// <summary>
	/// Copy of Time.deltaTime, refreshed only while the status is fully built; animSetHasSpdParts
	/// uses it as its lerp rate.
	/// </summary>
	private float	_deltaTime;
	private bool	onceSw;

	/// <summary>
	/// Multiplier on joint speed; it stays 1.6 until animSpeedCtrler first replaces it.
	/// </summary>
	private float	_animationSpdCoe = 1.6f;

	void Start() {
		onceSw = false;
		
		if (isJoints && _animator != null) {
			// Jumps straight to the start pose, for example _startVal 45 with _maxAngle 180 plays
			// "angle" from 0.25.
			var angleVal = _startVal / _maxAngle;
			_currentAngle = angleVal;
			_animator.Play ("angle", 0, angleVal);
		}

		StartCoroutine (getStatus ());

	}

	void Update () {
		//isAnimFowardFlagJudge
		if (_status != null && _status._buildCompMachine && _status._buildCompLWep && _status._buildCompRWep) {
			// Reached only when the status exists and reports the machine and both weapons built;
			// before that, in places up to 2, getStatus is started again.
			_deltaTime = Time.deltaTime;

			// The act blocks run in this order and write the same flag, so when several are
			// enabled, the last one that assigns wins.
			if (actBst) {
				if (_status._animBst || _status._enabledBst) {
					_isAnimFoward = true;
				} else {
					_isAnimFoward = false;
				}
			}

			// With both isLeft and isRight set, the right-hand result overrides the left one.
			if (actFire) {
				if (_status._animFireL && isLeft) {
					_isAnimFoward = true;
				} else if(isLeft) {
					_isAnimFoward = false;
				}
				if (_status._animFireR && isRight) {
					_isAnimFoward = true;
				} else if(isRight) {
					_isAnimFoward = false;
				}
			}
			if (actReload) {
				if (_status._animReloadL && isLeft) {
					_isAnimFoward = true;
				} else if(isLeft) {
					_isAnimFoward = false;
				}
				if (_status._animReloadR && isRight) {
					_isAnimFoward = true;
				} else if(isRight) {
					_isAnimFoward = false;
				}
			}
			if (actKamae) {
				if (_status._animKamaeL && isLeft) {
					_isAnimFoward = true;
				} else if(isLeft) {
					_isAnimFoward = false;
				}
				if (_status._animKamaeR && isRight) {
					_isAnimFoward = true;
				} else if(isRight) {
					_isAnimFoward = false;
				}
			}

			if (actOr) {
				if (_status._animOr) {
					_isAnimFoward = true;
				} else {
					_isAnimFoward = false;
				}
			}

			if (actBrk) {
				if (_status._animBrake) {
					_isAnimFoward = true;
				} else {
					_isAnimFoward = false;
				}
			}

			if (actJkr) {
				if (_status._animJkr) {
					_isAnimFoward = true;
					// _animationEffects must be assigned on actJkr parts; it is shown only while
					// the flag is set.
					_animationEffects.SetActive(true);
				} else {
					_isAnimFoward = false;
					_animationEffects.SetActive(false);
				}
			}

			if (_animator != null) {
				// _currentAngle follows the clip's normalized time so animateSet can replay
				// "angle" from where it stands.
				_currentAngle = _animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
			}
		} else if (commonVariables._currentPlace <= 2 && _status == null) {
			// Repeated calls return at once while a running search holds _getStatusLock.
			StartCoroutine (getStatus ());
		}
	}
	
	//コルーチン
	IEnumerator animateSet(bool _isFoward, bool _looping) {
		// Applies a direction. Parts toggle "act" and restart their spd-driven animator. Joints
		// get a signed "spd" from the sign of the start-to-act difference and replay "angle" from
		// _currentAngle.
		while (true) {
			var _angleAdd = 0f;
			_breakCoroutine = true;
			if (_isFoward) {
				if (isParts) {
					_animator.SetInteger ("act", 1);
					if (hasSpdParts) {
						_animator.enabled = false;
						_animator.enabled = true;
						_animator.SetFloat ("spd", _animationSpd);
						if (actAlways) {
							yield break;
						}
					}
				} else if(_animator != null) {
					if (_actVal == _startVal) {
						yield break;
					}
					_angleAdd = Mathf.Sign(_actVal - _startVal);
					_animator.SetFloat("spd", _animationSpd*_angleAdd*_animationSpdCoe);

					_animator.Play("angle",0,_currentAngle);
				}
			} else {
				if (isParts) {
					_animator.SetInteger ("act", 0);
					if (hasSpdParts){
						_animator.Stop();
					}
				} else if(_animator != null) {
					if (_actVal == _startVal) {
						yield break;
					}
					_angleAdd = Mathf.Sign(_startVal - _actVal);
					_animator.SetFloat("spd", _animationSpd*_angleAdd*_animationSpdCoe);

					_animator.Play("angle",0,_currentAngle);
				}
			}

			// After three frames for the animator to apply the change, polls normalizedTime each
			// frame until the target end is passed; looping runs turn around and start over, the
			// others set spd to 0 and stop.
			if ((!isParts || _looping)) {
				yield return null;
				yield return null;
				yield return null;

				_breakCoroutine = false;
				var currentTime = _animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
				var restart = false;

				//まずは回転方向チェック(モデルは全て現在時間が0から1に進んでいくアニメーションにしておく)
				//どうやってリピートするのか分からなかったのでとりあえずこれで・・
				while (!restart) {
					if (isParts && _looping) {
						if (_isFoward) {
							if (_animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1) {
								_isFoward = !_isFoward;
								restart = true;
							}
						} else {
							if (_animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1) {
								_isFoward = !_isFoward;
								restart = true;
							}
						}
					} else if(_animator != null) {
						if (_isFoward) {
							if (_startVal > _actVal) {
								if (_animator.GetCurrentAnimatorStateInfo(0).normalizedTime <= _actVal/_maxAngle) {
									if (_looping) {
										_isFoward = !_isFoward;
										restart = true;
									} else {
										_animator.SetFloat("spd", 0);
										yield break;
									}
								} else {
									var currentSegmentTime = 
										_animator.GetCurrentAnimatorStateInfo(0).normalizedTime - currentTime;
									var totalSegmentTime = (_actVal - _startVal)/_maxAngle;
									// speedMod falls from 1.05 as the share of the segment already
									// covered grows, which slows the joint near its end.
									float speedMod = 1.05f - Mathf.Abs(currentSegmentTime/totalSegmentTime);
									//カーブを作るよーイージングアウト
									_animator.SetFloat("spd", _animationSpd*_angleAdd*_animationSpdCoe*speedMod);
								}
							} else {
								if (_animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= _actVal/_maxAngle) {
									if (_looping) {
										_isFoward = !_isFoward;
										restart = true;
									} else {
										_animator.SetFloat("spd", 0);
										yield break;
									}
								} else {
									var currentSegmentTime = 
										_animator.GetCurrentAnimatorStateInfo(0).normalizedTime - currentTime;
									var totalSegmentTime = (_actVal - _startVal)/_maxAngle;
									float speedMod = 1.05f - Mathf.Abs(currentSegmentTime/totalSegmentTime);
									//カーブを作るよーイージングアウト
									_animator.SetFloat("spd", _animationSpd*_angleAdd*_animationSpdCoe*speedMod);
								}
							}

						} else {
							if (_startVal > _actVal) {
								if (_animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= _startVal/_maxAngle) {
									if (_looping) {
										_isFoward = !_isFoward;
										restart = true;
									} else {
										_animator.SetFloat("spd", 0);
										yield break;
									}
								} else {
									var currentSegmentTime = 
										_animator.GetCurrentAnimatorStateInfo(0).normalizedTime - currentTime;
									var totalSegmentTime = (_actVal - _startVal)/_maxAngle;
									float speedMod = 1.05f - Mathf.Abs(currentSegmentTime/totalSegmentTime);
									//カーブを作るよーイージングアウト
									_animator.SetFloat("spd", _animationSpd*_angleAdd*_animationSpdCoe*speedMod);
								}
							} else {
								if (_animator.GetCurrentAnimatorStateInfo(0).normalizedTime <= _startVal/_maxAngle) {
									if (_looping) {
										_isFoward = !_isFoward;
										restart = true;
									} else {
										_animator.SetFloat("spd", 0);
										yield break;
									}
								} else {
									var currentSegmentTime = 
										_animator.GetCurrentAnimatorStateInfo(0).normalizedTime - currentTime;
									var totalSegmentTime = (_actVal - _startVal)/_maxAngle;
									float speedMod = 1.05f - Mathf.Abs(currentSegmentTime/totalSegmentTime);
									//カーブを作るよーイージングアウト
									_animator.SetFloat("spd", _animationSpd*_angleAdd*_animationSpdCoe*speedMod);
								}
							}
							
						}
					}
					yield return null;
				}
			} else {
				yield break;
			}
		}
	}

	IEnumerator animationProcess() {
		// The first matching branch loops forever, so a part with both isParts and hasSpdParts
		// never reaches the branches below; a part with none of isParts, hasSpdParts or isJoints
		// ends at once.
		if (isParts && hasSpdParts) {
			while (true) {
				animSetHasSpdParts();
				yield return null;
			}
		}
		if (isParts) {
			while (true) {
				animSetIsParts();
				// Two yields, so the act integer is refreshed every other frame.
				yield return null;
				yield return null;
			}
		} else if(hasSpdParts){
			while (true) {
				animSetHasSpdParts();
				yield return null;
			}
		} else if(isJoints){
			while (true) {
				animSetIsJoint();
				yield return null;
			}
		}
	}

	void animSetIsParts() {
		if (_isAnimFoward) {
			_animator.SetInteger ("act", 1);
		} else {
			_animator.SetInteger ("act", 0);
		}
	}

	void animSetHasSpdParts() {
		// Keeps spinning while requested, and always for actAlways parts while _currentPlace is 2
		// or less.
		if (_isAnimFoward || ( actAlways && commonVariables._currentPlace <= 2 )) {
			_animator.SetInteger ("act", 1);
			_animator.SetFloat ("spd", _animationSpd);
		} else {
			//define stop point
			float currentp = _animator.GetCurrentAnimatorStateInfo (0).normalizedTime % 1;
			float tempTwoByteTime = currentp;
			if (_animationSpd > 0) {
				if (tempTwoByteTime > 0.5f) {
					tempTwoByteTime = 1.02f - tempTwoByteTime;
				}
				if (currentp < 0.5f) {
					tempTwoByteTime = -tempTwoByteTime;
				}
			} else {
				if (tempTwoByteTime > 0.5f) {
					tempTwoByteTime = 1.02f - tempTwoByteTime;
				}
				tempTwoByteTime = -tempTwoByteTime;
				if (currentp > 0.5f) {
					tempTwoByteTime = -tempTwoByteTime;
				}
			}
			// Worked case with _animationSpd 2: currentp 0.8 gives 0.22, doubled to 0.44, target
			// 0.88; currentp 0.2 gives -0.4, target -0.8. The current spd moves toward the target
			// by 3*_deltaTime each frame.
			tempTwoByteTime *= 2;

			var tempTbTime = Mathf.Lerp(_animator.GetFloat("spd"), tempTwoByteTime*Mathf.Abs(_animationSpd), 3*_deltaTime);

			_animator.SetFloat ("spd", tempTbTime);

			// Within 0.002 of the end being approached, the part stops outright.
			if (((currentp <= 0.002f) && (tempTwoByteTime < 0)) || ((currentp >= 0.998f) && ((tempTwoByteTime > 0)))) {
				_animator.SetInteger ("act", 0);
				_animator.SetFloat ("spd", 0);
			}
		}
	}

	void animSetIsJoint() {
		//6step1乗りの偽装をここに作る
		if (commonVariables._currentPlace > 2 && actAlways) {
			return;
		}

		//startValとactValの関係でprocessは分岐し、そこでActFowardを参照して動作する
		if (_startVal < _actVal) {
			//以前はValueの計算（actVal - startVal）*_isAnimで行っていたが
			//Lerpの速度調整も難しいため、AnimationStateを用い、
			//width = 終了時間 - 現在時間
			//speed = width / abs(コマ数)
			//と処理した。
			//なお、時間短縮のために速度を２倍してみる＝反転しても進まなければTPOに合っているかも
			if (_isAnimFoward) {
				var currentState = _animator.GetCurrentAnimatorStateInfo(0);
				// The 0.002 margin stops the clip just short of the target; actAlways joints then
				// turn around on the next call, so they swing between both poses.
				if (currentState.normalizedTime >= (_actVal/_maxAngle) - 0.002f) {
					float endState = _actVal/_maxAngle;
					_animator.SetFloat("spd", 0);
					if (actAlways) {
						_isAnimFoward = false;
					}
				} else {
					// Ease-out: with start 0, act 90 and max 180 the cycle is 0.5 wide; at
					// normalized time 0.25 speedMod is 1.03 - 0.5 = 0.53, and near the end it is
					// about 0.03. The clamp keeps it at 1 or below.
					float cycleWidth = Mathf.Abs(_startVal - _actVal)/_maxAngle;
					float currentWidth = 
						_animator.GetCurrentAnimatorStateInfo(0).normalizedTime - Mathf.Abs(_startVal/_maxAngle);
					//カーブを作るよーイージングアウト
					float currentSpeedMod = 1.03f - (currentWidth/cycleWidth);
					if (currentSpeedMod > 1) {
						currentSpeedMod = 1;
					}
					_animator.SetFloat("spd", _animationSpd*_animationSpdCoe*currentSpeedMod);
				}
				
			} else {
				var currentState = _animator.GetCurrentAnimatorStateInfo(0);
				if (currentState.normalizedTime <= (_startVal/_maxAngle) + 0.002f) {
					float endState = _startVal/_maxAngle;
					_animator.SetFloat("spd", 0);
					if (actAlways) {
						_isAnimFoward = true;
					}
				} else {
					float cycleWidth = Mathf.Abs(_startVal - _actVal)/_maxAngle;
					float currentWidth = 
						_animator.GetCurrentAnimatorStateInfo(0).normalizedTime - Mathf.Abs(_startVal/_maxAngle);
					//カーブを作るよーイージングアウト
					float currentSpeedMod = 1.03f - (1 - currentWidth/cycleWidth);
					if (currentSpeedMod > 1) {
						currentSpeedMod = 1;
					}
					_animator.SetFloat("spd", -_animationSpd*_animationSpdCoe*currentSpeedMod);
				}
			}
		} else {
			// Here _actVal is at or below _startVal, so forward runs the clip backward and widths
			// are measured from _actVal.
			if (_isAnimFoward) {
				var currentState = _animator.GetCurrentAnimatorStateInfo(0);
				if (currentState.normalizedTime <= (_actVal/_maxAngle) + 0.002f) {
					float endState = _actVal/_maxAngle;
					_animator.SetFloat("spd", 0);
					if (actAlways) {
						_isAnimFoward = false;
					}
				} else {
					float cycleWidth = Mathf.Abs(_startVal - _actVal)/_maxAngle;
					float currentWidth = 
						_animator.GetCurrentAnimatorStateInfo(0).normalizedTime - Mathf.Abs(_actVal/_maxAngle);
					//カーブを作るよーイージングアウト
					float currentSpeedMod = 1.03f - (1 - currentWidth/cycleWidth);
					if (currentSpeedMod > 1) {
						currentSpeedMod = 1;
					}
					
					_animator.SetFloat("spd", -_animationSpd*_animationSpdCoe*currentSpeedMod);
				}
			} else {
				var currentState = _animator.GetCurrentAnimatorStateInfo(0);
				if (currentState.normalizedTime >= (_startVal/_maxAngle) - 0.002f) {
					float endState = _startVal/_maxAngle;
					_animator.SetFloat("spd", 0);
					if (actAlways) {
						_isAnimFoward = true;
					}
				} else {
					float cycleWidth = Mathf.Abs(_startVal - _actVal)/_maxAngle;
					float currentWidth = 
						_animator.GetCurrentAnimatorStateInfo(0).normalizedTime - Mathf.Abs(_actVal/_maxAngle);
					//カーブを作るよーイージングアウト
					float currentSpeedMod = 1.03f - (currentWidth/cycleWidth);
					if (currentSpeedMod > 1) {
						currentSpeedMod = 1;
					}
					_animator.SetFloat("spd", _animationSpd*_animationSpdCoe*currentSpeedMod);
				}
			}
		}
	}
	
	//ここからコルーチン
	IEnumerator getStatus() {
		//まず自分含め親を探索(Follow対応)
		if (!_getStatusLock) {
			_getStatusLock = true;
			//走行位置特定（ここさっきまでMenusceneに依存してました！）
			//やっぱり機体が未確定なのが辛いところです
			//-------------------------------------------最適化注意-------------------------------------------
			//見つからなかったらFollowを探し続け(coroutine)、見つかり次第、_statusを入れ、Cs.AnimationStatus()を始動させる
			//方法・・・なんとかParentとGameobjを定義して逆推してみしょう。

			if (commonVariables._currentPlace == 2) {
				// In place 2 the status sits on a child named Player3 of this object's root.
				_status = transform.root.transform.FindChild("Player3").GetComponent<machineStatus>();	//playerAssemblyStatusができてます。
				isLeft = true;


			} else if(commonVariables._currentPlace > 2){
				//3Dmodel選択画面
				_status = commonVariables._machineStatus;
				isLeft = true;

			} else {
				//10-27-2014別名で定義しなかった理由は、最適化途中でParentを解析する手法に切り替わる可能性があるため。
				//つまりPlayerAssembly応用変更に耐えられるようにしようではないかと。
				if (transform.root.GetComponent<machineStatus>() != null) {
					_status = transform.root.GetComponent<machineStatus>();
				}
				// Walks up one parent per frame; if it reaches the top without a match, it starts
				// again from this object, so the search goes on until a machineStatus turns up.
				GameObject targetObj = this.gameObject;
				while (_status == null) {
					if (targetObj.transform.parent == null) {
						targetObj = this.gameObject;
					} else if (targetObj.transform.parent.gameObject.GetComponent<machineStatus> () == null) {
						targetObj = targetObj.transform.parent.gameObject;
					} else {
						_status = targetObj.transform.parent.gameObject.GetComponent<machineStatus> ();	//playerAssemblyStatusができてます。
						break;
					}
					yield return null;
				}
			}
			yield return null;

			// The lock is released once _status is set; the rest of the coroutine only waits.
			_getStatusLock = false;
			yield return new WaitForSeconds(0.5f);				//今までのPlayerStatusは機体決定と共にInstateateされました。

			// Animation starts only after the machine and both weapons report built, checked each
			// frame after a half-second wait.
			while (!_status._buildCompMachine || 
			       !_status._buildCompLWep || 
			       !_status._buildCompRWep) {
				yield return null;
			}
			//-------------------------------------------最適化完了-------------------------------------------
			StartCoroutine (animSpeedCtrler());
			StartCoroutine (animationProcess());
		}
	}

	IEnumerator animSpeedCtrler() {
		while (true) {
			// The coefficient grows with the joint's range: start 0 and act 90 give 2.7, and equal
			// values fall back to 1.
			_animationSpdCoe = Mathf.Abs (_startVal - _actVal) * 0.03f;
			if (_animationSpdCoe == 0) {
				_animationSpdCoe = 1f;
			}
			yield return new WaitForSeconds (2f);

			// Recomputed every two seconds, and ends after a computation once _currentPlace is 1.
			if (commonVariables._currentPlace == 1) {
				yield break;
			}
		}
	}

	void movingLimiter() {
		var currentTime = _animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
	}

	//Switches off the guide markers on this part and on the parts set on it (before the part is taken off)
	public void markerOffAll() {
		// GetComponentsInChildren also returns a guideMarkerManager on this object itself; markers
		// with no _guideMarker only get the flag cleared.
		guideMarkerManager[] _markers = GetComponentsInChildren<guideMarkerManager>();
		for (int i = 0; i < _markers.Length; i++) {
			_markers[i]._markerEnable = false;
			if (_markers[i]._guideMarker != null) {
				_markers[i]._guideMarker.SetActive(false);
			}
		}
	}
}
