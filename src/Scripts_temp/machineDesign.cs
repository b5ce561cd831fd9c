/*
 * Builds the part-detail panel and runs the save and load flows for designed machines and weapon
 * cores. openPartsDetail reads commonVariables._currentOnMousePartsName and _currentPlace. It
 * spawns a preview copy of the part and writes a colour-tagged stat list in the language chosen by
 * config._language. saveCurrently or loadCurrently opens a confirmation tween and records the mode
 * in _svSorL (false for save, true for load). svCurrentlyPre and svCurrently then read _svSorL to
 * pick the next step. The save/load coroutines clear commonVariables._markerReady and wait until
 * other code sets it again, then either rebuild and serialise the design into slot keys and reload
 * a scene, or hand off to a loader.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class machineDesign : MonoBehaviour {

	/// <summary>
	/// Rebuilds the detail panel from scratch on each call. It destroys the previous preview,
	/// instantiates the hovered part, and places it at the part's own thumbnail position, rotation
	/// and size. It then builds one text string: the localized description followed by either core
	/// stats (when _currentPlace is 3) or weave stats (any other place). The panel root is shown
	/// only after the text is assigned.
	/// </summary>
	void openPartsDetail(){
		// Removing the previous preview keeps only one detail object under the pivot; Unity's
		// Destroy takes effect at the end of the frame, not immediately.
		if (_detailObj != null) {
			Destroy (_detailObj);
		}
		// Places 4 and above are passed to the instantiator as custom (1); lower places pass 0.
		int isCustom = 0;
		if (commonVariables._currentPlace >= 4) {
			isCustom = 1;
		}
		// The zero position and the 180° yaw set here are placeholders; both are replaced below
		// from the part's _sumbPos and _sumbRot.
		_detailObj = Instantiate (ModPartManagment.ResourceInstantiator (commonVariables._currentOnMousePartsName, isCustom), Vector3.zero, Quaternion.Euler (0f, 180f, 0f)) as GameObject;
		// Sets layer 25 on the whole hierarchy, not just the root, so child meshes follow the same
		// layer as the root.
		SetLayerRecursively (_detailObj, 25);
		// Assigning transform.parent keeps the world pose, so the position set on the next lines
		// is still a world position.
		_detailObj.transform.parent = _detailObjPivot.transform;

		// The hovered name needs at least three characters here; a name starting with "pre" shows
		// the no-image label, and any other name hides it.
		if (commonVariables._currentOnMousePartsName.Substring (0, 3) == "pre") {
			_noImageText.SetActive (true);
		} else {
			_noImageText.SetActive (false);
		}

		// Keeps the name of the part now shown in the panel.
		_detailNameBack = commonVariables._currentOnMousePartsName;

		partsData _detailPartsData = _detailObj.GetComponent<partsData> ();

		_detailObj.transform.position = _detailPartsData._sumbPos;
		// Adds 180° to the stored Y rotation to match the half-turn applied at instantiation; X
		// and Z are used as stored.
		_detailObj.transform.rotation = Quaternion.Euler (_detailPartsData._sumbRot.x, _detailPartsData._sumbRot.y + 180f, _detailPartsData._sumbRot.z);

		// Viewport rect in normalized screen units: starts at 37.5% across and 74.5% up, 14.8%
		// wide and 18% high.
		_detailCamera.GetComponent<Camera> ().rect = new Rect (0.375f, 0.745f, 0.148f, 0.18f);
		_detailCamera.GetComponent<Camera> ().orthographicSize = _detailPartsData._sumbSize;
		_detailName.text = _detailPartsData._partName;

		// Japanese text is the default; languages 1 to 4 replace it, and any other language value
		// keeps the Japanese text.
		string detailTextSource = _detailPartsData._partDetailJP;
		if (config._language == 1) {
			detailTextSource = _detailPartsData._partDetailEn;
		} else if (config._language == 2) {
			detailTextSource = _detailPartsData._partsDetailCt;
		} else if (config._language == 3) {
			detailTextSource = _detailPartsData._partsDetailCs;
		} else if (config._language == 4) {
			detailTextSource = _detailPartsData._partsDetailKr;
		}
			
		//コア用詳細情報読み込み
		if (commonVariables._currentPlace == 3) {
			// Core total: eleven core stats are summed and then scaled once by _pbWeight;
			// absorbEnergy is not part of the sum. Example: armor 10, maxSpeed -4, all others 0,
			// _pbWeight 2 gives (10 - 4) × 2 = 12, shown as "+ 12".
			float statusSum = (_detailPartsData._armor 
				+ _detailPartsData._energyCapcity 
				+ _detailPartsData._generation 
				+ _detailPartsData._processing 
				+ _detailPartsData._lockRange 
				+ _detailPartsData._maxSpeed 
				+ _detailPartsData._maxWeight 
				+ _detailPartsData._corneringForce 
				+ _detailPartsData._bstForce 
				+ _detailPartsData._sbstForce 
				+ _detailPartsData._etc) * config._pbWeight;

			// Each displayed core stat is the part's raw value times its own config multiplier;
			// the assist price is used unscaled.
			float tmpMW = config._pbMaxWeight * _detailPartsData._maxWeight;
			float tmpAR = config._pbArmor * _detailPartsData._armor;
			float tmpEC = config._pbEnergyCapcity * _detailPartsData._energyCapcity;
			float tmpMS = config._pbMaxSpeed * _detailPartsData._maxSpeed;
			float tmpGEN = config._pbGeneration * _detailPartsData._generation;
			float tmpPROC = config._pbProcessing * _detailPartsData._processing;
			float tmpLOCK = config._pbLockRange * _detailPartsData._lockRange;
			float tmpBST = config._pbBstForce * _detailPartsData._bstForce;
			float tmpSBST = config._pbSbstForce * _detailPartsData._sbstForce;
			float tmpCF = config._pbCorneringForce * _detailPartsData._corneringForce;
			float tmpNRG = config._pbAbsorbEn * _detailPartsData._absorbEnergy;
			float tmpPrice = _detailPartsData._assistPrice;

			assistSystem _detailAssistSystem = null;
			// The assist component is fetched only for usable assists. It is read later only
			// inside the _isUsableAst branch, so it is never used while null.
			if (_detailPartsData._isUsableAst) {
				// アシストパーツの場合リロード情報などを取得
				_detailAssistSystem = _detailPartsData.GetComponent<assistSystem> ();
			}

			// Label table chosen with the same language rule as the description; the indices used
			// below (0 to 10 and 24) must exist in every table.
			_detailParamText = _detailParamTextJP;
			if (config._language == 1) {
				_detailParamText = _detailParamTextEN;
			} else if (config._language == 2) {
				_detailParamText = _detailParamTextCT;
			} else if (config._language == 3) {
				_detailParamText = _detailParamTextCS;
			} else if (config._language == 4) {
				_detailParamText = _detailParamTextKR;
			}
			// A blank line separates the description from the stat list.
			detailTextSource += "\n\n";
			// Display rule used for every stat line: positive values are blue with an explicit "+
			// ", negative values are red and carry their own minus sign, and exactly zero adds no
			// line. A value such as 0.3 still passes the > 0 test and prints "+ 0" after rounding.
			if (statusSum > 0f) {
				detailTextSource += _detailParamText [0] + "[00ccff]+ " + Mathf.RoundToInt (statusSum) + "[-]\n";
			} else if (statusSum < 0f) {
				detailTextSource += _detailParamText [0] + "[ff0000] " + Mathf.RoundToInt (statusSum) + "[-]\n";
			}

			if (tmpAR > 0f) {
				detailTextSource += _detailParamText [1] + "[00ccff]+ " + Mathf.RoundToInt (tmpAR) + "[-]\n";
			} else if (tmpAR < 0f) {
				detailTextSource += _detailParamText [1] + "[ff0000] " + Mathf.RoundToInt (tmpAR) + "[-]\n";
			}

			if (tmpMW > 0f) {
				detailTextSource += _detailParamText [2] + "[00ccff]+ " + Mathf.RoundToInt (tmpMW) + "[-]\n";
			} else if (tmpMW < 0f) {
				detailTextSource += _detailParamText [2] + "[ff0000] " + Mathf.RoundToInt (tmpMW) + "[-]\n";
			}

			if (tmpEC > 0f) {
				detailTextSource += _detailParamText [3] + "[00ccff]+ " + Mathf.RoundToInt (tmpEC) + "[-]\n";
			} else if (tmpEC < 0f) {
				detailTextSource += _detailParamText [3] + "[ff0000] " + Mathf.RoundToInt (tmpEC) + "[-]\n";
			}

			if (tmpMS > 0f) {
				detailTextSource += _detailParamText [4] + "[00ccff]+ " + Mathf.RoundToInt (tmpMS) + "[-]\n";
			} else if (tmpMS < 0f) {
				detailTextSource += _detailParamText [4] + "[ff0000] " + Mathf.RoundToInt (tmpMS) + "[-]\n";
			}

			if (tmpGEN > 0f) {
				detailTextSource += _detailParamText [5] + "[00ccff]+ " + Mathf.RoundToInt (tmpGEN) + "[-]\n";
			} else if (tmpGEN < 0f) {
				detailTextSource += _detailParamText [5] + "[ff0000] " + Mathf.RoundToInt (tmpGEN) + "[-]\n";
			}

			if (tmpPROC > 0f) {
				detailTextSource += _detailParamText [6] + "[00ccff]+ " + Mathf.RoundToInt (tmpPROC) + "[-]\n";
			} else if (tmpPROC < 0f) {
				detailTextSource += _detailParamText [6] + "[ff0000] " + Mathf.RoundToInt (tmpPROC) + "[-]\n";
			}

			if (tmpLOCK > 0f) {
				detailTextSource += _detailParamText [7] + "[00ccff]+ " + Mathf.RoundToInt (tmpLOCK) + "[-]\n";
			} else if (tmpLOCK < 0f) {
				detailTextSource += _detailParamText [7] + "[ff0000] " + Mathf.RoundToInt (tmpLOCK) + "[-]\n";
			}

			if (tmpBST > 0f) {
				detailTextSource += _detailParamText [8] + "[00ccff]+ " + Mathf.RoundToInt (tmpBST) + "[-]\n";
			} else if (tmpBST < 0f) {
				detailTextSource += _detailParamText [8] + "[ff0000] " + Mathf.RoundToInt (tmpBST) + "[-]\n";
			}

			if (tmpSBST > 0f) {
				detailTextSource += _detailParamText [9] + "[00ccff]+ " + Mathf.RoundToInt (tmpSBST) + "[-]\n";
			} else if (tmpSBST < 0f) {
				detailTextSource += _detailParamText [9] + "[ff0000] " + Mathf.RoundToInt (tmpSBST) + "[-]\n";
			}

			if (tmpCF > 0f) {
				detailTextSource += _detailParamText [10] + "[00ccff]+ " + Mathf.RoundToInt (tmpCF) + "[-]\n";
			} else if (tmpCF < 0f) {
				detailTextSource += _detailParamText [10] + "[ff0000] " + Mathf.RoundToInt (tmpCF) + "[-]\n";
			}

			// Energy absorption uses label 24 and a percent suffix; the other core stats use
			// labels 1 to 10.
			if (tmpNRG > 0f) {
				detailTextSource += _detailParamText [24] + "[00ccff]+ " + Mathf.RoundToInt (tmpNRG) + "%[-]\n";
			} else if (tmpNRG < 0f) {
				detailTextSource += _detailParamText [24] + "[ff0000] " + Mathf.RoundToInt (tmpNRG) + "%[-]\n";
			}

			// The assist block is added only while a mod is running. Passive assists are checked
			// first, so a part flagged both passive and usable shows only the passive block.
			if (ModEngine._runningMod) {
				if (_detailPartsData._isPassiveAssist == 1) {
					// 受動アシストシステムが搭載されている
					if (_detailPartsData._isJkr) {
						// ジョーカー専用アシストシステム
						detailTextSource += "\n[[ff0000]JKR SYSTEM DATA[-]]\n" 
							+ ModLocalization.LocalizationEditor (34)
							+ ": [ff0000]???[-]\n" 
							+ ModLocalization.LocalizationEditor (20)
							+ ": [ff0000]???[-]\n"
							+ ModLocalization.LocalizationEditor (30)
							+ ": [ff0000]???[-]\n" 
							+ ModLocalization.LocalizationEditor (19)
							+ ": [ff0000]???[-]\n";
					} else {
						// 通常の受動アシストシステム
						detailTextSource += "\n[[fbff7d]" + ModLocalization.LocalizationEditor (32) + "[-]]\n" 
							+ ModLocalization.LocalizationEditor (34)
							+ ": [fbff7d]+ 1[-]\n" 
							+ ModLocalization.LocalizationEditor (20)
							+ ": [fbff7d]+ " + tmpPrice.ToString () + "[-]\n";
					}
				} else if(_detailPartsData._isUsableAst) {
					// 使用可能なアシストシステムが搭載されている
					detailTextSource += "\n[[aeff80]" + ModLocalization.LocalizationEditor (31) + "[-]]\n" 
						+ ModLocalization.LocalizationEditor (34) 
						+ ": [aeff80]+ 1[-]\n" 
						+ ModLocalization.LocalizationEditor (20) 
						+ ": [aeff80]+ " + tmpPrice.ToString() + "[-]\n";
					// Reload time is shown only from 0.1 s upward; shorter values add no line.
					if (_detailAssistSystem._reloadTime >= 0.1f) {
						detailTextSource += ModLocalization.LocalizationEditor (30) + ": " + "[aeff80]" + _detailAssistSystem._reloadTime + "s[-]\n";
					}
					// A use count of 99 is shown as ∞, zero adds no line, and any other count is
					// printed as is.
					if (_detailAssistSystem._usableNum == 99) {
						detailTextSource += ModLocalization.LocalizationEditor (19) + ":" + "[aeff80] ∞[-]\n";
					} else if (_detailAssistSystem._usableNum != 0) {
						detailTextSource += ModLocalization.LocalizationEditor (19) + ": " + "[aeff80]" + _detailAssistSystem._usableNum + "[-]\n";
					}

				}
			}

		} else {

			//織り込み用詳細情報読み込み
			float statusSum = 
				(_detailPartsData._wArmor
				+ _detailPartsData._wCapacity
				+ _detailPartsData._wCooling
				+ _detailPartsData._wEtc
				+ _detailPartsData._wGeneration
				+ _detailPartsData._wAddSpd
				+ _detailPartsData._wAddTime
				+ _detailPartsData._wAddWeight) * config._wbWeight;
			
			// Weave total: eight weave values (including the add-speed, add-time and add-weight
			// values, but not add-power) are summed and scaled once by _wbWeight. Only armor,
			// capacity, cooling and generation also get their own scaled lines here.
			float tmpWA = _detailPartsData._wArmor * config._wbArmor;
			float tmpWE = _detailPartsData._wCapacity * config._wbCapacity;
			float tmpWC = _detailPartsData._wCooling * config._wbCooling;
			float tmpWG = _detailPartsData._wGeneration * config._wbGeneration;

			// Same language selection as the core branch; the weave lines use labels 0, 1, 3, 5
			// and 11 to 25.
			_detailParamText = _detailParamTextJP;
			if (config._language == 1) {
				_detailParamText = _detailParamTextEN;
			} else if (config._language == 2) {
				_detailParamText = _detailParamTextCT;
			} else if (config._language == 3) {
				_detailParamText = _detailParamTextCS;
			} else if (config._language == 4) {
				_detailParamText = _detailParamTextKR;
			}
			detailTextSource += "\n\n";
			if (statusSum > 0f) {
				detailTextSource += _detailParamText [0] + "[00ccff]+ " + Mathf.RoundToInt (statusSum) + "[-]\n";
			} else if (statusSum < 0f) {
				detailTextSource += _detailParamText [0] + "[ff0000] " + Mathf.RoundToInt (statusSum) + "[-]\n";
			}

			if (tmpWA > 0f) {
				detailTextSource += _detailParamText [1] + "[00ccff]+ " + Mathf.RoundToInt (tmpWA) + "[-]\n";
			} else if (tmpWA < 0f) {
				detailTextSource += _detailParamText [1] + "[ff0000] " + Mathf.RoundToInt (tmpWA) + "[-]\n";
			}

			if (tmpWE > 0f) {
				detailTextSource += _detailParamText [3] + "[00ccff]+ " + Mathf.RoundToInt (tmpWE) + "[-]\n";
			} else if (tmpWE < 0f) {
				detailTextSource += _detailParamText [3] + "[ff0000] " + Mathf.RoundToInt (tmpWE) + "[-]\n";
			}

			if (tmpWG > 0f) {
				detailTextSource += _detailParamText [5] + "[00ccff]+ " + Mathf.RoundToInt (tmpWG) + "[-]\n";
			} else if (tmpWG < 0f) {
				detailTextSource += _detailParamText [5] + "[ff0000] " + Mathf.RoundToInt (tmpWG) + "[-]\n";
			}

			if (tmpWC > 0f) {
				detailTextSource += _detailParamText [15] + "[00ccff]+ " + Mathf.RoundToInt (tmpWC) + "[-]\n";
			} else if (tmpWC < 0f) {
				detailTextSource += _detailParamText [15] + "[ff0000] " + Mathf.RoundToInt (tmpWC) + "[-]\n";
			}

			// Heat and usage use inverted colours: a positive value is red and a negative value is
			// blue. Both are shown unscaled.
			if (_detailPartsData._wHeat > 0) {
				detailTextSource += _detailParamText [16] + "[ff0000]+ " + Mathf.RoundToInt (_detailPartsData._wHeat) + "[-]\n";
			} else if (_detailPartsData._wHeat < 0) {
				detailTextSource += _detailParamText [16] + "[00ccff] " + Mathf.RoundToInt (_detailPartsData._wHeat) + "[-]\n";
			}

			if (_detailPartsData._wUsage > 0) {
				detailTextSource += _detailParamText [17] + "[ff0000]+ " + Mathf.RoundToInt (_detailPartsData._wUsage) + "[-]\n";
			} else if (_detailPartsData._wUsage < 0) {
				detailTextSource += _detailParamText [17] + "[00ccff] " + Mathf.RoundToInt (_detailPartsData._wUsage) + "[-]\n";
			}

			// Power, speed, bullet size and weight, time and heat coefficient are shown only when
			// positive, without a colour tag.
			if (_detailPartsData._wPow > 0f) {
				detailTextSource += _detailParamText [11] + "[-] " + Mathf.RoundToInt (_detailPartsData._wPow) + "[-]\n";
			}

			if (_detailPartsData._wSpd > 0f) {
				detailTextSource += _detailParamText [12] + "[-] " + Mathf.RoundToInt (_detailPartsData._wSpd) + "[-]\n";
			}

			if (_detailPartsData._wBulletSize > 0f) {
				// "f1" gives one decimal place, so 1.25 prints as 1.2 or 1.3 depending on
				// rounding.
				detailTextSource += _detailParamText [13] + "[-] " + _detailPartsData._wBulletSize.ToString ("f1") + "[-]\n";
			}

			if (_detailPartsData._wBulletWeight > 0f) {
				detailTextSource += _detailParamText [14] + "[-] " + Mathf.RoundToInt (_detailPartsData._wBulletWeight) + "[-]\n";
			}

			if (_detailPartsData._wTime > 0f) {
				detailTextSource += _detailParamText [23] + "[-] " + _detailPartsData._wTime.ToString ("f1") + "s[-]\n";
			}

			if (_detailPartsData._wHeatCoe > 0f) {
				// "p1" multiplies by 100 and appends a percent sign, so a coefficient of 0.25 is
				// shown as 25.0 %.
				detailTextSource += _detailParamText [21] + "[-] " + _detailPartsData._wHeatCoe.ToString ("p1") + "[-]\n";
			}

			// Add-power, add-speed and add-weight are scaled by their config multipliers and shown
			// as percentages. Example: add-power 0.1 with multiplier 2 shows "+ 20.0 %".
			if (_detailPartsData._wAddPow > 0) {
				detailTextSource += _detailParamText [18] + "[00ccff]+ " + (_detailPartsData._wAddPow * config._wbAddPow).ToString ("p1") + "[-]\n";
			} else if(_detailPartsData._wAddPow < 0){
				detailTextSource += _detailParamText [18] + "[ff0000] " + (_detailPartsData._wAddPow * config._wbAddPow).ToString ("p1") + "[-]\n";
			}

			if (_detailPartsData._wAddSpd > 0) {
				detailTextSource += _detailParamText [19] + "[00ccff]+ " + (_detailPartsData._wAddSpd * config._wbAddSpd).ToString ("p1") + "[-]\n";
			} else if(_detailPartsData._wAddSpd < 0){
				detailTextSource += _detailParamText [19] + "[ff0000] " + (_detailPartsData._wAddSpd * config._wbAddSpd).ToString ("p1") + "[-]\n";
			}

			if (_detailPartsData._wAddWeight > 0) {
				detailTextSource += _detailParamText [20] + "[00ccff]+ " + (_detailPartsData._wAddWeight * config._wbAddWeight).ToString ("p1") + "[-]\n";
			} else if(_detailPartsData._wAddWeight < 0){
				detailTextSource += _detailParamText [20] + "[ff0000] " + (_detailPartsData._wAddWeight * config._wbAddWeight).ToString ("p1") + "[-]\n";
			}

			if (_detailPartsData._wAddTime > 0) {
				// Add-time is scaled like the others but printed in seconds with one decimal
				// place.
				detailTextSource += _detailParamText [22] + "[00ccff]+ " + (_detailPartsData._wAddTime * config._wbAddTime).ToString ("f1") + "s[-]\n";
			} else if(_detailPartsData._wAddTime < 0){
				detailTextSource += _detailParamText [22] + "[ff0000] " + (_detailPartsData._wAddTime * config._wbAddTime).ToString ("f1") + "s[-]\n";
			}

			// Only one homing line is written. Semi-homing wins over full homing, which wins over
			// scope homing, when several are set.
			if (_detailPartsData._wHomingHalf > 0) {
				detailTextSource += _detailParamText [25] + "[00ccff]Semi-Homing[-]\n";
			} else if (_detailPartsData._wHomingFull > 0) {
				detailTextSource += _detailParamText [25] + "[00ccff]Full Homing[-]\n";
			} else if(_detailPartsData._wHomingScope > 0){
				detailTextSource += _detailParamText [25] + "[ffcb21]Special[-]\n";
			}
		}
		// The text is assigned before the panel is activated, so the panel shows with its content
		// already filled in.
		_detailMainText.text = detailTextSource;
		_detailRoot.SetActive (true);

	}

	// parts 保存系 ///////////////////////////////////////////////////////////////
	public void saveCurrently(){
		// Slot 0 opens no dialog. Otherwise the confirmation tween plays and _svSorL is set to
		// false so the confirm step saves. Language values outside 0 to 4 leave the label text
		// unchanged.
		if (commonVariables._currentSelectedSaveSlot != 0) {
			_svConfirmTw.PlayForward ();
			_svSorL = false;
			if (config._language == 0) {
				_svComfirmLabel.text = _svTextsJP [0];
			} else if (config._language == 1) {
				_svComfirmLabel.text = _svTextsEN [0];
			} else if (config._language == 2) {
				_svComfirmLabel.text = _svTextsCT [0];
			} else if (config._language == 3) {
				_svComfirmLabel.text = _svTextsCS [0];
			} else if (config._language == 4) {
				_svComfirmLabel.text = _svTextsKR [0];
			}
		}
	}

	/// <summary>
	/// Opens the load confirmation only when the chosen slot already holds data. Places 4 and above
	/// read weapon-slot name keys, other places read machine keys, and custom data uses
	/// _customDataSlot instead of the selected slot. If no case matches, sound effect 2 plays and
	/// no dialog opens.
	/// </summary>
	public void loadCurrently(){
		string target = string.Empty;

		if (commonVariables._currentPlace >= 4) {
			if (ModSaveData._isCustomData) {
				// Example: custom slot 3 at place 4 gives the key "wepSlot_3_name"; normal slot 2
				// at place 1 gives "slot_2_machine".
				target = "wepSlot_" + ModSaveData._customDataSlot + "_name";
			} else {
				target = "wepSlot_" + commonVariables._currentSelectedSaveSlot + "_name";
			}
		} else {
			if (ModSaveData._isCustomData) {
				target = "slot_" + ModSaveData._customDataSlot + "_machine";
			} else {
				target = "slot_" + commonVariables._currentSelectedSaveSlot + "_machine";
			}
		}

		// Both a missing key and a stored "none" count as an empty slot, because "none" is also
		// the default returned by the lookup.
		if (!ModSaveData._isCustomData && commonVariables._currentSelectedSaveSlot != 0 && SaveData.GetString (target, "none") != "none") {
			_svConfirmTw.PlayForward ();
			_svSorL = true;
			if (config._language == 0) {
				_svComfirmLabel.text = _svTextsJP [1];
			} else if (config._language == 1) {
				_svComfirmLabel.text = _svTextsEN [1];
			} else if (config._language == 2) {
				_svComfirmLabel.text = _svTextsCT [1];
			} else if (config._language == 3) {
				_svComfirmLabel.text = _svTextsCS [1];
			} else if (config._language == 4) {
				_svComfirmLabel.text = _svTextsKR [1];
			}
		} else if (commonVariables._currentPlace >= 4 && ModSaveData._isCustomData && ModSaveData.GetStringCustomWeapon (target, "none") != "none") {
			_svConfirmTw.PlayForward ();
			_svSorL = true;
			if (config._language == 0) {
				_svComfirmLabel.text = _svTextsJP [1];
			} else if (config._language == 1) {
				_svComfirmLabel.text = _svTextsEN [1];
			} else if (config._language == 2) {
				_svComfirmLabel.text = _svTextsCT [1];
			} else if (config._language == 3) {
				_svComfirmLabel.text = _svTextsCS [1];
			} else if (config._language == 4) {
				_svComfirmLabel.text = _svTextsKR [1];
			}
		} else if (ModSaveData._isCustomData && ModSaveData.GetStringCustomMachine (target, "none") != "none") {
			_svConfirmTw.PlayForward ();
			_svSorL = true;
			if (config._language == 0) {
				_svComfirmLabel.text = _svTextsJP [1];
			} else if (config._language == 1) {
				_svComfirmLabel.text = _svTextsEN [1];
			} else if (config._language == 2) {
				_svComfirmLabel.text = _svTextsCT [1];
			} else if (config._language == 3) {
				_svComfirmLabel.text = _svTextsCS [1];
			} else if (config._language == 4) {
				_svComfirmLabel.text = _svTextsKR [1];
			}
		}else {
			SoundManager.Instance.PlaySE (2);
		}
	}

	/// <summary>
	/// Saving at place 4 or higher opens the weapon rename box first; loading, or saving at a lower
	/// place, goes straight to svCurrently.
	/// </summary>
	public void svCurrentlyPre(){
		if (commonVariables._currentPlace >= 4 && !_svSorL) {
			// コアのカスタム保存時は名前入力
			_buildUI.showRenameBoxWep ();
		} else {
			svCurrently ();
		}
	}

	/// <summary>
	/// The mode captured earlier in _svSorL (true for load) is passed to the build coroutine chosen
	/// by place, and the confirmation tween is then reversed.
	/// </summary>
	public void svCurrently(){
		if (commonVariables._currentPlace >= 4) {
			StartCoroutine (buildWepCoroutine(_svSorL));
		} else {
			StartCoroutine (buildSaveCoroutine(_svSorL));
		}
		_svConfirmTw.PlayReverse();
	}

	/// <summary>
	/// Machine save/load sequence. It clears _markerReady, waits two frame ends, and sets the
	/// small-part flag to the load flag. In save mode it spawns a machine from the "preMachine"
	/// resource, waits for the markers, and runs the CPU setup. It then folds the tilemap into a
	/// timeline, writes four slot keys, and reloads the machineDesigner scene. In load mode it
	/// waits for the markers and calls the builder UI's loader.
	/// </summary>
	IEnumerator saveAndLoad(bool _isLoad)
	{
		commonVariables._markerReady = false;

		yield return new WaitForEndOfFrame ();

		commonVariables._currentSelectPartsIsSmall = _isLoad;

		yield return new WaitForEndOfFrame ();

		if (!_isLoad) {
			// セーブ動作
			UnityEngine.Object obj = Resources.Load ("preMachine");
			// Spawned at a fixed position with no rotation and renamed "TempMachine". Its guide
			// marker shows the target object, has markers disabled, and is flagged as a machine.
			GameObject machine = Instantiate (obj, new Vector3 (0.17f, 0f, 0.025f), Quaternion.Euler (0f, 0f, 0f)) as GameObject;
			partsData data = machine.GetComponent<partsData> ();
			machine.GetComponentInChildren<guideMarkerManager> ()._targetObj.SetActive (true);
			machine.GetComponentInChildren<guideMarkerManager> ()._markerEnable = false;
			machine.GetComponentInChildren<guideMarkerManager> ()._isMachine = true;
			machine.name = "TempMachine";

				
			// Blocks until other code sets _markerReady back to true, checking once per frame; it
			// was cleared at the start of this coroutine.
			while (!commonVariables._markerReady) {
				yield return null;
			}

			cpuController cpu = machine.AddComponent<cpuController> ();
			// Awake is called directly before InstallCheck runs; the editor always passes Win32NT
			// as the platform, and builds pass the real OS platform.
			cpu.Awake ();
			IEnumerator e = null;
			if (Application.isEditor) {
				e = cpu.InstallCheck (false, PlatformID.Win32NT, data);
			} else {
				e = cpu.InstallCheck (false, Environment.OSVersion.Platform, data);
			}
			// The returned enumerator is advanced by hand, one step per frame. Values it yields
			// are not handed to Unity, so one of its steps never waits longer than a frame.
			while (e.MoveNext ()) {
				yield return null;
			}
			masterEffect master = machine.AddComponent<masterEffect> ();
			master._isPreview = true;

			// The part's stats are copied into the CPU parameters before BattleInitialize, so
			// initialization sees this part's values rather than earlier ones.
			var _params = cpu._params;
			_params.armorRate = data._armor;
			_params.generatorRate = data._energyCapcity;
			_params.acceleratorRate = data._maxSpeed;
			_params.speedLimitRate = data._maxWeight;
			_params.recoveryRate = data._generation;
			_params.processingTime = data._processing;
			_params.scopeLimitAngle = data._lockRange;
			_params.ebSpeedRate = data._bstForce;
			_params.sebSpeedRate = data._sbstForce;
			_params.rotationSpeedRate = data._corneringForce;
			_params.energyDrainRate = data._absorbEnergy;
			cpu.BattleInitialize ();

			configParams _confParams = machine.AddComponent<configParams> ();

			_confParams.massParamInit ();
			GameObject _timeObj = GameObject.Find ("baseTime");
			GameObject wTimeController = GameObject.Find ("wTimeController");
			Transform exTransform = machine.transform.Find ("ExObjects");

			int j = 0;
			iTween.Pause (_timeObj);
			// Retries each frame until layer 0 of the tilemap data reports Unity layer 25,
			// yielding twice per pass. The counter j is shared with the next loop: at 4000 passes
			// the "isDataBreak" flag is saved as 1, and at 5000 the loop gives up.
			while (_timeObj.GetComponent<tk2dTileMap> ()._baseData.Layers [0].unityLayer != 25) {
				yield return null;
				_timeObj.GetComponent<tk2dTileMap> ()._baseData.Layers [0].unityLayer = 25;
				if (j == 4000) {
					SaveData.SetInt ("isDataBreak", 1);
				}
				j += 1;
				if (j >= 5000) {
					break;
				}
				yield return null;
			}

			// Keeps calling Dispose while renderer data remains, continuing the same j count, so
			// both loops together stop after 5000 passes in all.
			while (_timeObj.GetComponent<tk2dTileMap> ()._hasRendererData) {
				yield return null;
				_timeObj.GetComponent<tk2dTileMap> ().Dispose ();
				if (j == 4000) {
					SaveData.SetInt ("isDataBreak", 1);
				}
				j += 1;
				if (j >= 5000) {
					break;
				}
				yield return null;
			}
			yield return new WaitForEndOfFrame ();
			// The tilemap component is removed only after the end-of-frame wait that follows the
			// dispose loop.
			Destroy (_timeObj.GetComponent<tk2dTileMap> ());
			// The timer text colour is taken from the element colour table indexed by the part's
			// _wPartsType.
			wTimeController.GetComponentInChildren<tk2dTextMesh> ().color = ModElementInfo.elementColor [data._wPartsType];
			iTween.Resume (_timeObj);
			sceneManager._gameTime = 16.45f;

			data.partsFormatter ();
			yield return null;
			data._hitCol.GetComponent<BoxCollider2D> ().enabled = false;
			data._hitCol.SetActive (false);
			data.releaseAllMarker ();

			// ExObjects is moved under baseTime and given an identity local transform; ten frame
			// ends pass before the timeline component is added.
			exTransform.parent = _timeObj.transform;
			exTransform.transform.localPosition = new Vector3 (0f, 0f, 0f);
			exTransform.transform.localScale = new Vector3 (1f, 1f, 1f);
			exTransform.transform.localRotation = Quaternion.Euler (0f, 0f, 0f);
			for (int i = 0; i < 10; i++)
				yield return new WaitForEndOfFrame ();

			ModTimeLineUI timeLineUi = exTransform.gameObject.AddComponent<ModTimeLineUI> ();

			string nameStr = string.Empty;

			// Example: name input "Alpha" in slot 2 writes "slot_2_name" = "Alpha" and
			// "slot_2_machine" = "Alphakai1". A missing input falls back to "noname". For custom
			// data the name key still goes to SaveData, while the other three keys go to the
			// custom machine store.
			if (ModSaveData._isCustomData) {
				nameStr = "slot_" + ModSaveData._customDataSlot + "_name";
				SaveData.SetString (nameStr, SaveData.GetString ("machineNameInput", "noname"));
				ModSaveData.SetStringCustomMachine ("slot_" + ModSaveData._customDataSlot + "_machine", SaveData.GetString ("machineNameInput", "noname") + "kai1");
				ModSaveData.SetStringCustomMachine ("slot_" + ModSaveData._customDataSlot + "_machine_format", SaveData.GetString ("machineNameInput", "noname") + "kai1");
				ModSaveData.SetStringCustomMachine ("slot_" + ModSaveData._customDataSlot + "_machineTransform", JsonUtility.ToJson (_buildUI.partsDataMachinePush ()));
				timeLineUi.setPresetData (ModSaveData._customDataSlot);
			} else {
				nameStr = "slot_" + commonVariables._currentSelectedSaveSlot + "_name";
				SaveData.SetString (nameStr, SaveData.GetString ("machineNameInput", "noname"));
				SaveData.SetString ("slot_" + commonVariables._currentSelectedSaveSlot + "_machine", SaveData.GetString ("machineNameInput", "noname") + "kai1");
				SaveData.SetString ("slot_" + commonVariables._currentSelectedSaveSlot + "_machine_format", SaveData.GetString ("machineNameInput", "noname") + "kai1");
				SaveData.SetString ("slot_" + commonVariables._currentSelectedSaveSlot + "_machineTransform", JsonUtility.ToJson (_buildUI.partsDataMachinePush ()));
				timeLineUi.setPresetData (commonVariables._currentSelectedSaveSlot);
			}

			// A configParams component on ExObjects exports the machine JSON after twenty more
			// frame ends.
			configParams confParams = exTransform.gameObject.AddComponent<configParams> ();

			for (int i = 0; i < 20; i++)
				yield return new WaitForEndOfFrame ();//チェック要追加待機

			confParams.outPutJsonMachine ();

			// The load button's two flags record whether the scene reload came from a normal save
			// (_onSavefilePre) or custom data (_ModCustomMachine). yield break then ends the
			// coroutine after the scene load is requested.
			Destroy (_timeObj);
			Destroy (machine);
			if (!ModSaveData._isCustomData) {
				GameObject.Find ("loadButton").GetComponent<machineLoadButton> ()._onSavefilePre = true;
				GameObject.Find ("loadButton").GetComponent<machineLoadButton> ()._ModCustomMachine = false;
			} else {
				GameObject.Find ("loadButton").GetComponent<machineLoadButton> ()._onSavefilePre = false;
				GameObject.Find ("loadButton").GetComponent<machineLoadButton> ()._ModCustomMachine = true;
			}
			SceneManager.LoadScene ("machineDesigner");
			yield break;

		} else {
			// ロード動作
			while (!commonVariables._markerReady) {
				yield return null;
			}

			// Load mode: once the markers report ready, the design is handed to the builder UI's
			// loader; nothing is saved.
			machineBuilderUI _loader = GameObject.Find ("BuilderUI").GetComponent<machineBuilderUI> ();
			_loader.loadDesignedMachine ();
		}
	}

	/// <summary>
	/// Weapon-core counterpart of saveAndLoad, using the "preCore" resource. If no "core" object
	/// exists, the new part gets the full CPU setup; otherwise its weave values are copied onto the
	/// existing core. It then prepares or reuses the baseTime timeline, writes the four wepSlot
	/// keys with retries, and reloads the weaponDesigner scene.
	/// </summary>
	IEnumerator saveAndLoadWep(bool _isLoad)
	{
		commonVariables._markerReady = false;
		IEnumerator e = null;
		yield return new WaitForEndOfFrame ();

		commonVariables._currentSelectPartsIsSmall = _isLoad;

		yield return new WaitForEndOfFrame ();

		if (!_isLoad) {
			// セーブ動作
			// コア織り込み
			GameObject obj = Instantiate (Resources.Load ("preCore"), new Vector3 (0.17f, 0f, 0.025f), Quaternion.Euler (0f, 0f, 0f)) as GameObject;
			partsData data = obj.GetComponent<partsData> ();

			while (!commonVariables._markerReady) {
				yield return null;
			}

			// The CPU setup below mirrors the machine path and runs only when no "core" object
			// exists yet.
			if (GameObject.Find ("core") == null) {
				cpuController cpu = obj.AddComponent<cpuController> ();
				cpu.Awake ();
				if (Application.isEditor) {
					e = cpu.InstallCheck (false, PlatformID.Win32NT, data);
				} else {
					e = cpu.InstallCheck (false, Environment.OSVersion.Platform, data);
				}

				while (e.MoveNext ()) {
					yield return null;
				}

				var _params = cpu._params;
				_params.armorRate = data._armor;
				_params.generatorRate = data._energyCapcity;
				_params.acceleratorRate = data._maxSpeed;
				_params.speedLimitRate = data._maxWeight;
				_params.recoveryRate = data._generation;
				_params.processingTime = data._processing;
				_params.scopeLimitAngle = data._lockRange;
				_params.ebSpeedRate = data._bstForce;
				_params.sebSpeedRate = data._sbstForce;
				_params.rotationSpeedRate = data._corneringForce;
				_params.energyDrainRate = data._absorbEnergy;
				cpu.BattleInitialize ();
			} else {
				// Copies fifteen weave fields, from _wPartsType to _wTime, so the existing core
				// takes the new part's weapon values while keeping its own core stats.
				partsData coreData = GameObject.Find ("core").GetComponent<partsData> ();

				coreData._wPartsType = data._wPartsType;
				coreData._wLauncher = data._wLauncher;
				coreData._wPow = data._wPow;
				coreData._wSpd = data._wSpd;
				coreData._wBulletSize = data._wBulletSize;
				coreData._wBulletWeight = data._wBulletWeight;
				coreData._wHeat = data._wHeat;
				coreData._wUsage = data._wUsage;
				coreData._wAddPow = data._wAddPow;
				coreData._wAddSpd = data._wAddSpd;
				coreData._wAddWeight = data._wAddWeight;
				coreData._wCooling = data._wCooling;
				coreData._wHeatCoe = data._wHeatCoe;
				coreData._wAddTime = data._wAddTime;
				coreData._wTime = data._wTime;
			}

			// ウェポンウインドウUI織り込み
			GameObject _timeObj = new GameObject ();
			// The empty object created above is replaced in both branches. With no baseTime
			// present, the "timeModulear" resource is spawned and put through the same layer and
			// dispose loops, with the same 4000/5000 limits on j.
			if (GameObject.Find ("baseTime") == null) {
				while (!commonVariables._markerReady) {
					yield return null;
				}

				_timeObj = Instantiate (Resources.Load ("timeModulear"), new Vector3 (0f, -0.51f, -1f), Quaternion.Euler (0f, 0f, 0f)) as GameObject;
				GameObject wTimeController = GameObject.Find ("wTimeController");
				GameObject exTransform = GameObject.Find ("ExObjects");

				int j = 0;
				iTween.Pause (_timeObj);
				while (_timeObj.GetComponent<tk2dTileMap> ()._baseData.Layers [0].unityLayer != 25) {
					yield return null;
					_timeObj.GetComponent<tk2dTileMap> ()._baseData.Layers [0].unityLayer = 25;
					if (j == 4000) {
						SaveData.SetInt ("isDataBreak", 1);
					}
					j += 1;
					if (j >= 5000) {
						break;
					}
					yield return null;
				}

				while (_timeObj.GetComponent<tk2dTileMap> ()._hasRendererData) {
					yield return null;
					_timeObj.GetComponent<tk2dTileMap> ().Dispose ();
					if (j == 4000) {
						SaveData.SetInt ("isDataBreak", 1);
					}
					j += 1;
					if (j >= 5000) {
						break;
					}
					yield return null;
				}
				yield return new WaitForEndOfFrame ();
				Destroy (_timeObj.GetComponent<tk2dTileMap> ());
				wTimeController.GetComponentInChildren<tk2dTextMesh> ().color = ModElementInfo.elementColor [data._wPartsType];
				iTween.Resume (_timeObj);
				sceneManager._gameTime = 16.45f;

				yield return null;
				data.releaseAllMarker ();

				exTransform.GetComponent<ModTimeLineUI> ().allInitialAction ();
			} else {
				// With baseTime already present, it is reused. Type 0 resets the timer text to
				// white; any other type uses its element colour.
				_timeObj = GameObject.Find ("baseTime");
				yield return null;
				data.releaseAllMarker ();

				GameObject.Find ("ExObjects").GetComponent<ModTimeLineUI> ().allInitialAction ();
				GameObject wTimeController = GameObject.Find ("wTimeController");
				if (data._wPartsType != 0) {
					wTimeController.GetComponentInChildren<tk2dTextMesh> ().color = ModElementInfo.elementColor [data._wPartsType];
				} else {
					wTimeController.GetComponentInChildren<tk2dTextMesh> ().color = Color.white;
				}
			}

			for (int i = 0; i < 10; i++)
				yield return new WaitForEndOfFrame ();

				// The for loop above covers only its yield statement, so formatting runs once,
				// after the ten frame ends.
				data.partsFormatter ();
			yield return null;
			data._hitCol.GetComponent<BoxCollider2D> ().enabled = false;
			data._hitCol.SetActive (false);
			data.releaseAllMarker ();

			GameObject exTransform2 = GameObject.Find ("ExObjects");
			// The value created here is replaced by the component found on ExObjects. Any
			// exception from the lookup is caught and ignored.
			ModTimeLineUI timeLineUi = new ModTimeLineUI ();
			try {
				timeLineUi = exTransform2.GetComponent<ModTimeLineUI> ();
			} catch (Exception ex) {
				ex.ToString ();
			}

			// Waits until ExObjects is active before resetting its local transform.
			while (!exTransform2.activeSelf) {
				yield return null;
			}
			exTransform2.transform.localPosition = new Vector3 (0f, 0f, 0f);
			exTransform2.transform.localScale = new Vector3 (1f, 1f, 1f);
			exTransform2.transform.localRotation = Quaternion.Euler (0f, 0f, 0f);

			for (int i = 0; i < 20; i++)
				yield return new WaitForEndOfFrame ();//チェック要追加待機

			// Writes the four wepSlot keys and exports the JSON, retrying the whole block every
			// frame end until it completes with no exception. There is no retry limit, and each
			// attempt adds a new configParams component. For custom data, all four keys go to the
			// custom weapon store.
			while (true) {
				try {
					if (ModSaveData._isCustomData) {
						ModSaveData.SetStringCustomWeapon ("wepSlot_" + ModSaveData._customDataSlot + "_name", SaveData.GetString ("machineNameInput", "noname"));
						ModSaveData.SetStringCustomWeapon ("wepSlot_" + ModSaveData._customDataSlot + "_machine", SaveData.GetString ("machineNameInput", "noname") + "kai1");
						ModSaveData.SetStringCustomWeapon ("wepSlot_" + ModSaveData._customDataSlot + "_machine_format", SaveData.GetString ("machineNameInput", "noname") + "kai1");
						ModSaveData.SetStringCustomWeapon ("wepSlot_" + ModSaveData._customDataSlot + "_machineTransform", JsonUtility.ToJson (_buildUI.partsDataMachinePushWep ()));


					} else {
						SaveData.SetString ("wepSlot_" + commonVariables._currentSelectedSaveSlot + "_name", SaveData.GetString ("machineNameInput", "noname"));
						SaveData.SetString ("wepSlot_" + commonVariables._currentSelectedSaveSlot + "_machine", SaveData.GetString ("machineNameInput", "noname") + "kai1");
						SaveData.SetString ("wepSlot_" + commonVariables._currentSelectedSaveSlot + "_machine_format", SaveData.GetString ("machineNameInput", "noname") + "kai1");
						SaveData.SetString ("wepSlot_" + commonVariables._currentSelectedSaveSlot + "_machineTransform", JsonUtility.ToJson (_buildUI.partsDataMachinePushWep ()));
					}
					configParams confParams = exTransform2.gameObject.AddComponent<configParams> ();
					confParams.outPutJsonMachine ();
					break;
				} catch (Exception ex) {
					ex.ToString ();
				}
				yield return new WaitForEndOfFrame ();
			}

			// After saving, baseTime is destroyed and the object found as "preCore" is renamed
			// "core", so the next call finds it through the "core" branch.
			Destroy (_timeObj);

			GameObject.Find ("preCore").name = "core";
			if (!ModSaveData._isCustomData) {
				GameObject.Find ("loadButton").GetComponent<machineLoadButton> ()._onSavefilePre = true;
				GameObject.Find ("loadButton").GetComponent<machineLoadButton> ()._ModCustomMachine = false;
			} else {
				GameObject.Find ("loadButton").GetComponent<machineLoadButton> ()._onSavefilePre = false;
				GameObject.Find ("loadButton").GetComponent<machineLoadButton> ()._ModCustomMachine = true;
			}
			SceneManager.LoadScene ("weaponDesigner");
			yield break;

		} else {
			// ロード動作
			while (!commonVariables._markerReady) {
				yield return null;
			}

			// Load mode: once the markers report ready, the existing core's loader rebuilds the
			// saved core.
			massParamInitCore _loader = GameObject.Find ("core").GetComponent<massParamInitCore> ();
			_loader.loadDesignedCore ();
		}
	}

	/// <summary>
	/// Depth-first: sets the layer on this object, then recurses into every child transform,
	/// inactive ones included, so the whole subtree ends on the same layer.
	/// </summary>
	static public void SetLayerRecursively(GameObject self, int layer)
	{
		self.layer = layer;
		foreach (Transform n in self.transform)
		{
			SetLayerRecursively(n.gameObject, layer);
		}
	}

	/// <summary>
	/// Clears _markerReady and sets the hovered part to "core" with the small-part flag off. After
	/// two frame ends it sets _markerReady true, which lets any coroutine waiting on that flag
	/// continue.
	/// </summary>
	IEnumerator dbgLoadPreset()
	{
		commonVariables._markerReady = false;

		yield return new WaitForEndOfFrame ();

		commonVariables._currentOnMousePartsName = "core";
		commonVariables._currentSelectPartsIsSmall = false;

		yield return new WaitForEndOfFrame ();

		commonVariables._markerReady = true;
	}
}
