/*
 * Runs the grand prix result scene: setupResult sets up the three podium machines, works out the
 * local player's rank, applies the prize money and rating, saves, and then shows the result UI.
 * Online, once that UI is active, Update republishes the local player's "state" as 4 every half
 * second. The master client waits until every player not rejected by NetworkSync reports 4, and
 * then exitRaceDelay tells the other clients by RPC to return to the lobby. Disconnecting from
 * Photon sends this client to the lobby with an error number.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class gpResultSystem : MonoBehaviour {
	public PhotonView _photonview;
	public GameObject _resultObj;
	public GameObject _resultUI;
	public GameObject _connectingSysObj;
	public UILabel[] _nameLabel;
	public UILabel _myResultLabel;
	public UILabel _myRankLabel;
	public GameObject _nextBtn;
	public GameObject _againBtn;
	public GameObject _nextLoadingText;
	public GameObject[] _Players;
	public GameObject _mainCam;

	private bool _onlineGotoNext;
	private ExitGames.Client.Photon.Hashtable _myProperties;
	private float _timer;
	
	void Start () {
		commonVariables._cv_raceStatus = 4;
		StartCoroutine(setupResult());
		Cursor.visible=true;
	}
	
	/// <summary>
	/// This check runs only after setupResult has activated the result UI, so a player reports 4
	/// only once its own results are shown.
	/// </summary>
	void Update () {
		if (commonVariables._isOnline)
		{
			if (_resultUI.activeInHierarchy)
			{
				_timer += Time.deltaTime;
				if (_timer > 0.5f)
				{
					_timer = 0f;

					_myProperties = PhotonNetwork.player.CustomProperties;
					_myProperties["state"] = 4;
					PhotonNetwork.player.SetCustomProperties(_myProperties);

					if (PhotonNetwork.isMasterClient && !_onlineGotoNext)
					{
						bool _notreadyPlayers = false;
						for (int _pCounter = 0; _pCounter < PhotonNetwork.room.PlayerCount; _pCounter++)
						{
							if (!NetworkSync.IsRejectID(PhotonNetwork.playerList[_pCounter].ID))
							{
								if ((int)PhotonNetwork.playerList[_pCounter].CustomProperties["state"] != 4)
								{
									_notreadyPlayers = true;
								}
							}							
						}
						if (!_notreadyPlayers)
						{
							// Set before starting the coroutine so that later ticks cannot start a
							// second exit sequence.
							_onlineGotoNext = true;
							StartCoroutine(exitRaceDelay());
						}
					}
				}
			}
		}
	}
	
	IEnumerator setupResult() {
		myAnimControl._setWpPose = false;
		commonVariables._fleezeControl = 0;
		commonVariables._alwaysRepaintMode = true;
		yield return null;
		
		if(commonVariables._isOnline) {
			_nextBtn.SetActive(false);
			_againBtn.SetActive(false);
			_nextLoadingText.SetActive(true);
		}

		int playerNum = commonVariables._currentRacingPlayerNumbers;
		// Fills three podium slots; slot i takes the value _gpPlayerRanks[i], and 99 or an index
		// past the racer count hides that slot.
		for(int i = 0; i < 3; i++) {
			if(i < playerNum
			   && commonVariables._gpPlayerRanks[i] != 99) {
				machineInitialize _mi = _Players[i].GetComponent<machineInitialize>();
				if(!commonVariables._isOnline) {
					_mi._fixedTransform = true;
					if(commonVariables._gpPlayerRanks[i] == 0) {
						//my machine
						_mi._isMine = true;
						// Offline, the value 0 marks the local machine, and the name gets a
						// one-character prefix that the label code below strips with Substring(1).
						_Players[i].name = "0" + playerParameter._networkName;
					} else {
						_Players[i].GetComponent<machineStatus>()._myNumber = commonVariables._gpPlayerRanks[i];
					}
				} else { //online
					_Players[i].GetComponent<machineStatus>()._myNumber = commonVariables._gpPlayerRanks[i];
				}
			} else {
				_Players[i].SetActive(false);
			}
			yield return null;
		}

		Debug.Log("#End Player Setup 1");
		_resultObj.SetActive(true);
		// Waits four seconds, then keeps waiting each frame until _fleezeControl, which was reset
		// to 0 at the start, is back to 0.
		yield return new WaitForSeconds(4 * 1f);
		
		do {
			yield return null;
		} while (commonVariables._fleezeControl > 0);
		Debug.Log("#End Player Setup 2");

		myAnimControl._setWpPose = true;
		for(int i = 0; i < 3; i++) {
			if(i < playerNum
			   && commonVariables._gpPlayerRanks[i] != 99) {
				if(!PhotonNetwork.offlineMode) {
					_nameLabel[i].text = _Players[i].name.Substring(2);
				} else { 
					_nameLabel[i].text = _Players[i].name.Substring(1);
				}
			} else {
				_nameLabel[i].text = string.Empty;
			}
		}
		
		yield return null;
		commonVariables._currentRank = 99;
		int _getMyRank = 0;
		if(!PhotonNetwork.offlineMode) {
			if(!commonVariables._spectatorMode) {
				// The first nickname character is read as a 1-based digit; for example "2..."
				// gives 1. A non-digit first character makes int.Parse throw. Offline the value
				// stays 0, which matches the local machine's slot value.
				_getMyRank = int.Parse(PhotonNetwork.player.NickName.Substring(0, 1)) - 1;
			} else {
				_getMyRank = 99;
			}
		}
		
		// The slot whose value equals this player's rank value becomes _currentRank; if none
		// matches, it stays 99.
		for(int i = 0; i < 3; i++) {
			if(_getMyRank == commonVariables._gpPlayerRanks[i]) {
				commonVariables._currentRank = i;
			}
		}
		
		yield return null;
		if(!commonVariables._spectatorMode) {
			// With a base of 100, the top slot gets 300, the second 250, the third 200, and any
			// other rank 50 (integer halving).
			int _prize = commonVariables._basePrize;
			if(commonVariables._currentRank == 2) {
				_prize = Mathf.RoundToInt((float)_prize * 2f);
			} else if(commonVariables._currentRank == 1) {
				_prize = Mathf.RoundToInt((float)_prize * 2.5f);
			} else if(commonVariables._currentRank == 0) {
				_prize = _prize * 3;
			} else {
				_prize /= 2;
			}
			playerParameter._currentMoney += _prize;
			
			yield return null;
			//rating
			if(!PhotonNetwork.offlineMode) {
				int _genNumber = 0;
				foreach(PhotonPlayer _p in PhotonNetwork.playerList) {
					if(_p.NickName.Substring(0, 1) != "#") {
						_genNumber++;
					}
				}
				
				// Counts players whose nickname does not start with "#". With four such players,
				// the top slot gives (2-0)*15 = 30, the third slot gives 0, and rank 99 gives
				// -1455, which is clamped to -30.
				int _ratingValue = ( _genNumber / 2 - (commonVariables._currentRank) ) * 15;
				if(_ratingValue < -30) {
					_ratingValue = -30;
				}
				playerParameter._currentRating += _ratingValue;
			}
			
			_myResultLabel.text = "Capital: +" + _prize; 
			
			yield return null;
			playerParameter.savePlayerData();
		} else {
			_myResultLabel.text = string.Empty;
		}
		
		//single race save
		if(commonVariables._raceMode == 2) {
			Debug.Log("#save single race result");
			playerParameter.saveSingleData(true, commonVariables._singleSelectLv + "_" + commonVariables._singleSelectNum, commonVariables._currentRank + 1);
		}
		//eliminate race save
		else if(commonVariables._raceMode == 4) {
			Debug.Log("#save single race result");
			ModPlayerParameter.saveSingleData(0, commonVariables._singleSelectLv + "_" + commonVariables._singleSelectNum, commonVariables._currentRank + 1);
		}
		if(!commonVariables._spectatorMode) {
			if(commonVariables._currentRank == 0) {
				_myRankLabel.text = "YOUR RECORD - 1st";
			} else if(commonVariables._currentRank == 1) {
				_myRankLabel.text = "YOUR RECORD - 2nd";
			} else if(commonVariables._currentRank == 2) {
				_myRankLabel.text = "YOUR RECORD - 3rd";
			} else {
				_myRankLabel.text = "YOUR RECORD - Out of Ranks";
			}
		} else {
			_myRankLabel.text = "Spectator Mode";
		}
		Debug.Log("#End Pre Process");
		
		// Waits 1.5 seconds before the voice line and before the result UI appears, which is what
		// lets Update start reporting "state" 4.
		yield return new WaitForSeconds(1.5f);
		
		if(commonVariables._currentRank == 0) {
			SoundManager.Instance.PlayVoice(config._voiceType, 18);
		} else if(commonVariables._currentRank == 1
		          || commonVariables._currentRank == 2) {
			SoundManager.Instance.PlayVoice(config._voiceType, 17);
		} else {
			SoundManager.Instance.PlayVoice(config._voiceType, 16);
		}
		
		// Turning on the result UI here is what Update checks before it begins the ready
		// handshake.
		_connectingSysObj.SetActive(false);
		_mainCam.SetActive(true);
		_resultUI.SetActive(true);
		yield return null;
		commonVariables._alwaysRepaintMode = false;
		Debug.Log("#End Croutine");
	}
	
	void OnPhotonPlayerDisconnected(PhotonPlayer player) {
		Debug.Log( "Left Player: " + player.NickName.Substring(1) );
	}
	
	void OnDisconnectedFromPhoton() {
		Debug.Log("OnDisconnectedFromPhoton");
		networkErrorProcess();
	}
	
	void networkErrorProcess() {
		commonVariables._errNumber = 1;
		commonVariables.initVarAfterRace();
		commonVariables._loadSceneName = "omLobby";
		commonVariables._currentPlace = 0;
		SceneManager.LoadScene("loading");
	}
	
	public void endRace() {
		SoundManager.Instance.PlaySE(3);
		commonVariables._loadSceneName = "mainMenu";
		commonVariables._currentPlace = 0;
		playerParameter.saveAcvData();
		SceneManager.LoadScene("loading");
	}
	
	/// <summary>
	/// Only the master client runs this; the 7.5-second pause keeps the results on screen before
	/// the others are told to leave and the master loads the lobby itself.
	/// </summary>
	IEnumerator exitRaceDelay() {
		yield return new WaitForSeconds( 7.5f );
		_photonview.RPC("exitRaceOnline", PhotonTargets.Others);
		commonVariables.initVarAfterRace();
		commonVariables._loadSceneName = "omLobby";
		commonVariables._currentPlace = 0;
		SteamAchievements.UnlockAchievement("ACHIEVEMENT_02");
		playerParameter.saveAcvData();
		SceneManager.LoadScene("loading");
	}
	
	/// <summary>
	/// Called on the non-master clients by exitRaceDelay, and does the same reset and lobby load
	/// without saving achievement data.
	/// </summary>
	[PunRPC]
	public void exitRaceOnline() {
		commonVariables.initVarAfterRace();
		commonVariables._loadSceneName = "omLobby";
		commonVariables._currentPlace = 0;
		SceneManager.LoadScene("loading");
	}
}
