using UnityEngine;
using System.Collections;

//Object of a course that weapons can break (tag "breakable"): lock-ons aim at it while it has health,
//bullets that hit it and blasts and lasers near it take its health down; at 0 it bursts and vanishes
public class breakableObject : MonoBehaviour {

	public int _maxHealth = 10000;
	public int _currentHealth = 10000;

	public Object _breakEffectObj;//Effect left where it breaks
	public MeshExploder _meshExploder;
	public float _vanishTime = 0.1f;//Seconds from the burst until it is gone

	private bool _once;

	void Start () {
		_currentHealth = _maxHealth;
	}

	void Update () {
		if (_currentHealth <= 0 && !_once) {
			_once = true;
			_currentHealth = 0;
			StartCoroutine ("breakEffects");
		}
	}

	void OnCollisionEnter (Collision col) {
		bulletSystem _blt = col.gameObject.GetComponent<bulletSystem> ();
		if (_blt == null || _currentHealth <= 0) {
			return;
		}
		if (_blt._isGrenade) {
			_currentHealth -= 10;	//the grenade's blast does the damage
		} else {
			_currentHealth -= _blt._wepPow;
		}
		if (_blt._myBullet) {
			commonVariables._uiHit = true;
		}
		if (_blt._wepType != 2) {
			Destroy (col.gameObject);
		}
	}

	IEnumerator breakEffects () {
		if (_breakEffectObj != null) {
			Instantiate (_breakEffectObj, transform.position, transform.rotation);
		}
		yield return null;
		if (_meshExploder != null) {
			_meshExploder.Explode ();
		}
		yield return new WaitForSeconds (_vanishTime);
		if (commonVariables._lockTarget == gameObject) {
			commonVariables._lockTarget = null;
			commonVariables._lockProgress = 0f;
		}
		gameObject.SetActive (false);
	}
}
