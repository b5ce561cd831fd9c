using UnityEngine;

//Weapon core of the designer (object "core"): loads the weapon saved in the current slot into the weapon editor
public class massParamInitCore : MonoBehaviour {

	public void loadDesignedCore () {
		machineDesign _design = FindObjectOfType<machineDesign> ();
		if (_design == null || _design._buildWepEdit == null) {
			return;
		}
		string _code;
		string _name;
		if (ModSaveData._isCustomData) {
			_code = ModSaveData.GetStringCustomWeapon ("wepSlot_" + ModSaveData._customDataSlot + "_code", string.Empty);
			_name = ModSaveData.GetStringCustomWeapon ("wepSlot_" + ModSaveData._customDataSlot + "_name", string.Empty);
		} else {
			_code = SaveData.GetString ("wepSlot_" + commonVariables._currentSelectedSaveSlot + "_code", string.Empty);
			_name = SaveData.GetString ("wepSlot_" + commonVariables._currentSelectedSaveSlot + "_name", string.Empty);
		}
		if (_code == string.Empty) {
			return;
		}
		_design._buildWepEdit._partsCode = _code;
		if (_name.Length > 3) {
			playerParameter._wName = _name.Substring (3);	//	"[L]" / "[R]" before the name
		}
		_design._buildWepEdit._rebuildSw = true;
	}
}
