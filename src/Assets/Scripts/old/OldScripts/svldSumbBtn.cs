/*
 * Drives one save/load thumbnail whose GameObject name is its global slot number. sumbLoad picks
 * save keys from the current place and the ModSaveData custom flags, fills the label from the
 * stored name and, for weapons, the weight, then loads the PNG preview from disk. A click or
 * auto-selection writes the slot to commonVariables._currentSelectedSaveSlot, and each thumbnail's
 * Update compares that shared value with its own number to toggle its highlight.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class svldSumbBtn : MonoBehaviour {
	public GameObject selectedObj;
	/// <summary>
	/// Last selection seen by Update, so the highlight is recomputed only when the shared selection
	/// changes.
	/// </summary>
	int _backNum;
	public UILabel _dataName;
	public UITexture _dataPic;

	void Start () {
		StartCoroutine(sumbLoad ());
	}

	void Update () {
		if(_backNum != commonVariables._currentSelectedSaveSlot){
			// int.Parse depends on the loader naming every thumbnail with a number.
			if (commonVariables._currentSelectedSaveSlot == int.Parse (this.name)) {
				selectedObj.SetActive (true);
			} else {
				selectedObj.SetActive (false);
			}
			_backNum = commonVariables._currentSelectedSaveSlot;
		}

	}

	public void svSumbDown(){
		// Publishes the slot and this component through commonVariables; every thumbnail's Update
		// then refreshes its highlight.
		commonVariables._currentSelectedSaveSlot = int.Parse (this.name);
		commonVariables._sumbBtn = this;
	}

	public void reloadSumb(){
		StartCoroutine (sumbLoad ());
	}

    IEnumerator sumbLoad()
    {
        string _slotName = string.Empty;
        string _slotWeight = string.Empty;
        if (commonVariables._currentPlace >= 4)
        {
            if (ModSaveData._isCustomData)
            {
                _slotName = "wepSlot_" + ModSaveData._customDataSlot + "_name";
                _slotWeight = "wepSlot_" + ModSaveData._customDataSlot + "_weight";
            }
            else
            {
                _slotName = "wepSlot_" + this.name + "_name";
                _slotWeight = "wepSlot_" + this.name + "_weight";
            }
        }
        else
        {
            if (ModSaveData._isCustomData)
            {
                _slotName = "slot_" + ModSaveData._customDataSlot + "_name";
            }
            else
            {
                _slotName = "slot_" + this.name + "_name";
            }
        }
        string _partsName;
        // Custom reads pass an explicit null fallback, and the null check below treats null as an
        // empty slot.
        if (ModSaveData._isCustomData)
        {
            if (commonVariables._currentPlace >= 4)
            {
                _partsName = ModSaveData.GetStringCustomWeapon("wepSlot_" + ModSaveData._customDataSlot + "_name", null);
            }
            else
            {
                _partsName = ModSaveData.GetStringCustomMachine("slot_" + ModSaveData._customDataSlot + "_name", null);
            }
        }
        else
        {
            _partsName = SaveData.GetString(_slotName);
        }
        // Weight is read only for weapons, so machine labels omit it.
        string _partsWeight = string.Empty;
        if (commonVariables._currentPlace >= 4)
        {
            if (ModSaveData._isCustomData)
            {
                _partsWeight = ModSaveData.GetStringCustomWeapon("wepSlot_" + ModSaveData._customDataSlot + "_weight");
            }
            else
            {
                _partsWeight = SaveData.GetString(_slotWeight);
            }
        }
        // Label example: weapon slot 51 named X with weight W shows "51: X (W)", while machine
        // slot 51 shows "Slot 51: X".
        if (_partsName == null)
        {
            //Update to indicate custom data slot even if not a proper slot
            if (ModSaveData._isCustomData)
            {
                _dataName.text = "Custom Data : no data";
            }
            else
            {
                _dataName.text = "Slot " + this.name + ": no data";
            }
        }
        else if (commonVariables._currentPlace >= 4)
        {
            if (ModSaveData._isCustomData)
            {
                _dataName.text = "Custom Data " + ": " + _partsName + " (" + _partsWeight + ")";
            }
            else
            {
                _dataName.text = this.name + ": " + _partsName + " (" + _partsWeight + ")";
            }
        }
        else
        {
            //Update to indicate custom data slot even if not proper slot
            if (ModSaveData._isCustomData)
            {
                _dataName.text = "Custom Data : " + _partsName;
            }
            else
            {
                _dataName.text = "Slot " + this.name + ": " + _partsName;
            }
        }

        // The debug flag outranks the custom flag when choosing the PNG path; numbered slots read
        // save/slotN.png or save/wepSlotN.png under persistentDataPath.
        if(_partsName != null)
            {
            Texture2D _dataTexture;
            byte[] imageData = null;
            if (commonVariables._currentPlace >= 4)
            {
                if (ModSaveData._isDebugCD)
                {
                    imageData = File.ReadAllBytes(ModSaveData._debugWeaponPath + "CustomWeapon.png");
                }
                else
                {
                    if (ModSaveData._isCustomData)
                    {
                        imageData = File.ReadAllBytes(ModSaveData._customWeaponPath + "CustomWeapon.png");
                    }
                    else
                    {
                        imageData = File.ReadAllBytes(Application.persistentDataPath + "/save/wepSlot" + this.name + ".png");
                    }
                }
            }
            else
            {
                if (ModSaveData._isDebugCD)
                {
                    imageData = File.ReadAllBytes(ModSaveData._debugMachinePath + "CustomMachine.png");
                }
                else
                {
                    if (ModSaveData._isCustomData)
                    {
                        imageData = File.ReadAllBytes(ModSaveData._customMachinePath + "CustomMachine.png");
                    }
                    else
                    {
                        imageData = File.ReadAllBytes(Application.persistentDataPath + "/save/slot" + this.name + ".png");
                    }
                }
            }
            // If the PNG is absent, File.ReadAllBytes above throws and the coroutine ends with the
            // label set but no picture.
            yield return new WaitForEndOfFrame();
            // LoadImage resizes this 0x0 texture to the decoded image's size.
            _dataTexture = new Texture2D(0, 0);
            if (imageData != null)
            {
                _dataTexture.LoadImage(imageData);
                _dataPic.mainTexture = _dataTexture;
                yield return new WaitForEndOfFrame();
            }
        }
        // Names 1, 51, 101, 151, 201 and 251 are the first slots of pages 0–5, and the custom page
        // uses the custom slot number, so the first thumbnail of a loaded page selects itself.
        if (this.name == "1" || this.name == "51" || this.name == "101" || this.name == "151" || this.name == "201" || this.name == "251" || this.name == ModSaveData._customDataSlot.ToString())
        {
            svSumbDown();
        }
    }
}
