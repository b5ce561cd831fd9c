/*
 * Sets config._devMatchMode and plays a sound once after three input combinations have each been
 * held for more than ten seconds, in order; it also logs three axes every frame.
 */
using UnityEngine;

public class devModeUnlocker : MonoBehaviour {
	private int _state;
	private float _timer;
	// Update is called once per frame
	void Update () {
		Debug.Log(cInput.GetAxis ("turn") + " _ " + cInput.GetAxis("camTurn") + " _ " + cInput.GetAxis("camTurn2"));
		if (_state == 0) {
			// Held time only adds up while the combination is held and is not reset on release, so
			// the ten seconds may be spread over separate presses.
			if (_timer > 10) {
				_timer = 0;
				_state++;
			}
			if (cInput.GetAxis("turn") > 0.8f && 
			    cInput.GetAxis("camTurn") > 0.8f && 
			    cInput.GetButton("ast1")) {
				_timer += Time.deltaTime;
			}
			return;
		}
		if (_state == 1) {
			if (_timer > 10) {
				_timer = 0;
				_state++;
			}
			if (cInput.GetButton("brake") && 
			    cInput.GetAxis("camTurn") < -0.8f && 
			    cInput.GetButton("ast2")) {
				_timer += Time.deltaTime;
			}
			return;
		}
		if (_state == 2) {
			if (_timer > 10) {
				_timer = 0;
				_state++;
			}
			if (cInput.GetButton("pause") && 
			    cInput.GetAxis("camTurn2") < -0.8f && 
			    cInput.GetButton("ast3")) {
				_timer += Time.deltaTime;
			}
			return;
		}
		if (_state == 3) {
			config._devMatchMode = true;
			SoundManager.Instance.PlaySE(1);
			_state += 1;
			return;
		}
	}
}
