using UnityEngine;

//Blast left where a bullet vanishes (bulletSystem._bombEffectObj): pushes the machines within its radius away,
//follows the blade that made it (_parentTransform) and removes itself after a while
public class bombSystem : MonoBehaviour {

	public float _bombForce;
	public float _bombRadius;
	public Transform _parentTransform;
	public float _deathTime = 3f;//Seconds until the blast is gone

	void Start () {
		Destroy (gameObject, _deathTime);

		GameObject[] _machines = commonVariables._otherPlayers;
		for (int i = 0; i < _machines.Length; i++) {
			if (_machines[i] != null && Vector3.Distance (_machines[i].transform.position, transform.position) <= _bombRadius) {
				Rigidbody _rigid = _machines[i].GetComponent<Rigidbody> ();
				if (_rigid != null) {
					_rigid.AddExplosionForce (_bombForce, transform.position, _bombRadius, 0, ForceMode.Impulse);
				}
			}
		}
	}

	void Update () {
		if (_parentTransform != null) {
			transform.position = _parentTransform.position;
			transform.rotation = _parentTransform.rotation;
		}
	}
}
