/*
 * Tracks one machine's progress through triggers named chk plus a number, storing split times in
 * commonVariables._timePlayer with column 0 for the finish time, and counting laps and rank.
 * OnTriggerEnter advances position or lap, and chkCurrentRank ranks by lap and then split time.
 * goalProcess records the finish and, online, starts chkGoalRank to keep re-ranking while race
 * status stays at 3 or below. Update accumulates race time and stores the distance to the next
 * checkpoint in _endDistance, and RPCs through _sender share times and ranks with other clients.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class chkPointReceiver : MonoBehaviour {

	public machineStatus _status;
	public float _racingTime;
	public int _currentPos,_currentLap;
	private int _currentRank;
	private bool _racingEnd;
	private Transform _goalPos;
	public photonSender _sender;
	private bool _voiceOnce;
	public machineInitialize _machineInit;
	private float _rankSptTimer;

	// Use this for initialization
	void Start () {
		_currentPos = 1;
		_currentLap = 1;
		_racingEnd = false;
		commonVariables._currentRank = 1;
		_currentRank = 1;
		Debug.Log ("Init Time Data: " + _status.gameObject.name);
	}
	
	// Update is called once per frame
	void Update () {
		if (!_racingEnd && commonVariables._currentPlace == 1) {
			// Time counts offline once race status reaches 2, and online once
			// _racingTimeCountStart is set.
			if ((commonVariables._cv_raceStatus >= 2 && PhotonNetwork.offlineMode) || commonVariables._racingTimeCountStart) {
				_racingTime += Time.deltaTime;
			}
			
			if (commonVariables._cv_raceStatus == 4) {
				_racingEnd = true;
				if (!PhotonNetwork.offlineMode) {
					if (_sender._pv.isMine) {
						// At race end each owned machine broadcasts its remaining distance to the
						// next checkpoint.
						_sender._pv.RPC ("syncEndDistance", PhotonTargets.All, _status._myNumber, Vector3.Distance (transform.position, _goalPos.position));
					}
				}
			} else if (commonVariables._cv_raceStatus >= 2) {
				if (_status._myNumber == 0 && commonVariables._lockRank != 0) {
					_currentRank = commonVariables._lockRank;
					commonVariables._currentRank = _currentRank;
				}

				// _voiceOnce lets the first-place voice play once each time rank 1 is regained.
				if (!_voiceOnce && commonVariables._currentRank == 1) {
					_voiceOnce = true;
					SoundManager.Instance.PlayVoice (config._voiceType, 15);
				} else if (commonVariables._currentRank != 1) {
					_voiceOnce = false;
				}
			}
			_rankSptTimer += Time.deltaTime;
			if (_rankSptTimer > 0.25f) {
				_rankSptTimer = 0;
				// Four times a second the target becomes the next checkpoint, so at _currentPos 4
				// it looks for chk05; past the last checkpoint chk01, the finish line, is used.
				if (GameObject.Find ("chk" + (_currentPos + 1).ToString ("d2")) != null) {
					_goalPos = GameObject.Find ("chk" + (_currentPos + 1).ToString ("d2")).transform;
				} else {
					_goalPos = GameObject.Find ("chk01").transform;
				}
				commonVariables._endDistance [_status._myNumber] = Vector3.Distance (transform.position, _goalPos.position);
			}

			if (_machineInit._isMine) {
				if (config._usingDebug) {
					if (Input.GetKeyDown (KeyCode.F1)) {
						// Debug F1 forces a finish at time 10, with the player index taken from
						// the object name's first character minus one.
						goalProcess (10, int.Parse (_status.gameObject.name.Substring (0, 1)) - 1);
						Debug.Log ("#Force Player Goal");
					}
				}
			}
		}
	}

	void OnTriggerEnter(Collider col){
		if (!_racingEnd) {
			if (_status._photonview.isMine || PhotonNetwork.offlineMode) {
				Debug.Log ("#cpr OnTriggerEnter");
				if ((int)commonVariables._raceMode == 3) { //オンラインダートレース中は自分以外のチェックポイントに入ってもカウントしない
					if (_status._myNumber != 0) {
						return;
					}
				}
				// Names must be chk followed by a number, such as chk03, for int.Parse to succeed.
				if (col.name.Substring (0, 3) != "chk") {
					return;
				}

				int _chk = int.Parse (col.name.Substring (3));

				//ここからゴール
				if (_chk == 1) {
					_goalPos = col.transform;
				}

				// _mn stays 0 offline; online a name beginning with 2 gives index 1.
				int _mn = 0;

				if (!PhotonNetwork.offlineMode) {
					if (_status._photonview.isSceneView) {
						_mn = int.Parse (_status.gameObject.name.Substring (0, 1)) - 1;
					} else {
						_mn = int.Parse (_status._photonview.owner.NickName.Substring (0, 1)) - 1;
					}
				}

				// Only the next checkpoint in order counts, so skipped or repeated ones are
				// ignored. Splits are rounded to hundredths: 12.346 s is stored as 12.35.
				if (_currentPos + 1 == _chk) {
					float _tmp = Mathf.Round(_racingTime * 100) * 0.01f;
					commonVariables._timePlayer [_status._myNumber, _chk] = _tmp;
					_currentPos = _chk;
					StartCoroutine ("chkCurrentRank");
				} else if (_currentPos > _chk && _chk == 1 && _currentPos == commonVariables._maxChkPoints) {
					for (int i = 1; i < commonVariables._timePlayer.GetLength (1); i++) {
						commonVariables._timePlayer [_status._myNumber, i] = 0;
					}
					if (commonVariables._isOnline) {
						_sender._pv.RPC ("rankDataRefresh", PhotonTargets.Others, _status._myNumber);
					}
					float _tmp = Mathf.Round(_racingTime * 100) * 0.01f;
					commonVariables._timePlayer [_status._myNumber, _chk] = _tmp;
					_currentPos = 1;

					_currentLap += 1;
					commonVariables._lapPlayer [_status._myNumber] = _currentLap;
					// The finish fires once laps exceed _maxLap, for example when crossing the
					// line to begin lap 4 of a 3-lap race.
					if (_currentLap > commonVariables._maxLap && commonVariables._cv_raceStatus != 4) { //ゴール確定条件

						goalProcess (_tmp, _mn);
					}
					if(PhotonNetwork.offlineMode){
						if(_status._myNumber == _mn){
							// Message 3 shows for the local player when the final lap begins.
							if(_currentLap == commonVariables._maxLap){
								racingUI._mesNumber = 3;
							}
						}
					}else{
						if (_status._photonview.isMine && !_status._photonview.isSceneView) {
							if(_currentLap == commonVariables._maxLap){
								racingUI._mesNumber = 3;
							}
						}
					}

					StartCoroutine ("chkCurrentRank");
				}

				

				// Shared race state is written only for the local player's machine, while every
				// machine updates its own _status.
				if(_currentRank != 0){
					if(PhotonNetwork.offlineMode){
						if(_status._myNumber == _mn){
							commonVariables._currentLap = _currentLap;
							commonVariables._currentRank = _currentRank;
							commonVariables._currentPos = _currentPos;
						}
					}else{
						if (_status._photonview.isMine && !_status._photonview.isSceneView) {
							commonVariables._currentLap = _currentLap;
							commonVariables._currentRank = _currentRank;
							commonVariables._currentPos = _currentPos;
						}
					}
					_status._currentRank = _currentRank;
					_status._currentLap = _currentLap;
				}


			}
		}
	}

	IEnumerator chkCurrentRank(){
		int _rank = 0;
		for (int i = 0; i < commonVariables._currentRacingPlayerNumbers; i++) {
			// A machine on a later lap is always ahead. On the same lap, one is ahead if it has a
			// smaller nonzero split here, and 0 means not reached yet. Own split 30.1 against 29.8
			// and 0 gives rank 2.
			if (commonVariables._lapPlayer [i] > _currentLap) {
				_rank++;
			} else if (commonVariables._lapPlayer [i] == _currentLap) {

				float _mine = commonVariables._timePlayer[_status._myNumber, _currentPos];
				float _other = commonVariables._timePlayer[i, _currentPos];
				if (_other != 0 && _mine > _other) {
					_rank++;
				}

			}
		}
		// A nonzero _lockRank freezes the rank, so the computed value is discarded.
		if (commonVariables._lockRank == 0) {
			_currentRank = _rank + 1;
		}
		if (!PhotonNetwork.offlineMode) {
			float _tmp = commonVariables._timePlayer [_status._myNumber, _currentPos];
			_sender._pv.RPC ("syncCurrentRank", PhotonTargets.Others, _status._myNumber,_currentPos,_tmp,_currentLap);
		}
		yield break;
	}

	IEnumerator chkGoalRank(){
		Debug.Log ("#chk Goal Rank");
		yield return new WaitForSeconds (1f);

		while (commonVariables._cv_raceStatus <= 3) {
			int _rk = 0;
			// Ranks among machines with a nonzero finish time, repeated every half second so
			// finish times that arrive later are counted.
			float _goaltime = commonVariables._timePlayer [_status._myNumber, 0];

			for (int i = 0; i < commonVariables._currentRacingPlayerNumbers; i++) {
				if (commonVariables._timePlayer [i, 0] != 0) {
					float _oppo = commonVariables._timePlayer [i, 0];
					if (_oppo < _goaltime) {
						_rk++;
					}
				}
			}
			_currentRank = _rk + 1;
			_status._currentRank = _currentRank;
			commonVariables._currentRank = _currentRank;
			Debug.Log ("#ゴール後継続順位計算 順位: " + _currentRank);
			yield return new WaitForSeconds (0.5f);
		}
	}

	private void goalProcess(float time,int _mn){
		_racingEnd = true;
		commonVariables._timePlayer [_status._myNumber, 0] = time;
		// Status 3 keeps chkGoalRank's loop running until the race moves past it.
		commonVariables._cv_raceStatus = 3;
		if (!PhotonNetwork.offlineMode) {
			_sender._pv.RPC ("syncFinalTime", PhotonTargets.Others, _status._myNumber, time);
		}

		if (PhotonNetwork.offlineMode) {

			if (_status._myNumber == _mn) {
				commonVariables._goalMe = true;
				if (commonVariables._cv_raceStatus == 3) {
					racingUI._mesNumber = 4;
				}
			}
		} else {
			if (_status._photonview.isMine && !_status._photonview.isSceneView) {
				StartCoroutine (chkGoalRank ());
				commonVariables._goalMe = true;

				if (commonVariables._cv_raceStatus == 3) {
					racingUI._mesNumber = 4;
				}
			}
		}
	}

}
