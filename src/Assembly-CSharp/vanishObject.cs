/*
 * Destroys its own GameObject _deathTime seconds after Start runs.
 */
using UnityEngine;

public class vanishObject : MonoBehaviour {
    public float _deathTime;
	
	void Start () {
        Destroy(gameObject, _deathTime);
    }
}
