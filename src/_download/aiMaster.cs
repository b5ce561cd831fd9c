/*
 * Drives one computer-controlled racer. An init coroutine waits for its tuning values, copies them
 * into the auto-cruise controller and then enables that controller and both weapon controllers. In
 * offline races outside race mode 3, a loop then keeps resetting the cruise skill level from the
 * player's rank. A second loop runs for the whole life of the object and, for machines flagged
 * with _isJkr, switches the skill level, the weapon locks and the gauges depending on the override
 * state. Update throttles the player-distance measurement and, one time only, sets health and rank
 * when the race status reaches 1.
 */
using UnityEngine;
using System.Collections;

public class aiMaster : MonoBehaviour
{
	public autoCruise _autoCruise;
	public autoWeaponControl _awcL;
	public autoWeaponControl _awcR;
	public machineStatus _status;
	public chkPointReceiver _chkRv;
	/// <summary>
	/// Seconds since the last distance update; reset after it passes 0.5.
	/// </summary>
	float _distTimer;
	public int _aiNum;

	public int _aiType = 1;
	public float _cpuLevel;
	public float _pAccuracy;
	public float _pBstEn;
	public float _pBstPriority;
	public float _pSidebstEn;
	public float _pBrake;
	public bool _pUseOverride;
	public int _pAiCharacter;
	public bool _isJkr;

	/// <summary>
	/// Rounded base skill level that adjustCpuLevel scales from on every pass.
	/// </summary>
	int _defaultLv;
	bool _once;
	// Use this for initialization
	void Start ()
	{
		// Offline, initialisation starts at once; online it waits for startInitSys or a
		// master-client switch. jkrSys runs in both cases.
		if (PhotonNetwork.offlineMode) {
			StartCoroutine (initSystem ());
		}
		StartCoroutine (jkrSys ());
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (commonVariables._myPlayer != null) {
			_distTimer += Time.deltaTime;
			if (_distTimer > 0.5f) {
				_distTimer = 0;
				_status._distanceToPlayer = Vector3.Distance (commonVariables._myPlayer.transform.position, transform.position);
			}
		}
		if (commonVariables._cv_raceStatus == 1 && !_once) {
			_once = true;
			if (commonVariables._raceMode == 3) {
				// Race mode 3 starts at 40% health, rounded; for example, max 250 gives 100.
				_status._currentHealth = Mathf.RoundToInt (_status._maxHealth * 0.4f);
			} else {
				_status._currentHealth = _status._maxHealth;
			}
			_status._currentRank = 2;
		}
	}

	public void startInitSys ()
	{
		StartCoroutine (initSystem ());
	}

	IEnumerator initSystem ()
	{
		if (PhotonNetwork.offlineMode) {
			// The skill value is scaled by 0.09 for the cruise controller, so 10 becomes 0.9.
			_autoCruise._cpuLevel = _cpuLevel * 0.09f;
		} else {
			_autoCruise._cpuLevel = _cpuLevel * 0.09f;
		}

		_defaultLv = Mathf.RoundToInt (_cpuLevel);
		yield return null;
		yield return null;

		// Blocks until _pBrake is nonzero, so the p-values must be assigned first; with a zero
		// brake value the controllers are never enabled.
		while (_pBrake == 0) {
			yield return null;
		}
		_autoCruise._pAccuracy = _pAccuracy;
		_autoCruise._pBrake = _pBrake;
		_autoCruise._pBstEn = _pBstEn;
		_autoCruise._pBstPriority = _pBstPriority;
		_autoCruise._pSidebstEn = _pSidebstEn;
		_autoCruise._pUseOverride = _pUseOverride;
		_autoCruise._pAiCharacter = _pAiCharacter;
		_autoCruise.enabled = true;
		_awcL.enabled = true;
		_awcR.enabled = true;
		yield return null;

		if (PhotonNetwork.offlineMode && commonVariables._raceMode != 3) {
			StartCoroutine (adjustCpuLevel ());
		}
	}

	IEnumerator adjustCpuLevel ()
	{
		while (true) {
			float cp = commonVariables._currentRank;
			if (cp == 2) {
				cp = 2.6f;
			}
			if (cp == 1) {
				cp = 2f;
			}
			// The level is rebuilt from _defaultLv every pass, so the 0.8 cut below never
			// compounds. With a default of 10: player rank 1 (cp 2) gives 10.8, rank 2 (cp 2.6)
			// gives 10.32, rank 3 gives 10, and rank 5 gives 8.4.
			float mtp = (cp - 3f) * _defaultLv * 0.08f;
			float ml = _defaultLv - mtp;
			_cpuLevel = ml;
			_autoCruise._cpuLevel = _cpuLevel * 0.09f;

			//see player
			bool chkView = false;
			// Slows down only when this AI is ranked first, or second while the player is not
			// first, and it is at least two checkpoints ahead of the player. On a different lap,
			// one lap's worth of checkpoints is added to the AI's position.
			if (_status._currentRank == 1 || (_status._currentRank == 2 && commonVariables._currentRank != 1)) {
				if (_chkRv._currentLap == commonVariables._currentLap) {
					if (_chkRv._currentPos >= commonVariables._currentPos + 2) {
						chkView = true;
					}
				} else {  //lap
					if (_chkRv._currentPos + commonVariables._maxChkPoints >= commonVariables._currentPos + 2) {
						chkView = true;
					}
				}
			}
			if (chkView) {
				Debug.Log ("#down lv running: " + name);
				_autoCruise._cpuLevel *= 0.8f;
			}

			// The random interval between 0.2 and 1 second keeps several AIs from updating
			// together.
			yield return new WaitForSeconds (Random.Range (0.2f, 1f));
		}
	}

	IEnumerator jkrSys ()
	{
		while (true) {
			if (_isJkr) {
				// Offline, this loop and adjustCpuLevel both write _autoCruise._cpuLevel, and the
				// last write wins.
				if (_status._enabledOverride) {
					if (PhotonNetwork.offlineMode) {
						_autoCruise._cpuLevel = 8f;
					}
					_status._currentOrGage = 1;
					_status._jkrEnabled = true;
					_status._lockLwep = false;
					_status._lockRwep = false;
				} else {
					if (PhotonNetwork.offlineMode) {
						_autoCruise._cpuLevel = 3f;
					}
					_status._currentEnergy = 1000;

					_status._lockLwep = true;
					_status._lockRwep = true;
				}
			}
			yield return new WaitForSeconds (0.1f);
		}
	}

	public void OnMasterClientSwitched (PhotonPlayer newMasterClient)
	{
		Debug.Log ("#SWITCH MASTER");
		// Restarts initialisation only on the client that now owns this scene-owned view.
		if (_status._photonview.isMine && _status._photonview.isSceneView) {
			StartCoroutine (initSystem ());
			_autoCruise._enebledAutocruise = true;
		}
	}
}
