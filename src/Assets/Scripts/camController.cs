/*
 * Drives an editor-style view from mouse input: middle drag pans the pivot within limits, right
 * drag tilts the pivot and spins _rotateObj, and the scroll wheel zooms. stopRotate blocks pan and
 * rotation for about 0.6 seconds; zoom is not blocked.
 */
using UnityEngine;

//	視点・回転を制御する
public class camController : MonoBehaviour {
	private Camera _thisCam;
	private Vector3 _defaultPos;
	private Vector3 _addPos;
	public GameObject _rotateObj;
	public GameObject _camPivot;
	private Vector3 _lastZoomPos;
	public bool _lockXrot;
	private bool _isMoving;
	private float _movingTimer;

	void Start(){
		_defaultPos = _camPivot.transform.position;		//	カメラのピボッド(原点)本体からカメラのピボッドを切り離した
		_thisCam = GetComponent<Camera>();
	}
	
	void Update () {
		if (commonVariables._cameraActionStop == false) {
			// The pan offset is clamped to ±2 horizontally and ±3 vertically around the starting
			// pivot position.
			if (Input.GetMouseButton (2) && _isMoving == false) {
				float _moveX = Input.GetAxis ("Mouse X") * -0.08f;
				float _moveY = Input.GetAxis ("Mouse Y") * -0.08f;
				_addPos += new Vector3 (_moveX, _moveY, 0.0f);
				if (Mathf.Abs (_addPos.x) > 2.0f) {
					_addPos = new Vector3 (Mathf.Sign (_addPos.x) * 2.0f, _addPos.y, 0.0f);
				}
				if (Mathf.Abs (_addPos.y) > 3.0f) {
					_addPos = new Vector3 (_addPos.x, Mathf.Sign (_addPos.y) * 3, 0.0f);
				}
				_camPivot.transform.position = _defaultPos + _addPos;
			}
			
			if (Input.GetMouseButton (1) && _isMoving == false && _lockXrot == false) {
				float _rotY = Input.GetAxis ("Mouse Y") * -1.2f;
				_camPivot.transform.Rotate (Vector3.right, _rotY, Space.Self);
				// eulerAngles.x runs from 0 to 360, so 85–90 snaps to 85 and 90–275 snaps to 275,
				// which keeps the tilt within ±85°. The snap also zeroes the Y and Z angles.
				if (_camPivot.transform.rotation.eulerAngles.x >= 85.0f && _camPivot.transform.rotation.eulerAngles.x <= 90.0f) {
					_camPivot.transform.rotation = Quaternion.Euler (new Vector3 (85, 0, 0));
				} else if (_camPivot.transform.rotation.eulerAngles.x <= 275.0f && _camPivot.transform.rotation.eulerAngles.x >= 90.0f) {
					_camPivot.transform.rotation = Quaternion.Euler (new Vector3 (275, 0, 0));
				}
			}
			
			float _zoom = Input.GetAxis ("Mouse ScrollWheel");
			// If a scroll step pushes local z outside -40..-1, the last valid position is restored
			// and that frame's scroll is dropped.
			if (_thisCam.transform.localPosition.z > -1.0f || _thisCam.transform.localPosition.z < -40.0f) {
				_thisCam.transform.localPosition = _lastZoomPos;
			} else {
				_lastZoomPos = _thisCam.transform.localPosition;
				_thisCam.transform.Translate (Vector3.forward * _zoom * 2.0f, Space.Self);
			}
			
			// Yaw turns _rotateObj around world up, while tilt turns the pivot.
			if (Input.GetMouseButton (1) && _isMoving == false) {
				float _rotX = Input.GetAxis ("Mouse X") * -6.5f;
				_rotateObj.transform.Rotate (Vector3.up, _rotX, Space.World);
			}
			
			// After 0.6 seconds the block set by stopRotate is lifted.
			if (_isMoving == true) {
				_movingTimer += Time.deltaTime;
				if (_movingTimer > 0.6f) {
					_movingTimer = 0.0f;
					_isMoving = false;		//	移動中フラグをオフに
				}
			}
		}
	}
	
	//	メッセージ仲介人
	public void stopRotate(){
		_isMoving = true;	//	移動中
	}
}
