/*
 * Turns on the minimap camera once 2 s have passed in race status 1 with start UI state 1, raising
 * its depth to 2.5 for spectators. It destroys its own object at race status 4.
 */
using UnityEngine;

public class minimapCam : MonoBehaviour {
	public Camera _thisCam;
	private float _timer;

	void Update () {
		if(commonVariables._cv_raceStatus == 1 && commonVariables._raceStartUIstate == 1 && _timer <= 2){
			//リスポーン地点に着いた後一旦表示
			_timer += Time.deltaTime;
			if(_timer > 2){
				_thisCam.enabled = true;
				if(commonVariables._spectatorMode){
					_thisCam.depth = 2.5f;
				}
			}
		}else if(commonVariables._cv_raceStatus == 4){
			Destroy(this.gameObject);
		}
	}
}
