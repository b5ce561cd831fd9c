/*
 * Drives a racer's Animator from its machineStatus. It smooths steering, blends layers for boost,
 * turning, weapon standby, sniping, the "jkr" action and the broken state, tilts the inner model,
 * and plays the snipe start and end sounds. Updates are throttled by _runningTimer. Machines that
 * are locally controlled or spectated update every frame, and others at most once per 0.1 s. The
 * elapsed time scales every easing step, so slower ticks take bigger steps. When the race reaches
 * status 4 and the static _setWpPose is set, the controller switches once to a podium-pose
 * coroutine. The force-pose flags replay a showroom pose.
 */
using UnityEngine;
using System.Collections;
using System;

public class myAnimControl : MonoBehaviour {

    public bool _isMine;
    public Animator myAnim;
    public GameObject _playerModelInner;
    public GameObject _camPivot;
    public machineStatus _machineStatus;
    public PhotonAnimatorView _animView;
    public battleSoundsController _sound;
    public bool _forcePoseMode;
    public bool _forcePoseModeRf;

    private float bstWeight;
    private float _angleChgWeight;
    private bool _angleChgEnabled;
    private bool _onceRunning;
    private float _runningTimer;
    private float _breakWeight;

    private float _snipeModeTimer;
    private int _snipeModeState;

    public AudioSource _snipeStartSe;
    public AudioSource _snipeEndSe;
    private bool _snipeCurrentStatus = false;

    private float _lockAxis;

    private bool _setWpOnce = false;

    /// <summary>
    /// Static, so one assignment switches every racer's controller to its podium pose once race
    /// status is 4.
    /// </summary>
    public static bool _setWpPose = false;

    private float _assemTimer;
    private bool _assemSwBst = false;

    /// <summary>
    /// Two-character summary from generateSyncCode; it is refreshed only in the full animation
    /// branch.
    /// </summary>
    public string syncAnimCode = "00";

	public weaponSystem _wepSysL;
	public weaponSystem _wepSysR;

	//オンライン上の他プレイヤーの場合、もう一方の親に付属する、移動・回転を制御するやつ
	public PhotonView _photonview;
    public PhotonTransformView _ptv;

	public GameObject _audioListener;

    private float _jkrWeight;
    private int _jkrState;

    /// <summary>
    /// Slot 0 holds the last "t_y" value sent, so SetFloat runs only when it changes. It starts at
    /// 0, so the first value (1 or -1) is always sent.
    /// </summary>
    private float[] _valueLogs = new float[4];

    // Use this for initialization
    void Start () {

        bstWeight = 0;
        _angleChgWeight = 0;
        _angleChgEnabled = false;
        _onceRunning = false;

        // A random start offset in [0, 0.15) spreads the first throttled update of different
        // racers over different frames.
        _runningTimer = UnityEngine.Random.Range(0, 0.15f);

        syncAnimCode = "00";
    }

	// Update is called once per frame
	void Update () {

        // Animation runs only when _currentPlace is 1 (or negative) or inside the show room.
        if ((commonVariables._currentPlace >= 2 || commonVariables._currentPlace == 0) && !commonVariables._inShowRoom) {
            return;
        }

        // "ready" is set once, the first frame the race status is 2.
        if (commonVariables._cv_raceStatus == 2 && !_onceRunning) {
            myAnim.SetBool("ready", true);
            _onceRunning = true;        
        }

        if(commonVariables._cv_raceStatus != 4 && !_setWpOnce) {
            //ポーズ中にも動いちゃうのでフラグ追加

            float runningTimeLimit = 0.1f;

            // A zero limit means the controlled or spectated machine updates every frame.
            if (_isMine || _machineStatus._isSpectatorTarget) {
                runningTimeLimit = 0;
            }

            _runningTimer += Time.deltaTime;

            // The timer keeps growing across skipped frames and is reset at the end of a tick, so
            // it holds the full time since the last update.
            if (_runningTimer > runningTimeLimit) {
				if (PhotonNetwork.offlineMode == false && _photonview.isMine == false && _machineStatus._isSpectatorTarget == false) {
                    //オンラインで非操作対象のアニメーションはアップデートしない
                } else {
                    //高速処理

                    _machineStatus._xAxisDelay += (_machineStatus._xAxis - _machineStatus._xAxisDelay) * 5 * _runningTimer;
                    // Both delayed axes ease toward the raw axes by a rate times the elapsed time
                    // (5 for x, 8 for y). For example, x axis 1, delay 0 and a 0.1 s tick give a
                    // delay of 0.5.
                    _machineStatus._yAxisDelay += (_machineStatus._yAxis - _machineStatus._yAxisDelay) * 8 * _runningTimer;

                    myAnim.SetFloat("r_y", _machineStatus._yAxisDelay);

                    // Volume is the SE volume × 0.04 × |x delay|, capped at the SE volume × 0.1.
                    // With _sSEvol 10 and x 1 this gives 0.4, and the cap is reached at |x| ≥ 2.5.
                    _sound._corneringSnd.volume = config._sSEvol * 0.1f * Mathf.Abs( _machineStatus._xAxisDelay) * 0.4f;

                    if (_sound._corneringSnd.volume > config._sSEvol * 0.1f) {
                        _sound._corneringSnd.volume = config._sSEvol * 0.1f;
                    }

                    // The boost layer weight rises at 4 per second while boosting and falls at 2
                    // per second otherwise. Steering goes to "b_x" while boosting and to "r_x"
                    // otherwise.
                    if (_machineStatus._enabledBst) {
                        myAnim.SetFloat("b_x", _machineStatus._xAxisDelay);
                        if (bstWeight < 1) {
                            bstWeight += _runningTimer * 4;
                        }
						// Only the owning client writes _animBst.
						if(_photonview.isMine){
							_machineStatus._animBst = true;
						}
					} else {
                        if (bstWeight > 0) {
                            bstWeight -= _runningTimer * 2;
                        }
                        myAnim.SetFloat("r_x", _machineStatus._xAxisDelay);
						if(_photonview.isMine){
							_machineStatus._animBst = false;
						}
					}

                    myAnim.SetLayerWeight(1, bstWeight);

                    if (_machineStatus._lockProgress >= 1) {
                        // Once the lock is complete, _lockAxis eases toward 3.5 × lock-on angle at
                        // a rate of 6 per second; otherwise it eases back to 0. It uses the frame
                        // delta, not the throttled timer.
                        _lockAxis += (_machineStatus._lockonAngle * 3.5f * 1 - _lockAxis) * 6 * Time.deltaTime;
                    } else {
                        _lockAxis += (0 - _lockAxis) * 6 * Time.deltaTime;
                    }

                    // The turn layer (3) is used when the second x axis or the lock offset exceeds
                    // 0.1, or while turning. Its weight rises at 3 per second up to about 0.8.
                    if (Mathf.Abs(_machineStatus._xAxis2Delay) > 0.1f || Mathf.Abs(_lockAxis) > 0.1f || _machineStatus._isTurned || _machineStatus._isTurnStart) {
                        if (_angleChgWeight < 0.8f) {
                            _angleChgWeight += _runningTimer * 3;
                            myAnim.SetLayerWeight(3, _angleChgWeight);
                        }
                        myAnim.SetFloat("t_x", _machineStatus._xAxis2Delay + _lockAxis);
                        float tmpTyValue = 1;
                        // Both branches give -1, so "t_y" is -1 whenever a turn has started or is
                        // done, and 1 otherwise.
                        if (!_machineStatus._isTurned && _machineStatus._isTurnStart) {
                            tmpTyValue = -1;
                        } else if (_machineStatus._isTurned) {
                            tmpTyValue = -1;
                        }

                        if (tmpTyValue != _valueLogs[0]) {
                            _valueLogs[0] = tmpTyValue;
                            myAnim.SetFloat("t_y", tmpTyValue);
                        }
                    } else {
                        if (_angleChgWeight > 0) {
                            _angleChgWeight -= _runningTimer * 3;
                            myAnim.SetLayerWeight(3, _angleChgWeight);
                        }
                    }

                    // The model is tilted from the delayed axes: pitch is -6 × y2, yaw is 30 × x2
                    // + 15 × x, and roll is -26 × x.
                    _playerModelInner.transform.localRotation = Quaternion.Euler(
                        _machineStatus._yAxis2Delay * -6,
                        _machineStatus._xAxis2Delay * 30 + _machineStatus._xAxisDelay * 15,
                    _machineStatus._xAxisDelay * -26);

					// Weapon standby layers 4 (left) and 5 (right) follow the standby timers but
					// drop to 0 while that side is in snipe mode.
					if(!_wepSysL._usingSnipeMode){
                        myAnim.SetLayerWeight(4, _machineStatus._standbyTimerL);
					}else{
						myAnim.SetLayerWeight(4, 0f);
					}
					if(!_wepSysR._usingSnipeMode){
                        myAnim.SetLayerWeight(5, _machineStatus._standbyTimerR);
					}else{
						myAnim.SetLayerWeight(5, 0f);
					}

                    // After a turn, "bstEase" follows the turn weight × 2.5, so 0.8 gives 2.0.
                    // Otherwise it follows the boost weight.
                    if (_machineStatus._isTurned) {
                        myAnim.SetFloat("bstEase", _angleChgWeight * 2.5f);
                    } else {
                        myAnim.SetFloat("bstEase", bstWeight);
                    }

                    if (_machineStatus._isSnipeMode) {
                        myAnim.SetBool("isSnipe", true);
                        myAnim.SetFloat("snipeLR", Convert.ToInt32(_machineStatus._isLeftSnipe));
                        
                        // _snipeCurrentStatus remembers the last state, so each sound plays only
                        // on a transition, and only while health is above 0.
                        if (_machineStatus._isSnipeMode != _snipeCurrentStatus) {
                            _snipeCurrentStatus = true;
                            if (_machineStatus._currentHealth > 0) {
                                _snipeStartSe.Play();
                            }
                        }
                    } else {
                        myAnim.SetBool("isSnipe", false);
                        if (_machineStatus._isSnipeMode != _snipeCurrentStatus) {
                            _snipeCurrentStatus = false;
                            if (_machineStatus._currentHealth > 0) {
                                _snipeEndSe.Play();
                            }
                        }
                    }

                    // Two-state "jkr" blend. State 0 grows the weight at 1 per second, sending the
                    // weight × 10 to layer 9. Past 2 it clamps and moves to state 1. State 1
                    // decays the weight to 0, sending it unscaled, clears "jkrAct" at 0, and
                    // returns to state 0 once _jkrEnabled is false.
                    if (_jkrState == 0) {
                        if (_machineStatus._jkrEnabled) {
                            _jkrWeight += Time.deltaTime;
                            myAnim.SetLayerWeight(9, _jkrWeight * 10);
                            myAnim.SetInteger("jkrAct", 1);

                            if (_jkrWeight > 2) {
                                _jkrWeight = 2;
                                _jkrState = 1;
                            }
                        }
                    } else if (_jkrState == 1) {
                        _jkrWeight -= Time.deltaTime;

                        if (_jkrWeight <= 0) {
                            _jkrWeight = 0;
                            myAnim.SetInteger("jkrAct", 0);
                        }

                        if (!_machineStatus._jkrEnabled) {
                            _jkrState = 0;
                        }
                        myAnim.SetLayerWeight(9, _jkrWeight);
                    }

                    syncAnimCode = generateSyncCode();
                }

				// The broken layer (7) runs for every racer, even when the main branch is skipped.
				// Its weight rises at 5 per second while health is 0 or less without override,
				// stopping a little past 3. Otherwise it falls at 3 per second. The weight is
				// applied before it changes, so it lags one tick.
				if (_machineStatus._currentHealth <= 0 && !_machineStatus._enabledOverride) {
                    myAnim.SetInteger("revival", 1);
                    myAnim.SetLayerWeight(7, _breakWeight);
                    if (_breakWeight <= 3) {
                        _breakWeight += _runningTimer * 5;
                    }
                } else {
                    myAnim.SetInteger("revival", 0);
                    myAnim.SetLayerWeight(7, _breakWeight);
                    if (_breakWeight > 0) {
                        _breakWeight -= _runningTimer * 3;
                    }
                }
                // Resets the timer only after a tick actually runs.
                _runningTimer = 0;
			}
        } else if(_setWpPose && !_setWpOnce) {
            // The podium branch runs once: it mutes the listener and cornering sound, then starts
            // the pose.
            _audioListener.SetActive(false);
            _sound._corneringSnd.volume = 0f;
            _setWpOnce = true;
            StartCoroutine(setPodiumPose(_machineStatus._winPose));
        }

        // _forcePoseModeRf is a one-shot trigger; clearing it stops the showroom pose restarting
        // every frame.
        if(_forcePoseMode && _forcePoseModeRf) {//フォースポーズフラグが立っているならポーズ復元
            _forcePoseModeRf = false;
            StartCoroutine(setShowRoomPose());
        }

	}

    /// <summary>
    /// The first character is 1 when boosting, else 0. The second is 0 without side boost, 1 when
    /// _sbstLR is negative, and 2 otherwise. For example, boosting with _sbstLR -1 gives "11".
    /// </summary>
    private string generateSyncCode() {
        string output;
        string bstCode = "0";
        if (_machineStatus._enabledBst) {
            bstCode = "1";
        }
        string sbstCode = "0";
        if (_machineStatus._enabledSbst) {
            if (_machineStatus._sbstLR < 0) {
                sbstCode = "1";
            } else {
                sbstCode = "2";
            }
        }
        output = bstCode + sbstCode;

        return output;
    }


    private IEnumerator setPodiumPose(int poseNum) {
        // The network animator and transform views are removed first. Destroy completes at the end
        // of the frame, hence the one-frame wait before posing.
        Destroy(_animView);
        Destroy(_ptv);
        
        yield return null;
        
        myAnim.SetInteger("pose", poseNum);
        myAnim.SetLayerWeight(8, 1);

        _playerModelInner.transform.localRotation = Quaternion.identity;
        
        yield return new WaitForSeconds(2.0f);

        // After 2 seconds the animator is frozen on the pose.
        myAnim.speed = 0;
    }

    private IEnumerator setShowRoomPose() {
        // Restarting the animator at pose 0 for 0.5 s makes the win pose play again from its
        // start.
        myAnim.speed = 1;
        myAnim.SetInteger("pose", 0);

        yield return new WaitForSeconds(0.5f);

        myAnim.SetInteger("pose", _machineStatus._winPose);
        myAnim.SetLayerWeight(8, 1);

        yield return new WaitForSeconds(2.0f);

        myAnim.speed = 0;

    }

}
