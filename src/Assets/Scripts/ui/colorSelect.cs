/*
 * Drives a paint menu that edits a building's colour code string. The code holds one
 * nine-character segment per paint place, and each segment is three zero-padded three-digit RGB
 * parts from 0 to 100. initPaint pads the code to nine places, loads the selected place into the
 * sliders and turns on the per-frame work in Update. On its first enabled frame, Update clones the
 * extra menu buttons; afterwards it reloads the sliders when the place changes and writes the
 * slider values back into the code every frame. The paint handlers pick the place, and saveColor
 * copies the code into the player's main or sub colour.
 */
using UnityEngine;
using System.Collections;

public class colorSelect : MonoBehaviour 
{
	/// <summary>
	/// Index of the nine-character segment being edited, 0 to 8; the segment starts at this index
	/// times nine, so place 3 starts at character 27.
	/// </summary>
	private int					_currentSelectPaintPlace  = 0;
	/// <summary>
	/// Menu buttons indexed by place; the handlers address entries 5 to 8, which come from the
	/// nine-entry array that CreatePaintButtons assigns.
	/// </summary>
	public UIButton[]	_paintBtns;
	public UISlider[]			_rgbSlider;
	public UILabel[]			_rgbValues;
	public UILabel				_selectColorTitle;
	public string				_dbgColorCode;
	/// <summary>
	/// When set in the Inspector, the next Update replaces the whole colour code with _dbgColorCode
	/// and clears this flag again.
	/// </summary>
	public bool					_dbgColorChange   = false;

	private string				_colorR;
	private string				_colorG;
	private string				_colorB;
	/// <summary>
	/// Last place loaded into the sliders; it starts at 99, which matches no place, so the first
	/// enabled Update always loads the selected segment.
	/// </summary>
	private int					_placeLog         = 99;


	public machineBuildingData	_buildData;

	/// <summary>
	/// Set by initPaint and cleared by saveColor; while false, Update neither builds buttons nor
	/// touches the colour code.
	/// </summary>
	private bool				_enablePaint      = false;

	/// <summary>
	/// Keeps CreatePaintButtons from cloning the extra buttons more than once.
	/// </summary>
	private bool				_isMade           = false;

	//-------------------------------------------------------------------------------
	void Update()
	{
		if(_enablePaint) {
			CreatePaintButtons();
			// Reloading only when the place changes keeps the sliders from being reset every
			// frame, which would undo the user's dragging.
			if(_placeLog != _currentSelectPaintPlace) {
				_placeLog = _currentSelectPaintPlace;
				string setColor = _buildData._colorCode.Substring(_currentSelectPaintPlace * 9, 9);
				// Each three-digit part is a percentage, so "085" becomes the slider value 0.85.
				_rgbSlider[0].value = (float.Parse(setColor.Substring(0,3))) * 0.01f;
				_rgbSlider[1].value = (float.Parse(setColor.Substring(3,3))) * 0.01f;
				_rgbSlider[2].value = (float.Parse(setColor.Substring(6,3))) * 0.01f;
			}

			// Converts back to an integer from 0 to 100 and left-pads it to three digits: 0.07
			// gives "007", 0.5 gives "050" and 1.0 gives "100" unchanged.
			_colorR = Mathf.RoundToInt(_rgbSlider[0].value * 100.0f).ToString();
			if(_colorR.Length == 1) {
				_colorR = "00" + _colorR;
			} else if(_colorR.Length == 2) {
				_colorR = "0" + _colorR;
			}
			
			_colorG = Mathf.RoundToInt(_rgbSlider[1].value * 100.0f).ToString();
			if(_colorG.Length == 1) {
				_colorG = "00" + _colorG;
			} else if(_colorG.Length == 2) {
				_colorG = "0" + _colorG;
			}
			
			_colorB = Mathf.RoundToInt(_rgbSlider[2].value * 100.0f).ToString();
			if(_colorB.Length == 1) {
				_colorB = "00" + _colorB;
			} else if(_colorB.Length == 2) {
				_colorB = "0" + _colorB;
			}
			
			
			// Splices the new nine characters in place of the current segment; for place 1 that
			// keeps characters 0-8, writes 9-17 and keeps 18 onward.
			string _placeBefore = _buildData._colorCode.Substring(0, _currentSelectPaintPlace * 9);
			string _placeAfter = _buildData._colorCode.Substring(_currentSelectPaintPlace * 9 + 9);
			_buildData._colorCode = _placeBefore + _colorR + _colorG + _colorB + _placeAfter;
			// Labels show the slider values as whole percentages, rounded by the "f0" format.
			_rgbValues[0].text = ((_rgbSlider[0].value) *100.0f).ToString("f0");
			_rgbValues[1].text = ((_rgbSlider[1].value) *100.0f).ToString("f0");
			_rgbValues[2].text = ((_rgbSlider[2].value) *100.0f).ToString("f0");
		}
		if(_dbgColorChange) {
			_dbgColorChange = false;
			_buildData._colorCode = _dbgColorCode;
			// Turns the global always-repaint mode on; dbgPaintStop turns it off again after five
			// seconds.
			commonVariables._alwaysRepaintMode = true;
			StartCoroutine(dbgPaintStop());
		}
	}

	//-------------------------------------------------------------------------------
	IEnumerator dbgPaintStop()
	{
		yield return new WaitForSeconds(5.0f);
		commonVariables._alwaysRepaintMode = false;
	}

	//-------------------------------------------------------------------------------
	public void initPaint() {
		// A five-place code of 45 characters gets four more segments, giving 81 characters; the
		// last appended segment is all zeros.
		if(_buildData._colorCode.Length == 45) {
			_buildData._colorCode += "000000000090085060090080050000000000";
		}
		// An eight-place code of 72 characters gets one zero segment, so either length ends at 81
		// characters, enough for place 8.
		if(_buildData._colorCode.Length == 72) {
			_buildData._colorCode += "000000000";
		}
		// Loads the selected place at once so the sliders and labels are right before the first
		// Update runs.
		string setColor = _buildData._colorCode.Substring(_currentSelectPaintPlace * 9, 9);
		_rgbSlider[0].value = (float.Parse(setColor.Substring(0,3))) * 0.01f;
		_rgbSlider[1].value = (float.Parse(setColor.Substring(3,3))) * 0.01f;
		_rgbSlider[2].value = (float.Parse(setColor.Substring(6,3))) * 0.01f;
		_rgbValues[0].text = ((_rgbSlider[0].value) *100.0f).ToString("f0");
		_rgbValues[1].text = ((_rgbSlider[1].value) *100.0f).ToString("f0");
		_rgbValues[2].text = ((_rgbSlider[2].value) *100.0f).ToString("f0");
		_enablePaint = true;
	}

	//-------------------------------------------------------------------------------
	public void paintMain() {
		// Each paint handler selects its place and disables only that place's button, marking it
		// as the one being edited; the next Update sees the new index and reloads the sliders.
		_currentSelectPaintPlace = 0;
		_paintBtns[0].isEnabled = false;
		_paintBtns[1].isEnabled = true;
		_paintBtns[2].isEnabled = true;
		_paintBtns[3].isEnabled = true;
		_paintBtns[4].isEnabled = true;
		_paintBtns[5].isEnabled = true;
		_paintBtns[6].isEnabled = true;
		_paintBtns[7].isEnabled = true;
		_paintBtns[8].isEnabled = true;
		_selectColorTitle.text = "MAIN COLOR";
		SoundManager.Instance.PlaySE(ELNEREX_SFX.SFX_SELECT_01);
	}

	//-------------------------------------------------------------------------------
	public void paintSub() {
		_currentSelectPaintPlace = 1;
		_paintBtns[0].isEnabled = true;
		_paintBtns[1].isEnabled = false;
		_paintBtns[2].isEnabled = true;
		_paintBtns[3].isEnabled = true;
		_paintBtns[4].isEnabled = true;
		_paintBtns[5].isEnabled = true;
		_paintBtns[6].isEnabled = true;
		_paintBtns[7].isEnabled = true;
		_paintBtns[8].isEnabled = true;
		_selectColorTitle.text = "SUB COLOR";
		SoundManager.Instance.PlaySE(ELNEREX_SFX.SFX_SELECT_01);
	}

	//-------------------------------------------------------------------------------
	public void paintJoint() {
		_currentSelectPaintPlace = 2;
		_paintBtns[0].isEnabled = true;
		_paintBtns[1].isEnabled = true;
		_paintBtns[2].isEnabled = false;
		_paintBtns[3].isEnabled = true;
		_paintBtns[4].isEnabled = true;
		_paintBtns[5].isEnabled = true;
		_paintBtns[6].isEnabled = true;
		_paintBtns[7].isEnabled = true;
		_paintBtns[8].isEnabled = true;
		_selectColorTitle.text = "JOINT COLOR";
		SoundManager.Instance.PlaySE(ELNEREX_SFX.SFX_SELECT_01);
	}

	//-------------------------------------------------------------------------------
	public void paintAccent() {
		_currentSelectPaintPlace = 3;
		_paintBtns[0].isEnabled = true;
		_paintBtns[1].isEnabled = true;
		_paintBtns[2].isEnabled = true;
		_paintBtns[3].isEnabled = false;
		_paintBtns[4].isEnabled = true;
		_paintBtns[5].isEnabled = true;
		_paintBtns[6].isEnabled = true;
		_paintBtns[7].isEnabled = true;
		_paintBtns[8].isEnabled = true;
		_selectColorTitle.text = "ACCENT COLOR";
		SoundManager.Instance.PlaySE(ELNEREX_SFX.SFX_SELECT_01);
	}

	//-------------------------------------------------------------------------------
	public void paintLight() {
		_currentSelectPaintPlace = 4;
		_paintBtns[0].isEnabled = true;
		_paintBtns[1].isEnabled = true;
		_paintBtns[2].isEnabled = true;
		_paintBtns[3].isEnabled = true;
		_paintBtns[4].isEnabled = false;
		_paintBtns[5].isEnabled = true;
		_paintBtns[6].isEnabled = true;
		_paintBtns[7].isEnabled = true;
		_paintBtns[8].isEnabled = true;
		_selectColorTitle.text = "LIGHT COLOR";
		SoundManager.Instance.PlaySE(ELNEREX_SFX.SFX_SELECT_01);
	}

	//-------------------------------------------------------------------------------
	public void saveColor() {
		// Chooses the main or sub player colour from the global flag for the building being
		// assembled; the code itself is copied as is.
		if(commonVariables._asmCurrentBuildingIsMain) {
			playerParameter._colorMain = _buildData._colorCode;
		} else {
			playerParameter._colorSub = _buildData._colorCode;
		}
		// Stops Update from writing slider values into the code after the save.
		_enablePaint = false;
		SoundManager.Instance.PlaySE(ELNEREX_SFX.SFX_SELECT_00);
	}

	//-------------------------------------------------------------------------------
	void CreatePaintButtons()
	{
		if(!_isMade) {
			GameObject paintMenu = GameObject.Find("UI Root/vanish/leftSide/Container/paintMenu");
			// Clones the btn05 button under paintMenu; the clone starts with btn05's click
			// handler, paintLight, which is removed and replaced next.
			GameObject lcdBtn = Object.Instantiate(GameObject.Find("UI Root/vanish/leftSide/Container/paintMenu/btn05"),paintMenu.transform);
			lcdBtn.GetComponentInChildren<UILabel>().text = "LCD COLOR";
			EventDelegate.Remove(lcdBtn.GetComponent<UIButton>().onClick, new EventDelegate.Callback(paintLight));
			// Set makes paintLCD the clone's click handler in place of the copied one.
			EventDelegate.Set(lcdBtn.GetComponent<UIButton>().onClick, new EventDelegate.Callback(paintLCD));
			// Each clone moves a further 60 units down from btn05's position: 60, 120, 180 and 240
			// for the four new buttons.
			lcdBtn.transform.localPosition = new Vector3(lcdBtn.transform.localPosition.x, lcdBtn.transform.localPosition.y - 60.0f);

			GameObject metalBtn = Object.Instantiate(GameObject.Find("UI Root/vanish/leftSide/Container/paintMenu/btn05"),paintMenu.transform);
			metalBtn.GetComponentInChildren<UILabel>().text = "METAL COLOR";
			EventDelegate.Remove(metalBtn.GetComponent<UIButton>().onClick, new EventDelegate.Callback(paintLight));
			EventDelegate.Set(metalBtn.GetComponent<UIButton>().onClick, new EventDelegate.Callback(paintMetal));
			metalBtn.transform.localPosition = new Vector3(metalBtn.transform.localPosition.x, metalBtn.transform.localPosition.y - 120.0f);

			GameObject metalShineBtn = Object.Instantiate(GameObject.Find("UI Root/vanish/leftSide/Container/paintMenu/btn05"),paintMenu.transform);
			metalShineBtn.GetComponentInChildren<UILabel>().text = "METAL SHINE";
			EventDelegate.Remove(metalShineBtn.GetComponent<UIButton>().onClick, new EventDelegate.Callback(paintLight));
			EventDelegate.Set(metalShineBtn.GetComponent<UIButton>().onClick, new EventDelegate.Callback(paintMetalShine));
			metalShineBtn.transform.localPosition = new Vector3(metalShineBtn.transform.localPosition.x, metalShineBtn.transform.localPosition.y - 180.0f);

			GameObject glassBtn = Object.Instantiate(GameObject.Find("UI Root/vanish/leftSide/Container/paintMenu/btn05"),paintMenu.transform);
			glassBtn.GetComponentInChildren<UILabel>().text = "GLASS COLOR";
			EventDelegate.Remove(glassBtn.GetComponent<UIButton>().onClick, new EventDelegate.Callback(paintLight));
			EventDelegate.Set(glassBtn.GetComponent<UIButton>().onClick, new EventDelegate.Callback(paintGlass));
			glassBtn.transform.localPosition = new Vector3(glassBtn.transform.localPosition.x, glassBtn.transform.localPosition.y - 240.0f);

			GameObject resetBtn = GameObject.Find("UI Root/vanish/leftSide/Container/paintMenu/btn08");
			// Moves the btn08 button 180 units down.
			resetBtn.transform.localPosition = new Vector3(resetBtn.transform.localPosition.x, resetBtn.transform.localPosition.y - 180.0f);

			// The first five entries come from the existing array, and the four clones fill places
			// 5 to 8 in the order the handlers use.
			UIButton[] btns = new UIButton[9];
			for(int i=0; i<5; i++) {
				btns[i] = _paintBtns[i];
			}
			btns[5] = lcdBtn.GetComponent<UIButton>();
			btns[6] = metalBtn.GetComponent<UIButton>();
			btns[7] = metalShineBtn.GetComponent<UIButton>();
			btns[8] = glassBtn.GetComponent<UIButton>();
			// Stores the array on the colorSelect of the object named "system", which is where the
			// handlers later read _paintBtns.
			GameObject.Find("system").GetComponent<colorSelect>()._paintBtns = btns;
			_isMade = true;
		}
	}

	//-------------------------------------------------------------------------------
	public void paintLCD() {
		// Place 5 is the first place added by the padding in initPaint.
		_currentSelectPaintPlace = 5;
		_paintBtns[0].isEnabled = true;
		_paintBtns[1].isEnabled = true;
		_paintBtns[2].isEnabled = true;
		_paintBtns[3].isEnabled = true;
		_paintBtns[4].isEnabled = true;
		_paintBtns[5].isEnabled = false;
		_paintBtns[6].isEnabled = true;
		_paintBtns[7].isEnabled = true;
		_paintBtns[8].isEnabled = true;
		_selectColorTitle.text = "LCD COLOR";
		SoundManager.Instance.PlaySE(ELNEREX_SFX.SFX_SELECT_01);
		
	}
	//-------------------------------------------------------------------------------
	public void paintMetal() {
		_currentSelectPaintPlace = 6;
		_paintBtns[0].isEnabled = true;
		_paintBtns[1].isEnabled = true;
		_paintBtns[2].isEnabled = true;
		_paintBtns[3].isEnabled = true;
		_paintBtns[4].isEnabled = true;
		_paintBtns[5].isEnabled = true;
		_paintBtns[6].isEnabled = false;
		_paintBtns[7].isEnabled = true;
		_paintBtns[8].isEnabled = true;
		_selectColorTitle.text = "METAL COLOR";
		SoundManager.Instance.PlaySE(ELNEREX_SFX.SFX_SELECT_01);
		
	}

	//-------------------------------------------------------------------------------
	public void paintGlass() {
		// Glass uses place 8, the last segment, while metal shine below uses place 7.
		_currentSelectPaintPlace = 8;
		_paintBtns[0].isEnabled = true;
		_paintBtns[1].isEnabled = true;
		_paintBtns[2].isEnabled = true;
		_paintBtns[3].isEnabled = true;
		_paintBtns[4].isEnabled = true;
		_paintBtns[5].isEnabled = true;
		_paintBtns[6].isEnabled = true;
		_paintBtns[7].isEnabled = true;
		_paintBtns[8].isEnabled = false;
		_selectColorTitle.text = "GLASS COLOR";
		SoundManager.Instance.PlaySE(ELNEREX_SFX.SFX_SELECT_01);
		
	}

	//-------------------------------------------------------------------------------
	public void paintMetalShine() {
		_currentSelectPaintPlace = 7;
		_paintBtns[0].isEnabled = true;
		_paintBtns[1].isEnabled = true;
		_paintBtns[2].isEnabled = true;
		_paintBtns[3].isEnabled = true;
		_paintBtns[4].isEnabled = true;
		_paintBtns[5].isEnabled = true;
		_paintBtns[6].isEnabled = true;
		_paintBtns[7].isEnabled = false;
		_paintBtns[8].isEnabled = true;
		_selectColorTitle.text = "METAL SHINE COLOR";
		SoundManager.Instance.PlaySE(ELNEREX_SFX.SFX_SELECT_01);
		
	}
}
