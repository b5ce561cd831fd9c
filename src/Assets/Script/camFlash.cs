/*
 * Applies screen effects that other scripts request through static switches: a brief flash object,
 * glitch-noise levels, a camera shake, and turning off grayscale. Update consumes each switch. The
 * flash shows for about 0.06 s. The shake is issued once and cleared, so only the first instance
 * to update handles it. Only the main camera clears _grayOff. While _jkrState is 0, noise follows
 * the damage and override flags; when it becomes 1, jkrEffects runs once, and state 2 re-arms it.
 */
using UnityEngine;
using System.Collections;


public class camFlash : MonoBehaviour {
	public bool _isMain;

	public static bool _flashSw;
	public static bool _noiseSw;
	public static bool _grayOff;
	public GameObject _flashObject;
	private float _timer;
	public VideoGlitches.VideoGlitchShift _noiseEff01;
	public VideoGlitches.VideoGlitchNoiseDigital _noiseEff02;
	public UnityStandardAssets.ImageEffects.Grayscale _gray;
	private float _timer2;
	private bool _orNoise;
	private float _timer3;

	public static bool _shakeSw;
	public static Vector3 _shakePos;
	public static float _shakeMagnitude;

	private bool _jkrOnce;


	// Use this for initialization
	void Start () {
		_timer = 0;
		_timer2 = 0;
		_timer3 = 0;
		_orNoise = false;

		if(config._gBaseQuality >= 1){
			_noiseEff01.enabled = true;
			_noiseEff02.enabled = true;
		}

		if(commonVariables._currentPlace == 1 && _isMain){	//maingame時
			_gray.enabled = true;
		}
	}

	// Update is called once per frame
	void Update () {
		if(_flashSw && _flashObject != null){
			_timer += Time.deltaTime;
			_flashObject.SetActive(true);
			if(_timer > 0.06f){
				_timer = 0;
				_flashSw = false;
				_flashObject.SetActive(false);
			}
		}

		if(commonVariables._jkrState == 0){

			//被ダメ（ボス急加速）時の画面のノイズ処理時間カウント
			if(_noiseSw){
				_timer3 += Time.deltaTime;
				_noiseEff01.amount = 10;
				_noiseEff02.amount = 10;
				// A damage hit holds noise at 10 for 0.3 s.
				if(_timer3 > 0.3f){
					_noiseSw = false;
					_timer3 = 0;
				}
			}else if(!_orNoise){	//オーバーライド後のノイズ処理時間カウント
				_timer3 = 0;
				_noiseEff01.amount = 0;
				_noiseEff02.amount = 0;
			}

			//オーバーライドSEモード時エフェクト
			if(commonVariables._preOverride || commonVariables._enabledOverride){	//ステルス時以外
				_orNoise = true;
			}else{
				_orNoise = false;
				_timer2 = 0;
			}
			// Runs after the damage branch, so during override its values win. Noise is 50 for the
			// first 0.8 s, then 0.3, and _timer2 is reset once override ends.
			if(_orNoise){
				_timer2 += Time.deltaTime;
				if(_timer2 < 0.8f){
					_noiseEff01.amount = 50;
					_noiseEff02.amount = 50;
				}else{
					_noiseEff01.amount = 0.3f;
					_noiseEff02.amount = 0.3f;
				}
			}
		}else if(commonVariables._jkrState == 1){
			if(!_jkrOnce){
				_jkrOnce = true;
				StartCoroutine(jkrEffects());
			}

		}else if(commonVariables._jkrState == 2){
			_jkrOnce = false;
		}


		//カメラをシェイク
		if(_shakeSw){
			EZCameraShake.CameraShaker.Instance.ShakeOnce(_shakeMagnitude,2.5f,0,1.5f).PositionInfluence = _shakePos;
			_shakeSw = false;
		}

		if(_grayOff && _isMain){
			_gray.enabled = false;
			_grayOff = false;
		}


	}

	/// <summary>
	/// Toggles grayscale twice 0.2 s apart, which returns it to its starting state. It then waits
	/// 0.6 s, sets noise to 50 for 1 s, and leaves it at 0.4, since the state-0 branch no longer
	/// resets it.
	/// </summary>
	IEnumerator jkrEffects(){
		_noiseEff01.amount = 0.2f;
		_noiseEff02.amount = 0.2f;

		for(int i=0;i<2;i++){
			if(_gray != null){
				_gray.enabled = !_gray.enabled;
			}
			yield return new WaitForSeconds(0.2f);
		}

		yield return new WaitForSeconds(0.6f);
		_noiseEff01.amount = 50;
		_noiseEff02.amount = 50;

		yield return new WaitForSeconds(1f);
		_noiseEff01.amount = 0.4f;
		_noiseEff02.amount = 0.4f;
	}
}
