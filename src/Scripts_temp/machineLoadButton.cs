using UnityEngine;

//Load button of the designer: loads the machine from where it was last saved
public class machineLoadButton : MonoBehaviour {

	public bool _onSavefilePre;//Last saved to the game's save slots
	public bool _ModCustomMachine;//Last saved to the mod's custom machine file

	void OnClick () {
		if (_ModCustomMachine) {
			ModSaveData._isCustomData = true;
		} else if (_onSavefilePre) {
			ModSaveData._isCustomData = false;
		}
		machineDesign _design = FindObjectOfType<machineDesign> ();
		if (_design != null) {
			_design.loadCurrently ();
		}
	}
}
