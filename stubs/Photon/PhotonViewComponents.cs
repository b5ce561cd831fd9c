// Stand-in for PUN classic's PhotonTransformView and PhotonAnimatorView: components whose
// settings are kept; with no other client there is nothing to send them to.
using UnityEngine;

public class PhotonTransformView : MonoBehaviour
{
	private Vector3 _synchronizedSpeed;

	private float _synchronizedTurnSpeed;

	public void SetSynchronizedValues(Vector3 speed, float turnSpeed)
	{
		_synchronizedSpeed = speed;
		_synchronizedTurnSpeed = turnSpeed;
	}
}

public class PhotonAnimatorView : MonoBehaviour
{
}
