/*
 * Runs a free-look photo-mode camera whose UI sliders and toggles drive post-processing effects.
 * Each frame, input moves and rotates either this transform or, when a relative target is set and
 * the move type is nonzero, an inner object, while this transform copies the target's position and
 * root rotation. Each settings handler maps a slider value in 0..1 onto field of view,
 * depth-of-field blur and focus, tone-mapping brightness and contrast, reflections, or bloom.
 * resetCamSettings places the camera from shared race state, then sets every slider to a default
 * and calls its handler. Start must record the default contrast before that first reset, because
 * the contrast handler scales it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityStandardAssets.CinematicEffects;

public class specterCam : MonoBehaviour {

	public UISlider _fovValue;
	public UISlider _dofRange;
	public UILabel _camSettingDofModeLabel;
	public UISlider _brightness;
	public UISlider _contrast;
	public Camera _camera;
	public TonemappingColorGrading _toneMapping;

	public DepthOfField _dof;
	/// <summary>
	/// Cycles 0..3 (None, Low, Mid, High) and is advanced only by camSettingDofMode.
	/// </summary>
	private int _currentDofMode;
	/// <summary>
	/// Contrast read from the tone-mapping effect at Start; the contrast slider scales this value.
	/// </summary>
	private float _defaultContrast;

	public AmplifyMotionEffect _motionBlur;
	private Vector3 _oldPos;
	private Quaternion _oldRot;

	public CandelaSSRRV3 _ssrr;
	public UILabel _ssrrLabel;
	/// <summary>
	/// Holds the state before the next toggle, so resetCamSettings sets it to the opposite of what
	/// it wants.
	/// </summary>
	private bool _ssrrIsActive;

	public AmplifyBloom.AmplifyBloomEffect _bloom;
	public UISlider _bloomSlider;

	public int _cameraMoveType;
	public GameObject _relativeTarget;
	public GameObject _innerObject;

	void Start () {
		_defaultContrast = _toneMapping.colorGrading.basics.contrast;
		resetCamSettings();
	}

	void Update () {

		// Unscaled time keeps the controls working when blurSet has set Time.timeScale to 0. At 60
		// fps this is about 0.167 per unit of axis input, and rotations take four times that.
		float _moveRatio = Time.unscaledDeltaTime * 10f;

		if(_cameraMoveType == 0 || _relativeTarget == null)
		{
			this.transform.Translate(Vector3.right * cInput.GetAxis("cmoveX") * _moveRatio,Space.Self);
			this.transform.Translate(Vector3.down * cInput.GetAxis("cmoveY")  * _moveRatio,Space.Self);
			this.transform.Translate(Vector3.back * cInput.GetAxis("cmoveZ")  * _moveRatio,Space.Self);
			
			this.transform.Rotate(Vector3.up, cInput.GetAxis("crx") * _moveRatio * 4f,Space.Self);
			this.transform.Rotate(Vector3.right, cInput.GetAxis("cry") * _moveRatio * 4f,Space.Self);
			this.transform.Rotate(Vector3.back, cInput.GetAxis("crz") * _moveRatio * 4f,Space.Self);

			// "Mouse X" drives yaw and "Mouse Y" drives pitch, whatever the local names say. Mouse
			// look is skipped while the settings panel is open.
			float _mouseY = Input.GetAxisRaw("Mouse X");
			float _mouseX = Input.GetAxisRaw("Mouse Y");
			if(_camSettingsRoot.activeInHierarchy == false)
			{
				this.transform.Rotate(Vector3.up, _mouseY * 0.5f,Space.Self);	
				this.transform.Rotate(Vector3.right, _mouseX * (-0.5f),Space.Self);
			}
		}
		else
		{
			// In relative mode the input offsets and turns the inner object, so its local pose is
			// kept while this transform follows the target.
			_innerObject.transform.Translate(Vector3.right * cInput.GetAxis("cmoveX") * _moveRatio,Space.Self);
			_innerObject.transform.Translate(Vector3.down * cInput.GetAxis("cmoveY")  * _moveRatio,Space.Self);
			_innerObject.transform.Translate(Vector3.back * cInput.GetAxis("cmoveZ")  * _moveRatio,Space.Self);

			// Reapplied every frame so the camera keeps up with the target.
			this.transform.position = _relativeTarget.transform.position;

			_innerObject.transform.Rotate(Vector3.up, cInput.GetAxis("crx") * _moveRatio * 4f,Space.Self);
			_innerObject.transform.Rotate(Vector3.right, cInput.GetAxis("cry") * _moveRatio * 4f,Space.Self);
			_innerObject.transform.Rotate(Vector3.back, cInput.GetAxis("crz") * _moveRatio * 4f,Space.Self);
			
			
			float _mouseY = Input.GetAxisRaw("Mouse X");
			float _mouseX = Input.GetAxisRaw("Mouse Y");

			if(_camSettingsRoot.activeInHierarchy == false)
			{
				_innerObject.transform.Rotate(Vector3.up, _mouseY * 0.5f,Space.Self);	
				_innerObject.transform.Rotate(Vector3.right, _mouseX * (-0.5f),Space.Self);
			}

			// Uses the rotation of the target's root object, not the target itself.
			this.transform.rotation = _relativeTarget.transform.root.rotation;
		}



		if(cInput.GetKeyDown("csettings") || Input.GetKeyDown(KeyCode.Escape))
		{
			switchCamSettings();
		}




	}

	public GameObject _camSettingsRoot;

	public void switchCamSettings()
	{
		// Based on activeInHierarchy, so the panel is set active whenever it is not currently
		// visible.
		_camSettingsRoot.SetActive(!_camSettingsRoot.activeInHierarchy);
	}

	public void resetCamSettings()
	{

		// Race status 4 places the camera from the object named "r1pos": 3 units above it, or on
		// course 4 it goes 3 units below and is rolled 180 degrees.
		if(commonVariables._cv_raceStatus == 4)
		{
			Vector3 _pos = GameObject.Find("r1pos").transform.position;

			if(commonVariables._currentCourseNumber == 4)
			{
				this.transform.position = new Vector3(_pos.x,_pos.y - 3f,_pos.z);
				this.transform.rotation = Quaternion.identity;
				this.transform.rotation = Quaternion.Euler(0f,0f,180f);
			}
			else
			{
				this.transform.position = new Vector3(_pos.x,_pos.y + 3f,_pos.z);
				this.transform.rotation = Quaternion.identity;
			}


		}
		else
		{
			if(_cameraMoveType==0 || _relativeTarget == null)
			{
				if(commonVariables._myPlayer == null)
				{
					this.transform.position = Vector3.zero;
				}
				else
				{
					this.transform.position = commonVariables._myPlayer.transform.position;
				}
				this.transform.rotation = Quaternion.identity;
			}
			else
			{
				_innerObject.transform.localPosition = Vector3.zero; 
				this.transform.position = _relativeTarget.transform.position;
				this.transform.rotation = Quaternion.identity;
			}
		}

		// Moves back 5 units in local space after every placement branch.
		this.transform.localPosition = new Vector3(this.transform.localPosition.x,this.transform.localPosition.y,this.transform.localPosition.z - 5f);

		// 99 makes the next increment reach 100, which wraps to 0, so depth of field starts at
		// None.
		_currentDofMode = 99;
		camSettingDofMode();
		_fovValue.value = 0.5f;
		camSettingFov();
		_dofRange.value = 0f;
		camSettingDofDist();
		_brightness.value = 0.25f;
		camSettingsBrightness();
		_contrast.value = 0.5f;
		camSettingsContrast();
		// The toggle flips this, so reflections start OFF.
		_ssrrIsActive = true;
		camSettingsSSRR();

		_bloomSlider.value = 0.25f;
		camSettingsBloom();

	}


	public void camSettingFov()
	{
		// Piecewise mapping with 30 at the midpoint: slider 0 gives 10, 0.5 gives 30 and 1 gives
		// 72.5.
		if(_fovValue.value >= 0.5f)
		{
			_camera.fieldOfView = 30 + ((_fovValue.value - 0.5f) * 85);
		}
		else
		{
			_camera.fieldOfView = 30 + ((_fovValue.value - 0.5f) * 40);	
		}

	}

	public void camSettingDofMode()
	{
		_currentDofMode++;
		if(_currentDofMode > 3)
		{
			_currentDofMode = 0;
		}

		string[] _nameArray = new string[4];

		string[] _eNameArray = new string[]{"None","Low","Mid","High"};
		string[] _jNameArray = new string[]{"無","低","中","高"};
		string[] _cNameArray = new string[]{"无","低","中","高"};
		string[] _kNameArray = new string[]{"없음","낮음","중간","높음"};

		// Language codes 2, 3 and 4 pick localized labels; any other value uses English.
		if(config._language==2)
		{
			_nameArray = _jNameArray;
		}
		else if(config._language==3)
		{
			_nameArray = _cNameArray;
		}
		else if(config._language==4)
		{
			_nameArray = _kNameArray;
		}
		else
		{
			_nameArray = _eNameArray;
		}

		if(_currentDofMode==0)
		{
			_camSettingDofModeLabel.text = _nameArray[0]; // None
			_dof.enabled = false;			
		}
		else if(_currentDofMode==1)
		{
			_camSettingDofModeLabel.text = _nameArray[1]; // Low
			_dof.enabled = true;
			_dof.focus.farBlurRadius = 8f;
			_dof.focus.nearBlurRadius = 8f;
		}
		else if(_currentDofMode==2)
		{
			// Modes 2 and 3 do not set enabled; they rely on mode 1 having enabled the effect just
			// before in the cycle.
			_camSettingDofModeLabel.text = _nameArray[2]; // Mid
			_dof.focus.farBlurRadius = 20f;
			_dof.focus.nearBlurRadius = 20f;			
		}
		else if(_currentDofMode==3)
		{
			_camSettingDofModeLabel.text = _nameArray[3]; // High
			_dof.focus.farBlurRadius = 30f;
			_dof.focus.nearBlurRadius = 30f;				
		}

	}

	public void camSettingDofDist()
	{
		// The focus plane runs from 0.3 at slider 0 to 10.8 at slider 1.
		_dof.focus.focusPlane = .3f + (_dofRange.value * 10.5f);
	}

	public void camSettingsBrightness()
	{
		// Copies the grading settings, edits the copy and assigns it back, so the effect receives
		// the change. The default slider value of 0.25 gives 1.
		TonemappingColorGrading.ColorGradingSettings _gradingSettings = _toneMapping.colorGrading;
		_gradingSettings.basics.value = _brightness.value * 4;
		_toneMapping.colorGrading = _gradingSettings; 
	}

	public void camSettingsContrast()
	{
		TonemappingColorGrading.ColorGradingSettings _gradingSettings = _toneMapping.colorGrading;
		// A slider value of 0.5 restores the default contrast, and 1 doubles it.
		_gradingSettings.basics.contrast = _defaultContrast * _contrast.value * 2f;
		_toneMapping.colorGrading = _gradingSettings; 
	}

	public void camSettingEnableMotionBlur()
	{
		StartCoroutine(blurSet());
	}

	IEnumerator blurSet()
	{

		// Enables motion blur with time nearly stopped, waits for two frame ends, then freezes
		// time fully. The time scale stays at 0 afterward.
		Time.timeScale = 0.01f;

		_motionBlur.enabled = true;

		yield return new WaitForEndOfFrame();
		
		yield return new WaitForEndOfFrame();

		Time.timeScale = 0f;
	}

	public void camSettingsSSRR()
	{
		if(_ssrrIsActive)
		{
			_ssrrIsActive = false;
			_ssrrLabel.text = "OFF";
		}
		else
		{
			_ssrrIsActive = true;
			_ssrrLabel.text = "ON";
		}

		_ssrr.enabled = _ssrrIsActive;
	}

	public void camSettingsBloom()
	{
		// The default slider value of 0.25 gives an intensity of 1.
		_bloom.OverallIntensity = _bloomSlider.value * 4;
	}

	/// <summary>
	/// Restores the racing UI and clears the photo-mode flag before unloading the "specterPlayer"
	/// scene asynchronously.
	/// </summary>
	public void endPhotmode()
	{
		commonVariables._racingUI_gameobject.SetActive(true);
		commonVariables._isPhotoMode = false;
		UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync("specterPlayer");
	}


	/// <summary>
	/// Unlike switchCamSettings, this always hides the panel.
	/// </summary>
	public void closeCamSettings()
	{
		_camSettingsRoot.SetActive(false);
	}
}
