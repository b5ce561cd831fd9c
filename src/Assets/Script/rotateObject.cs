/*
 * Spins the target around world axes at each enabled axis's speed in degrees per second. X uses
 * Vector3.left, so a positive _spdX turns against +X.
 */
using UnityEngine;

public class rotateObject : MonoBehaviour {
	[SerializeField]
	private bool _rotateX;
	[SerializeField]
	private float _spdX;
	[SerializeField]
	private bool _rotateY;
	[SerializeField]
	private float _spdY;
	[SerializeField]
	private bool _rotateZ;
	[SerializeField]
	private float _spdZ;
	
	public Transform _targetTransform;

	//物体を回転してるだけ
	void Update () {
		if(_rotateX){
			_targetTransform.Rotate(Vector3.left * Time.deltaTime * _spdX, Space.World);
		}
		if(_rotateY){
			_targetTransform.Rotate(Vector3.up * Time.deltaTime * _spdY, Space.World);
		}
		if(_rotateZ){
			_targetTransform.Rotate(Vector3.forward * Time.deltaTime * _spdZ, Space.World);
		}
	}
}
