/*
 * Keeps a physics-driven machine aligned with the terrain below it. Update casts five downward
 * rays against mask and stores each distance in rayLength, using 70 when nothing is hit. It also
 * sets gndOutHit when one of the first four rays lands on a collider tagged or named gndOut, and
 * holds the machine at height 30 during the start sequence. FixedUpdate reads those stored
 * distances, plus a fresh centre ray, to turn the machine toward the ground normal and pull it
 * toward the hit point. It then adds pitch and roll torque from the distance differences, strips
 * vertical and sideways sliding, applies drag, and caps speed and spin. calcHeight is a separate
 * coroutine that swings _heightAdjuster between plus and minus 0.8.
 */
using UnityEngine;
using System.Collections;

public class attitudeControl : MonoBehaviour
{
	/// <summary>
	/// Needs at least five entries. Index pair 0/1 feeds the fb torque, pair 2/3 feeds the lr
	/// torque, and index 4 is the centre ray.
	/// </summary>
	public Transform[] rayShotPointers;
	float rayLength3;
	public Rigidbody myRigid;
	public LayerMask mask;	//地形だけ検出
	/// <summary>
	/// Also serves as the stored distance for a ray that hits nothing.
	/// </summary>
	const float maxRayDistance = 70;

	public Transform myTransform;
	public bool gndOutHit;
	public machineStatus _machineStatus;
	public bool _isMine;
	float _heightAdjuster;
	float _targetHeight;
	float _targetHeightEase;
	RaycastHit _heightRay;
	Vector3 _localPosGnd;
	public GameObject _playerInnerObj;
	bool _heightSwitch;

	float _imaginaryHeightTarget;

	float _chkLength_fb;
	float _chkLength_lr;
	/// <summary>
	/// Captured in Start; the start sequence resets X and Z to this point.
	/// </summary>
	Vector3 _spownPos;
	float[] rayLength = new float[5];
	float[] rayLength2 = new float[]{50,50,50,50};
	public GameObject _dbg01;
	public GameObject _dbg02;
	float _adjSideslide;

	// Use this for initialization
	void Start ()
	{
		_targetHeightEase = 10;
		_imaginaryHeightTarget = 1.5f;
		_spownPos = transform.position;
		// A running mod replaces the default side-slide strength.
		_adjSideslide = adjustValue._adj_sideSlide;
		if (ModEngine._runningMod) {
			_adjSideslide = ModEngine._modSideslide;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (commonVariables._cv_raceStatus == 4) {//result sequence - AI invalid
			// Destroy removes only this component, and only after the current frame, so the rest
			// of this Update still runs.
			Destroy (this); 
		}
		RaycastHit[] rayHit = new RaycastHit[5];

		if (Physics.Raycast (rayShotPointers [0].position, rayShotPointers [0].TransformDirection (Vector3.down), out rayHit [0], maxRayDistance, mask.value)) {
			rayLength [0] = rayHit [0].distance;			
			Debug.DrawLine (rayShotPointers [0].position, rayHit [0].point, Color.red);
		} else {
			Debug.DrawRay (rayShotPointers [0].position, rayShotPointers [0].TransformDirection (Vector3.down) * maxRayDistance, Color.green);
			rayLength [0] = maxRayDistance;					
		}
		if (Physics.Raycast (rayShotPointers [1].position, rayShotPointers [1].TransformDirection (Vector3.down), out rayHit [1], maxRayDistance, mask.value)) {
			rayLength [1] = rayHit [1].distance;			
			Debug.DrawLine (rayShotPointers [1].position, rayHit [1].point, Color.red);
		} else {
			Debug.DrawRay (rayShotPointers [1].position, rayShotPointers [1].TransformDirection (Vector3.down) * maxRayDistance, Color.green);
			rayLength [1] = maxRayDistance;				
		}
		if (Physics.Raycast (rayShotPointers [2].position, rayShotPointers [2].TransformDirection (Vector3.down), out  rayHit [2], maxRayDistance, mask.value)) {
			rayLength [2] = rayHit [2].distance;
			Debug.DrawLine (rayShotPointers [2].position, rayHit [2].point, Color.red);
		} else {
			Debug.DrawRay (rayShotPointers [2].position, rayShotPointers [2].TransformDirection (Vector3.down) * maxRayDistance, Color.green);
			rayLength [2] = maxRayDistance;					
		}
		if (Physics.Raycast (rayShotPointers [3].position, rayShotPointers [3].TransformDirection (Vector3.down), out rayHit [3], maxRayDistance, mask.value)) {
			rayLength [3] = rayHit [3].distance;			
			Debug.DrawLine (rayShotPointers [3].position, rayHit [3].point, Color.red);
		} else {
			Debug.DrawRay (rayShotPointers [3].position, rayShotPointers [3].TransformDirection (Vector3.down) * maxRayDistance, Color.green);
			rayLength [3] = maxRayDistance;				
		}
		if (Physics.Raycast (rayShotPointers [4].position, rayShotPointers [4].TransformDirection (Vector3.down), out rayHit [4], maxRayDistance, mask.value)) {
			rayLength [4] = rayHit [4].distance;			
			Debug.DrawLine (rayShotPointers [4].position, rayHit [4].point, Color.cyan);//center

			gndOutHit = false;
			// gndOutHit is cleared and rechecked only when the centre ray hits; otherwise it keeps
			// its last value. A ray that missed has a null collider and is skipped.
			for (int i=0; i<4; i++) {
				if (rayHit [i].collider != null) {
					if (rayHit [i].collider.tag == "gndOut" || rayHit [i].collider.gameObject.name.Contains ("gndOut")) {
						gndOutHit = true;
					}
				}
			}
		} else { 
			Debug.DrawRay (rayShotPointers [4].position, rayShotPointers [4].TransformDirection (Vector3.down) * maxRayDistance, Color.green);
			rayLength [4] = maxRayDistance;				
		}
		if (commonVariables._cv_raceStatus == 0) {//start sequence
			if (commonVariables._raceMode != 3) {
				transform.position = new Vector3 (_spownPos.x, 30, _spownPos.z);
			} else {
				// Race mode 3 keeps the current X and Z and only fixes the height.
				transform.position = new Vector3 (transform.position.x, 30, transform.position.z);
			}
		}
	}

	void FixedUpdate ()
	{
		// Only the locally owned machine publishes its speed to the shared global value.
		if (_isMine) {
			commonVariables._currentVelocity = myRigid.velocity.magnitude;
			_machineStatus._currentVelocity = commonVariables._currentVelocity;
		} else {
			_machineStatus._currentVelocity = myRigid.velocity.magnitude;
		}
		RaycastHit rayHit;

		if (!Physics.Raycast (rayShotPointers [4].position, rayShotPointers [4].TransformDirection (Vector3.down), out rayHit, maxRayDistance, mask.value)) {
			// On a miss, a default hit with a null transform makes the alignment block below be
			// skipped.
			rayHit = new RaycastHit ();//set null
		}

		if (rayHit.transform != null) {
			Quaternion qDir = Quaternion.FromToRotation (transform.up, rayHit.normal) * transform.rotation;
			float degDiff = Vector3.Angle (transform.up, rayHit.normal);
			// The step grows with the angle gap. For a 20-degree tilt and a 0.02 s step, it turns
			// 3 degrees, closing 15% of the gap each step.
			transform.rotation = Quaternion.RotateTowards (transform.rotation, qDir, degDiff * Time.fixedDeltaTime * 7.5f);
			Vector3 verPos = rayHit.point;
			// Moves 90% of the way to the centre hit point on every physics step.
			transform.position = Vector3.Lerp (transform.position, verPos, 0.9f);
		}

		//height_fb
		_chkLength_fb = rayLength [0] - rayLength [1];
		// A signed square keeps the direction but grows fast: a difference of 3 gives 9, and -15
		// gives -225, which is clamped to -200.
		_chkLength_fb = _chkLength_fb * _chkLength_fb * Mathf.Sign (_chkLength_fb);
		if (_chkLength_fb > 200) {
			_chkLength_fb = 200;
		} else if (_chkLength_fb < -200) {
			_chkLength_fb = -200;
		}

		//height_lr
		_chkLength_lr = rayLength [2] - rayLength [3];
		_chkLength_lr = _chkLength_lr * _chkLength_lr * Mathf.Sign (_chkLength_lr);
		if (_chkLength_lr > 200) {
			_chkLength_lr = 200;
		} else if (_chkLength_lr < -200) {
			_chkLength_lr = -200;
		}


		float average = (rayLength [0] + rayLength [1] + rayLength [2] + rayLength [3]) / 4;
		bool chkRayErrorDist = false;
		float r0 = Mathf.Abs (average - rayLength [0]);
		float r1 = Mathf.Abs (average - rayLength [1]);
		float r2 = Mathf.Abs (average - rayLength [2]);
		float r3 = Mathf.Abs (average - rayLength [3]);
		// Any ray more than 2 from the four-ray average marks an edge or step. For example, 5, 5,
		// 5, 10 averages 6.25, and 10 is off by 3.75.
		if (r0 > 2 || r1 > 2 || r2 > 2 || r3 > 2) {
			chkRayErrorDist = true;
		}
		// Torque is applied only when all four rays hit and none is an outlier.
		if (rayLength [0] < maxRayDistance && rayLength [1] < maxRayDistance && rayLength [2] < maxRayDistance && rayLength [3] < maxRayDistance && !chkRayErrorDist) {				
			myRigid.AddTorque (transform.TransformDirection (Vector3.right) * _chkLength_fb * 20, ForceMode.Acceleration);
			myRigid.AddTorque (transform.TransformDirection (Vector3.forward) * _chkLength_lr * 20, ForceMode.Acceleration);
		}

		//tate_slide_cancel
		Vector3 localVelo = transform.InverseTransformDirection (myRigid.velocity);
		// Drops the velocity along the machine's local up axis, keeping only forward and sideways
		// motion.
		localVelo = new Vector3 (localVelo.x, 0, localVelo.z);			
		myRigid.velocity = transform.TransformDirection (localVelo);

		//side slide
		float heavyAdjuster = (myRigid.mass + 2400.0f) / 3600.0f;
		if (heavyAdjuster < 1) {
			heavyAdjuster = 1;
		}

		// With a positive _adjSideslide, the force along local left opposes sideways motion in
		// proportion to its speed.
		myRigid.AddForce (transform.TransformDirection (Vector3.left) * localVelo.x * _adjSideslide * heavyAdjuster);	

		//add speed ctl
		myRigid.velocity = myRigid.velocity * 0.991f;
		if (gndOutHit) {
			float spMag = myRigid.velocity.sqrMagnitude;
			if (spMag > 50 * 50) {
				// Off-course braking grows with squared speed; at speed 60 it is 3600 times 0.02,
				// or 72, against the motion.
				myRigid.AddForce (-myRigid.velocity.normalized * spMag * 0.02f, ForceMode.Acceleration);
			}
		}
		//rot speed ctl
		myRigid.angularVelocity *= 0.9f;
		if (myRigid.angularVelocity.magnitude > 15) {
			myRigid.angularVelocity = myRigid.angularVelocity.normalized * 15;
		}
		// Compares against the speed sampled at the start of this step, before the damping above.
		if (_machineStatus._currentVelocity > 600.0f) {
			myRigid.velocity = myRigid.velocity.normalized * 600.0f;
		}
	}

	IEnumerator calcHeight ()
	{
		bool reverse = true;
		const float heightTarget = 0.8f;
		float rdAmp = Random.Range (0.1f, 0.3f);
		while (true) {			
			yield return null;
			if (reverse) {
				float a = (heightTarget - _heightAdjuster);
				_heightAdjuster = _heightAdjuster + Time.deltaTime * a * rdAmp;
			} else {
				float a = (-heightTarget - _heightAdjuster);
				_heightAdjuster = _heightAdjuster + Time.deltaTime * a * rdAmp;
			}
			// Eases toward +0.8 or -0.8 at a rate of the gap times a random 0.1 to 0.3. Once the
			// value passes 0.7 in size, it turns around and picks a new rate; starting from 0, it
			// heads toward +0.8 first.
			if (Mathf.Abs (_heightAdjuster) > heightTarget - 0.1f) {
				reverse = !reverse;
				rdAmp = Random.Range (0.1f, 0.3f);
			}
		}
	}
}
