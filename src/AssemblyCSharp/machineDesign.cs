/*
 * Serializes an assembled weapon's part tree into a text build code, and runs the save and load
 * flows for weapon and machine slots as Unity coroutines. Each coroutine that runs to the end
 * raises commonVariables._fleezeControl on entry and lowers it on exit. The save/load coroutines
 * refuse to start while that counter is above zero. Work is handed to the _buildMachine,
 * _buildWepL, _buildWepR and _buildWepEdit builders by setting _rebuildSw and then polling their
 * _isComplete flag each frame. Saving hides _vanishUI, captures a screenshot, then writes code
 * strings to SaveData or, when ModSaveData._isCustomData is set, to the ModSaveData store.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using KiiCorp.Cloud.Storage;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = System.Object;

public partial class machineDesign : MonoBehaviour
{
	/// <summary>
	/// Walks the weapon's part hierarchy depth-first from the first grandchild of _wepObj, using
	/// array as a path stack with num as its top index, so it holds at most 68 parts on one path. A
	/// part counts as visited once its _cgChk is set, and the walk expects every part's flag to be
	/// false on entry. It appends the codeGenerateSupporterWep token for each newly visited part,
	/// plus "MVCD", "MVPR" and "EDAL" markers. It yields often, spreading the walk over many
	/// frames.
	/// </summary>
	public IEnumerator buildCodeGeneratorWep(bool buildMode)
	{
		this._wepCodeGenerationIsFinished = false;
		commonVariables._fleezeControl++;
		string buildCode = string.Empty;
		GameObject[] array = new GameObject[68];
		int num = 0;
		array[0] = this._wepObj.transform.GetChild(0).transform.GetChild(0).gameObject;
		// vSync is off for the length of the walk and set back to 1 at the end, so the many
		// single-frame yields are not each held to the display refresh rate.
		QualitySettings.vSyncCount = 0;
		for (;;)
		{
			// num3 counts part children across all connectors of the current part and num2 counts
			// the unvisited ones; both are taken before this pass marks anything, so the branch at
			// the bottom sees the state as it was on arrival.
			partsData component = array[num].GetComponent<partsData>();
			int num3 = 0;
			int num2 = 0;
			int num4 = 0;
			while (num4 < component._connectors.Length)
			{
				int num5 = 0;
				while (num5 < component._connectors[num4].childCount)
				{
					if (!(component._connectors[num4].GetChild(num5).GetComponent<partsData>() == null))
					{
						num3++;
						if (!component._connectors[num4].GetChild(num5).GetComponent<partsData>()._cgChk)
						{
							num2++;
							yield return null;
						}
					}
					num5++;
				}
				num4++;
			}
			// A trailing "MVPR" means the previous step climbed back to this part; if this part
			// still has an unvisited child the marker is removed, so moving from one finished
			// child on to its next sibling leaves no marker between them.
			if (num2 > 0 && buildCode.Length >= 8 && buildCode.Substring(buildCode.Length - 4) == "MVPR")
			{
				buildCode = buildCode.Substring(0, buildCode.Length - 4);
			}
			bool found = false;
			int num7 = 0;
			// Takes the first unvisited part child, scanning connectors in order and children in
			// order; found stops the outer loop once one is taken, and the inner break skips the
			// frame yield for that child.
			while (num7 < component._connectors.Length && !found)
			{
				for (int i = 0; i < component._connectors[num7].childCount; i++)
				{
					if (component._connectors[num7].GetChild(i).GetComponent<partsData>() != null)
					{
						partsData component2 = component._connectors[num7].GetChild(i).GetComponent<partsData>();
						if (!component2._cgChk)
						{
							// num2 == num3 means no child of this part has been visited yet, so
							// "MVCD" marks the descent into its first child; the root at index 0
							// never gets it.
							if (num2 == num3 && num > 0)
							{
								buildCode += "MVCD";
							}
							// The connector's name after its first character is parsed as its
							// index, so a connector named "c12" gives 12; a name without only
							// digits there makes int.Parse throw.
							int num8 = int.Parse(component._connectors[num7].name.Substring(1));
							string gName = component2.name;
							// The supporter receives the parent's stack index, the child's name,
							// the connector index, the child's local Z rotation in degrees and the
							// child object.
							buildCode += this.codeGenerateSupporterWep(num, gName, num8, component2.transform.localRotation.eulerAngles.z, component2.gameObject);
							num++;
							array[num] = component._connectors[num7].GetChild(i).gameObject;
							component2._cgChk = true;
							found = true;
							break;
						}
					}
					yield return null;
				}
				num7++;
			}
			// With nothing unvisited below it (num2 == 0) a non-root part is popped and "MVPR"
			// appended; otherwise the child just pushed becomes the next current part. The loop
			// ends only at the root with nothing unvisited. Example: root R with leaf children A
			// and B gives tokenA, "MVPR" (removed when R moves on to B, if the code is then at
			// least 8 characters), tokenB, "MVPR", then "EDAL".
			if (num != 0 || num2 != 0)
			{
				if (num2 == 0)
				{
					num--;
					buildCode += "MVPR";
				}
				else if (num3 == 0)
				{
					num--;
				}
				yield return null;
			}
			else
			{
				buildCode += "EDAL";
				break;
			}
		}
		yield return null;
		// buildMode writes the code only to the edit builder; otherwise _currentPlace 4 selects
		// the left weapon and any other value the right, the code is stored for the main or sub
		// machine as _asmCurrentBuildingIsMain chooses, all three builders are flagged to rebuild,
		// and _currentPlace is set to 2.
		if (buildMode)
		{
			this._buildWepEdit._partsCode = buildCode;
		}
		else if (commonVariables._currentPlace == 4)
		{
			if (commonVariables._asmCurrentBuildingIsMain)
			{
				playerParameter._wepLCodeMain = buildCode;
			}
			else
			{
				playerParameter._wepLCodeSub = buildCode;
			}
			this._buildWepL._partsCode = buildCode;
			this._buildWepL._rebuildSw = true;
			this._buildWepR._rebuildSw = true;
			this._buildMachine._rebuildSw = true;
			commonVariables._currentPlace = 2;
		}
		else
		{
			if (commonVariables._asmCurrentBuildingIsMain)
			{
				playerParameter._wepRCodeMain = buildCode;
			}
			else
			{
				playerParameter._wepRCodeSub = buildCode;
			}
			this._buildWepR._partsCode = buildCode;
			this._buildWepL._rebuildSw = true;
			this._buildWepR._rebuildSw = true;
			this._buildMachine._rebuildSw = true;
			commonVariables._currentPlace = 2;
		}
		// This is the flag buildWepCoroutine polls to learn that the code is ready.
		this._wepCodeGenerationIsFinished = true;
		commonVariables._fleezeControl--;
		QualitySettings.vSyncCount = 1;
		yield break;
	}

	/// <summary>
	/// Triggers the machine rebuild and name refresh, waits a frame and 0.5 s, forces continuous
	/// repaint while polling _isComplete each frame, and keeps the freeze and repaint for a further
	/// 1.5 s after completion.
	/// </summary>
	public IEnumerator rebuildMachineCoroutine()
	{
		commonVariables._fleezeControl++;
		this._buildMachine._rebuildSw = true;
		this._buildUI.refreshMachineName();
		yield return null;
		yield return new WaitForSeconds(0.5f);
		commonVariables._alwaysRepaintMode = true;
		for (;;)
		{
			if (this._buildMachine._isComplete)
			{
				break;
			}
			yield return null;
		}
		yield return new WaitForSeconds(1.5f);
		commonVariables._alwaysRepaintMode = false;
		commonVariables._fleezeControl--;
		yield break;
	}

	/// <summary>
	/// Same pattern for the weapon edit builder, without repaint mode and with 0.5 s waits before
	/// polling and after completion.
	/// </summary>
	public IEnumerator fleezeCoroutine()
	{
		commonVariables._fleezeControl++;
		this._buildWepEdit._rebuildSw = true;
		yield return null;
		yield return new WaitForSeconds(0.5f);
		for (;;)
		{
			if (this._buildWepEdit._isComplete)
			{
				break;
			}
			yield return null;
		}
		yield return new WaitForSeconds(0.5f);
		commonVariables._fleezeControl--;
		yield break;
	}

	/// <summary>
	/// Saves (_isLoad false) or loads (_isLoad true) one weapon slot, and returns at once, doing
	/// nothing, while any freeze is held. Custom mode keys the slot by ModSaveData._customDataSlot,
	/// the standard mode by commonVariables._currentSelectedSaveSlot.
	/// </summary>
	public IEnumerator buildWepCoroutine(bool _isLoad)
	{
		if (commonVariables._fleezeControl > 0)
		{
			yield break;
		}
		commonVariables._fleezeControl++;
		yield return new WaitForSeconds(0.2f);
		if (!_isLoad)
		{
			// Generation runs in buildMode so the code lands in _buildWepEdit._partsCode, which is
			// what gets saved below; the generator takes its own freeze count on top of this one.
			this.StartCoroutine(this.buildCodeGeneratorWep(true));
			yield return new WaitForSeconds(1.5f);
			for (;;)
			{
				if (this._wepCodeGenerationIsFinished)
				{
					break;
				}
				yield return null;
			}
			Debug.Log("#");
			this._buildWepEdit._rebuildSw = true;
			yield return new WaitForSeconds(1.5f);
			for (;;)
			{
				if (this._buildWepEdit._isComplete)
				{
					break;
				}
				yield return null;
			}
			// _vanishUI is hidden before the capture so the screenshot shows the weapon without
			// it; the two end-of-frame waits and 0.5 s pause before restoring it give
			// CaptureScreenshot, which writes at the end of a frame, time to take the image.
			this._captureRunning = true;
			this._vanishUI.SetActive(false);
			int width = Screen.width;
			int height = Screen.height;
			bool fullscreen = Screen.fullScreen;
			yield return new WaitForEndOfFrame();
			yield return null;
			if (ModSaveData._isCustomData)
			{
				ModSaveData.CheckCustomWeaponDir();
				string capturePath = ModSaveData._customWeaponPath;
				if (ModSaveData._isDebugCD)
				{
					capturePath = ModSaveData._debugWeaponPath;
				}
				Application.CaptureScreenshot(capturePath + "CustomWeapon.png");
				yield return new WaitForEndOfFrame();
				yield return new WaitForEndOfFrame();
				yield return new WaitForSeconds(0.5f);
				this._vanishUI.SetActive(true);
				this._captureRunning = false;
				yield return null;
				// _currentPlace 4 means the left weapon, which picks both the weight read and the
				// three-character "[L]" or "[R]" tag put before the name.
				float wepWeight;
				string lorSymbol;
				if (commonVariables._currentPlace == 4)
				{
					wepWeight = playerParameter._wWeightL;
					lorSymbol = "[L]";
				}
				else
				{
					wepWeight = playerParameter._wWeightR;
					lorSymbol = "[R]";
				}
				ModSaveData.SetStringCustomWeapon("wepSlot_" + ModSaveData._customDataSlot + "_code", this._buildWepEdit._partsCode);
				yield return null;
				ModSaveData.SetStringCustomWeapon("wepSlot_" + ModSaveData._customDataSlot + "_name", lorSymbol + playerParameter._wName);
				yield return null;
				Debug.Log(wepWeight + playerParameter._wAddWeight);
				// The stored weight is the side's weight plus _wAddWeight rounded to a whole
				// number by "f0", e.g. 120.4 + 15.7 = 136.1 is stored as "136".
				ModSaveData.SetStringCustomWeapon("wepSlot_" + ModSaveData._customDataSlot + "_weight", (wepWeight + playerParameter._wAddWeight).ToString("f0"));
				yield return null;
			}
			else
			{
				Application.CaptureScreenshot(Application.persistentDataPath + "/save/wepSlot" + commonVariables._currentSelectedSaveSlot + ".png");
				yield return new WaitForEndOfFrame();
				yield return new WaitForEndOfFrame();
				yield return new WaitForSeconds(0.5f);
				this._vanishUI.SetActive(true);
				this._captureRunning = false;
				yield return null;
				float wepWeight;
				string lorSymbol;
				if (commonVariables._currentPlace == 4)
				{
					wepWeight = playerParameter._wWeightL;
					lorSymbol = "[L]";
				}
				else
				{
					wepWeight = playerParameter._wWeightR;
					lorSymbol = "[R]";
				}
				SaveData.SetString("wepSlot_" + commonVariables._currentSelectedSaveSlot + "_code", this._buildWepEdit._partsCode);
				yield return null;
				SaveData.SetString("wepSlot_" + commonVariables._currentSelectedSaveSlot + "_name", lorSymbol + playerParameter._wName);
				yield return null;
				Debug.Log(wepWeight + playerParameter._wAddWeight);
				SaveData.SetString("wepSlot_" + commonVariables._currentSelectedSaveSlot + "_weight", (wepWeight + playerParameter._wAddWeight).ToString("f0"));
				yield return null;
			}
			// Custom mode also flushes the custom weapon store; SaveData.Save runs in both modes.
			if (ModSaveData._isCustomData)
			{
				ModSaveData.SaveCustomWeapon();
			}
			SaveData.Save();
			yield return new WaitForEndOfFrame();
			commonVariables._sumbBtn.reloadSumb();
		}
		else if (ModSaveData._isCustomData)
		{
			this._buildWepEdit._partsCode = ModSaveData.GetStringCustomWeapon("wepSlot_" + ModSaveData._customDataSlot + "_code", string.Empty);
			yield return null;
			// Substring(3) drops the side tag added on save, so the stored name must be at least
			// three characters long.
			playerParameter._wName = ModSaveData.GetStringCustomWeapon("wepSlot_" + ModSaveData._customDataSlot + "_name", string.Empty).Substring(3);
			yield return null;
			this._buildWepEdit._rebuildSw = true;
		}
		else
		{
			string codeKey = "wepSlot_" + commonVariables._currentSelectedSaveSlot + "_code";
			this._buildWepEdit._partsCode = SaveData.GetString(codeKey, string.Empty);
			yield return null;
			playerParameter._wName = SaveData.GetString("wepSlot_" + commonVariables._currentSelectedSaveSlot + "_name", string.Empty).Substring(3);
			yield return null;
			this._buildWepEdit._rebuildSw = true;
		}
		// Save and load both end by forcing repaint until the edit builder reports complete,
		// holding 1.5 s more, then releasing the freeze.
		yield return null;
		commonVariables._alwaysRepaintMode = true;
		for (;;)
		{
			if (this._buildWepEdit._isComplete)
			{
				break;
			}
			yield return null;
		}
		yield return new WaitForSeconds(1.5f);
		commonVariables._alwaysRepaintMode = false;
		commonVariables._fleezeControl--;
		yield break;
	}

	/// <summary>
	/// Saves or loads a whole machine slot: parts code, colour code, left and right weapon codes
	/// and the machine name, each under a "slot_&lt;n&gt;_" key, with the same freeze guard,
	/// screenshot timing and custom/standard store split as buildWepCoroutine. _isSaving is true
	/// only while the screenshot is being taken.
	/// </summary>
	public IEnumerator buildSaveCoroutine(bool _isLoad)
	{
		if (commonVariables._fleezeControl > 0)
		{
			yield break;
		}
		commonVariables._fleezeControl++;
		yield return new WaitForSeconds(0.2f);
		if (!_isLoad)
		{
			this._vanishUI.SetActive(false);
			commonVariables._isSaving = true;
			int width = Screen.width;
			int height = Screen.height;
			bool fullscreen = Screen.fullScreen;
			this._captureRunning = true;
			yield return new WaitForEndOfFrame();
			yield return null;
			if (ModSaveData._isCustomData)
			{
				ModSaveData.CheckCustomMachineDir();
				string capturePath = ModSaveData._customMachinePath;
				if (ModSaveData._isDebugCD)
				{
					capturePath = ModSaveData._debugMachinePath;
				}
				Application.CaptureScreenshot(capturePath + "CustomMachine.png");
				yield return new WaitForEndOfFrame();
				yield return new WaitForEndOfFrame();
				yield return new WaitForSeconds(0.5f);
				this._captureRunning = false;
				this._vanishUI.SetActive(true);
				commonVariables._isSaving = false;
				yield return null;
				ModSaveData.SetStringCustomMachine("slot_" + ModSaveData._customDataSlot + "_machine", this._buildMachine._partsCode);
				yield return null;
				ModSaveData.SetStringCustomMachine("slot_" + ModSaveData._customDataSlot + "_color", this._buildData._colorCode);
				yield return null;
				ModSaveData.SetStringCustomMachine("slot_" + ModSaveData._customDataSlot + "_Lwep", this._buildWepL._partsCode);
				yield return null;
				ModSaveData.SetStringCustomMachine("slot_" + ModSaveData._customDataSlot + "_Rwep", this._buildWepR._partsCode);
				yield return null;
				string nameKey = "slot_" + ModSaveData._customDataSlot + "_name";
				if (commonVariables._asmCurrentBuildingIsMain)
				{
					ModSaveData.SetStringCustomMachine(nameKey, playerParameter._machineNameMain);
				}
				else
				{
					ModSaveData.SetStringCustomMachine(nameKey, playerParameter._machineNameSub);
				}
				yield return null;
			}
			else
			{
				Application.CaptureScreenshot(Application.persistentDataPath + "/save/slot" + commonVariables._currentSelectedSaveSlot + ".png");
				yield return new WaitForEndOfFrame();
				yield return new WaitForEndOfFrame();
				yield return new WaitForSeconds(0.5f);
				this._captureRunning = false;
				this._vanishUI.SetActive(true);
				commonVariables._isSaving = false;
				yield return null;
				SaveData.SetString("slot_" + commonVariables._currentSelectedSaveSlot + "_machine", this._buildMachine._partsCode);
				yield return null;
				SaveData.SetString("slot_" + commonVariables._currentSelectedSaveSlot + "_color", this._buildData._colorCode);
				yield return null;
				SaveData.SetString("slot_" + commonVariables._currentSelectedSaveSlot + "_Lwep", this._buildWepL._partsCode);
				yield return null;
				SaveData.SetString("slot_" + commonVariables._currentSelectedSaveSlot + "_Rwep", this._buildWepR._partsCode);
				yield return null;
				string nameKey = "slot_" + commonVariables._currentSelectedSaveSlot + "_name";
				if (commonVariables._asmCurrentBuildingIsMain)
				{
					SaveData.SetString(nameKey, playerParameter._machineNameMain);
				}
				else
				{
					SaveData.SetString(nameKey, playerParameter._machineNameSub);
				}
				yield return null;
			}
			if (ModSaveData._isCustomData)
			{
				ModSaveData.SaveCustomMachine();
			}
			SaveData.Save();
			yield return new WaitForEndOfFrame();
			commonVariables._sumbBtn.reloadSumb();
		}
		else
		{
			this._buildUI.animationCheckNone();
			yield return null;
			// machineKey, colorKey and nameKey are built from _currentSelectedSaveSlot and used
			// only by the standard branch; custom mode builds its keys from _customDataSlot.
			string machineKey = "slot_" + commonVariables._currentSelectedSaveSlot + "_machine";
			if (ModSaveData._isCustomData)
			{
				// The loaded machine code passes through ModLockedModules.BuildCodeHeadSwapper
				// before use, and the result is copied to the main or sub parts code as
				// _asmCurrentBuildingIsMain selects.
				this._buildMachine._partsCode = ModLockedModules.BuildCodeHeadSwapper(ModSaveData.GetStringCustomMachine("slot_" + ModSaveData._customDataSlot + "_machine", string.Empty));
			}
			else
			{
				this._buildMachine._partsCode = ModLockedModules.BuildCodeHeadSwapper(SaveData.GetString(machineKey, string.Empty));
			}
			if (commonVariables._asmCurrentBuildingIsMain)
			{
				playerParameter._partsCodeMain = this._buildMachine._partsCode;
			}
			else
			{
				playerParameter._partsCodeSub = this._buildMachine._partsCode;
			}
			yield return null;
			string colorKey = "slot_" + commonVariables._currentSelectedSaveSlot + "_color";
			if (ModSaveData._isCustomData)
			{
				this._buildData._colorCode = ModSaveData.GetStringCustomMachine("slot_" + ModSaveData._customDataSlot + "_color", string.Empty);
			}
			else
			{
				this._buildData._colorCode = SaveData.GetString(colorKey, string.Empty);
			}
			if (commonVariables._asmCurrentBuildingIsMain)
			{
				playerParameter._colorMain = this._buildData._colorCode;
			}
			else
			{
				playerParameter._colorSub = this._buildData._colorCode;
			}
			Debug.Log("ld: " + this._buildData._colorCode);
			yield return null;
			string wepLCode = string.Empty;
			if (ModSaveData._isCustomData)
			{
				wepLCode = ModSaveData.GetStringCustomMachine("slot_" + ModSaveData._customDataSlot + "_Lwep", string.Empty);
			}
			else
			{
				wepLCode = SaveData.GetString("slot_" + commonVariables._currentSelectedSaveSlot + "_Lwep", string.Empty);
			}
			// An empty stored weapon code leaves the current left weapon code as it is instead of
			// clearing it; the right weapon below follows the same rule.
			if (wepLCode != string.Empty)
			{
				this._buildWepL._partsCode = wepLCode;
				if (commonVariables._asmCurrentBuildingIsMain)
				{
					playerParameter._wepLCodeMain = wepLCode;
				}
				else
				{
					playerParameter._wepLCodeSub = wepLCode;
				}
			}
			yield return null;
			string wepRCode = string.Empty;
			if (ModSaveData._isCustomData)
			{
				wepRCode = ModSaveData.GetStringCustomMachine("slot_" + ModSaveData._customDataSlot + "_Rwep", string.Empty);
			}
			else
			{
				wepRCode = SaveData.GetString("slot_" + commonVariables._currentSelectedSaveSlot + "_Rwep", string.Empty);
			}
			if (wepRCode != string.Empty)
			{
				this._buildWepR._partsCode = wepRCode;
				if (commonVariables._asmCurrentBuildingIsMain)
				{
					playerParameter._wepRCodeMain = wepRCode;
				}
				else
				{
					playerParameter._wepRCodeSub = wepRCode;
				}
			}
			yield return null;
			string nameKey = "slot_" + commonVariables._currentSelectedSaveSlot + "_name";
			if (ModSaveData._isCustomData)
			{
				if (commonVariables._asmCurrentBuildingIsMain)
				{
					playerParameter._machineNameMain = ModSaveData.GetStringCustomMachine("slot_" + ModSaveData._customDataSlot + "_name", string.Empty);
				}
				else
				{
					playerParameter._machineNameSub = ModSaveData.GetStringCustomMachine("slot_" + ModSaveData._customDataSlot + "_name", string.Empty);
				}
			}
			else if (commonVariables._asmCurrentBuildingIsMain)
			{
				playerParameter._machineNameMain = SaveData.GetString(nameKey, string.Empty);
			}
			else
			{
				playerParameter._machineNameSub = SaveData.GetString(nameKey, string.Empty);
			}
			// All three builders rebuild from the loaded codes, and the wait below polls until the
			// machine and both weapons are complete.
			this._buildMachine._rebuildSw = true;
			this._buildWepL._rebuildSw = true;
			this._buildWepR._rebuildSw = true;
			this._buildUI.refreshMachineName();
		}
		yield return null;
		commonVariables._alwaysRepaintMode = true;
		for (;;)
		{
			if (this._buildMachine._isComplete && this._buildWepL._isComplete && this._buildWepR._isComplete)
			{
				break;
			}
			yield return null;
		}
		yield return new WaitForSeconds(1.5f);
		commonVariables._alwaysRepaintMode = false;
		commonVariables._fleezeControl--;
		// The last machine is saved through playerParameter after the freeze is released, on both
		// save and load.
		playerParameter.saveLastPlayerMachine();
		yield break;
	}
}
