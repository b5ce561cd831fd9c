/*
 * Fills _cruiseTargets with every descendant transform, in Start and once more in Update after
 * ModTrackManager._refreshCruiseTargetsOnce is set; _refreshed stops any further rebuilds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class autoCruiseTargetsContainer : MonoBehaviour {
	public Transform[] _cruiseTargets;
	private bool _refreshed;


	// Use this for initialization
	void Start () {
		StartCoroutine (getPoints ());
	}

	IEnumerator getPoints(){
		// Index 0 is this object's own transform, so it is skipped: three children give 4 entries
		// and 3 targets.
		Transform[] _tmpArray = gameObject.transform.GetComponentsInChildren<Transform> ();
		_cruiseTargets = new Transform[_tmpArray.Length - 1];

		for (int i = 1; i < _tmpArray.Length; i++) {
			_cruiseTargets [i - 1] = _tmpArray [i];
		}
		yield return null;
	}

	void Update(){
		if (ModTrackManager._refreshCruiseTargetsOnce) {
			if (!_refreshed) {
				Transform[] _tmpArray = gameObject.transform.GetComponentsInChildren<Transform> ();
				_cruiseTargets = new Transform[_tmpArray.Length - 1];

				for (int i = 1; i < _tmpArray.Length; i++) {
					_cruiseTargets [i - 1] = _tmpArray [i];
				}
				_refreshed = true;
			}
		}



	}
}
