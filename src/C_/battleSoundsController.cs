/*
 * Drives one machine's sound effects. Start scales the one-shot sources to the configured effect
 * volume. Update fades the cruise, boost-loop and brake loops with speed and race state. The
 * public methods choose weapon clips by power and play single sounds on request. Awake adds two
 * AudioSources before Start sets their volume.
 */
using UnityEngine;

public class battleSoundsController : MonoBehaviour {

	public AudioSource _cuizeSnd, _brakeSnd, _bstStart, _bstLoop, _sbstSnd, _damage, _damageLarge, _breakSnd, _corneringSnd;
	[Space(15f)]
	public AudioSource _wepLeft;
	public AudioSource _wepRight, _assist01, _assist02, _assist03;
	public machineStatus _status;
	public AudioSource _assist04, _assist05;

	// Use this for initialization
	void Start () {

		// config._sSEvol is scaled by 0.1, so a setting of 10 gives volume 1.0 and 5 gives 0.5.
		_sbstSnd.volume = config._sSEvol * 0.1f;
		_damage.volume = config._sSEvol * 0.1f;
		_damageLarge.volume = config._sSEvol * 0.1f;
		_breakSnd.volume = config._sSEvol * 0.1f;
		_bstStart.volume = config._sSEvol * 0.1f;
		_wepLeft.volume = config._sSEvol * 0.1f;
		_wepRight.volume = config._sSEvol * 0.1f;
		_assist01.volume = config._sSEvol * 0.1f;
		_assist02.volume = config._sSEvol * 0.1f;
		_assist03.volume = config._sSEvol * 0.1f;
		_assist04.volume = config._sSEvol * 0.1f;
		_assist05.volume = config._sSEvol * 0.1f;
	}
	
	// Update is called once per frame
	void Update () {
		// Offline, or for the locally owned machine, this branch only silences the loops once
		// _currentPlace is 2 or more; it never raises them.
		if(PhotonNetwork.offlineMode || _status._photonview.isMine) {
			if(commonVariables._currentPlace >= 2) {
				_bstLoop.volume = 0;
				_cuizeSnd.volume = 0;
				_brakeSnd.volume = 0;
			}
		}else{
			if (commonVariables._cv_raceStatus == 4) {
				_bstLoop.volume = 0;
				_cuizeSnd.volume = 0;
				_brakeSnd.volume = 0;
			}else if(commonVariables._isPause){
				_bstLoop.volume = 0;
				_cuizeSnd.volume = 0;
				_brakeSnd.volume = 0;
				forcefeedbackManage.stopVibration();
			}else{
				// Brake volume rises linearly with speed up to the effect volume: at setting 10
				// and speed 150 it is 150/300 = 0.5, and from speed 300 on it stays capped at 1.0.
				_brakeSnd.volume = (_status._currentVelocity/300 * ((float)config._sSEvol*0.1f));
				if (_brakeSnd.volume > (float)config._sSEvol*0.1f) {
					_brakeSnd.volume = (float)config._sSEvol*0.1f;
				}
				if(_status._animBst){
					_bstLoop.volume = ((float)config._sSEvol*0.1f);
					if (_bstLoop.volume > (float)config._sSEvol*0.1f) {
						_bstLoop.volume = (float)config._sSEvol*0.1f;
					}
					_cuizeSnd.volume = 0;
				}else{
					// Cruise volume reaches the cap at speed 200 rather than 300, and is muted
					// while boosting so only the boost loop is heard.
					_cuizeSnd.volume = (_status._currentVelocity/200 * ((float)config._sSEvol*0.1f));
					if (_cuizeSnd.volume > (float)config._sSEvol*0.1f) {
						_cuizeSnd.volume = (float)config._sSEvol*0.1f;
					}
					_bstLoop.volume = 0;
				}
			}
		}
	}

	public void setWepSe(bool isLeft,int pow,int type){
		AudioClip playSe = new AudioClip();
		if(type == 0){
			// Power bands are checked from the highest down, so a power of 9000 falls into the
			// 8000 band and loads shot_04.
			if(pow >= 20000){
				playSe = Resources.Load ("sound/wepse/shot_06") as AudioClip;
			}else if(pow >= 14000){
				playSe = Resources.Load ("sound/wepse/shot_05") as AudioClip;
			}else if(pow >= 8000){
				playSe = Resources.Load ("sound/wepse/shot_04") as AudioClip;
			}else if(pow >= 4000){
				playSe = Resources.Load ("sound/wepse/shot_03") as AudioClip;
			}else if(pow >= 1500){
				playSe = Resources.Load ("sound/wepse/shot_02") as AudioClip;
			}else{
				playSe = Resources.Load ("sound/wepse/shot_01") as AudioClip;
			}
		}else if(type == 1){
			if(pow >= 6000){
				playSe = Resources.Load ("sound/wepse/trap_02") as AudioClip;
			}else{
				playSe = Resources.Load ("sound/wepse/trap_01") as AudioClip;
			}
		}else if(type == 2){
			playSe = Resources.Load ("sound/wepse/blade_act") as AudioClip;
		}

			
		// This only assigns the clip; playWepSnd with the same side plays it.
		if (isLeft) {
			_wepLeft.clip = playSe;
		} else {
			_wepRight.clip = playSe;
		}
	}

	public void playBstSnd(){
		_bstStart.Play ();
	}
	public void playSbstSnd(){
		_sbstSnd.Play ();
	}
	public void playBrkSnd(){
		_brakeSnd.Play ();
	}
	public void playWepSnd(bool isLeft){
		if (isLeft) {
			_wepLeft.Play ();
		} else {
			_wepRight.Play ();
		}
	}
	public void playDamSnd(bool isLarge){
		if (isLarge) {
			_damageLarge.Play ();
		} else {
			_damage.Play ();
		}
	}

	void Awake(){
		// Awake runs before Start, so these added sources already exist when Start sets their
		// volume.
		_assist04 = this.gameObject.AddComponent<AudioSource>();
		_assist05 = this.gameObject.AddComponent<AudioSource>();
	}
}
