/*
 * Brings a racing machine into play when it spawns, for one of several roles: the local player, a
 * remote online player, an offline CPU, a network CPU shared by all clients, or a rebuild from
 * recorded data when _gpInit is set. Start and initMachine choose the role from Photon state and
 * fill a slot in the static commonVariables._otherPlayers array, then a coroutine does the setup.
 * That setup keeps the Rigidbody kinematic, gives part codes to the three build components and
 * polls their _isComplete flags. For players it builds the sub codes first, fires the explosion
 * effects, then rebuilds with the main codes. Each path writes its slot's codes and name into
 * commonVariables._onlinePlayerBuildingData, and initGpResult reads them back from there. Update
 * then switches effects and minimap markers whenever the spectator target changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class machineInitialize : MonoBehaviour {
	/// <summary>
	/// _isMine is only read in this class; _isOnlinePlayer is set by Start for remote objects that
	/// are not scene views, and initMachine reads it to choose the slot source.
	/// </summary>
	public bool _isMine, _isOnlinePlayer;
	public autoCruise _autoCruise;
	public aiMaster _aiMaster;
	public movingPlayer _movingPlayer;
	public GameObject _minimapPlayer, _minimapOthers;
	public GameObject _camera;
	public attitudeControl _attitudeControl;
	public distortionControler _distortionControler;
	public statusManagement _statusManagement;
	public myAnimControl _myAnimControl;
	public lockonSystem _lockonSystem;
	public weaponSystem _weaponSystemL;
	public weaponSystem _weaponSystemR;
	public breakExplosion _breakExplosion;
	public MeshExploder _rsExplosion;
	public GameObject[] _effects;
	public machineStatus _machineStatus;
	public GameObject _refProbe;
	public machineBuildingData _buildData;
	public buildMachine _buildMachine;
	public GameObject[] _subLights;
	public buildWeapon _buildWepL, _buildWepR;
	public GameObject _audioListener;
	public PhotonView _photonview;
	/// <summary>
	/// Sent as the RPC arguments to initNetworkCPU: _onlineAInum becomes the slot number and
	/// _onlineAIrnd the preset row.
	/// </summary>
	public int _onlineAInum, _onlineAIrnd;
	/// <summary>
	/// When true, the init coroutines leave the Rigidbody kinematic and do not turn on movement,
	/// autocruise or the AI.
	/// </summary>
	public bool _fixedTransform;
	/// <summary>
	/// When true, Start runs initGpResult instead of any network setup, and initMyPlayerMachine
	/// skips its first wait for the build flags.
	/// </summary>
	public bool _gpInit;
	/// <summary>
	/// Remembers the spectator state from the last frame, so Update switches effects only on a
	/// change and not every frame.
	/// </summary>
	bool _allEffectsEnable;

	void Start () {
		if(_gpInit){
			StartCoroutine(initGpResult());
		}else{
			// Start does its own setup only online with _currentPlace equal to 1; in any other
			// case it does nothing here.
			if(!PhotonNetwork.offlineMode && commonVariables._currentPlace==1 && !_gpInit){
				if(!_photonview.isMine){
					if(!_photonview.isSceneView){
						_isOnlinePlayer = true;
						// A remote client's own machine takes its owner's nickname as the object
						// name, and initMachine reads the slot number from that name.
						gameObject.name = _photonview.owner.NickName;
						initMachine();
					}
				}else{
					if(!_photonview.isSceneView){
						gameObject.name = _photonview.owner.NickName;
					}else{
						_isOnlinePlayer = false;
						// A scene view owned by this client is a network CPU. Sending to
						// PhotonTargets.All runs initNetworkCPU on every client, this one
						// included, so all of them use the same slot and preset row.
						_photonview.RPC("initNetworkCPU", PhotonTargets.All, _onlineAInum, _onlineAIrnd);
					}
				}
			}
		}
	}

	void Update () {
		// When the machine becomes the spectator target, it turns on its effects and shows the
		// player minimap marker instead of the others marker. Only the master client keeps
		// autocruise on in that state. When it stops being the target, the switch is undone and
		// autocruise goes back on for every client.
		if(_machineStatus._isSpectatorTarget){
			if(!_allEffectsEnable){
				_allEffectsEnable = true;
				effectsSwitch(true);
				_minimapPlayer.SetActive(true);
				_minimapOthers.SetActive(false);
				if(!PhotonNetwork.isMasterClient){
					_autoCruise._enebledAutocruise = false;
				}else{
					_autoCruise._enebledAutocruise = true;
				}
			}
		}else{
			if(_allEffectsEnable){
				_allEffectsEnable = false;
				effectsSwitch(false);
				_minimapPlayer.SetActive(false);
				_minimapOthers.SetActive(true);
				_autoCruise._enebledAutocruise = true;
			}
		}
	}

	public void initMachine () {
		if(_isMine){
			StartCoroutine(initMyPlayerMachine());
		}else{
			if(!PhotonNetwork.offlineMode && _isOnlinePlayer){
				// The slot is the first character of the owner's nickname minus one, so a nickname
				// that starts with "3" gives slot 2. The first character must be a digit, or
				// int.Parse throws.
				_machineStatus._myNumber = int.Parse(_photonview.owner.NickName.Substring(0,1))-1;
				commonVariables._otherPlayers[_machineStatus._myNumber] = gameObject;
			}else{
				// Looks for the first empty slot from 1 to _currentRacingPlayerNumbers-1. Slot 0
				// is left for the local player. If every slot is taken, _myNumber keeps its
				// earlier value.
				for(int n=1;n<commonVariables._currentRacingPlayerNumbers;n++){
					if(commonVariables._otherPlayers[n]==null){
						commonVariables._otherPlayers[n] = gameObject;
						_machineStatus._myNumber = n;
						break;
					}
				}
			}
			// Offline objects start as CPUs and online remote players start as network players.
			// Any other case gets a slot here but no init coroutine.
			if(PhotonNetwork.offlineMode && !_gpInit){
				StartCoroutine(initCPU());
				_minimapOthers.SetActive(true);
			}else{
				if(!_gpInit && _isOnlinePlayer){
					_minimapOthers.SetActive(true);
					StartCoroutine(initNetworkPlayer());
				}
			}
		}
	}

	/// <summary>
	/// Waits one frame after turning on the audio listener. It then builds the sub form, explodes
	/// it away and rebuilds with the main form before it releases physics and the camera.
	/// _fleezeControl goes up for the length of the build and comes back down at the end.
	/// </summary>
	IEnumerator initMyPlayerMachine() {
		_audioListener.SetActive(true);
		yield return null;
		Rigidbody _rigidbody = GetComponent<Rigidbody>();
		_rigidbody.isKinematic = true;
		if(!_fixedTransform){
			_movingPlayer.enabled = true;
			_attitudeControl._isMine = true;
			_minimapPlayer.SetActive(true);
			_autoCruise._isMine = true;
			_autoCruise._enebledAutocruise = false;
			_autoCruise.enabled = true;
		}
		// Turns on all nine effect objects. effectsSwitch later toggles only some of them, so
		// entries 4 and 8 stay on.
		_effects[0].SetActive(true);
		_effects[1].SetActive(true);
		_effects[2].SetActive(true);
		_effects[3].SetActive(true);
		_effects[4].SetActive(true);
		_effects[5].SetActive(true);
		_effects[6].SetActive(true);
		_effects[7].SetActive(true);
		_effects[8].SetActive(true);
		_distortionControler._isMine = true;
		_statusManagement._isMine = true;
		_statusManagement._currentFormIsMain = false;
		_myAnimControl._isMine = true;
		_lockonSystem._isMine = true;
		_weaponSystemL._isMine = true;
		_weaponSystemR._isMine = true;
		_breakExplosion._isMine = true;
		// Offline, the local player always takes slot 0. Online, the slot comes from the first
		// character of the nickname, as for remote players.
		if(PhotonNetwork.offlineMode){
			Debug.Log("Offline Init Player Machine");
			_machineStatus._myNumber = 0;
			commonVariables._otherPlayers[0] = gameObject;
		}else{
			_machineStatus._myNumber = int.Parse(_photonview.owner.NickName.Substring(0,1))-1;
		}
		commonVariables._otherPlayers[_machineStatus._myNumber] = gameObject;
		// Columns 0 to 4 of a slot's row hold the body code, left weapon, right weapon, color and
		// name. The other init paths fill the same columns, and initGpResult reads them back.
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber, 0] = playerParameter._partsCodeMain;
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber, 1] = playerParameter._wepLCodeMain;
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber, 2] = playerParameter._wepRCodeMain;
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber, 3] = playerParameter._colorMain;
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber, 4] = gameObject.name;
		// Trial mode with race mode 3 uses row 1 of presetN for the first build and row 0 for the
		// second. Columns 4, 2 and 3 give the body, left weapon and right weapon.
		if(config._trialMode && commonVariables._raceMode == 3){
			_buildMachine._partsCode = presets.presetN[1, 4];
			_buildWepL._partsCode = presets.presetN[1, 2];
			_buildWepR._partsCode = presets.presetN[1, 3];
		}else{
			_buildData._colorCode = playerParameter._colorMain;
			_buildMachine._partsCode = playerParameter._partsCodeSub;
			_buildWepL._partsCode = playerParameter._wepLCodeSub;
			_buildWepR._partsCode = playerParameter._wepRCodeSub;
		}
		_buildMachine._isMine = true;
		_buildMachine.copyCode();
		// Base quality 2 turns on both sub lights and quality 1 turns on only the first. Any other
		// value turns on neither.
		if(config._gBaseQuality==2){
			_subLights[0].SetActive(true);
			_subLights[1].SetActive(true);
		}else if(config._gBaseQuality==1){
			_subLights[0].SetActive(true);
		}
		gameObject.layer = 8;
		commonVariables._myPlayer = gameObject;
		commonVariables._fleezeControl++;
		yield return new WaitForSeconds(1.0f);
		// Polls each frame until all three builders report done. If _gpInit is set, this first
		// wait is skipped.
		while(!_gpInit && (!_buildMachine._isComplete || !_buildWepL._isComplete || !_buildWepR._isComplete)){
			yield return null;
		}
		// The status backup is saved with false after the sub build and with true after the main
		// build, with the explosions in between.
		_machineStatus.setStatusBackup(false);
		_breakExplosion._meshExploder.Explode();
		yield return new WaitForSeconds(0.3f);
		_rsExplosion.Explode();
		// Copies the max health computed for the sub form before the main rebuild can change
		// _maxHealth.
		_machineStatus._maxHealthSub = _machineStatus._maxHealth;
		if(config._trialMode && commonVariables._raceMode == 3){
			Debug.Log("#TRIAL MODE_FIXED MACHINE");
			_buildMachine._partsCode = presets.presetN[0, 4];
			_buildWepL._partsCode = presets.presetN[0, 2];
			_buildWepR._partsCode = presets.presetN[0, 3];
		}else{
			_buildMachine._partsCode = playerParameter._partsCodeMain;
			_buildWepL._partsCode = playerParameter._wepLCodeMain;
			_buildWepR._partsCode = playerParameter._wepRCodeMain;
		}
		_statusManagement._currentFormIsMain = true;
		// Setting the _rebuildSw flags asks each builder to rebuild with the part codes just
		// given.
		_buildMachine._rebuildSw = true;
		_buildWepR._rebuildSw = true;
		_buildWepL._rebuildSw = true;
		yield return new WaitForSeconds(1.0f);
		while(!_buildMachine._isComplete || !_buildWepL._isComplete || !_buildWepR._isComplete){
			yield return null;
		}
		_machineStatus.setStatusBackup(true);
		_camera.SetActive(true);
		commonVariables._fleezeControl--;
		// Physics is released only after the second build finishes and the camera is on, and then
		// only if the transform is not fixed.
		if(!_fixedTransform){
			_rigidbody.isKinematic = false;
		}
		_machineStatus.statusLoader();
	}

	/// <summary>
	/// Works like the local player setup, but the part codes come from the owner's Photon custom
	/// properties. Each key must be present with the matching type, or the cast throws. The
	/// Rigidbody is released at the end whatever _fixedTransform says.
	/// </summary>
	IEnumerator initNetworkPlayer() {
		Rigidbody _rigidbody = GetComponent<Rigidbody>();
		_rigidbody.isKinematic = true;
		_autoCruise._enebledAutocruise = false;
		ExitGames.Client.Photon.Hashtable properties = _photonview.owner.CustomProperties;
		_machineStatus._unlimitMode = (bool)properties["dev"];
		_buildData._partsCodeMain = (string)properties["pcm"];
		_buildData._partsCodeSub = (string)properties["pcs"];
		_buildData._wepLCodeMain = (string)properties["wlm"];
		_buildData._wepLCodeSub = (string)properties["wls"];
		_buildData._wepRCodeMain = (string)properties["wrm"];
		_buildData._wepRCodeSub = (string)properties["wrs"];
		_buildData._colorMain = (string)properties["crm"];
		_buildData._colorSub = (string)properties["crs"];
		_buildData._colorCode = _buildData._colorMain;
		_buildMachine._partsCode = _buildData._partsCodeSub;
		_buildWepL._partsCode = _buildData._wepLCodeSub;
		_buildWepR._partsCode = _buildData._wepRCodeSub;
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber, 0] = _buildData._partsCodeMain;
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber, 1] = _buildData._wepLCodeMain;
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber, 2] = _buildData._wepRCodeMain;
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber, 3] = _buildData._colorMain;
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber, 4] = gameObject.name;
		commonVariables._fleezeControl++;
		yield return new WaitForSeconds(1.0f);
		while(!_buildMachine._isComplete || !_buildWepL._isComplete || !_buildWepR._isComplete){
			yield return null;
		}
		_machineStatus.setStatusBackup(false);
		_breakExplosion._meshExploder.Explode();
		yield return new WaitForSeconds(0.3f);
		_rsExplosion.Explode();
		_machineStatus._maxHealthSub = _machineStatus._maxHealth;
		_buildMachine._partsCode = _buildData._partsCodeMain;
		_buildWepL._partsCode = _buildData._wepLCodeMain;
		_buildWepR._partsCode = _buildData._wepRCodeMain;
		_buildMachine._rebuildSw = true;
		_buildWepR._rebuildSw = true;
		_buildWepL._rebuildSw = true;
		yield return new WaitForSeconds(1.0f);
		while(!_buildMachine._isComplete || !_buildWepL._isComplete || !_buildWepR._isComplete){
			yield return null;
		}
		_machineStatus.setStatusBackup(true);
		commonVariables._fleezeControl--;
		_rigidbody.isKinematic = false;
		_machineStatus.statusLoader();
		yield return null;
		Debug.Log("network player init");
	}

	IEnumerator initCPU() {
		yield return null;
		yield return null;
		// The slot's _cpuUsing entry holds a mode digit followed by a 1-based row number. For
		// example, "012" picks presetN, row 11. Mode 1 picks presetS, mode 2 presetB, and any
		// other mode presetT.
		int _mode = int.Parse(commonVariables._cpuUsing[_machineStatus._myNumber].Substring(0,1));
		int _mNum = int.Parse(commonVariables._cpuUsing[_machineStatus._myNumber].Substring(1))-1;
		string[,] list = null;
		if(_mode==0){
			list = presets.presetN;
		}else if(_mode==1){
			list = presets.presetS;
		}else if(_mode==2){
			list = presets.presetB;
		}else{
			list = presets.presetT;
		}
		gameObject.name = list[_mNum,6];
		// The object name comes from preset column 6, with its first character replaced by the
		// slot number.
		gameObject.name = _machineStatus._myNumber+gameObject.name.Substring(1);
		if(_mode==0 && _mNum==37){
			_aiMaster._isJkr = true;
		}
		// Indexed by slot minus one, because CPUs take slots from 1 upward.
		_aiMaster._cpuLevel = commonVariables._cpuLevel[_machineStatus._myNumber-1];
		// Column 1 is a packed string of at least 11 characters: accuracy at 0, boost at 1-2,
		// priority at 3-4, side boost at 5-6, brake at 7-8, override flag at 9 and character at
		// 10. Priority and brake are scaled by 0.1, so "05" gives 0.5.
		_aiMaster._pAccuracy = float.Parse(list[_mNum,1].Substring(0,1));
		_aiMaster._pBstEn = float.Parse(list[_mNum,1].Substring(1,2));
		_aiMaster._pBstPriority = float.Parse(list[_mNum,1].Substring(3,2))*0.1f;
		_aiMaster._pSidebstEn = float.Parse(list[_mNum,1].Substring(5,2));
		_aiMaster._pBrake = float.Parse(list[_mNum,1].Substring(7,2))*0.1f;
		bool _useOver = true;
		if(int.Parse(list[_mNum,1].Substring(9,1))==0){_useOver = false;}
		_aiMaster._pUseOverride = _useOver;
		_aiMaster._pAiCharacter = int.Parse(list[_mNum,1].Substring(10,1));
		_buildData._partsCodeMain = list[_mNum,4];
		_buildData._wepLCodeMain = list[_mNum,2];
		_buildData._wepRCodeMain = list[_mNum,3];
		_buildData._colorMain = list[_mNum,5];
		_buildData._colorCode = _buildData._colorMain;
		_buildMachine._partsCode = _buildData._partsCodeMain;
		_buildWepL._partsCode = _buildData._wepLCodeMain;
		_buildWepR._partsCode = _buildData._wepRCodeMain;
		_buildMachine._autoBuildLock = true;
		_buildWepL._autoBuildLock = true;
		_buildWepR._autoBuildLock = true;
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber, 0] = _buildData._partsCodeMain;
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber, 1] = _buildData._wepLCodeMain;
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber, 2] = _buildData._wepRCodeMain;
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber, 3] = _buildData._colorMain;
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber, 4] = gameObject.name;
		yield return null;
		Rigidbody _rg = GetComponent<Rigidbody>();
		_rg.isKinematic = true;
		_autoCruise._enebledAutocruise = false;
		_buildMachine._rebuildSw = true;
		_buildWepR._rebuildSw = true;
		_buildWepL._rebuildSw = true;
		// The flags are set true right after the rebuild request, so the loop below passes unless
		// a builder clears a flag during the one-second wait.
		_buildMachine._isComplete = true;
		_buildWepL._isComplete = true;
		_buildWepR._isComplete = true;
		yield return new WaitForSeconds(1.0f);
		while(!_buildMachine._isComplete || !_buildWepL._isComplete || !_buildWepR._isComplete){
			yield return null;
		}
		_breakExplosion._meshExploder.Explode();
		yield return new WaitForSeconds(1.0f);
		if(commonVariables._raceMode == 3){
			// _defaultPositions holds two digits per slot, starting at slot 1. Slot 3 reads
			// characters 4-5. statusLoader is not called in this branch.
			int _sp = int.Parse(commonVariables._defaultPositions.Substring(_machineStatus._myNumber*2-2,2));
			_aiMaster._autoCruise._startPosition = _sp;
			yield return null;
		}else{
			_machineStatus.statusLoader();
		}
		if(!_fixedTransform){
			_rg.isKinematic = false;
			_aiMaster.enabled = true;
			_autoCruise._enebledAutocruise = true;
		}
	}

	[PunRPC]
	public void initNetworkCPU(int _myNum, int _ait, PhotonMessageInfo info) {
		_machineStatus._myNumber = _myNum;
		commonVariables._otherPlayers[_machineStatus._myNumber] = gameObject;
		// The name starts with the one-based slot plus "0", so slot 2 gives "30AI PLAYER # 3".
		// This leading digit matches how slots are read from names elsewhere.
		gameObject.name = (_myNum+1)+"0AI PLAYER # "+(_myNum+1);
		int _mode = int.Parse(commonVariables._cpuUsing[_myNum].Substring(0,1));
		string[,] list;
		if(_mode==0){
			list = presets.presetN;
		}else if(_mode==1){
			list = presets.presetS;
		}else if(_mode==2){
			list = presets.presetB;
		}else{
			list = presets.presetT;
		}
		// Here the CPU level is read from characters 1-2 of the _cpuUsing entry, and the preset
		// row from the RPC's _ait argument. The character digit at position 10 is not read.
		_aiMaster._cpuLevel = int.Parse(commonVariables._cpuUsing[_myNum].Substring(1,2));
		_aiMaster._pAccuracy = float.Parse(list[_ait,1].Substring(0,1));
		_aiMaster._pBstEn = float.Parse(list[_ait,1].Substring(1,2));
		_aiMaster._pBstPriority = float.Parse(list[_ait,1].Substring(3,2))*0.1f;
		_aiMaster._pSidebstEn = float.Parse(list[_ait,1].Substring(5,2));
		_aiMaster._pBrake = float.Parse(list[_ait,1].Substring(7,2))*0.1f;
		bool _useOver = true;
		if(int.Parse(list[_ait,1].Substring(9,1))==0){_useOver = false;}
		_aiMaster._pUseOverride = _useOver;
		_buildData._partsCodeMain = list[_ait,4];
		_buildData._wepLCodeMain = list[_ait,2];
		_buildData._wepRCodeMain = list[_ait,3];
		_buildData._colorMain = list[_ait,5];
		_buildData._colorCode = _buildData._colorMain;
		_buildMachine._partsCode = _buildData._partsCodeMain;
		_buildWepL._partsCode = _buildData._wepLCodeMain;
		_buildWepR._partsCode = _buildData._wepRCodeMain;
		_buildMachine._autoBuildLock = true;
		_buildWepL._autoBuildLock = true;
		_buildWepR._autoBuildLock = true;
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber, 0] = _buildData._partsCodeMain;
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber, 1] = _buildData._wepLCodeMain;
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber, 2] = _buildData._wepRCodeMain;
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber, 3] = _buildData._colorMain;
		commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber, 4] = gameObject.name;
		StartCoroutine(setNetworkCPU());
	}

	/// <summary>
	/// Runs on every client. Only the owner of the view turns autocruise on, and startInitSys is
	/// called once physics and the status are in place.
	/// </summary>
	IEnumerator setNetworkCPU() {
		Rigidbody _rg = GetComponent<Rigidbody>();
		_rg.isKinematic = true;
		_buildMachine._rebuildSw = true;
		_buildWepR._rebuildSw = true;
		_buildWepL._rebuildSw = true;
		_buildMachine._isComplete = true;
		_buildWepL._isComplete = true;
		_buildWepR._isComplete = true;
		yield return new WaitForSeconds(1.0f);
		while(!_buildMachine._isComplete || !_buildWepL._isComplete || !_buildWepR._isComplete){
			yield return null;
		}
		_breakExplosion._meshExploder.Explode();
		yield return new WaitForSeconds(1.0f);
		_rg.isKinematic = false;
		_aiMaster.enabled = true;
		_minimapOthers.SetActive(true);
		_machineStatus.statusLoader();
		yield return null;
		if(_photonview.isMine){
			_autoCruise._enebledAutocruise = true;
		}
		_aiMaster.startInitSys();
	}

	/// <summary>
	/// _myNumber must hold the right slot before this runs, because the slot's recorded row sets
	/// the main codes and the name. The object is left kinematic with autocruise off, and nothing
	/// here waits for the rebuild to finish.
	/// </summary>
	IEnumerator initGpResult() {
		yield return null;
		yield return null;
		_buildData._partsCodeMain = commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber, 0];
		_buildData._wepLCodeMain = commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber, 1];
		_buildData._wepRCodeMain = commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber, 2];
		_buildData._colorMain = commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber, 3];
		_buildData._colorCode = _buildData._colorMain;
		gameObject.name = commonVariables._onlinePlayerBuildingData[_machineStatus._myNumber, 4];
		_buildMachine._partsCode = _buildData._partsCodeMain;
		_buildWepL._partsCode = _buildData._wepLCodeMain;
		_buildWepR._partsCode = _buildData._wepRCodeMain;
		_buildMachine._autoBuildLock = true;
		_buildWepL._autoBuildLock = true;
		_buildWepR._autoBuildLock = true;
		yield return null;
		GetComponent<Rigidbody>().isKinematic = true;
		_autoCruise._enebledAutocruise = false;
		_buildMachine._rebuildSw = true;
		_buildWepR._rebuildSw = true;
		_buildWepL._rebuildSw = true;
	}

	/// <summary>
	/// Toggles entries 0-3 and 5-7 only; entries 4 and 8 are never changed here.
	/// </summary>
	void effectsSwitch(bool _switch){
		_effects[0].SetActive(_switch);
		_effects[1].SetActive(_switch);
		_effects[2].SetActive(_switch);
		_effects[3].SetActive(_switch);
		_effects[5].SetActive(_switch);
		_effects[6].SetActive(_switch);
		_effects[7].SetActive(_switch);
	}

	/// <summary>
	/// Returns str unchanged and ignores boo.
	/// </summary>
	string CheckVanilla(string str, bool boo){
		return str;
	}

}
