/*
 * Loads a machine build from a preset table chosen by a debug code. It copies the build's name,
 * part, weapon and color codes into the builders and player parameters, then keeps repainting on
 * until all three builders report completion.
 */
using UnityEngine;
using System.Collections;

public partial class machineDesign : MonoBehaviour
{
	IEnumerator Debug_LoadMyPreset ()
	{
		string _pType = _dbgPresetCode.Substring (0, 1);
		// A code like "107" works as follows: the first character picks the table and the rest is
		// a 1-based row, so this gives row index 6. Any first character other than 1, 2 or 3 keeps
		// presetN.
		int _tInt = int.Parse (_dbgPresetCode.Substring (1)) - 1;
		string[,] _pUse = presets.presetN;
		if (_pType == "1") {
			_pUse = presets.presetS;
		} else if (_pType == "2") {
			_pUse = presets.presetB;
		} else if (_pType == "3") {
			_pUse = presets.presetT;
		}
		playerParameter._machineNameMain = _pUse [_tInt, 0];
		_buildMachine._partsCode = _pUse [_tInt, 4];
		_buildWepL._partsCode = _pUse [_tInt, 2];
		_buildWepR._partsCode = _pUse [_tInt, 3];
		_buildData._colorCode = _pUse [_tInt, 5];
		playerParameter._colorMain = _buildData._colorCode;
		playerParameter._partsCodeMain = _buildMachine._partsCode;
		playerParameter._wepLCodeMain = _buildWepL._partsCode;
		playerParameter._wepRCodeMain = _buildWepR._partsCode;
		_buildMachine._rebuildSw = true;
		_buildWepL._rebuildSw = true;
		_buildWepR._rebuildSw = true;
		_buildUI.refreshMachineName ();
		commonVariables._alwaysRepaintMode = true;
		// Repainting stays on for a fixed wait before and after the builders finish, not only
		// while they work.
		yield return new WaitForSeconds (1.5f);
		while (!(_buildMachine._isComplete && _buildWepL._isComplete && _buildWepR._isComplete)) {
			yield return null;
		}
		yield return new WaitForSeconds (1.5f);
		commonVariables._alwaysRepaintMode = false;
	}
}
