/*
 * Runs the spectator HUD for multiplayer races when spectator mode is on. Start launches two
 * coroutines: one waits for the race-start UI state, then shows the panel and follows player slot
 * 0; the other refreshes the six player buttons every half second, re-targets when the followed
 * player disappears, and manages this object's audio listener. While race status is 2 or 3, Update
 * copies the followed machine's stats into the HUD, rebuilds the standings list, and reads the
 * UI-depth and camera-switch inputs. switchPlayer is the only place the target changes, and status
 * 4 unloads the spectator scene once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class multiplaySpectator : MonoBehaviour {

	public GameObject _spectatorRoot;
	public GameObject _playerDetailContainer;
	public UILabel _playerName;
	public UILabel _playerRankLap;
	public UISprite _playerShield;
	public UISprite _playerEnergy;
	public GameObject _errBst;
	public GameObject _errOr;
	public GameObject _errDam;
	public UILabel _allPlayerDetails;
	public UILabel _playerSpd;
	public TweenAlpha _rootTw;

	public GameObject _camSettingRoot;
	public GameObject _camSettingCloseBtn_disable;
	public GameObject _camSettingCloseBtn_enable;

	public UIButton[] _playerBtns;
	public UILabel[] _playerBtnLabels;

	/// <summary>
	/// Slot index 0 to 5 into commonVariables._otherPlayers, or 99 for free camera movement.
	/// </summary>
	int _currentViewPlayerNumber;
	GameObject _targetPlayer;
	machineStatus _targetStatus;
	statusManagement _targetSmanage;
	public specterCam _specterCam;
	public AudioListener _listener;

	/// <summary>
	/// Makes the scene unload run only once, although Update keeps seeing status 4.
	/// </summary>
	bool _endOnce;

	// Use this for initialization
	void Start () {
		if(commonVariables._spectatorMode) {
			_camSettingCloseBtn_disable.SetActive(false);
			_camSettingCloseBtn_enable.SetActive(true);
			StartCoroutine(startProcess());
			StartCoroutine(checkPlayerNetworkStatus());
		}
	}

	float _timer;

	// Update is called once per frame
	void Update () {
		if(PhotonNetwork.offlineMode) return;

		if(commonVariables._cv_raceStatus == 2 || commonVariables._cv_raceStatus == 3) {
			if(_targetPlayer != null) {
				// Substring(2) drops the first two characters of the object name before display.
				_playerName.text = _targetPlayer.name.Substring(2);

				// Health is cast to float so the ratio is not integer division; 75 of 100 gives a
				// fill of 0.75.
				_playerShield.fillAmount = (float)_targetStatus._currentHealth / (float)_targetStatus._maxHealth;
				_playerEnergy.fillAmount = _targetStatus._currentEnergy / _targetStatus._maxEnergy;

				string rank;

				// Ranks 1 to 3 get their own suffix, and every other rank gets "th", so 4 shows
				// "4th".
				if(_targetStatus._currentRank == 1) rank = "1st";
				else if(_targetStatus._currentRank == 2) rank = "2nd";
				else if(_targetStatus._currentRank == 3) rank = "3rd";
				else rank = _targetStatus._currentRank + "th";
				_playerRankLap.text = "[b]Rank[/b] " + rank + "\n[b]Lap[/b] " + _targetStatus._currentLap + "/" + commonVariables._maxLap;

				_playerSpd.text = _targetStatus._currentVelocity.ToString("f0");

				if(_targetSmanage._errBstTimer > 0f) _errBst.SetActive(true);
				else _errBst.SetActive(false);

				if(_targetSmanage._errDamTimer > 0f) _errDam.SetActive(true);
				else  _errDam.SetActive(false);

				if(_targetSmanage._errOrTimer > 0f) _errOr.SetActive(true);
				else _errOr.SetActive(false);
			}

			_timer += Time.deltaTime;

			// The standings list is rebuilt at most about twice a second, not every frame.
			if(_timer > 0.5f) {
				_timer = 0f;
				_allPlayerDetails.text = string.Empty;
				foreach(GameObject player in commonVariables._otherPlayers) {
					if(player != null) {
						int rank = player.GetComponent<machineStatus>()._currentRank;
						string str;

						if(rank == 1) str = "1st";
						else if(rank == 2) str = "2nd";
						else if(rank == 3) str = "3rd";
						else str = rank + "th";

						_allPlayerDetails.text += str + " : " + player.name.Substring(2) + "\n";
					}
				}

				// Strips the newline left after the last entry.
				if(_allPlayerDetails.text.Length > 0)
					_allPlayerDetails.text = _allPlayerDetails.text.Substring(0, _allPlayerDetails.text.Length - 1);
			}

			if(cInput.GetButtonDown("ui")) {
				// Toggles the spectator camera depth between 5 and 1.9, which changes its draw
				// order against cameras with other depths.
				if(_specterCam._camera.depth < 5f) _specterCam._camera.depth = 5f;
				else _specterCam._camera.depth = 1.9f;
			}

			// Steps forward through the six slots, wrapping from 5 to 0, to the next filled one.
			// From slot 2, with 3 and 4 empty and 5 filled, it lands on 5. If every slot is empty,
			// the loop stops after eleven steps and switchPlayer ignores the empty slot.
			if(cInput.GetButtonDown("camSwitch")) {
				int i = 0;
				int n = _currentViewPlayerNumber;
				do {
					i++;
					n++;
					if(n > 5) n = 0;
				}
				while(commonVariables._otherPlayers[n] == null && i <= 10);
				switchPlayer(n);
			}
		}
		else if(commonVariables._cv_raceStatus == 4) {
			if(!_endOnce) {
				SceneManager.UnloadSceneAsync("specterPlayer");
				_endOnce = true;
			}
		}
	}

	public void openCamSettings() {
		_camSettingRoot.SetActive(true);
	}

	public void switchViewP01() {
		switchPlayer(0);
	}

	public void switchViewP02() {
		switchPlayer(1);
	}

	public void switchViewP03() {
		switchPlayer(2);
	}

	public void switchViewP04() {
		switchPlayer(3);
	}

	public void switchViewP05() {
		switchPlayer(4);
	}

	public void switchViewP06() {
		switchPlayer(5);
	}

	public void SwitchFreeMove() {
		switchPlayer(99);
	}

	void switchPlayer(int num) {
		// 99 skips the slot check because free mode needs no player.
		if(num != 99 && commonVariables._otherPlayers[num] == null) return;

		// Clears the flags on the previous target first, so at most one machine stays marked as
		// watched.
		if(_targetPlayer != null) {
			_targetStatus._noSimpleView = false;
		 	_targetStatus._isSpectatorTarget = false;
		}

		_currentViewPlayerNumber = num;

		if(_currentViewPlayerNumber == 99) {
			// Free mode returns before _targetPlayer changes, so the previous player object stays
			// referenced.
			_specterCam._cameraMoveType = 0;
			return;
		}

		_targetPlayer = commonVariables._otherPlayers[_currentViewPlayerNumber];
		_targetStatus = _targetPlayer.GetComponent<machineStatus>();
		_targetSmanage = _targetPlayer.GetComponent<statusManagement>();
		_targetStatus._noSimpleView = true;
		_targetStatus._isSpectatorTarget = true;
		_specterCam._cameraMoveType = 1;
		_specterCam._relativeTarget = _targetPlayer.GetComponent<machineInitialize>()._camera;
	}

	IEnumerator startProcess() {
		_playerName.text = "Loading...";

		_playerRankLap.text = string.Empty;

		_playerShield.fillAmount = 0f;
		_playerEnergy.fillAmount = 0f;

		// Yields one frame at a time until the race-start UI reaches state 1.
		do
			yield return null;
		while(commonVariables._raceStartUIstate < 1);

		_spectatorRoot.SetActive(true);

		_rootTw.PlayForward();

		switchPlayer(0);

		do
			yield return null;
		while(commonVariables._raceStartUIstate < 2);

		// Fills the HUD once after state 2, ahead of Update's own refresh.
		_playerName.text = _targetPlayer.name.Substring(2);
		_playerShield.fillAmount = (float)_targetStatus._currentHealth / (float)_targetStatus._maxHealth;
		_playerEnergy.fillAmount = _targetStatus._currentEnergy / _targetStatus._maxEnergy;
	}

	IEnumerator checkPlayerNetworkStatus () {
		while(true) {
			yield return new WaitForSeconds(0.5f);

			int lastPlayer = 0;

			for(int i = 0; i < 6; i++) {
				if (commonVariables._otherPlayers[i] != null) {
					_playerBtns[i].isEnabled = true;
					_playerBtnLabels[i].text = commonVariables._otherPlayers[i].name.Substring(2);
					lastPlayer = i;
				}
				else {
					_playerBtns[i].isEnabled = false;
					_playerBtnLabels[i].text = "No Player";
				}
			}

			// Falls back to the highest-index filled slot. If all slots are empty, lastPlayer
			// stays 0 and switchPlayer returns without change.
			if(_currentViewPlayerNumber != 99 && _targetPlayer == null) {
				switchPlayer(lastPlayer);
			}

			AudioListener[] audios;
			int activeSpeakers;
			audios = FindObjectsOfType<AudioListener>();

			activeSpeakers = 0;
			foreach(AudioListener x in audios) {
				if(x.enabled) activeSpeakers++;
			}

			// && binds tighter than ||. This listener is enabled when no listener is active, or
			// when it is the only active one; otherwise it is disabled.
			if(activeSpeakers == 0 || activeSpeakers == 1 && _listener.enabled)	{
				_listener.enabled = true;
			} else {
				_listener.enabled = false;
			}
		}
	}
}
