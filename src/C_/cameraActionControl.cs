/*
 * Runs the race camera. Update eases the field of view, cycles camera positions on the camSwitch
 * button, sways the pivot with the machine's lateral lag and swaps to a break camera when health
 * reaches zero. Start sets up image effects and remaps _parents before the first switchCam, which
 * indexes that remapped array by config._cameraPositionType. Only the _isMain instance sets the
 * field of view, switches, sways or feeds force feedback.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityStandardAssets.ImageEffects;
using UnityStandardAssets.CinematicEffects;

public class cameraActionControl : MonoBehaviour {
	public bool _isMain;
	public GameObject pivotObj;
	public Camera mainCam;
	private const float _defaultZoom = 75f, _maxZoom = 105f;
	private float _currentZoom;
	private bool _breakEffectsOnce;
	public machineStatus _status;

	private float _imaginaryHeightTarget;
	public GameObject backCamera,breakCamera;

	public AmplifyMotionEffect myMblr;
	public UnityStandardAssets.ImageEffects.MotionBlur myMblr2;
	public UnityStandardAssets.CinematicEffects.AmbientOcclusion _ssao;
	public UnityStandardAssets.ImageEffects.Antialiasing _antialiasing;
	public GameObject _sharpCam;
	public CandelaSSRRV3 _ssrr;

	public static bool _forceCameraZoom;
	public Transform[] _parents;

	private float _lockTimer;
    private Transform _follow;

	// Use this for initialization
    void Start (){
        _currentZoom = _defaultZoom;
        _imaginaryHeightTarget = 0.05f;

        effectInit();
        ModCameraAdder();
        if(_isMain) {
            switchCam();
        }
    }

	// Update is called once per frame
	void Update () {
		if (_forceCameraZoom) {
			if(_currentZoom < _maxZoom){
				// Forced zoom widens at 80 degrees per second and boost at 8; otherwise the view
				// narrows at 30 per second toward the current position type's FOV, and each step
				// can overshoot its limit by one frame's increment.
				_currentZoom += Time.deltaTime * 80;
			}
		}else if (commonVariables._enabledBst) {
			if(_currentZoom < _maxZoom){
				_currentZoom += Time.deltaTime * 8;
			}
		}else{
			if (_currentZoom > ModEngine._ModCamFOVs[config._cameraPositionType]) {
				_currentZoom -= Time.deltaTime * 30;
			}
		}
		if(_isMain){
			mainCam.fieldOfView = _currentZoom;
		}

		_lockTimer += Time.deltaTime;
		// _lockTimer must exceed half a second between switches, so the view cycles at most twice
		// per second.
		if (cInput.GetButtonDown ("camSwitch") && _isMain && _lockTimer > 0.5f && !commonVariables._isPause) {
			_lockTimer = 0;
			config._cameraPositionType += 1;
			if(config._cameraPositionType == ModEngine._ModCamPositions.Length){
				config._cameraPositionType = 0;
			}

			switchCam();
		}
		if (config._cameraPositionType <= 1 && _isMain) {
            // The offset moves 0.6 × deltaTime of the way toward _imaginaryHeightTarget each
            // frame, and that target flips between 0.05 and -0.05 once the offset passes ±0.045,
            // so the pivot bobs slowly about the base height.
            float _heightTarget = ModEngine._ModCamPositions [config._cameraPositionType].y - pivotObj.transform.localPosition.y;
            float targetHeight = (_imaginaryHeightTarget - _heightTarget) * Time.deltaTime * 0.6f;
            targetHeight += _heightTarget;

            if (_heightTarget < -0.045f) {
                _imaginaryHeightTarget = 0.05f;
            } else if (_heightTarget > 0.045f) {
                _imaginaryHeightTarget = -0.05f;
            }


			// Only position types 0 and 1 get this sway: yaw is -16 times _status._xAxisDelay and
			// sideways offset is 0.3 times it.
			pivotObj.transform.localRotation = Quaternion.Euler (pivotObj.transform.localEulerAngles.x,
				_status._xAxisDelay*-16,
				pivotObj.transform.localEulerAngles.z);
			pivotObj.transform.localPosition = new Vector3 ((_status._xAxisDelay*0.3f),
				ModEngine._ModCamPositions [config._cameraPositionType].y - targetHeight,
                ModEngine._ModCamPositions [config._cameraPositionType].z);
			
		}
		if(_isMain){
			forcefeedbackManage._pow = Mathf.Abs (_status._xAxisDelay)*0.15f;
		}

		// _breakEffectsOnce makes the swap and flash happen once per loss of health; the cameras
		// switch back when health returns or the override is enabled.
		if(playerParameter._currentHealth <= 0 && !commonVariables._enabledOverride){
			if(!_breakEffectsOnce){
				_breakEffectsOnce = true;
				if(breakCamera != null){
					mainCam.gameObject.SetActive (false);
					breakCamera.SetActive (true);
				}

				camFlash._flashSw = true;
				camFlash._noiseSw = true;
			}
		}else{
			if(_breakEffectsOnce){
				_breakEffectsOnce = false;
				if(breakCamera != null){
					breakCamera.SetActive (false);
					mainCam.gameObject.SetActive (true);
				}
			}
		}
		
	}

	void switchCam(){
		// _parents needs an entry for every position type, which ModCameraAdder provides by
		// expanding four parents to six slots.
		pivotObj.transform.parent = _parents[config._cameraPositionType].transform;
		pivotObj.transform.localPosition = ModEngine._ModCamPositions [config._cameraPositionType];
		pivotObj.transform.localRotation = Quaternion.Euler (ModEngine._ModCamRotations [config._cameraPositionType]);
		pivotObj.transform.localScale = new Vector3 (1, 1, 1);
        mainCam.nearClipPlane = ModEngine._ModCamNearClippings [config._cameraPositionType];
    }
	void effectInit(){
		if(_isMain){
			// Main-camera motion blur waits ten seconds; setting 1 enables the image-effect blur
			// and 2 the Amplify blur.
			StartCoroutine ("delayBlurInit");
		}else{
			if(config._gMotionBlur == 1){
				myMblr2.enabled = true;
			}
		}

		if(config._gSSAO){
			_ssao.enabled = true;
		}
		if(config._gSSRR){
			_ssrr.enabled = true;
		}
		if(config._gAntialias){
			_antialiasing.enabled = true;
		}

		if (commonVariables._currentCourseNumber == 7) {
			mainCam.farClipPlane = 6000f;
		} else if (QualitySettings.GetQualityLevel () == 2) {
			mainCam.farClipPlane = 2600;
		} else if (QualitySettings.GetQualityLevel () == 1) {
			mainCam.farClipPlane = 1800;
		} else {
			mainCam.farClipPlane = 1000;
		}
	}

	IEnumerator delayBlurInit(){
		yield return new WaitForSeconds (10f);

		if(config._gMotionBlur == 1){
			myMblr2.enabled = true;
		}
		if(config._gMotionBlur == 2){
			myMblr.enabled = true;
		}
	}

	private void ModCameraAdder(){
		// Position types 1 to 3 share _parents[1], while types 4 and 5 take the original entries 2
		// and 3.
		Transform[] _resetCamPositions = {
			_parents [0],
			_parents [1],
			_parents [1],
			_parents [1],
			_parents [2],
			_parents [3],
		};
		_parents = _resetCamPositions;
	}
}
