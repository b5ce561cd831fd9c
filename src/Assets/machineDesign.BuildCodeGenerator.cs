/*
 * Coroutines for a machine editor that save or load a weapon's part code, apply a debug preset,
 * pick up and set down a part on a connector, and walk the assembled part tree to produce a new
 * machine part code. They share state through static fields on commonVariables. Most of them raise
 * the _fleezeControl counter at the start and lower it at the end. They hand work to builder
 * objects by setting _partsCode, raising _rebuildSw and then polling _isComplete. partsSetWait
 * stores the picked part in _selectPartsObj, and releasePartsMain later takes that reference and
 * clears it.
 */
using UnityEngine;
using System.Collections;

public partial class machineDesign : MonoBehaviour {

	public IEnumerator buildCodeGenerator(bool _isLoad) {
		// An active freeze makes this exit without touching the counter, so the decrement at the
		// end only runs after this increment.
		if(commonVariables._fleezeControl > 0) yield break;
		commonVariables._fleezeControl ++;
		yield return new WaitForSeconds(0.2f);
		
		// Save path: generate the weapon code, rebuild, screenshot, then store code, name and
		// weight under the slot key. Load path: read code and name back and request a rebuild.
		if(!_isLoad) {
			StartCoroutine(buildCodeGeneratorWep(true));
			yield return new WaitForSeconds(1.5f);
			// Polls _wepCodeGenerationIsFinished every frame, and later _isComplete, so saving
			// starts only after generation and rebuild are done.
			while(!_wepCodeGenerationIsFinished) {
				yield return null;
			}
			Debug.Log("#");
			_buildWepEdit._rebuildSw = true;
			yield return new WaitForSeconds(1.5f);
			
			while(!_buildWepEdit._isComplete) {
				yield return null;
			}
			// _vanishUI is hidden before the capture and shown again after it, so it is off during
			// the frames the screenshot is taken.
			_captureRunning = true;
			_vanishUI.SetActive(false);
			
			int _width = Screen.width;
			int _height = Screen.height;
			bool _fullScreen = Screen.fullScreen;
			
			// Application.CaptureScreenshot grabs the frame at end of frame, so the hidden UI must
			// be rendered out first and the extra waits let the capture finish before the UI
			// returns.
			yield return new WaitForEndOfFrame();
			yield return null;
			// The deprecated flag switches all storage to ModSaveData keyed by _customDataSlot
			// instead of SaveData keyed by the selected save slot.
			if(commonVariables.deprecated) {
				ModSaveData.CheckCustomWeaponDir();
				Application.CaptureScreenshot(ModSaveData._customWeaponPath + "CustomWeapon.png");
			} else {
				Application.CaptureScreenshot(Application.persistentDataPath + "/save/wepSlot" + commonVariables._currentSelectedSaveSlot + ".png");
			}
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();
			yield return new WaitForSeconds(0.5f);
			
			_vanishUI.SetActive(true);
			
			_captureRunning = false;
			
			yield return null;
			float _wLWeight;
			string _LORSymbol;
			// Place 4 selects the left weapon's weight and the "[L]" name prefix. Any other place
			// selects the right weapon and "[R]".
			if(commonVariables._currentPlace == 4) {
				_wLWeight = playerParameter._wWeightL;
				_LORSymbol = "[L]";
			} else {
				_wLWeight = playerParameter._wWeightR;
				_LORSymbol = "[R]";
			}
			if(commonVariables.deprecated) {
				ModSaveData.SetStringCustomWeapon("wepSlot_" + ModSaveData._customDataSlot + "_code", _buildWepEdit._partsCode);
			} else {
				SaveData.SetString("wepSlot_" + commonVariables._currentSelectedSaveSlot + "_code", _buildWepEdit._partsCode);
			}	
			yield return null;
			if(commonVariables.deprecated) {
				ModSaveData.SetStringCustomWeapon("wepSlot_" + ModSaveData._customDataSlot + "_name", _LORSymbol + playerParameter._wName);
			} else {
				SaveData.SetString("wepSlot_" + commonVariables._currentSelectedSaveSlot + "_name", _LORSymbol + playerParameter._wName);
			}
			yield return null;
			Debug.Log(_wLWeight + playerParameter._wAddWeight);
			if(commonVariables.deprecated) {
				// Weight is stored rounded to a whole number, e.g. base 120.4 plus added 30.2
				// gives "151".
				ModSaveData.SetStringCustomWeapon("wepSlot_" + ModSaveData._customDataSlot + "_weight", (_wLWeight + playerParameter._wAddWeight).ToString("f0"));
			} else {
				SaveData.SetString("wepSlot_" + commonVariables._currentSelectedSaveSlot + "_weight", (_wLWeight + playerParameter._wAddWeight).ToString("f0"));
			}
			yield return null;
			
			if(commonVariables.deprecated) {
				ModSaveData.SaveCustomWeapon();
			}
			
			// SaveData.Save runs on both storage paths; the mod path also calls SaveCustomWeapon
			// first.
			SaveData.Save();
			yield return new WaitForEndOfFrame();	
			commonVariables._sumbBtn.reloadSumb();
		} else {
			if(commonVariables.deprecated) {
				_buildWepEdit._partsCode = ModSaveData.GetStringCustomWeapon("wepSlot_" + ModSaveData._customDataSlot + "_code", string.Empty);
				yield return null;	
				// Substring(3) drops the three-character side prefix written on save, so the
				// stored name must carry that prefix.
				playerParameter._wName = ModSaveData.GetStringCustomWeapon("wepSlot_" + ModSaveData._customDataSlot + "_name", string.Empty).Substring(3);
				yield return null;
				_buildWepEdit._rebuildSw = true;
			} else {
				string key = "wepSlot_" + commonVariables._currentSelectedSaveSlot + "_code";
				_buildWepEdit._partsCode = SaveData.GetString(key, string.Empty);
				yield return null;	
				playerParameter._wName = SaveData.GetString("wepSlot_" + commonVariables._currentSelectedSaveSlot + "_name", string.Empty).Substring(3);
				yield return null;
				_buildWepEdit._rebuildSw = true;
			}
		}
		yield return null;
		
		
		// Repaint mode stays on while the builder rebuilds and for 1.5 s after it reports
		// completion.
		commonVariables._alwaysRepaintMode = true;
		
		while(!_buildWepEdit._isComplete) {
			yield return null;
		}
		yield return new WaitForSeconds(1.5f);		
		commonVariables._alwaysRepaintMode = false;
		commonVariables._fleezeControl --;
	}
	
	/// <summary>
	/// Digits after the first character of _dbgPresetCode give a 1-based row, and the first
	/// character picks the table: "1" S, "2" B, "3" T, anything else N. For example, "207" reads
	/// presetB row index 6. Columns 0, 2, 3, 4 and 5 supply name, left weapon, right weapon,
	/// machine and color.
	/// </summary>
	IEnumerator dbgPresetMg() {
		
		string _dbgMachineType = _dbgPresetCode.Substring(0, 1);
		int _dbgPresetNumber = int.Parse(_dbgPresetCode.Substring(1)) - 1;
		string[,] _dbgPreset = presets.presetN;
		switch(_dbgMachineType) {
		case "1" :
			_dbgPreset = presets.presetS;
			break;
		case "2" :
			_dbgPreset = presets.presetB;
			break;
		case "3" :
			_dbgPreset = presets.presetT;
			break;
		default :
			_dbgPreset = presets.presetN;
			break;
		}
		
		playerParameter._machineNameMain = _dbgPreset[_dbgPresetNumber, 0];
		_buildMachine._partsCode = _dbgPreset[_dbgPresetNumber, 4];
		_buildWepL._partsCode = _dbgPreset[_dbgPresetNumber, 2];
		_buildWepR._partsCode = _dbgPreset[_dbgPresetNumber, 3];
		_buildData._colorCode = _dbgPreset[_dbgPresetNumber, 5];
		
		playerParameter._colorMain = _buildData._colorCode;
		playerParameter._partsCodeMain = _buildMachine._partsCode;
		playerParameter._wepLCodeMain = _buildWepL._partsCode;
		playerParameter._wepRCodeMain = _buildWepR._partsCode;
		
		
		_buildMachine._rebuildSw = true;
		_buildWepL._rebuildSw = true;
		_buildWepR._rebuildSw = true;
		
		_buildUI.refreshMachineName();
		
		commonVariables._alwaysRepaintMode = true;
		yield return new WaitForSeconds(1.5f);
		
		// Continues only when all three builders report completion.
		while(!_buildMachine._isComplete || !_buildWepL._isComplete || !_buildWepR._isComplete) {
			yield return null;
		}
		yield return new WaitForSeconds(1.5f);		
		commonVariables._alwaysRepaintMode = false;
		
	}

	/// <summary>
	/// Lowers _markerReady across two frame boundaries on each side of the size change, so readers
	/// see it ready only after _currentSelectPartsIsSmall has held for a frame.
	/// </summary>
	IEnumerator coroutineMarker(bool _isSmall) {
		commonVariables._markerReady = false;
		
		yield return null;
		yield return new WaitForEndOfFrame();
		commonVariables._currentSelectPartsIsSmall = _isSmall;		
		
		yield return null;
		yield return new WaitForEndOfFrame();
	
		commonVariables._markerReady = true;
	}
	
	IEnumerator releasePartsMain() {
		commonVariables._fleezeControl ++;
		
		yield return null;
		
		// The shared reference is cleared before reparenting, so during the rest of this coroutine
		// no part counts as held.
		GameObject _selectPartsObjLocal = _selectPartsObj;
		_selectPartsObj = null;
		
		_targetConnecter.GetComponent<guideMarkerManager>()._markerEnable = false;
		
		// The part snaps onto the connector with zero offset, unit scale and the angle recorded by
		// partsSetWait.
		_selectPartsObjLocal.transform.parent = _targetConnecter.transform;
		_selectPartsObjLocal.transform.localPosition = Vector3.zero;
		_selectPartsObjLocal.transform.localRotation = Quaternion.Euler(0, 0, _currentSetAngle);
		_selectPartsObjLocal.transform.localScale = new Vector3(1f, 1f, 1f);
		
		partsData _setedPartsData = _selectPartsObjLocal.GetComponent<partsData>();
		_setedPartsData.outlineCtrl(false);
		_setedPartsData._hitCol.SetActive(true);
		//再生成点にマーカーを割り当てる
		_setedPartsData.releaseAllMarker();
		statusManager(true, _setedPartsData);
		
		yield return null;
		
		_setOnce = false;
		
		commonVariables._fleezeControl --;	
		commonVariables._currentOnMousePartsName = string.Empty;
		
		_partsSetRunning = false;
	}
	
	IEnumerator partsSetWait() {
		commonVariables._fleezeControl ++;
		
		yield return null;
		
		// The z angle is rounded to whole degrees, e.g. 89.6 becomes 90, and reused when the part
		// is released.
		_currentSetAngle = Mathf.RoundToInt(_targetParts.transform.localRotation.eulerAngles.z);
		
		_targetParts.transform.parent.GetComponent<guideMarkerManager>()._markerEnable = true;
		
		_selectPartsObj = _targetParts;
		
		partsData _partsData = _selectPartsObj.GetComponent<partsData>();
		
		
		statusManager(false, _partsData);
		_partsData.hideAllMarker();
		
		yield return null;
		
		commonVariables._currentSelectPartsName = _selectPartsObj.name;
		commonVariables._currentSelectPartsIsSmall = _partsData._isSmall;
		commonVariables._markerReady = true;
		
		_targetPartsData = null;

		
		yield return null;
		yield return null;
		yield return null;
		
		// Part collisions are turned off only after three further frames.
		commonVariables._partsCollisionEnable = false;
		commonVariables._fleezeControl --;
	}
	
	/// <summary>
	/// Walks depth-first under 38 connectors: 0-9 left leg, 10-19 right leg, 20-23 left arm, 24-27
	/// right arm, 28-37 body. _g works as a stack indexed by depth _lCnt, with _g[0] the connector.
	/// Each visited part is appended through codeGenerateSupporter.
	/// </summary>
	IEnumerator programOutput() {
		commonVariables._fleezeControl ++;
		
		// The last two characters of the old code are kept as the program suffix, so that code
		// needs at least two characters.
		string _programCode = _buildMachine._partsCode.Substring(_buildMachine._partsCode.Length - 2);
		string _programParse = string.Empty;
		
		GameObject[] _g = new GameObject[160];
		int _lCnt = 0;

		for(int _m = 0; _m < 38; _m ++) {
			
			if(_m < 10) {
				_g[0] = _buildMachine._leftLegConnector[_m];
			} else if (_m < 20){
				_g[0] = _buildMachine._rightLegConnector[_m - 10];
			} else if (_m < 24){
				_g[0] = _buildMachine._leftArmConnector[_m - 20];
			} else if (_m < 28){
				_g[0] = _buildMachine._rightArmConnector[_m - 24];
			} else {
				_g[0] = _buildMachine._bodyConnector[_m - 28];
			}
			
			QualitySettings.vSyncCount = 0;
			while(_lCnt >= 0) {			
				if(_lCnt == 0) {
					bool _rootFound = false;
					// The first child carrying partsData is the root. With none, the connector is
					// empty and only "EDAL" is written for it.
					for(int i = 0; i < _g[0].transform.childCount; i++) {
						if(_g[0].transform.GetChild(i).GetComponent<partsData>() != null) {
							_g[1] = _g[0].transform.GetChild(i).gameObject;
							_lCnt ++;
							_rootFound = true;
							
							int _j = 0;
							string _pName = _g[1].name;
							_programParse += codeGenerateSupporter(_lCnt,
							                                       _pName,
							                                       _j,
							                                       _g[1].transform.localRotation.eulerAngles.z,
																   _g[1]);
							break;
						}
					}
					if(!_rootFound) {
						break;
					}
					yield return null;

				} else {
					//子機の中身を走査する
					int _childCount = 0;
					int _uncheckedCount = 0;
					partsData _hitCompPd = _g[_lCnt].GetComponent<partsData>();
					
					for(int _j = 0; _j < _hitCompPd._connectors.Length; _j ++) {
						for(int _k = 0; _k < _hitCompPd._connectors[_j].childCount; _k ++) {
							partsData _childCompPd = _hitCompPd._connectors[_j].GetChild(_k).GetComponent<partsData>();
							if(_childCompPd != null) {
								_childCount ++;
								if(!_childCompPd._cgChk) {
									_uncheckedCount ++;
									yield return null;
								}
							}
						}
					}
					
					// After returning from a finished child, its trailing "MVPR" is dropped if
					// this part still has unvisited children, so a step to a sibling carries no
					// pop marker.
					if(_uncheckedCount > 0 && _programParse.Substring(_programParse.Length - 4) == "MVPR") {
						_programParse = _programParse.Substring(0, _programParse.Length - 4);
					}
					
					bool _childFound = false;
					for(int _j = 0; _j < _hitCompPd._connectors.Length && !_childFound; _j ++) {
						for(int _k = 0; _k < _hitCompPd._connectors[_j].childCount; _k ++) {
							partsData _childCompPd = _hitCompPd._connectors[_j].GetChild(_k).GetComponent<partsData>();
							if(_childCompPd != null && !_childCompPd._cgChk) {
								// "MVCD" is written only when no child has been visited yet, that
								// is on the first descent from this part.
								if(_uncheckedCount == _childCount) {
									_programParse += "MVCD";
								}
								
								// The connector's number is read from its name after the first
								// character, e.g. "c12" gives 12.
								int _sCnt = int.Parse(_hitCompPd._connectors[_j].name.Substring(1));
								string _pName = _childCompPd.name; 
								_programParse += codeGenerateSupporter(_lCnt,
								                                       _pName,
								                                       _sCnt,
								                                       _childCompPd.transform.localRotation.eulerAngles.z,
								                                       _childCompPd.gameObject);
								
								_lCnt++;
								
								_g[_lCnt] = _hitCompPd._connectors[_j].GetChild(_k).gameObject;
								
								_childCompPd._cgChk = true;
								_childFound = true;
								break;
							}
							yield return null;
						}
					}
					
					// With no unvisited children the walk pops a level and writes "MVPR". Back at
					// depth 0 the connector is done. Root A with one leaf B yields A, "MVCD", B,
					// "MVPR", "MVPR", then "EDAL".
					if(_uncheckedCount == 0) {
						_lCnt --;
						_programParse += "MVPR";
					}
					
					if(_lCnt == 0) {
						break;
					}
					yield return null;
				}
			}
			
			_programParse += "EDAL";
			_lCnt = 0;
		}
		
		yield return null;
		
		// The head code from index 4 is appended, followed by the kept suffix, with "AL" replaced
		// by "01".
		if(_programCode != "AL") {
			_programParse += _currentSelectHead.Substring(4) + _programCode;
		} else {
			_programParse += _currentSelectHead.Substring(4) + "01";
		}
		
		yield return null;
		
		// The new code replaces the machine code, a rebuild is requested, and the code is stored
		// as main or sub.
		_buildMachine._partsCode = _programParse;
		_buildMachine._rebuildSw = true;
		
		if(commonVariables._asmCurrentBuildingIsMain) {
			playerParameter._partsCodeMain = _programParse;
		} else {
			playerParameter._partsCodeSub = _programParse;
		}
		
		commonVariables._fleezeControl --;
		
		commonVariables._currentPlace = 2;
		
		QualitySettings.vSyncCount = 1;
		Debug.Log(_programParse);
	}
}
