using UnityEngine;

//Fires a weapon by itself while its machine holds a full lock on a target: a CPU's weapons (enabled by aiMaster)
//and a player's weapon carrying an auto-fire part (_isPlayerAutoFire, set by buildWeapon)
public class autoWeaponControl : MonoBehaviour {

	public bool _isPlayerAutoFire;
	public weaponSystem _wepSys;
	public static float _fireLockProgress = 1f;//Lock progress from which it fires

	void Start () {
		if (_wepSys == null) {
			_wepSys = GetComponent<weaponSystem> ();
		}
	}

	void Update () {
		if (_wepSys == null || _wepSys._machineStatus == null) {
			return;
		}
		if (_wepSys._isMine && !_isPlayerAutoFire) {
			return;
		}
		machineStatus _status = _wepSys._machineStatus;
		if (!PhotonNetwork.offlineMode && _status._photonview != null && !_status._photonview.isMine) {
			return;	//driven by the player who owns the machine
		}
		bool _fire = false;
		if (commonVariables._currentPlace == 1 && (commonVariables._cv_raceStatus == 2 || commonVariables._cv_raceStatus == 3) && !commonVariables._isPause) {
			if ((_status._currentHealth > 0 || _status._enabledOverride) && _status._lockTarget != null && _status._lockProgress >= _fireLockProgress) {
				_fire = true;
			}
		}
		_wepSys._requetFire = _fire;
	}

	void OnDisable () {
		if (_wepSys != null) {
			_wepSys._requetFire = false;
		}
	}
}
