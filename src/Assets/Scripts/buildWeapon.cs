/*
 * Builds a weapon from a parts code string. A coroutine resets the weapon totals in _wepSys and
 * clears the root connectors. It then reads the code in four-character tokens, instantiates each
 * part prefab under the current mount and adds that part's stats into _wepSys. The parser state is
 * kept in fields shared by analyzeCode, hasCode, isValidPart and loadParts: _c is the read
 * position, _cp is the depth in _parentTargetList, and _targetConnector is where the next part
 * goes. Update starts the first build after a one-second delay and restarts it when _rebuildSw is
 * set and the previous build has completed.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

//Weaponを自動で作るアレ
public class buildWeapon : MonoBehaviour
{
	/// <summary>
	/// Parent part object for each hierarchy depth. Slot 0 is the root, and the MVCD check stops
	/// parsing before the depth reaches the 80 slots.
	/// </summary>
	private GameObject[] _parentTargetList = new GameObject[80];
	public string _partsCode;	//	マシンコード
	/// <summary>
	/// Working copy read by the parser; setDefaultWeapon also compares it with the stored main
	/// codes.
	/// </summary>
	private string _partsCodeTmp;	//	WEAPONコードが来る
	public GameObject _rootObj;
	public weaponSystem _wepSys;	//	本体
	public autoWeaponControl _awc;	//	本体
	public bool _rebuildSw;

	/// <summary>
	/// Set once the delayed first build has started, so that path never runs again; later builds go
	/// through _rebuildSw.
	/// </summary>
	private bool _once;
	private float _delayTimer;	//	始動したらコマンドを受け付けるまでに時間をかける
	/// <summary>
	/// Read position in _partsCodeTmp, advanced by four characters per token or per value block.
	/// </summary>
	private int _c;	//	コード生成用カウンタ
	/// <summary>
	/// Current depth into _parentTargetList; it is reset to 0 on every exit from parsing.
	/// </summary>
	private int _cp;
	private GameObject _loadObj;
	private Transform _targetConnector;
	private partsData _targetPd;
	public bool _isAssemble;
	public bool _autoBuildLock;
	public GameObject[] _cover = new GameObject[2];
	public GameObject[] _covBase = new GameObject[2];
	public machineBuilderUI _buildUI;
	public machineDesign _machineDesign;
	public bool _isComplete;	//	完成してる

	/// <summary>
	/// Parts loaded in the current build, reset by initializeBuild and compared with the module
	/// limits in checkRegulation.
	/// </summary>
	private int _moduleNum;

	public MeshRenderer[] _connectorObj;

	void Update(){
		if (_once == false) {
			if (_isAssemble == false && _autoBuildLock == false){
				_delayTimer += Time.deltaTime;
				// The one second only accumulates while not assembling and not locked, so time
				// spent locked does not count.
				if (_delayTimer >= 1.0f){
					StartCoroutine("weaponBuilder");
					_once = true;	//	1回だけ実行許可
				}
			}
		}
		//	再構築指令が来たら再構築
		if (_rebuildSw){
			// A rebuild starts only after the running build has finished. Until then the flag
			// stays set and is checked every frame, so a request made during a build runs right
			// after it. _c and _cp are cleared so that parsing begins at the start of the code.
			if (_isComplete == true){
				_rebuildSw = false;
				_c = 0;
				_cp = 0;
				StartCoroutine("weaponBuilder");
			}
		}
	}
	
	private IEnumerator weaponBuilder(){
		Debug.Log("Start Weapon Building...");
		// Both shared counters are raised here and lowered at the end, so left and right builds
		// running together stack rather than overwrite.
		commonVariables._fleezeControl++;
		commonVariables._buildRefreshing++;
		_partsCodeTmp = _partsCode;	//	作業用にコピー
		_isComplete = false;
		if (_wepSys._isLeft == true){
			_wepSys._machineStatus._buildCompLWep = false;	//	これが完成しないと起動しない
		} else {
			_wepSys._machineStatus._buildCompRWep = false;
		}
		yield return new WaitForSeconds(0.2f);
		//	見た目の偽装コネクタがある場合は見えなくする
		if (_connectorObj[0] != null){
			_connectorObj[0].enabled = false;
			_connectorObj[1].enabled = false;
			_connectorObj[2].enabled = false;
		}
		// initializeBuild zeroes the totals that loadParts adds to with +=; without it, stats from
		// the previous build would accumulate.
		initializeBuild();	//	戦場初期化
		// Waiting two frames lets the Destroy calls made in initializeBuild take effect before new
		// parts are attached to the same connectors.
		yield return null;
		yield return null;
		// The loop contains no yield, so the whole code is parsed within one frame. Each
		// analyzeCode call handles one instruction and returns true at the end of the code, on
		// EDAL, or on any malformed token.
		for (;;) {	//	分解命令が来るまでは永久にループ
			if (analyzeCode()){
				break;
			}
		}
		if (_isAssemble == true) {
			setPlayerParameter ();
		}
		if (_connectorObj[0] != null){	//	偽装コネクタを見えるようにする
			_connectorObj[0].enabled = true;
			_connectorObj[1].enabled = true;
			_connectorObj[2].enabled = true;
		}
		if (commonVariables._currentPlace == 1){
			_wepSys.startSetParam ();
		}
		if (_wepSys._isMine) {
			if (_wepSys._isLeft == true){
				playerParameter._wWeightL = _wepSys._wepWeight;
				// Example: base power 80 with addPow 0.5 rounds to 120. The flag is set only if
				// that meets ModEngine._damageSB, base speed meets ModEngine._speedSB, and the
				// summed part type is exactly 2.
				if (_wepSys._wepSpdBase >= ModEngine._speedSB && _wepSys._wepType == 2 && Mathf.RoundToInt(_wepSys._wepPowBase * (_wepSys._wepAddPow + 1.0f)) >= ModEngine._damageSB) {
					ModPlayerParameter._isUsingSBL = true;
				}else{
					ModPlayerParameter._isUsingSBL = false;
				}
			} else {
				playerParameter._wWeightR = _wepSys._wepWeight;
				if (_wepSys._wepSpdBase >= ModEngine._speedSB && _wepSys._wepType == 2 && Mathf.RoundToInt(_wepSys._wepPowBase * (_wepSys._wepAddPow + 1.0f)) >= ModEngine._damageSB) {
					ModPlayerParameter._isUsingSBR = true;
				}else{
					ModPlayerParameter._isUsingSBR = false;
				}
			}
		}
		Debug.Log("Complete Weapon Building");
		commonVariables._fleezeControl--;
		commonVariables._buildRefreshing--;
		// Update checks this flag before allowing the next rebuild.
		_isComplete = true;
		if (_wepSys._isLeft == true){
			_wepSys._machineStatus._buildCompLWep = true;	//	これが完成すると起動可になる
		} else {
			_wepSys._machineStatus._buildCompRWep = true;
		}
		if (_buildUI != null) {
			_buildUI.refreshRightUnderStatusWep();
		}
	}
	
	//	分解命令＆マウント位置をセッティングしてくれる(子ノードに随時ロードしていく処理となっている
	private bool analyzeCode(){
		//	４つ分を切り出す
		if (!hasCode(4)) {
			// Fewer than four characters remain: parsing ends and the depth resets.
			_cp = 0;
			return true;
		}
		// _c moves past the token immediately, so the MVCD and C branches below read the token
		// that follows it.
		string __tmpSc = _partsCodeTmp.Substring (_c, 4);
		_c += 4;
		if (__tmpSc == "EDAL") {    //  分解命令
			_cp = 0;
			return true;
		} else if (__tmpSc == "MVPR" && _cp >= 1){  //  マウント位置をひとつ戻す
			_cp--;
			partsData __pD = _parentTargetList [_cp].GetComponent<partsData> ();
			_targetConnector = __pD._connectors [0];
		}
		//  子の階層へ移るとき
		if (__tmpSc == "MVCD") {
			// Descending needs a part already loaded by a previous token and a free slot in the
			// depth list.
			if (_loadObj == null || _cp + 1 >= _parentTargetList.Length) {
				_cp = 0;
				return true;
			}
			_cp++;
			partsData __pD = _loadObj.GetComponent<partsData> ();
			if (__pD == null || __pD._connectors.Count() < 1 || !hasCode(4)) {
				_cp = 0;
				return true;
			}
			// The child's first connector becomes the mount, and the next token is read and
			// handled within this same call.
			_targetConnector = __pD._connectors [0];	//  処理対象のマウント位置をいきなり根本に
			//　親を次のhierarchyに
			_parentTargetList[_cp] = _loadObj;
			__tmpSc = _partsCodeTmp.Substring (_c, 4);
			_c += 4;
		}
		//  根本だったときは処理をココだけで済ませる
		if (_cp == 0) {
			// At depth 0 the mount is the root transform itself. The root is stored in slot 0 so
			// that a following C token can pick one of its connectors.
			_targetConnector = _rootObj.transform;
			_parentTargetList[0] = _targetConnector.gameObject;
		}
		//  マウント位置を選択しているとき
		if (__tmpSc.Substring (0, 1) == "C") {
			int __cMtPos; //  こいつでマウント位置を判断
			// The second character is a one-based connector index; for example "C3" followed by
			// any two characters selects _connectors[2] of the current parent. The part token that
			// follows is read in this same call.
			if (!int.TryParse(__tmpSc.Substring(1, 1), out __cMtPos) || _parentTargetList [_cp] == null) {
				_cp = 0;
				return true;
			}
			partsData __pD = _parentTargetList [_cp].GetComponent<partsData>();
			if (__pD == null || __cMtPos < 1 || __cMtPos > __pD._connectors.Count() || !hasCode(4)) {
				_cp = 0;
				return true;
			}
			_targetPd = __pD;
			_targetConnector = __pD._connectors [__cMtPos - 1];	//  0 が無いから -1
			__tmpSc = _partsCodeTmp.Substring (_c, 4);
			_c += 4;
		}
		//  通常パーツを
		if (__tmpSc.Substring(0,1) == "A" || __tmpSc.Substring(0,1) == "E" || __tmpSc.Substring(0,1) == "S" || __tmpSc.Substring(0,1) == "F" || __tmpSc.Substring(0,1) == "J" || __tmpSc.Substring(0,1) == "G") {
			if (!isValidPart(__tmpSc, false)) {
				_cp = 0;
				return true;
			}
			// Turns off the guide marker on the connector that is now taken.
			if (_targetConnector.GetComponent<guideMarkerManager>() != null){
				_targetConnector.GetComponent<guideMarkerManager>()._markerEnable = false;
			}
			// At the root, hides whichever cover sits on the connector being used.
			if (_cp == 0) {
				if (_covBase[0].transform == _targetConnector) {
					_cover[0].SetActive(false);
				} else if (_covBase[1].transform == _targetConnector) {
					_cover[1].SetActive(false);
				}
			}
			loadParts(__tmpSc, false);
		//  稼働するものを
		} else if (__tmpSc.Substring(0,1) == "M" && (__tmpSc.Substring(0,2) != "MV")) {
			if (!isValidPart(__tmpSc, true)) {
				_cp = 0;
				return true;
			}
			if (_targetConnector.GetComponent<guideMarkerManager>() != null) {
				_targetConnector.GetComponent<guideMarkerManager>()._markerEnable = false;
			}
			if (_cp == 0) {
				if (_covBase[0].transform == _targetConnector) {
					_cover[0].SetActive(false);
				} else if (_covBase[1].transform == _targetConnector) {
					_cover[1].SetActive(false);
				}
			}
			loadParts(__tmpSc, true);
		}
		
		// EDAL can also arrive as the token read after MVCD or after a C token.
		if (__tmpSc == "EDAL") {    //  分解命令
			_cp = 0;
			return true;
		}
		
		// Returning false keeps the caller's loop going.
		return false;
	}

	//	コードの残りが指定文字数あるか
	private bool hasCode(int length){
		// True when at least length characters remain from _c. Example: with a 16-character code
		// and _c = 12, length 4 gives true and length 8 gives false. A null code always gives
		// false.
		return _partsCodeTmp != null && _c >= 0 && _c + length <= _partsCodeTmp.Length;
	}

	//	パーツコードとその後に続く値が読めるか
	private bool isValidPart(string code, bool isJoints){
		int __n;
		// Characters 1 to 3 of the token must be an integer, the rotation. A fixed part then needs
		// four more characters. A joint needs twelve: digits at +4..+6, a letter a–i or a digit at
		// +8, and digits at +9..+11.
		if (!int.TryParse(code.Substring(1, 3), out __n)) {
			return false;
		}
		if (isJoints == false) {
			return hasCode(4);
		}
		if (!hasCode(12) || !int.TryParse(_partsCodeTmp.Substring(_c + 4, 3), out __n) || !int.TryParse(_partsCodeTmp.Substring(_c + 9, 3), out __n)) {
			return false;
		}
		string __s = _partsCodeTmp.Substring(_c + 8, 1);
		return "abcdefghi".Contains(__s) || int.TryParse(__s, out __n);
	}

	private void loadParts(string code, bool isJoints){
		// Rotation in degrees around Z; for example "A090" gives 90.
		int __rot = int.Parse(code.Substring(1, 3));
		//  通常パーツはマウント設定 + 回転マウント処理
		if (isJoints == false) {
			// The next four characters name the prefab. Example: "1203" after "A090" gives
			// "A12_03", while "1200" gives "A12".
			string korewahituyou = _partsCodeTmp.Substring (_c, 2);
			string oniGiri = _partsCodeTmp.Substring (_c + 2, 2);
			string fileName = code.Substring(0, 1) + korewahituyou;
			if (oniGiri != "00") {
				fileName += "_" + oniGiri;
			}
			_loadObj = Instantiate(ModPartManagment.ResourceInstantiator(fileName, 1), new Vector3(0, 0, 0), Quaternion.identity, _targetConnector) as GameObject;
			_loadObj.transform.localPosition = new Vector3(0, 0, 0);
			_loadObj.transform.localRotation = Quaternion.Euler(0, 0, __rot);
			_loadObj.name = fileName;
			//　重量などを加算して行く処理
			partsData __pD = _loadObj.GetComponent<partsData>();
			// Eight fields are summed per part and scaled by config._wbWeight.
			_wepSys._wepWeight += (__pD._wArmor + __pD._wCapacity + 
				__pD._wCooling + __pD._wGeneration + __pD._wEtc + __pD._wAddSpd + __pD._wAddTime + __pD._wAddWeight) * config._wbWeight;	//  重さ
			// Cooling and generation are rounded part by part, so their totals are sums of rounded
			// values.
			_wepSys._wepCooling += Mathf.RoundToInt(__pD._wCooling * config._wbCooling);	//  冷却
			_wepSys._wepHeat += __pD._wHeat;	//  熱
			_wepSys._wepGeneration += Mathf.RoundToInt(__pD._wGeneration * config._wbGeneration);	//  発電
			_wepSys._wepUsage += __pD._wUsage;	//  消費
			_wepSys._wepCapacity += __pD._wCapacity * config._wbCapacity;	//  容量
			_wepSys._wepAddPow += __pD._wAddPow * config._wbAddPow;
			_wepSys._wepAddSpd += __pD._wAddSpd * config._wbAddSpd;
			_wepSys._wepAddWeight += __pD._wAddWeight * config._wbAddWeight;
			_wepSys._wepAddTime += __pD._wAddTime * config._wbAddTime;
			_wepSys._wepShield += __pD._wArmor * config._wbArmor;
			if (__pD._wHomingHalf >= 1) {
				_wepSys._wepLockonable = true;
			}
			if (__pD._wHomingFull >= 1) {
				_wepSys._wepHomingable = true;
			}
			if (__pD._wHomingScope >= 1) {
				_wepSys._usingSnipeScope = true;
				_wepSys._scopeCam = __pD._snipeCam;
			}
			// Part types are added together; weaponBuilder tests the sum against 2.
			_wepSys._wepType += __pD._wType;
			// Stores the depth at which this part was mounted.
			__pD._selfHierarchy = _cp ;	//  階層保存
			if (_isAssemble == false){	//  敵ならHitboxを外す
				__pD._hitCol = null;
			}
			// Base stats come from E parts. A later E part overwrites the earlier values, and each
			// E part counts as one emitter.
			if (fileName.Substring(0,1) == "E") {
				_wepSys._wepPowBase = __pD._wPow;	//	ウエポンの基本威力
				_wepSys._wepTimeBase = __pD._wTime;	//	ウエポンの撃発時間
				_wepSys._wepSizeBase = __pD._wBulletSize;	//	弾のサイズ
				_wepSys._wepBulletWeightBase = __pD._wBulletWeight;	//	弾の重量
				_wepSys._wepSpdBase = __pD._wSpd;		//	ウエポンの弾の速度
				_wepSys._wepHeatCoe = __pD._wHeatCoe;	//	ウエポンの熱補正
				_wepSys._isJkr = __pD._isJkr;
				if (__pD._wExtraAbility == 2) {	//	単発ウエポン
					_wepSys._wepSpBullet = 1;
				} else if (__pD._wExtraAbility == 3) {
					_wepSys._usingSnipeMode = true;
				}
				if (_machineDesign != null) { 
					_machineDesign._emitterNum++;
				}
			}
			// Auto fire is only switched on for the player's own weapon.
			if (__pD._wExtraAbility == 1 && _wepSys._isMine){
				_awc._isPlayerAutoFire = true;
				_awc.enabled = true;
			}
			partsAnimControl __ani = _loadObj.GetComponent<partsAnimControl>();
			if (__ani != null) {
				if (_wepSys._isLeft) {
					__ani.isLeft = true;
				} else {
					__ani.isRight = true;
				}
			}

			//  通常パーツのメモタック
			_c += 4;
		} else {
			// A joint reads twelve characters: prefab name (4), start value (3) plus a motion
			// letter, and a speed character plus an act value (3). Example: "0701" "010B" "c120"
			// gives M07_01 with start 10, motion B, speed -3 and act 120.
			string korewahituyou = _partsCodeTmp.Substring (_c, 2);
			string oniGiri = _partsCodeTmp.Substring (_c + 2, 2);
			_c += 4;
			int __start = int.Parse(_partsCodeTmp.Substring(_c, 3));
			string __motType = _partsCodeTmp.Substring(_c + 3, 1);
			_c += 4;
			//	速さ取得
			int __spd;
			// The letters a to i map to -1 through -9; a digit maps to its own value.
			if (_partsCodeTmp.Substring(_c, 1) == "a"){		//	マイナス１～
				__spd = -1;
			} else if (_partsCodeTmp.Substring(_c, 1) == "b"){
				__spd = -2;
			} else if (_partsCodeTmp.Substring(_c, 1) == "c"){
				__spd = -3;
			} else if (_partsCodeTmp.Substring(_c, 1) == "d"){
				__spd = -4;
			} else if (_partsCodeTmp.Substring(_c, 1) == "e"){
				__spd = -5;
			} else if (_partsCodeTmp.Substring(_c, 1) == "f"){
				__spd = -6;
			} else if (_partsCodeTmp.Substring(_c, 1) == "g"){
				__spd = -7;
			} else if (_partsCodeTmp.Substring(_c, 1) == "h"){
				__spd = -8;
			} else if (_partsCodeTmp.Substring(_c, 1) == "i"){
				__spd = -9;
			} else {
				__spd = int.Parse(_partsCodeTmp.Substring(_c, 1));	//	1～9
			}
			int __act = int.Parse(_partsCodeTmp.Substring(_c + 1, 3));
			string fileName = "M" + korewahituyou;
			if (oniGiri != "00") {
				fileName += "_" + oniGiri;
			}
			_loadObj = Instantiate(ModPartManagment.ResourceInstantiator(fileName, 1), new Vector3(0, 0, 0), Quaternion.identity, _targetConnector) as GameObject;
			_loadObj.transform.localPosition = new Vector3(0, 0, 0);
			_loadObj.transform.localRotation = Quaternion.Euler(0, 0, __rot);
			_loadObj.name = fileName;
			
			partsData __pD = _loadObj.GetComponent<partsData>();
			__pD._selfHierarchy = _cp ;
			if (_isAssemble == false){
				__pD._hitCol = null;
			}
			partsAnimControl __ani = _loadObj.GetComponent<partsAnimControl>();
			__ani._startVal = __start;
			__ani._actVal = __act;
			__ani._animationSpd = __spd;
			// Each known motion letter sets one action flag; any other letter sets none.
			if (__motType == "B") {
				__ani.actBst = true;
			} else if (__motType == "R") {
				__ani.actReload = true;
			} else if (__motType == "A"){
				__ani.actAlways = true;
			} else if (__motType == "K"){
				__ani.actKamae = true;
			} else if (__motType == "F"){
				__ani.actFire = true;
			} else if (__motType == "O"){
				__ani.actOr = true;
			} else if (__motType == "J"){
				__ani.actJkr = true;
			} else if (__motType == "E"){
				__ani.actBrk = true;
			}
			if (_wepSys._isLeft) {
				__ani.isLeft = true;
			} else {
				__ani.isRight = true;
			}
			_c += 4;
		}
		// The machine design's count is only raised when _currentPlace is 4 or more; the local
		// count below always rises.
		if (_machineDesign != null && commonVariables._currentPlace >= 4) {
			_machineDesign._moduleNum++;
		}
		_moduleNum++;
	}
	
	//	戦場初期化
	void initializeBuild(){
		// Every total that loadParts adds to is reset here.
		_wepSys._wepPow[0] = 0;	//	__pD._wPow
		_wepSys._wepCooling = 0;	//	こいつはintだ
		_wepSys._wepGeneration = 0;	//	int
		_wepSys._wepCapacity = 0.0f;//	キャパシティに入るエネルギー量
		_wepSys._wepFireHeat = 0.0f;
		_wepSys._wepFireEnergy = 0.0f;//	1発の発射で使われるエネルギー量
		
		_wepSys._wepLifetime[0] = 0.0f;
		_wepSys._wepSpd[0] = 0.0f;
		_wepSys._wepSize[0] = 0.0f;
		_wepSys._wepBulletWeight[0] = 0.0f;
			
		_wepSys._wepLockonable = false;
		_wepSys._wepHomingable = false;
			
		_wepSys._wepAddPow = 0.0f;	//	これらは最終的に全パーツ分を加算したものを
		_wepSys._wepAddSpd = 0.0f;	//	_statusといっしょにまとめて変数格納する
		_wepSys._wepAddTime = 0.0f;
		_wepSys._wepAddWeight = 0.0f;
		
		_wepSys._wepHeatCoe = 0.0f;	//	ウエポンの熱補正
		_wepSys._wepHeat = 0.0f;
		_wepSys._wepUsage = 0.0f;
		_wepSys._wepShield = 0.0f;
		_wepSys._wepWeight = 0.0f;

		_wepSys._wepType = 0;

		_wepSys._wepPowBase = 0.0f;
		_wepSys._wepSpdBase = 0.0f;
		_wepSys._wepTimeBase = 0.0f;
		_wepSys._wepSizeBase = 0.0f;
		_wepSys._wepBulletWeightBase = 0.0f;

		_wepSys._isJkr = false;

		_wepSys._wepSpBullet = 0;
		_wepSys._usingSnipeMode = false;
		_wepSys._usingSnipeScope = false;
		if (_machineDesign != null) {
			_machineDesign._emitterNum = 0;
			_machineDesign._moduleNum = 0;
		}

		_moduleNum = 0;

		// Auto fire is cleared for every weapon, but the component is disabled only on the
		// player's own.
		_awc._isPlayerAutoFire = false;
		if (_wepSys._isMine) {
			_awc.enabled = false;
		}

		// Works on the root's first four connectors. The break means each connector loses at most
		// one child that is not named partsConnectGuide.
		for (int __i = 0; __i < 4; __i++) {
			GameObject __childObj = _rootObj.GetComponent<partsData>()._connectors[__i].gameObject;		//	ルートでやる
			for (int __j = 0; __j < __childObj.transform.childCount; __j++) {
				if (__childObj.transform.GetChild(__j).name != "partsConnectGuide") {
					Destroy(__childObj.transform.GetChild(__j).gameObject);
					break;		//	フォワートラブルの芽をここで摘む
				}
			}
		}
		// Both covers are shown again; analyzeCode hides the one whose connector receives a part.
		_cover[0].SetActive(true);
		_cover[1].SetActive(true);
	}

	private void setPlayerParameter(){
		playerParameter._wBasePow = _wepSys._wepPowBase;
		playerParameter._wUsage = _wepSys._wepUsage;
		playerParameter._wHeat = _wepSys._wepHeat;
		Debug.Log(_wepSys._wepHeat);
		playerParameter._wGeneration = _wepSys._wepGeneration;
		playerParameter._wBaseCooling = _wepSys._wepCooling;
		playerParameter._wCapacity = _wepSys._wepCapacity;
		playerParameter._wBaseTime = _wepSys._wepTimeBase;
		playerParameter._wBaseSpd = _wepSys._wepSpdBase;
		playerParameter._wBaseBulletSize = _wepSys._wepSizeBase;
		playerParameter._wBaseBulletWeight = _wepSys._wepBulletWeightBase;
		playerParameter._wPowCoe = _wepSys._wepAddPow;
		playerParameter._wSpdCoe = _wepSys._wepAddSpd;
		playerParameter._wWeightCoe = _wepSys._wepAddWeight;
		playerParameter._wTimeCoe = _wepSys._wepAddTime;
		playerParameter._wShield = _wepSys._wepShield;
		playerParameter._wHeatCoe = _wepSys._wepHeatCoe;
		playerParameter._wType = _wepSys._wepType;

		// Precedence is full homing, then half, then scope. Lower-ranked flags are cleared so that
		// only one mode stays set.
		if (_wepSys._wepHomingable) {
			playerParameter._wHomingType = 2;	//	フル
			_wepSys._wepLockonable = false;
		} else if (_wepSys._wepLockonable) {
			playerParameter._wHomingType = 1;	//	ハーフ
			_wepSys._wepHomingable = false;
		} else if (_wepSys._usingSnipeScope) {
			playerParameter._wHomingType = 3;	//	スコープ
			_wepSys._wepLockonable = false;
			_wepSys._wepHomingable = false;
		} else {
			playerParameter._wHomingType = 0;	//	 標準
		}

		// Place 4 fills the left-side slots; every other place fills the right-side slots.
		if (commonVariables._currentPlace == 4) {
			//	もろもろの判定に使うデータを突っ込む
			playerParameter._wWeightL = _wepSys._wepWeight;
			playerParameter._wShieldL = _wepSys._wepShield;
		} else {
			playerParameter._wWeightR = _wepSys._wepWeight;
			playerParameter._wShieldR = _wepSys._wepShield;
		}
	}

	//	決められた規定を上回っていないかのチぇっくを行う
	public bool checkRegulation() {
		// Returns true on a violation. Outside place 1, or in unlimited mode, it never reports
		// one.
		if (commonVariables._currentPlace != 1 || _wepSys._machineStatus._unlimitMode) {
			return false;
		}
		// Integer division: power 100 with addPow 0.25 rounds to 125, and 125 / 10 = 12 is the
		// minimum capacity.
		float __checkCap = Mathf.RoundToInt(_wepSys._wepPowBase * (_wepSys._wepAddPow + 1.0f)) / 10;
		Debug.Log(_wepSys._isLeft + "_" + _wepSys._wepCapacity + "_" + __checkCap + " ( " + _wepSys._wepPowBase + "_" + _wepSys._wepAddPow + " )");
		// Weight must lie within 500 to 4000.
		if (_wepSys._wepWeight > 4000.0f || _wepSys._wepWeight < 500.0f) {
			Debug.Log("#Detect Wep Error: Weight");
			return true;
		} else if (_wepSys._wepCapacity < __checkCap) {
			Debug.Log("#Detect Wep Error: Capacity (" + _wepSys._wepCapacity + "_" + __checkCap + ")");
			return true;
		} else if (commonVariables._raceMode == 3 && _wepSys._isJkr == true && ModPlayerParameter._JKRmodCount <= 0) {
			Debug.Log("#Detect Wep Error: Jkr(Tatk)");
			return true;
		}

		if (PhotonNetwork.offlineMode == false && _wepSys._isJkr == true && ModPlayerParameter._JKRmodCount <= 0) {
			Debug.Log("#Detect Wep Error: Jkr(Online)");
			return true;
		}

		// Module limits apply online only: more than 34 at setting 1, or more than 68 at setting 2
		// without the mod or setting 3 with it.
		if (ModEngine._runningMod == false) {
			if (commonVariables._newModuleLimit == 1 && PhotonNetwork.offlineMode == false && _moduleNum > 34) {
				Debug.Log("#Detect Wep Error: Vanilla Module Limit Low");
				return true;
			} else if (commonVariables._newModuleLimit == 2 && PhotonNetwork.offlineMode == false && _moduleNum > 68) {
				Debug.Log("#Detect Wep Error: Vanilla Module Limit High");
				return true;
			}
		} else {
			if (commonVariables._newModuleLimit == 1 && PhotonNetwork.offlineMode == false && _moduleNum > 34) {
				Debug.Log("#Detect Wep Error: Module Limit Low");
				return true;
			} else if (commonVariables._newModuleLimit == 3 && PhotonNetwork.offlineMode == false && _moduleNum > 68) {
				Debug.Log("#Detect Wep Error: Module Limit High");
				return true;
			}
		}

		return false;
	}

	public void setDefaultWeapon(){
		if (_wepSys._isLeft) {
			// Whether the main or sub slot gets the preset depends on comparing the working code
			// with the stored main code. Online, the RPC sends that choice and the side, 1 for
			// left and 2 for right.
			if (playerParameter._wepLCodeMain == _partsCodeTmp) {
				playerParameter._wepLCodeMain2 = presets.presetN[0, 3];
				if (!PhotonNetwork.offlineMode) {
					_wepSys._sender._pv.RPC("syncBuildData", PhotonTargets.Others, new object[] { true, 1 });
				}
			} else {
				playerParameter._wepLCodeSub2 = presets.presetN[0, 3];
				if (!PhotonNetwork.offlineMode) {
					_wepSys._sender._pv.RPC("syncBuildData", PhotonTargets.Others, new object[] { false, 1 });
				}
			}
		} else {
			if (playerParameter._wepRCodeMain == _partsCodeTmp) {
				playerParameter._wepRCodeMain2 = presets.presetN[0, 3];
				if (!PhotonNetwork.offlineMode) {
					_wepSys._sender._pv.RPC("syncBuildData", PhotonTargets.Others, new object[] { true, 2 });
				}
			} else {
				playerParameter._wepRCodeSub2 = presets.presetN[0, 3];
				if (!PhotonNetwork.offlineMode) {
					_wepSys._sender._pv.RPC("syncBuildData", PhotonTargets.Others, new object[] { false, 2 });
				}
			}
		}
		// Update picks up the flag and rebuilds once any running build is complete.
		_partsCode = presets.presetN[0, 3];
		_rebuildSw = true;
	}

	//	ウェポンのパーツデータ一覧：ルートが先頭、あとはコネクタ順に子へたどる（ModPartManagment.ModelCodeCreatorでコード化）
	public System.Collections.Generic.List<partsData> ModelDataList {
		// Produces a depth-first preorder list: each part, then the subtrees under its connectors
		// in order.
		get {
			System.Collections.Generic.List<partsData> __list = new System.Collections.Generic.List<partsData>();
			if (_rootObj != null && _rootObj.GetComponent<partsData>() != null) {
				addModelData(_rootObj.GetComponent<partsData>(), __list);
			}
			return __list;
		}
	}

	/// <summary>
	/// Null connectors are skipped, and so is any child without partsData, along with everything
	/// beneath it.
	/// </summary>
	private void addModelData(partsData __pD, System.Collections.Generic.List<partsData> __list){
		__list.Add(__pD);
		for (int __i = 0; __i < __pD._connectors.Length; __i++) {
			if (__pD._connectors[__i] == null) {
				continue;
			}
			for (int __j = 0; __j < __pD._connectors[__i].childCount; __j++) {
				partsData __child = __pD._connectors[__i].GetChild(__j).GetComponent<partsData>();
				if (__child != null) {
					addModelData(__child, __list);
				}
			}
		}
	}
}
