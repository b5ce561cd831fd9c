using UnityEngine;
using System.Collections;

public class showroomSc : MonoBehaviour {
	public PhotonView _photonview;
	public UILabel _title;
	public UILabel[] _playerName;
	public UILabel _timeRest;
	private float _tRest;
	private int _currentViewNum;
	public GameObject _baseObj;
	public buildMachine[] _buildMachine;
	public buildWeapon[] _buildLwep;
	public buildWeapon[] _buildRwep;
	public machineBuildingData[] _buildData;
	public machineStatus[] _machineStatus;
	public myAnimControl[] _myAnimControl;
	private bool _isBuilding;
	public UIButton _skipBtn;
	private bool _isSkipReqest;
	private int _skipReqNumber;
	private int _allPlayerNumber;
	private bool _skipSendOnce;
	private PhotonPlayer[] _players = new PhotonPlayer[6];
	
	void Start () {
		commonVariables._inShowRoom = true;
		commonVariables._fleezeControl = 0;
		commonVariables._buildRefreshing = 0;
		_tRest = 60;
		_currentViewNum = 1;
		
		int _pn = 0;
		foreach(PhotonPlayer player in PhotonNetwork.playerList)
		{
			if(!isHashName(player.NickName)){
				_players[_pn] = player; 
				_pn++;
			}
		}
		
		if(isHashName(PhotonNetwork.player.NickName)){
			_skipBtn.gameObject.SetActive(false);
		}
		
		setPlayerName();
		_isBuilding = true;
		StartCoroutine(updateScene());
		
		if(!PhotonNetwork.isMasterClient){
			StartCoroutine(getTimeDelay());
		}
		
		commonVariables._maxLap = int.Parse(singleData._courseData[commonVariables._courseNumbers[0],2]);
		commonVariables._lockRank = 0;
		commonVariables._raceMode = 1;
				
		ExitGames.Client.Photon.Hashtable customProp = PhotonNetwork.player.CustomProperties;customProp["ready"] = false;
		PhotonNetwork.player.SetCustomProperties(customProp,null,false);
		StartCoroutine(countInRoomPlayerNumber());
		
	}
	
	
	void Update () {
		if(_tRest > 0){
			_tRest -= Time.deltaTime;
		}else{
			_tRest = 0;
			#if _DEBUG
			Debug.Log("#GO RACE");
			#endif
			commonVariables._fleezeControl = 0;
			commonVariables._buildRefreshing = 0;
			commonVariables._alwaysRepaintMode = false;
			commonVariables._inShowRoom = false;
			commonVariables._currentCourseNumber = commonVariables._courseNumbers[0];
			commonVariables._loadSceneName = "raceC0"+commonVariables._currentCourseNumber;
			UnityEngine.SceneManagement.SceneManager.LoadScene("loading");
		}
		
		if(config._language == 0){
			_timeRest.text = "レース開始まで..." + _tRest.ToString("f1");
		}else if(config._language == 1){
			_timeRest.text = "..." + _tRest.ToString("f1");
		}
		
		if(PhotonNetwork.isMasterClient){
			if(_allPlayerNumber <= _skipReqNumber && !_skipSendOnce){
				_skipSendOnce = true;
				_photonview.RPC("sendTime",PhotonTargets.All,1.0f);
			}
		}
	}
	
	public void player01(){
		if(commonVariables._fleezeControl == 0 && !_isBuilding && _tRest > 0){
			_isBuilding = true;
			_currentViewNum = 1;
			StartCoroutine(updateScene());
		}
	}
	public void player02(){
		if(commonVariables._fleezeControl == 0 && !_isBuilding && _tRest > 0){
			_isBuilding = true;
			_currentViewNum = 2;
			StartCoroutine(updateScene());
		}
	}
	public void player03(){
		if(commonVariables._fleezeControl == 0 && !_isBuilding && _tRest > 0){
			_isBuilding = true;
			_currentViewNum = 3;
			StartCoroutine(updateScene());
		}
	}
	public void player04(){
		if(commonVariables._fleezeControl == 0 && !_isBuilding && _tRest > 0){
			_isBuilding = true;
			_currentViewNum = 4;
			StartCoroutine(updateScene());
		}
	}
	public void player05(){
		if(commonVariables._fleezeControl == 0 && !_isBuilding && _tRest > 0){
			_isBuilding = true;
			_currentViewNum = 5;
			StartCoroutine(updateScene());
		}
	}
	public void player06(){
		if(commonVariables._fleezeControl == 0 && !_isBuilding && _tRest > 0){
			_isBuilding = true;
			_currentViewNum = 6;
			StartCoroutine(updateScene());
		}
	}
	
	public void sendSkipRequest(){
		_skipBtn.isEnabled = false;
		_photonview.RPC("sendSkipReq",PhotonTargets.All);
	}
	
	private void setPlayerName(){
		int pn = 0;
		int no = 0;
		for(int i=0; i<6;i++){
			while(true){
				if(pn >= PhotonNetwork.playerList.Length){break;}
				if(isHashName(PhotonNetwork.playerList[pn].NickName)){
					pn++;
				}else{break;}
			}
			
			if(_players[no]!=null){
				_playerName[no].text = nameBody(PhotonNetwork.playerList[pn].NickName);
				pn++;
			}
			else{
			if(commonVariables._cpuUsing[no] == string.Empty){
				_playerName[no].text = "[cccccc]NO ARTIST[-]";
			}
			else{_playerName[no].text = "AI ARTIST";}
			}
			no++;
		}
		
	}
	
	private IEnumerator updateScene(){
		#if _DEBUG
		Debug.Log("#0");
		#endif
		myAnimControl._setWpPose = false;
		yield return new WaitForSeconds(0.5f);
		
		int pn = 0;
		foreach(PhotonPlayer player in PhotonNetwork.playerList)
		{
			if(!isHashName(player.NickName)){
				pn++;
			}
		}
		
		if(pn >= _currentViewNum){
			PhotonPlayer _tgt = _players[_currentViewNum-1];
			ExitGames.Client.Photon.Hashtable cp = _tgt.CustomProperties;
			_title.text = nameBody(_tgt.NickName);
			_buildMachine[0]._partsCode = propString(cp, "pcm");
			_buildMachine[1]._partsCode = propString(cp, "pcs");
			
			_buildLwep[0]._partsCode = propString(cp, "wlm");
			_buildLwep[1]._partsCode = propString(cp, "wls");
			_buildRwep[0]._partsCode = propString(cp, "wrm");
			_buildRwep[1]._partsCode = propString(cp, "wrs");
			
			_buildData[0]._colorCode = propString(cp, "crm");
			_buildData[1]._colorCode = propString(cp, "crs");
			
			int pose;
			string tail = partsTail(_buildMachine[0]._partsCode);
			if(tail != "AL" && int.TryParse(tail, out pose)){
				_machineStatus[0]._winPose = pose;
				Debug.Log("Main:"+_machineStatus[0]._winPose);
			}
			else{
				_machineStatus[0]._winPose = 1;
			}
			
			tail = partsTail(_buildMachine[1]._partsCode);
			if(tail != "AL" && int.TryParse(tail, out pose)){
				_machineStatus[1]._winPose = pose;
				Debug.Log("Sub:"+_machineStatus[1]._winPose);
			}
			else{
				_machineStatus[1]._winPose = 1;
			}
			
			_myAnimControl[0]._forcePoseModeRf = true;
			_myAnimControl[1]._forcePoseModeRf = true;
			Debug.Log(propString(cp, "crm"));
		}
		
		yield return new WaitForSeconds(0.5f);
		
		_buildMachine[0]._rebuildSw = true;
		_buildLwep[0]._rebuildSw = true;
		_buildRwep[0]._rebuildSw = true;
		_buildMachine[1]._rebuildSw = true;
		_buildLwep[1]._rebuildSw = true;
		_buildRwep[1]._rebuildSw = true;
		_baseObj.SetActive(true);
		commonVariables._alwaysRepaintMode = true;
		#if _DEBUG
		Debug.Log("#1");
		#endif
		while(commonVariables._fleezeControl > 0){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f);
		#if _DEBUG
		Debug.Log("#2");
		#endif
		myAnimControl._setWpPose = true;

		commonVariables._alwaysRepaintMode = false;
		_isBuilding = false;
	}
	
	[PunRPC]
	public void sendTime(float _rest){
		_tRest = _rest;
	}
	
	[PunRPC]
	public void getTime(PhotonMessageInfo info){
		_photonview.RPC("sendTime",info.sender,_tRest);
	}
	
	private IEnumerator getTimeDelay(){
		yield return new WaitForSeconds(10.0f);
		_photonview.RPC("getTime",PhotonTargets.MasterClient);
	}
	
	private IEnumerator countInRoomPlayerNumber(){
		while(true){
			int pn = 0;
			foreach(PhotonPlayer player in PhotonNetwork.playerList)
			{
				if(!isHashName(player.NickName)){
					pn++;
				}
			}
			_allPlayerNumber = pn;
			yield return new WaitForSeconds(1.0f);
		}
	}
	
	[PunRPC]
	public void sendSkipReq(){
		_skipReqNumber++;
	}
	
	private static bool isHashName(string name){
		return !string.IsNullOrEmpty(name) && name[0] == '#';
	}
	
	private static string nameBody(string name){
		return (name != null && name.Length >= 2) ? name.Substring(2) : string.Empty;
	}
	
	private static string propString(ExitGames.Client.Photon.Hashtable cp, string key){
		if(cp == null){return string.Empty;}
		string value = cp[key] as string;
		return value ?? string.Empty;
	}
	
	private static string partsTail(string code){
		return (code != null && code.Length >= 2) ? code.Substring(code.Length-2) : string.Empty;
	}
	
}
