/*
 * Turns a machine's synced animation code into boost and dodge effects. The first character "1"
 * means boost, and a second character of "1" or "2" means a left or right dodge. A boost held for
 * more than 0.1 s emits a distortion pulse, turns on trailing emission, fires speed particles and
 * raises motion blur. Leaving boost lowers the blur in proportion to velocity. Each dodge fires
 * once and spikes the blur for 0.25 s. _gMotionBlur 1 drives the standard MotionBlur and 2 drives
 * the Amplify effect. A non-empty code must have at least two characters.
 */
using UnityEngine;

public class distortionControler : MonoBehaviour {
	public GameObject[] _orEffects = new GameObject[2];

	public ParticleSystem _1stDist;
	public ParticleSystem _2ndDist;
	public ParticleSystem _leftDist;
	public ParticleSystem _rightDist;

	public ParticleSystem _spdLeftParticle;		//Z軸マイナス方向に射出
	public ParticleSystem _spdRightParticle;	//Z軸マイナス方向に射出
	public ParticleSystem _spdFrontParticle;	//Z軸プラス方向に射出

	public myAnimControl _animSc;

	private float _delayTimer;
	private bool _isEnable;
	private bool _isEnable2;

	public AmplifyMotionEffect myMblr;
	public UnityStandardAssets.ImageEffects.MotionBlur myMblr2;

	private bool _blurEnable;
	private float _blurTimer;

	public bool _isMine;

	private machineStatus _status;

	// Use this for initialization
	void Start () {
		_isEnable = false;
		_isEnable2 = false;
		_blurTimer = 0;
		_delayTimer = 0;
		_blurEnable = false;

		_status = _animSc._machineStatus;
	}
	
	// Update is called once per frame
	void Update () {
		if(_animSc.syncAnimCode.Length > 0){
			if(_animSc.syncAnimCode.Substring(0,1) == "1"){	//加速時
				if(!_isEnable){
					// Accumulates only while boosting and not yet enabled; a boost ending early
					// leaves the partial time in place.
					_delayTimer += Time.deltaTime;
					if(_delayTimer > 0.1f){
						_isEnable = true;
						_delayTimer = 0;
						_1stDist.Emit(1);
						_2ndDist.enableEmission = true;
						if(_isMine){
							camFlash._flashSw = true;
							// The own machine always emits the speed particles; other machines
							// emit them only at base quality 1 or higher.
							_spdFrontParticle.Emit(200);
						}else{
							if(config._gBaseQuality >= 1){
								_spdFrontParticle.Emit(200);
							}
						}
						if(config._gMotionBlur == 1){
							myMblr2.blurAmount = 0.65f;
						}else if(config._gMotionBlur == 2){
							myMblr.MotionScale = 14;
						}
					}
				}
			}else{
				if(_isEnable){
					_isEnable = false;
					_2ndDist.enableEmission = false;
					if(config._gMotionBlur == 1){
						// Scales the blur by speed: at 130 this gives 0.2 and 6, and at 65 it
						// gives 0.1 and 3.
						myMblr2.blurAmount = 0.2f * _status._currentVelocity / 130;
					}else if(config._gMotionBlur == 2){
						myMblr.MotionScale = 6 * _status._currentVelocity / 130;
					}	
				}
			}
			if(_animSc.syncAnimCode.Substring(1,1) == "1"){	//左水平
				if(!_isEnable2){
					_leftDist.Emit(1);
					_blurEnable = true;
					_isEnable2 = true;
					if(_isMine){
						camFlash._flashSw = true;
						// The left dodge fires _spdRightParticle, and the right dodge fires
						// _spdLeftParticle.
						_spdRightParticle.Emit(300);
					}else if(config._gBaseQuality >= 1){
						_spdRightParticle.Emit(300);
					}
				}
			}else if(_animSc.syncAnimCode.Substring(1,1) == "2"){	//右水平
				if(!_isEnable2){
					_rightDist.Emit(1);
					_blurEnable = true;
					_isEnable2 = true;
					if(_isMine){
						camFlash._flashSw = true;
						_spdLeftParticle.Emit(300);
					}else if(config._gBaseQuality >= 1){
						_spdLeftParticle.Emit(300);
					}
				}
			}else{
				_isEnable2 = false;
			}
		}

		//ブラー処理
		if(_blurEnable){
			if(config._gMotionBlur == 1){
				// Reapplied every frame of the spike. When the spike ends, fixed values of 0.2 and
				// 6 are restored, not the speed-scaled ones.
				myMblr2.blurAmount = 0.75f;
			}else if(config._gMotionBlur == 2){
				myMblr.MotionScale = 16;
			}
			_blurTimer += Time.deltaTime;
			if(_blurTimer > 0.25f){
				_blurTimer = 0;
				_blurEnable = false;
				if(config._gMotionBlur == 1){
					myMblr2.blurAmount = 0.2f;
				}else if(config._gMotionBlur == 2){
					myMblr.MotionScale = 6;
				}
			}
		}

		//オーバライドエフェクト
		if(_isMine){
			if(commonVariables._enabledOverride && commonVariables._cv_raceStatus != 4){
				_orEffects[0].SetActive(true);
				_orEffects[1].SetActive(true);
			}else{
				_orEffects[0].SetActive(false);
				_orEffects[1].SetActive(false);
			}
		}

	}//Update
}
