/*
 * Runs one race scene from spawning the machines to showing results and loading the next scene.
 * Awake and Start pick the lap and checkpoint counts and choose an offline spawn or an online
 * handshake. Update then acts on the static `commonVariables._cv_raceStatus`: 0 waits for every
 * machine, 2 is racing, 3 is the finish and 4 is results. Online clients publish a "state" custom
 * property (1 loading, 2 spawned, 3 results ready), and the master polls it before sending the
 * sendStart and exitRaceOnline RPCs. Results either rank the top three onto a podium or, in mode
 * 3, rank a time-attack run against cloud or local records.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System;
using KiiCorp.Cloud.Storage;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class racingSystem : MonoBehaviour
{
	/// <summary>
	/// Collects frame time so the status-0 readiness check runs about every 0.6 seconds, not every
	/// frame.
	/// </summary>
	private float _searchTimer;
	public GameObject _wpBase;
	/// <summary>
	/// A one-shot latch: status 3 sets it when the finish coroutine starts, and status 4 clears it
	/// when ranking starts, so each runs once.
	/// </summary>
	private bool _endOnce;
	public PhotonView _photonView;
	/// <summary>
	/// One-based grid slot taken from the first character of the Photon nickname; loadMachineOnline
	/// subtracts one to index _startPositions.
	/// </summary>
	private int _myNumber;
	private bool _raceStart;
	/// <summary>
	/// Set once the online spawn has begun. Start also sets it at once for nicknames beginning with
	/// "#", so those clients never spawn a machine.
	/// </summary>
	private bool _machineLoadOnce;
	private Hashtable _myProperties;
	/// <summary>
	/// Published as this player's "state" property: 1 while loading, 2 after its machine spawns, 3
	/// once the podium is ready.
	/// </summary>
	private int _state;
	public UILabel[] _resultPlayerNames;
	public GameObject _resultRanks;
	/// <summary>
	/// Keeps the master from starting exitRaceDelay more than once.
	/// </summary>
	private bool _onlineGotoNext;
	/// <summary>
	/// Time spent on the online result screen; after 30 seconds the client sends exitRaceOnline to
	/// itself.
	/// </summary>
	private float _forceMoveTimer;
	/// <summary>
	/// Limits the result-phase property writes and the master's readiness count to about every 0.5
	/// seconds.
	/// </summary>
	private float _resultNextTimer;

	public GameObject _debugObj;
	public UILabel _dbgText;
	public GameObject _debugObj2;
	public UILabel _dbgText2;
	private bool _debugState;
	/// <summary>
	/// Picks which dump debug panel 2 shows; F6 steps it 0..4 and then wraps back to 0.
	/// </summary>
	private int _moddebugState;
	public GameObject[] _startPositions = new GameObject[8];
	/// <summary>
	/// Racer slot indices for first, second and third place; 9 marks an empty place, which any
	/// racer beats during insertion.
	/// </summary>
	private int[] _ranks = new int[]{9,9,9};
	/// <summary>
	/// Podium transforms for first, second and third place.
	/// </summary>
	public Transform[] _wpPos = new Transform[3];
	/// <summary>
	/// Grand-prix points by place: 25, 15 and 10 for the top three; only the first three entries
	/// are read.
	/// </summary>
	private int[] _gpPointNum = new int[]{25,15,10,0,0,0};
	
	void Awake ()
	{
		commonVariables.initVarBeforeRace();
		commonVariables._currentPlace = 1;
		commonVariables._fleezeControl = 0;
		vanishHex._forceHexEffect = false;
		myAnimControl._setWpPose = false;
		if(PhotonNetwork.offlineMode) {
			if(commonVariables._raceMode == 2 && commonVariables._maxRaceCount > 1) {
				// In an offline grand prix (mode 2, or mode 4 for the second table) with more than
				// one race, the lap count is a two-character field picked by race progress; e.g.
				// progress 1 reads characters 2–3. Other offline modes leave _maxLap as it is
				// here.
				commonVariables._maxLap = int.Parse(singleData._gpData[commonVariables._singleSelectLv-1,commonVariables._singleSelectNum-1,3].Substring(2*commonVariables._raceCurrentProgress,2));
			} else if(commonVariables._raceMode == 4 && commonVariables._maxRaceCount > 1) {
				commonVariables._maxLap = int.Parse(ModSingleData._modGPData[commonVariables._singleSelectLv-1,commonVariables._singleSelectNum-1,3].Substring(2*commonVariables._raceCurrentProgress,2));
			}
		} else {
			// Online races read the lap count from the course table for the course at the current
			// progress.
			commonVariables._maxLap = int.Parse(singleData._courseData[commonVariables._courseNumbers[commonVariables._raceCurrentProgress],2]);
		}
		// A roll of 0..999 below 20 gives roughly a 2% chance of the special voice unless
		// _keepSecret is set; _alwaysSpVoice forces it.
		int _voiceRand = UnityEngine.Random.Range(0,1000);
		if(config._alwaysSpVoice || (!config._keepSecret && _voiceRand < 20)) {
			commonVariables._spVoiceFlag = true;
		} else {
			commonVariables._spVoiceFlag = false;
		}
	}
	
	// Use this for initialization
	void Start () {
		if(config._usingDebug) {
			_debugObj.SetActive(true);
		}
		// Column 1 of the course table gives the checkpoint count; the ranking and the debug dump
		// read checkpoint timestamps up to this index.
		commonVariables._maxChkPoints = int.Parse(singleData._courseData[commonVariables._currentCourseNumber,1]);
		if(!PhotonNetwork.offlineMode) {
				// Online, the rank starts at the player count, which is last place, until the
				// results overwrite it.
				commonVariables._currentRank = commonVariables._currentRacingPlayerNumbers;
		}
		_searchTimer = 0.0f;

		if(PhotonNetwork.offlineMode) {
				StartCoroutine(loadMachines());
		} else {
			// Racer nicknames begin with their grid digit. Names starting with "#" skip parsing
			// and spawning.
			if(PhotonNetwork.player.NickName.Substring(0,1) != "#") {
				_myNumber = int.Parse(PhotonNetwork.player.NickName.Substring(0,1));
				_machineLoadOnce = false;
			} else {
				_machineLoadOnce = true;
			}
			_raceStart = false;
			_state = 1;
		}
		SoundManager.Instance.PlayBGM(commonVariables._currentCourseNumber);
		
		SteamAchievements.UnlockAchievement("ACHIEVEMENT_01");
	}
	
	void Update () {
		if(config._usingDebug && commonVariables._cv_raceStatus != 4) {
			_dbgText.text =
						"Status: "+commonVariables._cv_raceStatus + " F.C: "+commonVariables._fleezeControl +
						"  NoP: "+GameObject.FindGameObjectsWithTag("Player").Length + "  My name: "+ PhotonNetwork.player.NickName + 
						"\nP1t: "+commonVariables._timePlayer[0,0] + " P2t: "+commonVariables._timePlayer[1,0];
		}
		if(Input.GetKeyDown(KeyCode.F5) && config._usingDebug) {
			_debugObj2.SetActive(!_debugObj2.activeInHierarchy);
		}
		// Panel 2 shows one of five dumps. Mode 3 builds a table for up to six slots with each
		// racer's lap, goal time, checkpoint times and distance to the next checkpoint.
		if(_debugObj2.activeInHierarchy) {
			string _t = string.Empty;
			if(Input.GetKeyDown(KeyCode.F6)) {
				if(_moddebugState >= 4) {
					_moddebugState = 0;
				} else {
					_moddebugState += 1;
				}
			}
			if(_moddebugState == 0) {
				_t = movingPlayer._debugAIAssistC;
			} else if(_moddebugState == 1) {
				_t = movingPlayer._debugPlayerAssists;
			} else if(_moddebugState == 2) {
				_t = movingPlayer._debugMovingPlayer;
			} else if(_moddebugState == 3) {
				for(int _c=0;_c<6;_c++) {
					if(commonVariables._otherPlayers[_c] != null) {
						_t += "ID: "+_c+"\u3000｜\u3000名前: "+ commonVariables._otherPlayers[_c].name;
						_t += "\u3000｜\u3000現在のラップ: " + commonVariables._lapPlayer[_c];
						_t += "\n[ゴールライン通過タイム] - "+ commonVariables._timePlayer[_c,0];
						_t += "\n[チェックポイント通過タイム]\u3000";
						for(int _chk=1;_chk<commonVariables._maxChkPoints;_chk++) {
							_t += "| pt_"+_chk+" - " + commonVariables._timePlayer[_c,_chk];
						}
						_t += "\n次のチェックポイントまでの距離: " + commonVariables._endDistance[_c];
						if(_c != 5) {
							_t += "\n\n";
						}
					}
				}
			} else if(_moddebugState == 4) {
				_t = ModPlayerParameter._snipeCamDebug;
			}
			_dbgText2.text = _t;
		}
		
		// If the room is lost while online, the player returns to the lobby with an error, and the
		// rest of the frame is skipped.
		if(!PhotonNetwork.offlineMode && !PhotonNetwork.inRoom) {
			networkErrorProcess();
			return;
		}
		if(commonVariables._cv_raceStatus == 0) {
			_searchTimer += Time.deltaTime;
			if(_searchTimer > 0.6f) {
				_searchTimer = 0.0f;
				if(PhotonNetwork.offlineMode) {
					// Offline, the race is released once the count of "Player"-tagged objects
					// equals the expected racers and no freeze is active.
					int _mcNumber = GameObject.FindGameObjectsWithTag("Player").Length;
					if(commonVariables._currentRacingPlayerNumbers == _mcNumber  && commonVariables._fleezeControl == 0) {
						commonVariables._cv_raceStatus = 1;
					}
				} else {
					// Rejected IDs count as both ready and rejected. Other players count as ready
					// at state 1. Racers (non-"#") at state 2 count as ready and as finished
					// spawning. Each non-rejected player is expected to carry an int "state"
					// property.
					int _stateNumber = 0;
					int _rejectPlayer = 0;
					int _actualPlayer = 0;
					for(int _p=0;_p<PhotonNetwork.room.PlayerCount;_p++) {
						if(NetworkSync.IsRejectID(PhotonNetwork.playerList[_p].ID)) {
							_stateNumber += 1;
							_rejectPlayer += 1;
							continue;
						}
						Hashtable _pC = PhotonNetwork.playerList[_p].CustomProperties;
						if((int)_pC["state"] == 1){
							_stateNumber += 1;
						}
						if(PhotonNetwork.playerList[_p].NickName.Substring(0,1) != "#") {
							if((int)_pC["state"] == 2){
								_rejectPlayer += 1;
								_stateNumber += 1;
							}
							_actualPlayer += 1;
						}
					}
					// The master releases everyone once the rejected and state-2 racers reach the
					// racer count. E.g. two racers both at state 2 give 2 >= 2.
					if(_rejectPlayer >= _actualPlayer && PhotonNetwork.isMasterClient) {
						_photonView.RPC("sendStart", PhotonTargets.All);
						UnityEngine.Debug.Log("#MACHINE LORDED");
					}
					// Spawning starts once every player in the room is counted as ready. The latch
					// stops later passes from spawning again.
					if(_stateNumber >= PhotonNetwork.room.PlayerCount && !_machineLoadOnce) {
						_machineLoadOnce = true;
						UnityEngine.Debug.Log("#RACE SCENE LORDED");
						StartCoroutine(loadMachineOnline());
					}
					// This client republishes its own state on each pass so the other clients'
					// counts see it.
					_myProperties = PhotonNetwork.player.CustomProperties;
					_myProperties["state"] = _state;
					PhotonNetwork.player.SetCustomProperties(_myProperties);
				}
			}
		} else if(commonVariables._cv_raceStatus == 1) {
		} else if(commonVariables._cv_raceStatus == 2) {
			if(commonVariables._raceMode == 3) {
				// Time attack keeps its own clock only while status is 2; rankCalcTatk later
				// compares that total against records.
				commonVariables._tatkTime += Time.deltaTime;
			}
			if(commonVariables._spectatorMode && PhotonNetwork.isMasterClient) {
				PhotonNetwork.LeaveRoom();
			}
		} else if(commonVariables._cv_raceStatus == 3) {
			if(!_endOnce) {
				_endOnce = true;
				StartCoroutine("raceEndProcess");
			}
			if(commonVariables._spectatorMode && PhotonNetwork.isMasterClient) {
				PhotonNetwork.LeaveRoom();
			}
		} else if(commonVariables._cv_raceStatus == 4) {
			// On the first status-4 frame, normal time is restored and race progress advances;
			// forceNextRace and exitRaceOnline later use it to pick the next scene. Then a ranking
			// coroutine starts: rankCalcOffline online and outside mode 3, rankCalcTatk in offline
			// mode 3.
			if(_endOnce) {
				_endOnce = false;
				Time.timeScale = 1.0f;
				commonVariables._raceCurrentProgress++;
				if(commonVariables._isOnline) {
					StartCoroutine("rankCalcOffline");
				} else if(commonVariables._raceMode == 3) {
					StartCoroutine(rankCalcTatk());
				} else {
					StartCoroutine("rankCalcOffline");
				}
			}
			// Once the podium is built online, this client reports state 3 every 0.5 s. The master
			// counts players at state 3 or with rejected IDs, and when it reaches the room count
			// it starts the 9-second exit delay.
			if(commonVariables._isOnline && commonVariables._completeWpLoad) {
				_state = 3;
				_resultNextTimer += Time.deltaTime;
				if(_resultNextTimer > 0.5f) {
					_myProperties = PhotonNetwork.player.CustomProperties;
					_myProperties["state"] = _state;
					PhotonNetwork.player.SetCustomProperties(_myProperties);
					if(PhotonNetwork.isMasterClient && !_onlineGotoNext) {
						int _resNum = 0;
						for(int _rP=0;_rP < PhotonNetwork.room.PlayerCount;_rP++) {
							if(NetworkSync.IsRejectID(PhotonNetwork.playerList[_rP].ID)) {
								_resNum++;
							} else if((int)PhotonNetwork.playerList[_rP].CustomProperties["state"] == 3) {
								_resNum++;
							}
						}
						if(_resNum >= PhotonNetwork.room.PlayerCount) {
							_onlineGotoNext = true;
							StartCoroutine(exitRaceDelay());
							UnityEngine.Debug.Log("#EXIT RACE DELAY START");
						}
					}
					_resultNextTimer = 0.0f;
				}
				// After 30 seconds on the result screen, this client sends exitRaceOnline to
				// itself alone, so it leaves even if the master never sends it.
				_forceMoveTimer += Time.deltaTime;
				if(_forceMoveTimer > 30.0f) {
					_photonView.RPC("exitRaceOnline",PhotonNetwork.player);
				}
			}
		}
	}
	IEnumerator loadMachines() {
		int _playerNumber = commonVariables._currentRacingPlayerNumbers;
		int _loadCoPlayer = 0;
		// Course numbers 7 and up wait for ModTrackManager's flag before any machine is created.
		if(commonVariables._currentCourseNumber >= 7) {
			do {
				yield return null;
			} while(!ModTrackManager._beginMachineInstantiation);
		}
		while(_loadCoPlayer < _playerNumber) {
			if(_loadCoPlayer == 0) {
				// Slot 0 is the local player, marked _isMine. The other slots get initialized
				// machines without it, spawned 0.1 s apart.
				GameObject _player = Instantiate(Resources.Load("Player3"), _startPositions[_loadCoPlayer].transform.position, _startPositions[_loadCoPlayer].transform.rotation) as GameObject;
				machineInitialize _mcInit = _player.GetComponent<machineInitialize>();
				_mcInit._isMine = true;
				_mcInit.initMachine();
				// The leading "0" is the slot prefix; setPodium drops one character with
				// Substring(1) offline.
				_player.name = "0"+playerParameter._networkName;
			} else {
				GameObject _drive = Instantiate(Resources.Load("Player3"), _startPositions[_loadCoPlayer].transform.position, _startPositions[_loadCoPlayer].transform.rotation) as GameObject;
				machineInitialize _driveInit = _drive.GetComponent<machineInitialize>();
				_driveInit.initMachine();
			}
			yield return new WaitForSeconds(0.1f);
			_loadCoPlayer++;
		}
		// Once the machines exist, courses 7 and up unload the "raceC01" scene.
		if(commonVariables._currentCourseNumber >= 7) {
			SceneManager.UnloadSceneAsync(SceneManager.GetSceneByName("raceC01"));
		}
	}

	/// <summary>
	/// Spawns the local machine at grid slot _myNumber-1. The master then adds CPU machines as
	/// scene objects in slots 2..5, and waits about 2 s for each slot even when it is empty. After
	/// 2 more seconds and the freeze clearing, state becomes 2, which the status-0 count treats as
	/// spawned.
	/// </summary>
	IEnumerator loadMachineOnline() {
		if(commonVariables._currentCourseNumber >= 7) {
			do {
				yield return null;
			} while(!ModTrackManager._beginMachineInstantiation);
		}
		GameObject _player = PhotonNetwork.Instantiate("Player3", _startPositions[_myNumber-1].transform.position,
											_startPositions[_myNumber-1].transform.rotation, 0);
		machineInitialize _mcInit = _player.GetComponent<machineInitialize>();
		_mcInit._isMine = true;
		_mcInit.initMachine();
		yield return new WaitForSeconds(0.1f);

		if(PhotonNetwork.isMasterClient) {
			for(int _cpuLoadNum=2;_cpuLoadNum<=5;_cpuLoadNum++) {
				if(commonVariables._cpuUsing[_cpuLoadNum] != string.Empty) {
					// Characters 3–4 of the CPU entry are parsed as a number and passed to the
					// machine as _onlineAIrnd, together with its slot.
					int _cpuRndNum = int.Parse(commonVariables._cpuUsing[_cpuLoadNum].Substring(3,2));
					GameObject _player4 = PhotonNetwork.InstantiateSceneObject("Player3",_startPositions[_cpuLoadNum].transform.position,
											_startPositions[_cpuLoadNum].transform.rotation,0,null);
					machineInitialize _mcInit4 = _player4.GetComponent<machineInitialize>();
					_mcInit4._onlineAInum = _cpuLoadNum;
					_mcInit4._onlineAIrnd = _cpuRndNum;
				}
				yield return null;
				yield return new WaitForSeconds(2.0f);
			}
		}
		yield return new WaitForSeconds(2.0f);
		while(commonVariables._fleezeControl > 0) {
			yield return null;
		}
		commonVariables._fleezeControl = 0;
		_state = 2;
		if(commonVariables._currentCourseNumber >= 7) {
			SceneManager.UnloadSceneAsync(SceneManager.GetSceneByName("raceC01"));
		}
	}

	IEnumerator raceEndProcess() {
		racingUI._mesNumber = 2;
		// WaitForSeconds runs on scaled time, so 0.3 s at 0.2× lasts about 1.5 real seconds of
		// slow motion.
		Time.timeScale = 0.2f;
		yield return new WaitForSeconds(0.3f);
		Time.timeScale = 1.0f;
	}

	/// <summary>
	/// Waits 2 s, then takes a snapshot of each racer slot and inserts the racers into the
	/// top-three list. It awards points to the top places and starts the podium.
	/// </summary>
	IEnumerator rankCalcOffline() {
		yield return new WaitForSeconds(2.0f);
		int _tPlayer = commonVariables._currentRacingPlayerNumbers;
		ValueForRank[] _comparisonsTmp = new ValueForRank[_tPlayer];
		for(int _c=0;_c<_tPlayer;_c++){
			UnityEngine.Debug.Log("Set Rank Preprocess ID "+_c+": "+ (commonVariables._otherPlayers[_c] != null ? commonVariables._otherPlayers[_c].name : "none"));
			// A positive goal time marks the racer as finished and becomes its finish time.
			if(commonVariables._timePlayer[_c,0] > 0) {
				_comparisonsTmp[_c].isClear = true;
				_comparisonsTmp[_c].clearTime = commonVariables._timePlayer[_c,0];
			}
			_comparisonsTmp[_c].lapCount = commonVariables._lapPlayer[_c];
			// Checkpoints are scanned downward from _maxChkPoints, so the first positive timestamp
			// is the furthest one reached; none found leaves 0.
			for(int _d=commonVariables._maxChkPoints;_d > 0;_d--) {
				if(commonVariables._timePlayer[_c,_d] > 0) {
					_comparisonsTmp[_c].checkPointCount = _d;
					break;
				}
			}
			_comparisonsTmp[_c].nextDistance = commonVariables._endDistance[_c];
		}
		// Each racer takes the first of the three places that is empty or that it beats, shifting
		// lower entries down. Finished beats unfinished, then faster time, then more laps, more
		// checkpoints, shorter distance; ties keep the earlier slot. E.g. unfinished laps 2,3,1:
		// [0,9,9], [1,0,9], [1,0,2].
		for(int _e=0;_e < _tPlayer; _e++){
			for(int _f=0;_f < 3; _f++){
				if(_ranks[_f] == 9 || (_comparisonsTmp[_e].isClear && !_comparisonsTmp[_ranks[_f]].isClear) ||
					(_comparisonsTmp[_e].isClear && _comparisonsTmp[_ranks[_f]].isClear &&
					_comparisonsTmp[_e].clearTime < _comparisonsTmp[_ranks[_f]].clearTime) ||
					(!_comparisonsTmp[_e].isClear && !_comparisonsTmp[_ranks[_f]].isClear &&
					_comparisonsTmp[_e].lapCount > _comparisonsTmp[_ranks[_f]].lapCount) ||
					(!_comparisonsTmp[_e].isClear && !_comparisonsTmp[_ranks[_f]].isClear &&
					_comparisonsTmp[_e].lapCount == _comparisonsTmp[_ranks[_f]].lapCount &&
					_comparisonsTmp[_e].checkPointCount > _comparisonsTmp[_ranks[_f]].checkPointCount) ||
					(!_comparisonsTmp[_e].isClear && !_comparisonsTmp[_ranks[_f]].isClear &&
					_comparisonsTmp[_e].lapCount == _comparisonsTmp[_ranks[_f]].lapCount &&
					_comparisonsTmp[_e].checkPointCount == _comparisonsTmp[_ranks[_f]].checkPointCount &&
					_comparisonsTmp[_e].nextDistance < _comparisonsTmp[_ranks[_f]].nextDistance)) {
					for(int _r=2;_r > _f; _r--){
						_ranks[_r] = _ranks[_r-1];
					}
					_ranks[_f] = _e;
					break;
				}
			}
		}
		for(int _rk=0; _rk<3;_rk++) {
			UnityEngine.Debug.LogWarning("Rank["+_rk+"] : " + _ranks[_rk]);
		}
		yield return null;
		// The player's own slot is its nickname digit minus 1. If that slot is on the podium,
		// _currentRank becomes its zero-based place; otherwise it keeps Start's value.
		if(!PhotonNetwork.offlineMode && !commonVariables._spectatorMode) {
			int _myN = int.Parse(PhotonNetwork.player.NickName.Substring(0,1)) - 1;
			for(int _rU=0;_rU<3;_rU++) {
				if(_myN == _ranks[_rU]) {
					commonVariables._currentRank = _rU;
					break;
				}
			}
		}
		// _gpPointsTmp is rebuilt so it holds only this race's awards, while _playerGpPoints adds
		// them to the grand-prix totals.
		commonVariables._gpPointsTmp = new int[6];
		commonVariables._playerGpPoints[_ranks[0]] += _gpPointNum[0];
		commonVariables._playerGpPoints[_ranks[1]] += _gpPointNum[1];
		commonVariables._gpPointsTmp[_ranks[0]] += _gpPointNum[0];
		commonVariables._gpPointsTmp[_ranks[1]] += _gpPointNum[1];
		if(commonVariables._playerGpPoints.Length >= _ranks[2]) {
			commonVariables._playerGpPoints[_ranks[2]] += _gpPointNum[2];
			commonVariables._gpPointsTmp[_ranks[2]] += _gpPointNum[2];
			_dbgText.text = "r1: " + _ranks[0] +"("+commonVariables._playerGpPoints[_ranks[0]]+")  r2: " + _ranks[1] +"("+commonVariables._playerGpPoints[_ranks[1]]+")  r3: " + _ranks[2] +"("+commonVariables._playerGpPoints[_ranks[2]]+")";
		} else {
			_dbgText.text = "r1: " + _ranks[0] +"("+commonVariables._playerGpPoints[_ranks[0]]+")  r2: " + _ranks[1] +"("+commonVariables._playerGpPoints[_ranks[1]]+")";
		}
		UnityEngine.Debug.Log(commonVariables._currentRank);
		UnityEngine.Debug.Log("r1: " + _ranks[0] + "  r2: " + _ranks[1] + "  r3: " + _ranks[2]);
		
		StartCoroutine("setPodium");
		yield return null;
	}

	/// <summary>
	/// After the pose flag and 2 s, it hides the main camera and every slot 0..5 off the podium. It
	/// moves the top three onto _wpPos as kinematic bodies and labels them. It then rebuilds their
	/// parts, sets _completeWpLoad for the online result loop, and plays a voice for the place.
	/// </summary>
	IEnumerator setPodium() {
		machineInitialize[] _init3 = new machineInitialize[3];
		yield return new WaitForSeconds(1.0f);
		myAnimControl._setWpPose = true;
		yield return new WaitForSeconds(1.0f);
		if(Camera.main != null) {
			Camera.main.gameObject.SetActive(false);
		}
		for(int _rC=0;_rC<6;_rC++) {
			if(_ranks[0] != _rC && _ranks[1] != _rC && _ranks[2] != _rC) {
				if(PhotonNetwork.offlineMode) {
					// Offline, slot 0 is the local machine held in _myPlayer, not in
					// _otherPlayers.
					if(_rC == 0) {
						commonVariables._myPlayer.SetActive(false);
					} else {
						if(commonVariables._otherPlayers[_rC] != null) {
							commonVariables._otherPlayers[_rC].SetActive(false);
						}
					}
				} else {
					if(commonVariables._otherPlayers[_rC] != null) {
						commonVariables._otherPlayers[_rC].SetActive(false);
						UnityEngine.Debug.Log("SetActive: false "+_rC+"_"+commonVariables._otherPlayers[_rC].name);
					}
				}
			}
		}
		if(PhotonNetwork.offlineMode) {
			// Offline, the rank stays 99 unless the local machine reaches the podium, so a
			// non-podium finish takes the last voice branch.
			commonVariables._currentRank = 99;
		}
		for(int _pL=0;_pL<3;_pL++) {
			if(PhotonNetwork.offlineMode) {
				if(_ranks[_pL] == 0) {
					commonVariables._myPlayer.transform.position = _wpPos[_pL].position;
					commonVariables._myPlayer.transform.rotation = _wpPos[_pL].rotation;
					commonVariables._myPlayer.GetComponent<Rigidbody>().isKinematic = true;
					commonVariables._currentRank = _pL;
					_resultPlayerNames[_pL].text = commonVariables._myPlayer.name.Substring(1);
					_init3[_pL] = commonVariables._myPlayer.GetComponent<machineInitialize>();
				} else {
					if(_ranks[_pL] != 9 && commonVariables._otherPlayers[_ranks[_pL]] != null) {
						commonVariables._otherPlayers[_ranks[_pL]].GetComponent<Rigidbody>().isKinematic = true;
						yield return null;
						commonVariables._otherPlayers[_ranks[_pL]].transform.position = _wpPos[_pL].position;
						commonVariables._otherPlayers[_ranks[_pL]].transform.rotation = _wpPos[_pL].rotation;
						_resultPlayerNames[_pL].text = commonVariables._otherPlayers[_ranks[_pL]].name.Substring(1);
						_init3[_pL] = commonVariables._otherPlayers[_ranks[_pL]].GetComponent<machineInitialize>();
					}
				}
			} else {
				if(_ranks[_pL] != 9 && commonVariables._otherPlayers[_ranks[_pL]] != null) {
					// Removing the transform-sync component keeps network updates from moving the
					// machine off its podium spot.
					Destroy(commonVariables._otherPlayers[_ranks[_pL]].GetComponent<PhotonTransformView>());
					commonVariables._otherPlayers[_ranks[_pL]].GetComponent<Rigidbody>().isKinematic = true;
					yield return null;
					commonVariables._otherPlayers[_ranks[_pL]].transform.position = _wpPos[_pL].position;
					commonVariables._otherPlayers[_ranks[_pL]].transform.rotation = _wpPos[_pL].rotation;
					// Online labels drop two leading characters of the object name, where offline
					// drops one.
					_resultPlayerNames[_pL].text = commonVariables._otherPlayers[_ranks[_pL]].name.Substring(2);
					_init3[_pL] = commonVariables._otherPlayers[_ranks[_pL]].GetComponent<machineInitialize>();
				}
			}
			yield return null;
		}
		yield return new WaitForSeconds(1.0f);
		_wpBase.SetActive(true);
		yield return new WaitForSeconds(2.0f);
		// The body and both weapons of each podium machine are flagged for rebuild one frame
		// apart.
		for(int _wR=0;_wR<3;_wR++) {
			if(_init3[_wR] != null) {
				_init3[_wR]._buildMachine._rebuildSw = true;
				yield return null;
				_init3[_wR]._buildWepL._rebuildSw = true;
				yield return null;
				_init3[_wR]._buildWepR._rebuildSw = true;
				yield return null;
			}
		}
		yield return new WaitForSeconds(3.0f);
		commonVariables._completeWpLoad = true;
		// Place 0 plays voice 18, places 1–2 play 17, anything else plays 16.
		if(commonVariables._currentRank == 0) {
			SoundManager.Instance.PlayVoice(config._voiceType, 18) ;
		} else if(commonVariables._currentRank == 1 || commonVariables._currentRank == 2) {
			SoundManager.Instance.PlayVoice(config._voiceType, 17) ;
		} else {
			SoundManager.Instance.PlayVoice(config._voiceType, 16) ;
		}
	}
	
	/// <summary>
	/// For time attack, removes every other machine and puts the local machine on the first podium
	/// spot. It then ranks the run against cloud or local records, builds the podium and plays
	/// voice 16.
	/// </summary>
	IEnumerator rankCalcTatk() {
		yield return new WaitForSeconds(1.0f);
		myAnimControl._setWpPose = true;
		yield return new WaitForSeconds(1.0f);
		Camera.main.enabled = false;
		for(int _rC=0;_rC<6;_rC++) {
			if(commonVariables._otherPlayers[_rC] != null && commonVariables._otherPlayers[_rC] != commonVariables._myPlayer) {
				Destroy(commonVariables._otherPlayers[_rC]);
				yield return null;
			}
		}
		commonVariables._myPlayer.transform.position = _wpPos[0].position;
		commonVariables._myPlayer.transform.rotation = _wpPos[0].rotation;
		if(!config._trialMode && config._isGameSaving) {
			racingSystem.rankRequest racers = new racingSystem.rankRequest();
			// Saving builds use a cloud bucket named "course3" plus the course number, looked up
			// by this player's network name.
			KiiBucket target = Kii.Bucket("course3" + commonVariables._currentCourseNumber);
			string steamName = playerParameter._networkName;
			racers._steamID = playerParameter._steamID;
			yield return null;
			KiiQuery query = new KiiQuery (KiiClause.Equals ("name", steamName));
			racers._saveChk = false;
			racers.chk = false;
			target.Query (query, racers.queryCallBack);
			yield return null;
			// Waits frame by frame until queryCallBack raises _saveChk, then clears it so the same
			// flag can signal the save step.
			while(true){
				if(racers._saveChk){
					racers._saveChk=false;
					break;
				}
				yield return null;
			}					
			// With no existing entry for this name, a new record is saved. The flag is set
			// directly so the next wait ends at once.
			if(!racers.chk){
				KiiObject r = Kii.Bucket("course3" + commonVariables._currentCourseNumber).NewKiiObject();
				r ["time"] = commonVariables._tatkTime; 
				r ["name"] = steamName; 

				r ["date"] = long.Parse(commonVariables._serverTime);
				r ["sid"] = racers._steamID;
				r.Save ();
				racers._saveChk = true;				
			}else{
				racers._saveChk=true;
			}
			yield return null;
			while(true){
				if(racers._saveChk){
					racers._saveChk=false;
					break;
				}
				yield return null;
			}
			yield return new WaitForSeconds(1.0f);
			target = Kii.Bucket("course3" + commonVariables._currentCourseNumber);
			// Only records dated after the server time minus a fixed window are counted, along
			// with those no slower than this run.
			long before = long.Parse(commonVariables._serverTime) - 2592000000L;
			UnityEngine.Debug.Log(before);
			query = new KiiQuery(KiiClause.And(
						KiiClause.LessThanOrEqual("time",(double)commonVariables._tatkTime),
						KiiClause.GreaterThan("date",before)));
			racers.rank = 0;
			// The count is read after a fixed 1 s wait, not a flag; if it is still 0 the rank
			// becomes 1. A failed count leaves a large placeholder rank.
			target.Count (query, racers.KiiObjectCallback);
			yield return new WaitForSeconds (1f);
			if (racers.rank == 0) {
				racers.rank = 1;
			}
			commonVariables._currentRank = racers.rank;
			racers = null;
			target = null;
		} else {
			// The local table holds five rows, fastest first. _rN starts at 5 and drops once for
			// each stored time slower than this run, giving the insert row. E.g. times
			// 50,60,70,80,90 and a run of 65 give _rN 2 and rank 3.
			int _rN = 5;
			for(int _r=0;_r<5;_r++) {
				if(commonVariables._tatkTime < float.Parse(commonVariables._offlineTatkData[_r,1])) {
					_rN--;
				}
			}
			commonVariables._currentRank = _rN + 1;
			yield return null;
			if(_rN < 4) {
				// Rows _rN..3 move down one and the old fifth row is dropped. The new name and
				// two-decimal time go in at _rN, and all five rows are saved under keys built from
				// the selection number and the 1-based row.
				for(int _dCopy=3;_dCopy >= _rN;_dCopy--) {
					commonVariables._offlineTatkData[_dCopy+1,0] = commonVariables._offlineTatkData[_dCopy,0];
					commonVariables._offlineTatkData[_dCopy+1,1] = commonVariables._offlineTatkData[_dCopy,1];
				}
				commonVariables._offlineTatkData[_rN,0] = commonVariables._offlineTatkPlayerName;
				commonVariables._offlineTatkData[_rN,1] = commonVariables._tatkTime.ToString("f2");
				for(int _d5=1;_d5<=5;_d5++) {
					PlayerPrefs.SetString("otak_name_"+commonVariables._offlineTatkSelectNum+"_"+_d5, commonVariables._offlineTatkData[_d5-1,0]);
					PlayerPrefs.SetFloat("otak_time_"+commonVariables._offlineTatkSelectNum+"_"+_d5, float.Parse(commonVariables._offlineTatkData[_d5-1,1]));
				}
			} else if(_rN == 4) {
				// Row 4 only replaces the last entry. _rN of 5 leaves the table untouched with
				// rank 6.
				commonVariables._offlineTatkData[_rN,0] = commonVariables._offlineTatkPlayerName;
				commonVariables._offlineTatkData[_rN,1] = commonVariables._tatkTime.ToString("f2");
				for(int _d5=1;_d5<=5;_d5++) {
					PlayerPrefs.SetString("otak_name_"+commonVariables._offlineTatkSelectNum+"_"+_d5, commonVariables._offlineTatkData[_d5-1,0]);
					PlayerPrefs.SetFloat("otak_time_"+commonVariables._offlineTatkSelectNum+"_"+_d5, float.Parse(commonVariables._offlineTatkData[_d5-1,1]));
				}
			}
		}
		_resultRanks.SetActive(false);
		yield return new WaitForSeconds(1.0f);
		machineInitialize _mcInit = commonVariables._myPlayer.GetComponent<machineInitialize>();
		_mcInit._buildMachine._rebuildSw = true;
		_mcInit._buildWepL._rebuildSw = true;
		_mcInit._buildWepR._rebuildSw = true;
		yield return new WaitForSeconds(3.0f);
		_wpBase.SetActive(true);
		commonVariables._completeWpLoad = true;
		SoundManager.Instance.PlayVoice(config._voiceType,16) ;
	}
	
	IEnumerator exitRaceDelay() {
		yield return new WaitForSeconds(9.0f);
		// The master calls this 9 s after all results are ready, so every client leaves together.
		_photonView.RPC("exitRaceOnline",PhotonTargets.All);
	}
	IEnumerator forceExitRace() {
		// Waits one frame before leaving the scene.
		yield return null;
		forceNextRace();
	}
	/// <summary>
	/// Clears race variables and picks the next scene, always loading via "loading". A single race
	/// returns to the lobby, and reaching _maxRaceCount goes to the grand-prix result. Otherwise it
	/// loads the course at the advanced progress, e.g. progress 1 of 3 picks _courseNumbers[1].
	/// </summary>
	void forceNextRace() {
		commonVariables.initVarAfterRace();
		if(commonVariables._maxRaceCount == 1) {
			commonVariables._loadSceneName = "omLobby";
			commonVariables._currentPlace = 0;
		} else if(commonVariables._maxRaceCount == commonVariables._raceCurrentProgress) {
			commonVariables._loadSceneName = "gpResult";
		} else {
			commonVariables._currentCourseNumber = commonVariables._courseNumbers[commonVariables._raceCurrentProgress];
			commonVariables._loadSceneName = string.Concat("raceC0",commonVariables._currentCourseNumber);
		}
		SceneManager.LoadScene("loading");
	}
	public void retryOfflineGp() {
	}
	
	void OnPhotonPlayerDisconnected(PhotonPlayer player) {
			// Only departing players with "#" nicknames are logged.
			if(player.NickName.Substring(0,1) == "#") {
				UnityEngine.Debug.Log("Left Racing Player: " + player.NickName.Substring(1));
			}
	}
	void OnDisconnectedFromPhoton() {
		UnityEngine.Debug.Log("OnDisconnectedFromPhoton");
		networkErrorProcess();
	}
	/// <summary>
	/// Flags error 1, clears race state and returns to the lobby through the loading scene.
	/// </summary>
	void networkErrorProcess() {
		commonVariables._errNumber = 1;
		commonVariables.initVarAfterRace();
		commonVariables._loadSceneName = "omLobby";
		commonVariables._currentPlace = 0;
		SceneManager.LoadScene("loading");
	}

	void OnApplicationQuit(){
		forcefeedbackManage.stopVibration();
	}

	/// <summary>
	/// RPC from the master that moves every client from waiting to status 1.
	/// </summary>
	[PunRPC]
	public void sendStart() {
		commonVariables._cv_raceStatus = 1;
	}
	/// <summary>
	/// Picks the next scene the same way as forceNextRace. It also unlocks the single-race
	/// achievement and saves achievement data before loading.
	/// </summary>
	[PunRPC]
	public void exitRaceOnline() {
		commonVariables.initVarAfterRace();
		if(commonVariables._maxRaceCount == 1) {
			commonVariables._loadSceneName = "omLobby";
			commonVariables._currentPlace = 0;
			SteamAchievements.UnlockAchievement("ACHIEVEMENT_02");
		} else if(commonVariables._maxRaceCount == commonVariables._raceCurrentProgress) {
			commonVariables._loadSceneName = "gpResult";
		} else {
			commonVariables._currentCourseNumber = commonVariables._courseNumbers[commonVariables._raceCurrentProgress];
			commonVariables._loadSceneName = string.Concat("raceC0",commonVariables._currentCourseNumber);
		}
		playerParameter.saveAcvData();
		SceneManager.LoadScene("loading");
	}
	/// <summary>
	/// RPC that starts the shared race-time count on each client.
	/// </summary>
	[PunRPC]
	public void startRacingTime() {
		commonVariables._racingTimeCountStart = true;
	}
	/// <summary>
	/// One racer's ranking snapshot; a racer with no data keeps the defaults of not finished and
	/// zero counts.
	/// </summary>
	private struct ValueForRank{
		public bool isClear;
		public float clearTime;
		public int lapCount;
		public int checkPointCount;
		public float nextDistance;
	}
	/// <summary>
	/// State shared with the Kii callbacks. _saveChk is a one-shot completion flag that the
	/// coroutine polls and clears, chk records that an entry for this name exists, and rank
	/// receives the count.
	/// </summary>
	private sealed class rankRequest{
		public bool _saveChk;
		public bool chk;
		public int rank;
		public string _steamID;
		public void queryCallBack(KiiQueryResult<KiiObject> result, Exception e) {
			if(e != null){
				UnityEngine.Debug.Log("Rank update error\n" + e.ToString());
				_saveChk = true;
				return;
			}
			foreach(KiiObject obj in result){
				// An existing entry is overwritten when it is slower than this run or dated more
				// than the fixed window before the server time.
				if(obj.GetDouble("time") > commonVariables._tatkTime || obj.GetLong("date") + 2592000000L < long.Parse(commonVariables._serverTime)){
					obj ["time"] = commonVariables._tatkTime; 
					obj ["date"] = long.Parse(commonVariables._serverTime);
					obj ["sid"] = _steamID;
					obj.Save ();
				}
				// chk is set for any match, even one not overwritten, so rankCalcTatk does not
				// create a duplicate.
				chk = true;
			}
			_saveChk = true;
		}
		public void KiiObjectCallback(KiiBucket b, KiiQuery q, int count, Exception e) {
			if (e != null) {
				UnityEngine.Debug.Log("Rank count error");
				rank = 999999;
				return;
			}
			rank = count;
		}
	}
}
