/*
 * A thumbnail button in the parts list. Once enabled, it passes a click to machineDesign as a head
 * choice, a preset load or a part selection. While hovered, it records its name and pauses camera
 * actions.
 */
using UnityEngine;

public class partsSelectBtn : MonoBehaviour
{

	private bool _enable;
	
	public UILabel _unlockLabel;

	public void enableBtn ()
	{
		_enable = true;
		GetComponent<UIButton> ().defaultColor = Color.white;
	}
	
	public void lockLvWrite (int num)
	{
		// Single digits are padded, so 7 shows as "07" and 12 shows as "12".
		if (num <= 9) {
			_unlockLabel.text = "UNLOCK GRADE\n0" + num;
		} else {
			_unlockLabel.text = "UNLOCK GRADE\n" + num;
		}
	}
	
	public void selectParts ()
	{
		// Clicks are ignored while the button is still locked or while any placed parts overlap.
		if (_enable && commonVariables._partsCollisionError == 0) {
			if (gameObject.name.Substring (0, 4) == "head") {
				machineDesign._currentSelectHead = gameObject.name;
				machineDesign._headRefresh = true;
			} else if (gameObject.name.Substring (0, 3) == "pre") {
				// Button names come without the lock prefix, so "preset001" gives "001" here.
				machineDesign._presetLoadName = gameObject.name.Substring (6);
				machineDesign._presetLoadTrigger = true;
			} else {
				commonVariables._currentSelectPartsName = gameObject.name;
				machineDesign._partsSelecting = true;
				commonVariables._markerReady = false;
			}
		}
	}
	
	public void OnMouseAct ()
	{
		if (_enable) {
			commonVariables._cameraActionStop = true;
			commonVariables._currentOnMousePartsName = gameObject.name;
		}
	}
	
	public void OutMouseAct ()
	{
		if (_enable) {
			commonVariables._cameraActionStop = false;
			commonVariables._currentOnMousePartsName = string.Empty;
		}
	}
}
