/*
 * Works out a designed machine's weight from its parts and writes the machine's name, codes and
 * weight as pretty-printed JSON into the save folder, under the current slot's name. massParamInit
 * must run before outPutJsonMachine for the part-based weight to be used; while _mass is still
 * zero or less, the file takes the player's stored current and added weights instead.
 */
using UnityEngine;
using System.IO;

//Settings of a machine made in the designer: the weight of its parts (massParamInit) and the machine
//written out as a JSON file beside its save slot (outPutJsonMachine)
public class configParams : MonoBehaviour {

	/// <summary>
	/// Serializable with public fields, so JsonUtility.ToJson writes each of the six as a property.
	/// </summary>
	[System.Serializable]
	public class machineJson {
		public string name;
		public string partsCode;
		public string colorCode;
		public string wepLCode;
		public string wepRCode;
		public float weight;
	}

	public float _mass;//Weight of the machine's parts

	/// <summary>
	/// Starts from config._fWeight and adds, for each partsData under this object, the sum of its
	/// eleven stats times config._pbWeight; a part with armor 200, max weight 100, cornering 50 and
	/// nothing else adds 350 × _pbWeight.
	/// </summary>
	public void massParamInit () {
		_mass = config._fWeight;
		partsData[] _datas = GetComponentsInChildren<partsData> ();
		for (int i = 0; i < _datas.Length; i++) {
			partsData _d = _datas[i];
			_mass += (_d._armor + _d._energyCapcity + _d._generation + _d._processing + _d._lockRange + _d._maxSpeed + _d._maxWeight + _d._corneringForce + _d._bstForce + _d._sbstForce + _d._etc) * config._pbWeight;
		}
	}

	public void outPutJsonMachine () {
		machineJson _json = new machineJson ();
		if (commonVariables._asmCurrentBuildingIsMain) {
			_json.name = playerParameter._machineNameMain;
			_json.partsCode = playerParameter._partsCodeMain;
			_json.colorCode = playerParameter._colorMain;
			_json.wepLCode = playerParameter._wepLCodeMain;
			_json.wepRCode = playerParameter._wepRCodeMain;
		} else {
			_json.name = playerParameter._machineNameSub;
			_json.partsCode = playerParameter._partsCodeSub;
			_json.colorCode = playerParameter._colorSub;
			_json.wepLCode = playerParameter._wepLCodeSub;
			_json.wepRCode = playerParameter._wepRCodeSub;
		}
		if (_mass > 0f) {
			_json.weight = _mass;
		} else {
			_json.weight = playerParameter._currentWeight + playerParameter._addCurrentWeight;
		}

		string _dir = Application.persistentDataPath + "/save/";
		if (!Directory.Exists (_dir)) {
			Directory.CreateDirectory (_dir);
		}
		// A custom data slot takes precedence over the selected save slot; slot 3 gives
		// save/slot3.json, which WriteAllText replaces if it already exists.
		int _slot = ModSaveData._isCustomData ? ModSaveData._customDataSlot : commonVariables._currentSelectedSaveSlot;
		string _path = _dir + "slot" + _slot + ".json";
		File.WriteAllText (_path, JsonUtility.ToJson (_json, true));
	}
}
