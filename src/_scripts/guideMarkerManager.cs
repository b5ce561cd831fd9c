/*
 * Shows a connection guide marker while a part of matching size is selected: machine markers
 * appear in place 3 and the others in place 4 or above. The marker is hidden whenever no part is
 * selected or markers are not ready.
 */
using UnityEngine;

public class guideMarkerManager : MonoBehaviour {
	
	public GameObject _guideMarker;
	public bool _isSmall;
	public bool _isMachine;
	bool _once;
	public bool _markerEnable;
	public bool _markerVisible;

	void Start () {
		if (commonVariables._currentPlace <= 1) {
			// Destroy is deferred to the end of the frame, so the mesh below is still loaded.
			Destroy (this);
		}

		_guideMarker.GetComponent<MeshFilter>().mesh = Resources.Load<Mesh>("models/fbx/etc/partsConnectGuide");
	}
	
	void Update () {
		if (commonVariables._currentSelectPartsName != "" && commonVariables._markerReady) {
			if (_markerEnable && !_markerVisible) {
				if (_isSmall == commonVariables._currentSelectPartsIsSmall) {
					if (_isMachine && commonVariables._currentPlace == 3) {
						_guideMarker.SetActive (true);
					} else if (!_isMachine && commonVariables._currentPlace >= 4) {
						_guideMarker.SetActive (true);
					}
				}
			}
		} else {
			_guideMarker.SetActive (false);
		}




		// _once latches, so _markerEnable is set only once per refresh, and it clears when
		// _buildRefreshing returns to zero.
		if (commonVariables._buildRefreshing > 0 && !_once) {
			_once = true;
			_markerEnable = true;
		} else if(commonVariables._buildRefreshing == 0){
			_once = false;
		}
	}

	public GameObject _targetObj;//Object the marker stands for (shown while a machine is saved in the designer)
}
