/*
 * Every two seconds of accumulated frame time, logs the name, world position and Euler rotation of
 * whichever of the two assigned transforms are set, and skips unassigned slots.
 */
using UnityEngine;

public class machineDebug : MonoBehaviour {
	public Transform _showTransform;
	public Transform _showTransform2;

	private float _retryTimer;

	// Update is called once per frame
	void Update () {
		_retryTimer += Time.deltaTime;
		if (_retryTimer > 2f) {
			_retryTimer = 0f;
			if (_showTransform != null) {
				showTransform (_showTransform);
			}
			if (_showTransform2 != null) {
				showTransform (_showTransform2);
			}
		}
	}

	void showTransform (Transform _t) {
		Debug.Log (_t.name + " pos: " + _t.position + " rot: " + _t.eulerAngles);
	}
}
