/*
 * Keeps the assembly screen's running stats in step with parts being added or removed, turns
 * placed parts into a text parts code, and drives resets, preset loads and motor-joint condition
 * editing for both the machine editor and the weapon editor. statusManager walks a part and its
 * child parts, signs each contribution +1 or -1 and adds it through statusManagerSub to the static
 * playerParameter totals, then refreshes the status panel. Rebuilds write a parts code onto the
 * build object and raise its _rebuildSw flag. Preset loads raise the flag after waiting thirteen
 * frames. commonVariables._currentPlace chooses the machine or weapon branch throughout.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class machineDesign : MonoBehaviour {

	/// <summary>
	/// Adds a part's whole subtree to the running totals, or takes it away when _isAddition is
	/// false. Every counter moves by the same signed step, so removing a part undoes exactly what
	/// adding it did, as long as the part and its children are unchanged in between.
	/// </summary>
	void statusManager(bool _isAddition, partsData _data){
		// _inv is the sign of every change below: +1 when adding and -1 when removing. Each stat
		// is multiplied by it, so one code path serves both directions.
		int _inv = 1;
		if(!_isAddition) _inv = -1;
		// GetComponentsInChildren also returns the partsData on the root object itself, so the
		// part and all of its attached child parts are counted together.
		partsData[] _datas = _data.transform.GetComponentsInChildren<partsData>();
		foreach(var i in _datas){
			statusManagerSub(i, _inv);
			// Emitter parts are counted separately from _moduleNum, which counts every part.
			if(i._isEmitter) _emitterNum += _inv;
			if(i._isUsableAst){
				_assistNum += _inv;
                _assistData += i._assistPrice * _inv;
                assistSystem _gg = i.gameObject.GetComponent<assistSystem>();
                // _usingKeyNum counts from 1, so key 1 maps to slot 0. machineDesignInitialize
                // allocates five slots, so key numbers are expected to be 1 to 5.
                _astUsingKeySlot[_gg._usingKeyNum - 1] += _inv;
			}else if(ModEngine._runningMod && i._isPassiveAssist == 1){
				_assistNum += _inv;
                _assistData += i._assistPrice * _inv;
			}
			// Each viral extra ability raises or lowers a global chance by the mod engine's fixed
			// percent for that ability. With two BSTViral parts, the BST chance ends up at twice
			// _virusBSTpercent.
			if(i._extraAbility == (int)ExtraAbility.BSTViral) ModPlayerParameter._virusBSTchance += ModEngine._virusBSTpercent * _inv;
			if(i._extraAbility == (int)ExtraAbility.DMGViral) ModPlayerParameter._virusDMGchance += ModEngine._virusDMGpercent * _inv;
			if(i._extraAbility == (int)ExtraAbility.ORViral) ModPlayerParameter._virusORchance += ModEngine._virusORpercent * _inv;
			// The ManualMod and JKRMod counts only record how many such parts are fitted. A JKRMod
			// count above zero changes how _assistDataJKR is worked out below.
			if(i._extraAbility == (int)ExtraAbility.ManualMod) ModPlayerParameter._ManualModCount += _inv;
            if (i._extraAbility == (int)ExtraAbility.JKRMod) ModPlayerParameter._JKRmodCount += _inv;
		}
		// Every node in the subtree counts as one module. Removing a three-part subtree takes 3
		// off _moduleNum.
		_moduleNum += _datas.Length * _inv;
        // The assist load limit is recalculated after every change from the current total weight
        // (base, added and both weapon weights) and the total boost force. statusManagerSub has
        // just changed these values, so the limit reflects the new build.
        _assistDataMax = ModStatusCalc.AssistLoadCalc(playerParameter._currentWeight + playerParameter._addCurrentWeight + playerParameter._wWeightL + playerParameter._wWeightR, playerParameter._boostForce + playerParameter._addBoostForce);
        // When at least one JKRMod part is fitted, _assistDataJKR holds how far the assist load
        // goes past the limit. For example, a load of 120 against a limit of 100 gives 20, and a
        // load under the limit gives a negative number. Without such a part it is forced to 0.
        if (ModPlayerParameter._JKRmodCount > 0)
        {
            _assistDataJKR = _assistData - _assistDataMax;
        }else
        {
            _assistDataJKR = 0;
        }
		// The status panel is redrawn for whichever editor is open. The machine editor has a
		// separate layout when a mod is running.
		if(commonVariables._currentPlace != (int)places.asmMachine){
			_buildUI.refreshRightUnderStatusAssembleWep();
		}else{
			if(!ModEngine._runningMod){
				_buildUI.refreshRightUnderStatusAssemble();
            }
			else{
				_buildUI.refreshRightUnderStatusAssembleModded();
            }
		}
	}

	/// <summary>
	/// Applies one part's stats, times _inv, to the playerParameter totals. The weapon editor uses
	/// the part's _w fields scaled by the config._wb factors. The machine editor uses the plain
	/// fields scaled by the config._pb factors.
	/// </summary>
	void statusManagerSub(partsData _data, int _inv){
		if(commonVariables._currentPlace != (int)places.asmMachine){
			// Weapon weight grows with the sum of eight stat values times one weight factor.
			// Usage, heat and the base stats below are added without any factor.
			playerParameter._wAddWeight += (_data._wArmor + _data._wCapacity + _data._wCooling + _data._wGeneration + _data._wEtc + _data._wAddSpd + _data._wAddTime + _data._wAddWeight) * config._wbWeight * _inv; 
			playerParameter._wAddBaseCooling += _data._wCooling * config._wbCooling * _inv; 
			playerParameter._wAddGeneration += _data._wGeneration * config._wbGeneration * _inv;
            playerParameter._wAddShield += _data._wArmor * config._wbArmor * _inv;
            playerParameter._wAddCapacity += _data._wCapacity * config._wbCapacity * _inv;
			playerParameter._wAddUsage += _data._wUsage * _inv;
            playerParameter._wAddHeat += _data._wHeat * _inv; 
			playerParameter._wAddPowCoe += _data._wAddPow * config._wbAddPow * _inv;
			playerParameter._wAddSpdCoe += _data._wAddSpd * config._wbAddSpd * _inv;
			playerParameter._wAddWeightCoe += _data._wAddWeight * config._wbAddWeight * _inv;
			playerParameter._wAddTimeCoe += _data._wAddTime * config._wbAddTime * _inv;
			playerParameter._wAddBasePow += _data._wPow * _inv;
			playerParameter._wAddBaseSpd += _data._wSpd * _inv;
			playerParameter._wAddBaseTime += _data._wTime * _inv;
            playerParameter._wAddBaseBulletWeight += _data._wBulletWeight * _inv;
            playerParameter._wAddBaseBulletSize += _data._wBulletSize * _inv;
            playerParameter._wHeatCoe += _data._wHeatCoe * _inv;
            playerParameter._wAddHomingHalf += _data._wHomingHalf * _inv;
            playerParameter._wAddHomingFull += _data._wHomingFull * _inv;
            playerParameter._wAddHomingSp += _data._wHomingScope * _inv;
            // After each change the three homing totals are clamped so they never drop below zero.
            if (playerParameter._wAddHomingHalf < 0) playerParameter._wAddHomingHalf = 0;
            if (playerParameter._wAddHomingFull < 0) playerParameter._wAddHomingFull = 0;
            if (playerParameter._wAddHomingSp < 0) playerParameter._wAddHomingSp = 0;
			// _wType changes only for parts whose _wType is positive, and then by that value times
			// the sign.
			if(_data._wType > 0) playerParameter._wType += _data._wType * _inv;
		}else{
			// Machine weight is the sum of eleven stat values times the weight factor, rounded to
			// a whole number for each part. For example, stats totalling 7 with a factor of 1.4
			// give 9.8, which rounds to 10; removing the part rounds -9.8 to -10.
			playerParameter._addCurrentWeight += Mathf.RoundToInt((_data._armor + _data._energyCapcity + _data._generation + _data._processing + _data._lockRange + _data._maxSpeed + _data._maxWeight + _data._corneringForce + _data._bstForce + _data._sbstForce + _data._etc) * config._pbWeight * _inv);
			playerParameter._addMaxWeight += config._pbMaxWeight * _data._maxWeight * _inv;
			playerParameter._addMaxHealth += config._pbArmor * _data._armor * _inv;
			playerParameter._addMaxEnergy += config._pbEnergyCapcity * _data._energyCapcity * _inv;
			playerParameter._addThrust += config._pbMaxSpeed * _data._maxSpeed * _inv;
			playerParameter._addDefaultGenerator += config._pbGeneration * _data._generation * _inv;
            playerParameter._addProcessingSpeed += config._pbProcessing * _data._processing * _inv;
			playerParameter._addLockonRange += config._pbLockRange * _data._lockRange  * _inv;
			playerParameter._addBoostForce += config._pbBstForce * _data._bstForce * _inv;
			playerParameter._addSideBoostForce += config._pbSbstForce * _data._sbstForce * _inv;
			playerParameter._addCorneringForce += config._pbCorneringForce * _data._corneringForce * _inv;
			playerParameter._addAbsorbEnergy += config._pbAbsorbEn * _data._absorbEnergy * _inv;
		}
	}


	/// <summary>
	/// Regenerates the machine parts code from the parts now in the scene. First it drops any part
	/// held for placement and closes all three config windows.
	/// </summary>
	public void rebuildcode(){
		selectPartsDestroy();
		_partsConfigWindow.SetActive(false);
		_partsConfigWindow2.SetActive(false);
        _partsConfigWindowAst.SetActive(false);
        // Part collisions stay off while the code is rebuilt. selectPartsDestroy sets them back on
        // when a held part is dropped.
        commonVariables._partsCollisionEnable = false;
		// The coroutine is started by its name, so renaming buildCodeGenerator2 means changing
		// this string as well.
		StartCoroutine("buildCodeGenerator2");
	}

	/// <summary>
	/// Weapon version of rebuildcode. After starting the weapon code generator it switches the view
	/// from the weapon object back to the machine object.
	/// </summary>
	public void rebuildcodeWep(){
		selectPartsDestroy();
		_partsConfigWindow.SetActive(false);
		_partsConfigWindow2.SetActive(false);
        _partsConfigWindowAst.SetActive(false);
        commonVariables._partsCollisionEnable = false;
        StartCoroutine(buildCodeGeneratorWep(false));
		_machineObj.SetActive(true);
		_wepObj.SetActive(false);
        // Effective power is (base + added power) × (power coefficient + added coefficient + 1).
        // For example, 4000 + 1000 with coefficients summing to 1 gives 5000 × 2 = 10000, which
        // unlocks the achievement.
        if ((playerParameter._wBasePow + playerParameter._wAddBasePow) * (playerParameter._wPowCoe + playerParameter._wAddPowCoe + 1) >= 10000)
        {
            SteamAchievements.UnlockAchievement("ACHIEVEMENT_11");
        }
	}


	/// <summary>
	/// Cancels a part that is held for placement. It clears the selected name and the marker, turns
	/// part collisions back on and destroys the held object. It does nothing when no part is held.
	/// </summary>
	public void selectPartsDestroy(){
		if(_selectPartsObj != null){
			commonVariables._currentSelectPartsName = string.Empty;
			commonVariables._markerReady = false;
			commonVariables._partsCollisionEnable = true;
			Destroy(_selectPartsObj);
		}
	}

	/// <summary>
	/// Rewrites the machine parts code slot by slot. Each scene object tagged "partsdata" takes the
	/// next slot in the order FindObjectsOfType returns them. The coroutine finishes before its
	/// first frame ends, because it ends with yield break and never yields a frame.
	/// </summary>
	private IEnumerator buildCodeGenerator2(){
		int _nineCodeCounter = 0;
        partsData[] _pdata;
        _pdata = (partsData[])GameObject.FindObjectsOfType(typeof(partsData));
		foreach(var i in _pdata){
			// Objects without the "partsdata" tag are skipped and don't move the slot counter, so
			// only tagged parts take up code slots.
			if(i.gameObject.tag == "partsdata"){
				// Slot n starts at character 4 + 9n: slot 0 at 4, slot 1 at 13. The nine
				// characters there are removed and the new code for this part is inserted at the
				// same place.
				_buildMachine._partsCode = _buildMachine._partsCode.Remove((_nineCodeCounter * 9) + 4, 9);
				string _hr = i._connHierarchy.ToString();
				// The connection hierarchy is padded to two digits, so 3 becomes "03" ahead of the
				// part code.
				if(_hr.Length == 1) _hr = "0" + _hr;
				_buildMachine._partsCode = _buildMachine._partsCode.Insert((_nineCodeCounter * 9) + 4, _hr + codeGenerateSupporter(i._connHierarchy, i._hierarchy, i._connectorNumber, i._rotationAngle, i.gameObject));
				_nineCodeCounter++;
			}
		}
		// Raising _rebuildSw tells _buildMachine to rebuild from the new code.
		_buildMachine._rebuildSw = true;
		yield break;
	}

	/// <summary>
	/// Builds the code string for one machine part. The code is the first letter of _name, the
	/// angle rounded and padded to three digits, then the name's characters 1–2 followed by its
	/// characters from index 4 (or "00" if the name is only three long). Motors, trails and
	/// key-bound assists then get a suffix. For example, "M10_02" at 45.3° starts as "M0451002".
	/// </summary>
	public string codeGenerateSupporter(int _hierarchy, string _name, int _connectorNumber, float _agl, GameObject _tObject){
		string _code = _name.Substring(0, 1);
		string _aglTmp = Mathf.RoundToInt(_agl).ToString();
		// Only one- and two-digit angles are padded: 7 becomes "007" and 45 becomes "045".
		// Three-digit values stay as they are.
		if(_aglTmp.Length == 1) _aglTmp = "00" + _aglTmp;
		else if(_aglTmp.Length == 2) _aglTmp = "0" + _aglTmp;
		string _agl2 = _aglTmp;
		string _name2 = _name.Substring(1, 2);
		// Index 3 is skipped, so a name such as "A01_05" adds "05" after "01".
		if (_name.Length > 3) _name2 += _name.Substring(4); 
		else _name2 += "00";
		string _ninecode = _code + _agl2 + _name2;
		// A motor adds the start value padded to three digits, a one-letter trigger, the speed and
		// the end value padded to three digits. It reads these from the partsAnimControl that the
		// motor object must carry.
		if(_name.Substring(0, 1) == "M"){//Motorの処理
			partsAnimControl _pac = _tObject.GetComponent<partsAnimControl>();
			string _startCond = Mathf.RoundToInt(_pac._startVal).ToString();
			int _scCounter = 0;
			// Values with fewer than three characters are padded with leading zeros: 5 becomes
			// "005". Longer values are left at their full length.
			while(_startCond.Length < 3){
				_startCond = "0" + _startCond;
				_scCounter++;
			}
			string _endCond = Mathf.RoundToInt(_pac._actVal).ToString();
			int _ecCounter = 0;
			while(_endCond.Length < 3){
				_endCond = "0" + _endCond;
				_ecCounter++;
			}
			// Triggers are checked in a fixed order and the first flag that is set decides the
			// letter. Reload, fire and the kamae trigger use a lowercase letter when isRight is
			// set and uppercase otherwise. With no flag set the letter is "N".
			string _enabledType = "N";
			if(_pac.actReload){
				if(_pac.isRight) _enabledType = "r"; 
				else _enabledType = "R";
			}else if(_pac.actAlways){
				_enabledType = "A";
			}else if(_pac.actBst){
				_enabledType = "B";
			}else if(_pac.actFire){
				if(_pac.isRight) _enabledType = "f"; 
				else _enabledType = "F";
			}else if(_pac.actKamae){
				if(_pac.isRight) _enabledType = "k"; 
				else _enabledType = "K";
			}else if(_pac.actOr){
				_enabledType = "O";
			}else if(_pac.actJkr){
				_enabledType = "J";
			}else if(_pac.actBrk){
				_enabledType = "E";
			}
			string _spd = Mathf.RoundToInt(_pac._animationSpd).ToString();
			// A speed from -1 to -9 becomes a single letter, "a" to "i", so it takes one character
			// like a positive digit. Any other negative speed keeps its minus sign and digits.
			if(_spd.Substring(0, 1) == "-"){
				if(_spd == "-1") _spd = "a";
				else if(_spd == "-2") _spd = "b";
				else if(_spd == "-3") _spd = "c";
				else if(_spd == "-4") _spd = "d";
				else if(_spd == "-5") _spd = "e";
				else if(_spd == "-6") _spd = "f";
				else if(_spd == "-7") _spd = "g";
				else if(_spd == "-8") _spd = "h";
				else if(_spd == "-9") _spd = "i";
			}
			// Example: start 5, fire on the right, speed 2 and end 90 add "005f2090".
			_ninecode = _ninecode + _startCond + _enabledType + _spd + _endCond;
		}else if(_name.Substring(0, 1) == "B"){//Void Trailの処理
			partsData _pd = _tObject.GetComponent<partsData>();
			if(_pd._trail != null){
				if(_pd._trail.activeInHierarchy){
					_ninecode += "1000";
				}else{
					_ninecode += "0000";
				}
			}else{
				_ninecode += "0000";
			}
        }else if(_name.Substring(0, 1) == "I" && _tObject.GetComponent<partsData>()._isUsableAst){
			_ninecode = _ninecode + "key" + _tObject.GetComponent<assistSystem>()._usingKeyNum;
		}
		// A part on a connector above zero gets "C", the connector number and "LD" put in front.
		// Connector 2 gives "C2LD" plus the part code.
		if(_connectorNumber > 0) _ninecode = "C" + _connectorNumber + "LD" + _ninecode;
		return _ninecode;
	}

	/// <summary>
	/// Weapon-editor version of codeGenerateSupporter. The layout is the same, but triggers are
	/// always uppercase because there is no left/right split, and trail and assist parts get no
	/// suffix.
	/// </summary>
	public string codeGenerateSupporterWep(int _hierarchy, string _name, int _connectorNumber, float _agl, GameObject _tObject){
		string _code = _name.Substring(0, 1);
		string _aglTmp = Mathf.RoundToInt(_agl).ToString();
		if(_aglTmp.Length == 1) _aglTmp = "00" + _aglTmp;
		else if(_aglTmp.Length == 2) _aglTmp = "0" + _aglTmp;
		string _agl2 = _aglTmp;
		string _name2 = _name.Substring(1, 2);
		if (_name.Length > 3) _name2 += _name.Substring(4); 
		else _name2 += "00";
		string _ninecode = _code + _agl2 + _name2;
		if(_name.Substring(0, 1) == "M"){//Motorの処理
			partsAnimControl _pac = _tObject.GetComponent<partsAnimControl>();
			string _startCond = Mathf.RoundToInt(_pac._startVal).ToString();
			int _scCounter = 0;
			while(_startCond.Length < 3){
				_startCond = "0" + _startCond;
				_scCounter++;
			}
			string _endCond = Mathf.RoundToInt(_pac._actVal).ToString();
			int _ecCounter = 0;
			while(_endCond.Length < 3){
				_endCond = "0" + _endCond;
				_ecCounter++;
			}
			string _enabledType = "N";
			if(_pac.actReload){
				_enabledType = "R";
			}else if(_pac.actAlways){
				_enabledType = "A";
			}else if(_pac.actBst){
				_enabledType = "B";
			}else if(_pac.actFire){
				_enabledType = "F";
			}else if(_pac.actKamae){
				_enabledType = "K";
			}else if(_pac.actOr){
				_enabledType = "O";
			}else if(_pac.actJkr){
				_enabledType = "J";
			}else if(_pac.actBrk){
				_enabledType = "E";
			}
			string _spd = Mathf.RoundToInt(_pac._animationSpd).ToString();
			if(_spd.Substring(0, 1) == "-"){
				if(_spd == "-1") _spd = "a";
				else if(_spd == "-2") _spd = "b";
				else if(_spd == "-3") _spd = "c";
				else if(_spd == "-4") _spd = "d";
				else if(_spd == "-5") _spd = "e";
				else if(_spd == "-6") _spd = "f";
				else if(_spd == "-7") _spd = "g";
				else if(_spd == "-8") _spd = "h";
				else if(_spd == "-9") _spd = "i";
			}
			_ninecode = _ninecode + _startCond + _enabledType + _spd + _endCond;
		}
		if(_connectorNumber > 0) _ninecode = "C" + _connectorNumber + "LD" + _ninecode;
		return _ninecode;
	}

	/// <summary>
	/// Resets whichever editor is open to an empty design.
	/// </summary>
	public void designInitializeSwitch(){
		if(commonVariables._currentPlace == (int)places.asmMachine){
			machineDesignInitialize();
		}else{
			weaponDesignInitialize();
		}
	}

	/// <summary>
	/// Resets the machine design to the fixed default parts code and clears the assist and module
	/// counters. The new code is applied through _rebuildSw.
	/// </summary>
	public void machineDesignInitialize(){
		_buildMachine._partsCode = "EDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDALEDAL";
		_buildMachine._rebuildSw = true;
		commonVariables._partsCollisionError = 0;
		_moduleNum = 0;
		_assistNum = 0;
        // A fresh five-slot array, one slot per assist key 1–5, as statusManager indexes it.
        _astUsingKeySlot = new int[5];
        _assistData = 0;
        _assistDataMax = 0;
	}

	/// <summary>
	/// Resets the weapon design to the short default code. A weapon restarts with no emitters
	/// counted.
	/// </summary>
	public void weaponDesignInitialize(){
		_buildWepEdit._partsCode = "EDAL";
		_buildWepEdit._rebuildSw = true;
		_emitterNum = 0;
		_moduleNum = 0;
		commonVariables._partsCollisionError = 0;
	}

	/// <summary>
	/// Drops any held part, playing a sound only when one was actually held, then loads the chosen
	/// preset for the editor that is open.
	/// </summary>
	public void designPresetSwitch(){
		if(_selectPartsObj != null){
			commonVariables._currentSelectPartsName = string.Empty;
			commonVariables._markerReady = false;
			commonVariables._partsCollisionEnable = true;
			Destroy(_selectPartsObj);
			SoundManager.Instance.PlaySE(5);
		}
		if(commonVariables._currentPlace == (int)places.asmMachine){
			machineDesignPresetLoad();
		}else{
			weaponDesignPresetLoad();
		}
	}

	/// <summary>
	/// _presetLoadName holds a category digit followed by a preset number that starts at 1. For
	/// example, "210" picks row 9 of presetB. From that row, column 4 gives the parts code, column
	/// 0 the machine name and column 5 the colour code. Whether the name and colour go to the main
	/// or sub machine depends on which one is being built.
	/// </summary>
	public void machineDesignPresetLoad(){
		string _presetCatName = _presetLoadName.Substring(0, 1);
		// int.Parse throws if the part after the first character is not a plain integer.
		int _presetNum = int.Parse(_presetLoadName.Substring(1));
		// Categories "0" to "3" select the presetN, presetS, presetB and presetT tables. Any other
		// first character leaves the parts code unchanged, but the delayed rebuild still runs.
		if(_presetCatName == "0"){	
			_buildMachine._partsCode = presets.presetN[_presetNum - 1, 4];
			if(commonVariables._asmCurrentBuildingIsMain){
				playerParameter._machineNameMain = presets.presetN[_presetNum - 1, 0];
				_buildData._colorCode = presets.presetN[_presetNum - 1, 5];
				playerParameter._colorMain = _buildData._colorCode;
			}else{
				playerParameter._machineNameSub = presets.presetN[_presetNum - 1, 0];
				_buildData._colorCode = presets.presetN[_presetNum - 1, 5];
				playerParameter._colorSub = _buildData._colorCode;
			}
		}else if(_presetCatName == "1"){	
			_buildMachine._partsCode = presets.presetS[_presetNum - 1, 4];
			if(commonVariables._asmCurrentBuildingIsMain){
				playerParameter._machineNameMain = presets.presetS[_presetNum - 1, 0];
				_buildData._colorCode = presets.presetS[_presetNum - 1, 5];
				playerParameter._colorMain = _buildData._colorCode;
			}else{
				playerParameter._machineNameSub = presets.presetS[_presetNum - 1, 0];
				_buildData._colorCode = presets.presetS[_presetNum - 1, 5];
				playerParameter._colorSub = _buildData._colorCode;
			}
		}else if(_presetCatName == "2"){	
			_buildMachine._partsCode = presets.presetB[_presetNum - 1, 4];
			if(commonVariables._asmCurrentBuildingIsMain){
				playerParameter._machineNameMain = presets.presetB[_presetNum - 1, 0];
				_buildData._colorCode = presets.presetB[_presetNum - 1, 5];
				playerParameter._colorMain = _buildData._colorCode;
			}else{
				playerParameter._machineNameSub = presets.presetB[_presetNum - 1, 0];
				_buildData._colorCode = presets.presetB[_presetNum - 1, 5];
				playerParameter._colorSub = _buildData._colorCode;
			}
		}else if(_presetCatName == "3"){	
			_buildMachine._partsCode = presets.presetT[_presetNum - 1, 4];
			if(commonVariables._asmCurrentBuildingIsMain){
				playerParameter._machineNameMain = presets.presetT[_presetNum - 1, 0];
				_buildData._colorCode = presets.presetT[_presetNum - 1, 5];
				playerParameter._colorMain = _buildData._colorCode;
			}else{
				playerParameter._machineNameSub = presets.presetT[_presetNum - 1, 0];
				_buildData._colorCode = presets.presetT[_presetNum - 1, 5];
				playerParameter._colorSub = _buildData._colorCode;
			}
		}
		// The code is written right away, but the rebuild flag is raised only by the delayed
		// coroutine.
		StartCoroutine(presetRebuild());
	}

	/// <summary>
	/// Waits thirteen frames, then raises _rebuildSw so the machine is rebuilt from the preset code
	/// written earlier.
	/// </summary>
	private IEnumerator presetRebuild(){
		for(int loopCounter = 0; loopCounter < 13; loopCounter++){
			yield return null;
		}
		_buildMachine._rebuildSw = true;
		yield break;
	}

	/// <summary>
	/// The whole of _presetLoadName is the 1-based weapon preset number, and the parts code comes
	/// from column 1 of that presetW row.
	/// </summary>
	public void weaponDesignPresetLoad(){
		int _presetNum = int.Parse(_presetLoadName);
		_buildWepEdit._partsCode = presets.presetW[_presetNum - 1, 1];
		// The emitter count is set to 1 here instead of being added up from the parts.
		_emitterNum = 1;
		StartCoroutine(presetRebuildWep());
	}

	/// <summary>
	/// Same thirteen-frame wait as presetRebuild, but for the weapon build.
	/// </summary>
	private IEnumerator presetRebuildWep(){
		for(int loopCounter = 0; loopCounter < 13; loopCounter++){
			yield return null;
		}
		_buildWepEdit._rebuildSw = true;
		yield break;
	}

	/// <summary>
	/// Opens the motor-joint window next to the selected part and fills it from that part's
	/// partsAnimControl. The condition index it sets is the starting point for
	/// pcColumn01Left/Right, which edit the same _targetPac.
	/// </summary>
	private void openMjointConfig(){
		Vector3 sPos = Camera.main.WorldToScreenPoint(_targetParts.transform.position);
		// The screen point is moved so the centre of the screen is 0,0, then shifted 50 to the
		// right. On a 1920×1080 screen, a part at (1200, 700) puts the window at (290, 160).
		sPos = new Vector3(sPos.x - Screen.width / 2 + 50, sPos.y - Screen.height / 2, 0);
		_partsConfigWindow.transform.localPosition = sPos;
		_targetPac = _targetParts.GetComponent<partsAnimControl>();
		
		_pcSpd.text = _targetPac._animationSpd.ToString();
		
		_pcStartVal.text = _targetPac._startVal.ToString();
		_pcEndVal.text = _targetPac._actVal.ToString();
		// Language codes 0–4 choose the condition label set. Any other code keeps whatever set was
		// loaded before.
		if(config._language == 0) _conditionTexts = _conditionJp;
		else if(config._language == 1) _conditionTexts = _conditionEn;
		else if(config._language == 2) _conditionTexts = _conditionCt;
		else if(config._language == 3) _conditionTexts = _conditionCs;
		else if(config._language == 4) _conditionTexts = _conditionKr;
		
		// The machine editor uses the "asm" index values for the picker, except boost, which uses
		// the same index in both editors. The label always comes from the shared text slots.
		if(commonVariables._currentPlace == (int)places.asmMachine){
			if(_targetPac.actBst){
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.boost];
				_pcCurrentConditionNum = (int)patternConditionIndex.boost;
			}else if(_targetPac.actReload){
				// If both isLeft and isRight are set, the right-hand check runs second, so its
				// label and index win.
				if(_targetPac.isLeft){
					_pcCondition.text = _conditionTexts[(int)patternConditionIndex.reloadL];
					_pcCurrentConditionNum = (int)patternConditionIndex.reloadLasm;
				}
				if(_targetPac.isRight){
					_pcCondition.text = _conditionTexts[(int)patternConditionIndex.reloadR];
					_pcCurrentConditionNum = (int)patternConditionIndex.reloadRasm;
				}
			}else if(_targetPac.actAlways){
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.always];
				_pcCurrentConditionNum = (int)patternConditionIndex.alwaysasm;
			}else if(_targetPac.actFire){
				if(_targetPac.isLeft){
					_pcCondition.text = _conditionTexts[(int)patternConditionIndex.fireL];
					_pcCurrentConditionNum = (int)patternConditionIndex.fireLasm;
				}
				if(_targetPac.isRight){
					_pcCondition.text = _conditionTexts[(int)patternConditionIndex.fireR];
					_pcCurrentConditionNum = (int)patternConditionIndex.fireRasm;
				}
			}else if(_targetPac.actKamae){
				if(_targetPac.isLeft){
					_pcCondition.text = _conditionTexts[(int)patternConditionIndex.kamaeL];
					_pcCurrentConditionNum = (int)patternConditionIndex.kamaeLasm;
				}
				if(_targetPac.isRight){
					_pcCondition.text = _conditionTexts[(int)patternConditionIndex.kamaeR];
					_pcCurrentConditionNum = (int)patternConditionIndex.kamaeRasm;
				}
			}else if(_targetPac.actOr){
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.@is];
				_pcCurrentConditionNum = (int)patternConditionIndex.isasm;
			}else if(_targetPac.actBrk){
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.stop];
				_pcCurrentConditionNum = (int)patternConditionIndex.stopasm;
			}else if(_targetPac.actJkr){
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.jact];
				_pcCurrentConditionNum = (int)patternConditionIndex.jActAsm;
			}else{
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.none];
				_pcCurrentConditionNum = (int)patternConditionIndex.noneasm;
			}
		}else{
			// The weapon editor has no sides, so reload, fire and the kamae trigger each have one
			// index that is used for both the label and the picker.
			if(_targetPac.actBst){
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.boost];
				_pcCurrentConditionNum = (int)patternConditionIndex.boost;
			}else if(_targetPac.actReload){
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.reload];
				_pcCurrentConditionNum = (int)patternConditionIndex.reload;
			}else if(_targetPac.actAlways){
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.always];
				_pcCurrentConditionNum = (int)patternConditionIndex.always;
			}else if(_targetPac.actFire){
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.fire];
				_pcCurrentConditionNum = (int)patternConditionIndex.fire;
			}else if(_targetPac.actKamae){
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.kamae];
				_pcCurrentConditionNum = (int)patternConditionIndex.kamae;
			}else if(_targetPac.actOr){
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.@is];
				_pcCurrentConditionNum = (int)patternConditionIndex.@is;
			}else if(_targetPac.actBrk){
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.stop];
				_pcCurrentConditionNum = (int)patternConditionIndex.stop;
			}else if(_targetPac.actJkr){
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.jact];
				_pcCurrentConditionNum = (int)patternConditionIndex.jAct;
			}else{
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.none];
				_pcCurrentConditionNum = (int)patternConditionIndex.none;
			}
		}
		// Both start/end value fields are shown first. They are hidden again only for motor M10_02
		// in the machine editor or M01_02 in the weapon editor.
		_pcStartAndEndObj[0].SetActive(true);
		_pcStartAndEndObj[1].SetActive(true);
		if(commonVariables._currentPlace == (int)places.asmMachine){
			// Substring(0, 6) needs the part name to be at least six characters long.
			if(_targetPac.name.Substring(0, 6) == "M10_02"){
				_pcStartAndEndObj[0].SetActive(false);
				_pcStartAndEndObj[1].SetActive(false);
			}
		}else{
			if(_targetPac.name.Substring(0, 6) == "M01_02"){
				_pcStartAndEndObj[0].SetActive(false);
				_pcStartAndEndObj[1].SetActive(false);
			}
		}
		// Only the motor window stays open. The other two config windows are closed so that only
		// one shows at a time.
		_partsConfigWindow2.SetActive(false);
        _partsConfigWindowAst.SetActive(false);
        _partsConfigWindow.SetActive(true);
	}

	/// <summary>
	/// Moves the selected condition one step down. It stops at the none entry of the open editor.
	/// The motor's flags are cleared and then only the flags for the new condition are set, so the
	/// part always has that single condition.
	/// </summary>
	public void pcColumn01Left(){
		if(commonVariables._currentPlace == (int)places.asmMachine){
			// Decrementing only while above noneasm keeps the index from going below the machine
			// list's first entry.
			if(_pcCurrentConditionNum > (int)patternConditionIndex.noneasm) _pcCurrentConditionNum--;
			if(_pcCurrentConditionNum == (int)patternConditionIndex.noneasm){
				resetPartsAnimCondition();
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.none];
			}else if(_pcCurrentConditionNum == (int)patternConditionIndex.boost){
				resetPartsAnimCondition();
				_targetPac.actBst = true;
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.boost];
			}else if(_pcCurrentConditionNum == (int)patternConditionIndex.alwaysasm){
				resetPartsAnimCondition();
				_targetPac.actAlways = true;
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.always];
			}else if(_pcCurrentConditionNum == (int)patternConditionIndex.isasm){
				resetPartsAnimCondition();
				_targetPac.actOr = true;
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.@is];
			}else if(_pcCurrentConditionNum == (int)patternConditionIndex.stopasm){
				resetPartsAnimCondition();
				_targetPac.actBrk = true;
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.stop];
			}else if(_pcCurrentConditionNum == (int)patternConditionIndex.reloadLasm){
				resetPartsAnimCondition();
				_targetPac.actReload = true;
				_targetPac.isLeft = true;
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.reloadL];
			}else if(_pcCurrentConditionNum == (int)patternConditionIndex.reloadRasm){
				resetPartsAnimCondition();
				_targetPac.actReload = true;
				_targetPac.isRight = true;
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.reloadR];
			}else if(_pcCurrentConditionNum == (int)patternConditionIndex.fireLasm){
				resetPartsAnimCondition();
				_targetPac.actFire = true;
				_targetPac.isLeft = true;
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.fireL];
			}else if(_pcCurrentConditionNum == (int)patternConditionIndex.fireRasm){
				resetPartsAnimCondition();
				_targetPac.actFire = true;
				_targetPac.isRight = true;
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.fireR];
			}else if(_pcCurrentConditionNum == (int)patternConditionIndex.kamaeLasm){
				resetPartsAnimCondition();
				_targetPac.actKamae = true;
				_targetPac.isLeft = true;
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.kamaeL];
			}else if(_pcCurrentConditionNum == (int)patternConditionIndex.kamaeRasm){
				resetPartsAnimCondition();
				_targetPac.actKamae = true;
				_targetPac.isRight = true;
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.kamaeR];
			}else if(_pcCurrentConditionNum == (int)patternConditionIndex.jActAsm){
				resetPartsAnimCondition();
				_targetPac.actJkr = true;
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.jact];
			}
		}else{
			// In the weapon list, single-sided conditions set isLeft, matching how
			// openMjointConfig reads them.
			if(_pcCurrentConditionNum > (int)patternConditionIndex.none) _pcCurrentConditionNum--;
			if(_pcCurrentConditionNum == (int)patternConditionIndex.none){
				resetPartsAnimCondition();
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.none];
			}else if(_pcCurrentConditionNum == (int)patternConditionIndex.boost){
				resetPartsAnimCondition();
				_targetPac.actBst = true;
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.boost];
			}else if(_pcCurrentConditionNum == (int)patternConditionIndex.reload){
				resetPartsAnimCondition();
				_targetPac.isLeft = true;
				_targetPac.actReload = true;
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.reload];
			}else if(_pcCurrentConditionNum == (int)patternConditionIndex.always){
				resetPartsAnimCondition();
				_targetPac.actAlways = true;
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.always];
			}else if(_pcCurrentConditionNum == (int)patternConditionIndex.fire){
				resetPartsAnimCondition();
				_targetPac.isLeft = true;
				_targetPac.actFire = true;
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.fire];
			}else if(_pcCurrentConditionNum == (int)patternConditionIndex.kamae){
				resetPartsAnimCondition();
				_targetPac.isLeft = true;
				_targetPac.actKamae = true;
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.kamae];
			}else if(_pcCurrentConditionNum == (int)patternConditionIndex.@is){
				resetPartsAnimCondition();
				_targetPac.actOr = true;
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.@is];
			}else if(_pcCurrentConditionNum == (int)patternConditionIndex.stop){
				resetPartsAnimCondition();
				_targetPac.actBrk = true;
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.stop];
			}else if(_pcCurrentConditionNum == (int)patternConditionIndex.jAct){
				resetPartsAnimCondition();
				_targetPac.actJkr = true;
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.jact];
			}
		}
	}


	/// <summary>
	/// Moves the selected condition one step up. It stops at the jAct entry of the open editor.
	/// Each step has the same clear-then-set effect as pcColumn01Left.
	/// </summary>
	public void pcColumn01Right(){
		if(commonVariables._currentPlace == (int)places.asmMachine){
			// Incrementing only while below jActAsm keeps the index from going past the machine
			// list's last entry.
			if(_pcCurrentConditionNum < (int)patternConditionIndex.jActAsm) _pcCurrentConditionNum++;
			if(_pcCurrentConditionNum == (int)patternConditionIndex.noneasm){
				resetPartsAnimCondition();
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.none];
			}else if(_pcCurrentConditionNum == (int)patternConditionIndex.boost){
				resetPartsAnimCondition();
				_targetPac.actBst = true;
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.boost];
			}else if(_pcCurrentConditionNum == (int)patternConditionIndex.alwaysasm){
				resetPartsAnimCondition();
				_targetPac.actAlways = true;
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.always];
			}else if(_pcCurrentConditionNum == (int)patternConditionIndex.isasm){
				resetPartsAnimCondition();
				_targetPac.actOr = true;
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.@is];
			}else if(_pcCurrentConditionNum == (int)patternConditionIndex.stopasm){
				resetPartsAnimCondition();
				_targetPac.actBrk = true;
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.stop];
			}else if(_pcCurrentConditionNum == (int)patternConditionIndex.reloadLasm){
				resetPartsAnimCondition();
				_targetPac.actReload = true;
				_targetPac.isLeft = true;
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.reloadL];
			}else if(_pcCurrentConditionNum == (int)patternConditionIndex.reloadRasm){
				resetPartsAnimCondition();
				_targetPac.actReload = true;
				_targetPac.isRight = true;
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.reloadR];
			}else if(_pcCurrentConditionNum == (int)patternConditionIndex.fireLasm){
				resetPartsAnimCondition();
				_targetPac.actFire = true;
				_targetPac.isLeft = true;
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.fireL];
			}else if(_pcCurrentConditionNum == (int)patternConditionIndex.fireRasm){
				resetPartsAnimCondition();
				_targetPac.actFire = true;
				_targetPac.isRight = true;
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.fireR];
			}else if(_pcCurrentConditionNum == (int)patternConditionIndex.kamaeLasm){
				resetPartsAnimCondition();
				_targetPac.actKamae = true;
				_targetPac.isLeft = true;
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.kamaeL];
			}else if(_pcCurrentConditionNum == (int)patternConditionIndex.kamaeRasm){
				resetPartsAnimCondition();
				_targetPac.actKamae = true;
				_targetPac.isRight = true;
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.kamaeR];
			}else if(_pcCurrentConditionNum == (int)patternConditionIndex.jActAsm){
				resetPartsAnimCondition();
				_targetPac.actJkr = true;
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.jact];
			}
		}else{
			// The weapon list stops at jAct.
			if(_pcCurrentConditionNum < (int)patternConditionIndex.jAct) _pcCurrentConditionNum++;
			if(_pcCurrentConditionNum == (int)patternConditionIndex.none){
				resetPartsAnimCondition();
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.none];
			}else if(_pcCurrentConditionNum == (int)patternConditionIndex.boost){
				resetPartsAnimCondition();
				_targetPac.actBst = true;
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.boost];
			}else if(_pcCurrentConditionNum == (int)patternConditionIndex.reload){
				resetPartsAnimCondition();
				_targetPac.isLeft = true;
				_targetPac.actReload = true;
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.reload];
			}else if(_pcCurrentConditionNum == (int)patternConditionIndex.always){
				resetPartsAnimCondition();
				_targetPac.actAlways = true;
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.always];
			}else if(_pcCurrentConditionNum == (int)patternConditionIndex.fire){
				resetPartsAnimCondition();
				_targetPac.isLeft = true;
				_targetPac.actFire = true;
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.fire];
			}else if(_pcCurrentConditionNum == (int)patternConditionIndex.kamae){
				resetPartsAnimCondition();
				_targetPac.isLeft = true;
				_targetPac.actKamae = true;
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.kamae];
			}else if(_pcCurrentConditionNum == (int)patternConditionIndex.@is){
				resetPartsAnimCondition();
				_targetPac.actOr = true;
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.@is];
			}else if(_pcCurrentConditionNum == (int)patternConditionIndex.stop){
				resetPartsAnimCondition();
				_targetPac.actBrk = true;
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.stop];
			}else if(_pcCurrentConditionNum == (int)patternConditionIndex.jAct){
				resetPartsAnimCondition();
				_targetPac.actJkr = true;
				_pcCondition.text = _conditionTexts[(int)patternConditionIndex.jact];
			}
		}
	}

	/// <summary>
	/// Clears every trigger and side flag on the motor being edited. The picker calls it before
	/// setting a new condition, so no flag from the old condition is left behind.
	/// </summary>
	void resetPartsAnimCondition(){
		_targetPac.isLeft = false;
		_targetPac.isRight = false;
		_targetPac.actOr = false;
		_targetPac.actKamae = false;
		_targetPac.actFire = false;
		_targetPac.actAlways = false;
		_targetPac.actReload = false;
		_targetPac.actBst = false;
		_targetPac.actBrk = false;
		_targetPac.actJkr = false;
	}
}
