/*
 * For type 0 during a race, alternates two effect objects on each lap change by lap parity; at
 * race status 4 both are shown.
 */
using UnityEngine;

public class courseLapEffects : MonoBehaviour {
	public int _type;
	public GameObject[] _effectObj;
	/// <summary>
	/// Starts at 1, so the objects are first switched when the current lap differs from 1.
	/// </summary>
	private int _lastLap = 1;
	
	void Update () {
		if(_type == 0
		   && commonVariables._cv_raceStatus >= 2
		   && commonVariables._cv_raceStatus != 4) {
			if(_lastLap != commonVariables._currentLap) {
				_lastLap = commonVariables._currentLap;
				if(commonVariables._currentLap % 2 == 0) {
					_effectObj[0].SetActive(false);
					_effectObj[1].SetActive(true);
				} else {
					_effectObj[0].SetActive(true);
					_effectObj[1].SetActive(false);
				}
			} //lap is changed
		} else if(commonVariables._cv_raceStatus == 4) {
			_effectObj[0].SetActive(true);
			_effectObj[1].SetActive(true);
		}
	}
}
