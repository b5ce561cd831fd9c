using UnityEngine;
using System;
using System.Collections;

//CPU of a machine made in the designer: installed on the machine once the designer has built it,
//it turns the rates of the machine's parts (_params) into the machine's battle status, as buildMachine does
public class cpuController : MonoBehaviour {

	public class cpuParams {
		public float armorRate;
		public float generatorRate;
		public float acceleratorRate;
		public float speedLimitRate;
		public float recoveryRate;
		public float processingTime;
		public float scopeLimitAngle;
		public float ebSpeedRate;
		public float sebSpeedRate;
		public float rotationSpeedRate;
		public float energyDrainRate;
	}

	public cpuParams _params;
	public partsData _data;//Top part of the machine the cpu is installed on
	public bool _installed;

	//Battle status
	public int _maxHealth;
	public float _maxEnergy;
	public float _thrust;
	public float _maxWeight;
	public float _defaultGenerator;
	public float _processingSpeed;
	public float _lockonRange;
	public float _boostForce;
	public float _sideBoostForce;
	public float _corneringForce;
	public float _absorbEnergy;

	public void Awake () {
		if (_params == null) {
			_params = new cpuParams ();
		}
	}

	//Waits until the designer has built the machine (and, online, until the connection is up), then installs the cpu on it (the same on every platform)
	public IEnumerator InstallCheck (bool _isOnline, PlatformID _platform, partsData _data) {
		_installed = false;
		while (commonVariables._buildRefreshing > 0 || commonVariables._fleezeBuilding) {
			yield return null;
		}
		while (_isOnline && !PhotonNetwork.connected) {
			yield return null;
		}
		this._data = _data;
		_installed = _data != null;
	}

	public void BattleInitialize () {
		_maxHealth = config._fArmor + Mathf.RoundToInt (config._pbArmor * _params.armorRate);
		_maxEnergy = config._fEnergy + config._pbEnergyCapcity * _params.generatorRate;
		_thrust = config._fSpeed + config._pbMaxSpeed * _params.acceleratorRate;
		_maxWeight = config._fMaxWeight + config._pbMaxWeight * _params.speedLimitRate;
		_defaultGenerator = config._fGenerator + config._pbGeneration * _params.recoveryRate;
		_processingSpeed = config._fProcessing + config._pbProcessing * _params.processingTime;
		_lockonRange = Mathf.Min (config._fLockrange + config._pbLockRange * _params.scopeLimitAngle, config._maxLockrange);
		_boostForce = config._fBoost + config._pbBstForce * _params.ebSpeedRate;
		_sideBoostForce = config._fSboost + config._pbSbstForce * _params.sebSpeedRate;
		_corneringForce = config._fCornering + config._pbCorneringForce * _params.rotationSpeedRate;
		_absorbEnergy = config._pbAbsorbEn * _params.energyDrainRate;

		machineStatus _status = GetComponent<machineStatus> ();
		if (_status != null) {
			_status._maxHealth = _maxHealth;
			_status._currentHealth = _maxHealth;
			_status._maxEnergy = _maxEnergy;
			_status._currentEnergy = _maxEnergy;
			_status._thrust = _thrust;
			_status._maxWeight = _maxWeight;
			_status._defaultGenerator = _defaultGenerator;
			_status._processingSpeed = _processingSpeed;
			_status._lockonRange = _lockonRange;
			_status._boostForce = _boostForce;
			_status._sideBoostForce = _sideBoostForce;
			_status._corneringForce = _corneringForce;
			_status._absorbEnergy = _absorbEnergy;
		}
	}
}
