using System.Collections.Generic;
using UnityEngine;

//On the hit collider of a part (partsData._hitCol): counts the parts it overlaps in commonVariables._partsCollisionError
public class partsHitCheck : MonoBehaviour
{
	private partsData _pd;
	private List<partsHitCheck> _touching = new List<partsHitCheck>();

	void Awake ()
	{
		_pd = GetComponentInParent<partsData> ();
	}

	void OnTriggerEnter (Collider col)
	{
		partsHitCheck _other = col.GetComponent<partsHitCheck> ();
		// Colliders of the same part and repeat entries are ignored, so each other part adds 1
		// once per collider.
		if (_other != null && _other._pd != _pd && !_touching.Contains (_other)) {
			_touching.Add (_other);
			commonVariables._partsCollisionError++;
		}
	}

	void OnTriggerExit (Collider col)
	{
		// Remove is false for colliders never counted, so unmatched exits never lower the count.
		if (_touching.Remove (col.GetComponent<partsHitCheck> ())) {
			commonVariables._partsCollisionError--;
		}
	}

	//The hit collider is turned off while a part is being placed: it touches nothing until it is back on
	void OnDisable ()
	{
		// Drops everything this collider added, clamped so the shared count stays at 0 or above.
		commonVariables._partsCollisionError = Mathf.Max (0, commonVariables._partsCollisionError - _touching.Count);
		_touching.Clear ();
	}
}
