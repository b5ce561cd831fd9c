/*
 * Builds a machine's body at runtime from a text parts code by attaching part prefabs to 38 fixed
 * connectors and adding their stats into machineStatus. Update starts the machineBuilder coroutine
 * once, after a one-second delay, and again whenever _rebuildSw is set after a build has finished.
 * machineBuilder clears the old parts and places the head from the code's last four characters. It
 * then walks the code slot by slot through analyzeCode, which moves the shared read offset _c and
 * attach depth _cp and passes each part entry to loadParts. For the owner's machine, a build that
 * breaks regulations is replaced by a preset code and rebuilt; a build that passes has its totals
 * copied to playerParameter.
 */
using UnityEngine;
using System.Collections;

public class buildMachine : MonoBehaviour{

	/// <summary>
	/// The code to build from. Each pass copies it into _partsCodeTmp first, so a new value written
	/// during a pass is only parsed on the next pass.
	/// </summary>
	public string _partsCode;
	private string _partsCodeTmp;

	public GameObject[] _leftLegConnector;
	public GameObject[] _rightLegConnector;
	public GameObject[] _leftArmConnector;
	public GameObject[] _rightArmConnector;
	public GameObject[] _bodyConnector;
	public GameObject _breastCover;
	public GameObject _neck;

	/// <summary>
	/// _c is the character offset of the next unread four-character entry in _partsCodeTmp, and _cp
	/// is the current depth in _parentTargetList. Both persist across analyzeCode calls and are
	/// zeroed before a rebuild or a regulation retry.
	/// </summary>
	private int _c = 0;
	private int _cp = 0;
    private Transform _targetConnector;
	private GameObject _loadObj;
	/// <summary>
	/// Stack of attach parents indexed by depth. Entry 0 is the current slot's body connector, and
	/// deeper entries are parts pushed by an MVCD entry. With 180 entries the depth is capped at
	/// 179.
	/// </summary>
	private GameObject[] _parentTargetList = new GameObject[180];
	/// <summary>
	/// One flag per assist key number 1 to 5, marking keys already claimed by an earlier part in
	/// this pass.
	/// </summary>
	private bool[] _setAssist = new bool[5];

	public bool _rebuildSw = false;
	private bool _once = false;
	private float _delayTimer = 0f;
	/// <summary>
	/// Gates the player-wide side effects of building: the shared counters and flags, regulation
	/// checks and the playerParameter copy.
	/// </summary>
	public bool _isMine = false;
    public bool _autoBuildLock = false;

	public machineBuilderUI _buildUI;
	public machineStatus _status;
	public machineDesign _machineDesign;
	public buildWeapon _buildWepL;
	public buildWeapon _buildWepR;
	public autoCruise _autoCruise;

	public bool _isComplete = false;
	private int _moduleNum = 0;
	/// <summary>
	/// Per-slot finish flags for the experimental loader path, polled by machineBuilder; there are
	/// 38 slots.
	/// </summary>
	private bool[] _buildCodeDone = new bool[38];
	private string[] _buildCodeParts   = new string[38];

	/// <summary>
	/// Static, so it is shared by every builder. When it is set, parts are still instantiated, but
	/// base stats are not reset and part stats are not added.
	/// </summary>
	public static bool _statusCalcLock = false;

	/// <summary>
	/// Disabled while a build runs and re-enabled once both weapons are complete.
	/// </summary>
	public MeshRenderer _connectorObj;

    private void Awake() {
        // Clearing the shared lock here re-enables stat calculation for every builder whenever any
        // builder wakes.
        _statusCalcLock = false;
    }

	// Update is called once per frame
	void Update () {
        // The first build waits until one second of frame time has accumulated. While
        // _autoBuildLock is set the timer does not run, so the build is postponed, not cancelled.
        if (!_once) {
            if (!_autoBuildLock) {
                _delayTimer += Time.deltaTime;
                if (_delayTimer >= 1f) {
                    StartCoroutine("machineBuilder");
                    _once = true;
                }
            }
        }

		// A rebuild request is honoured only once the current build is complete; until then the
		// flag simply stays set. Zeroing _c and _cp makes parsing restart at the first entry.
		if(_rebuildSw && _isComplete){
			_rebuildSw = false;
			_c = 0;
			_cp = 0;
			StartCoroutine("machineBuilder");
		}
	}

    IEnumerator machineBuilder() {
        bool Complete;
        bool rebuild;

		Debug.Log("Start Building...");

		// Both shared counters go up for the duration of the build and down again at its end.
		// Because they are counts, builds of several machines at the same time stack.
		commonVariables._fleezeControl++;
		commonVariables._buildRefreshing++;

		do {
			rebuild = false;

			// Each pass parses a copy, so replacing _partsCode with the preset on a regulation
			// failure leaves the running parse untouched.
			_partsCodeTmp = _partsCode;
			_status._buildCompMachine = false;
			_isComplete = false;

			yield return null;

			initializeBuild();

			// Unity applies Destroy after the current frame, so these yields let the removed parts
			// disappear before new parts are attached to the same connectors.
			yield return null;
			yield return null;

			_breastCover.SetActive(true);
			_connectorObj.enabled = false;
			Complete = false;

			// The last four characters choose the head. The first two pick the prefab and the last
			// two are parsed as the win pose: a code ending in "0302" loads "head03" with _winPose
			// 2. int.Parse throws if those last two characters are not digits.
			string headCode = _partsCodeTmp.Substring(_partsCodeTmp.Length-4);
			GameObject headObj;

			if(headCode != "EDAL"){
				_status._winPose = int.Parse(headCode.Substring(2));
				headObj = Instantiate( ModPartManagment.ResourceInstantiator("head" + headCode.Substring(0,2)), _neck.transform );
				machineDesign._currentSelectHead = "head" + headCode.Substring(0,2);
			}else{
				_status._winPose = 1;
				headObj = Instantiate( Resources.Load("models/parts/main/head01"), _neck.transform ) as GameObject;
				machineDesign._currentSelectHead = "head01";
			}

			// The same local scale, rotation and offset are applied whichever head prefab was
			// chosen.
			headObj.transform.localScale = new Vector3(1f,1f,1f);
			headObj.transform.localRotation = Quaternion.Euler(0f,90f,-90f);
			headObj.transform.localPosition = new Vector3(0.0047f,0.0004f,-0.0116f);

			yield return null;

			// Each slot is parsed by calling analyzeCode repeatedly, and every false return costs
			// one frame. The code must therefore hold one terminator per slot, 38 in all, in slot
			// order: left leg 0–9, right leg 10–19, left arm 20–23, right arm 24–27, body 28–37.
			if(!ModEngine._ExperimentalMechLoader) {
				for(int i=0; i < 38; i++) {

					while( !analyzeCode(i) ) {
						yield return null;
					}

				}
			}else{
				for(int i=0; i < 38; i++) {

					analyzeCodeCoroutine(i);
				}

				// Starts one analyzeCodeCoroutine per slot, then polls every frame until all 38
				// done flags are set.
				for(int j=0; j < 38; j++) {
					StartCoroutine(analyzeCodeCoroutine(j));
				}

				while(Complete==false) {
					Complete = true;
					for(int i=0; i < 38; i++) {
						if(!_buildCodeDone[i]) {
							Complete = false;
						}
					}
					yield return null;
				}

			}

			// The lock-on clamp runs before the regulation check, so among the lock-on rules only
			// the negative-range rule can still reject a build.
			limitParam();

			yield return new WaitForSeconds(1f);

			// Shield and weapon weight are read from both weapon builders next, so this waits
			// until both report complete.
			while ( !_buildWepL._isComplete || !_buildWepR._isComplete ) {
				yield return null;
			}

			_connectorObj.enabled = true;

			if (!_statusCalcLock) {
				// Each shield is rounded separately, and Mathf.RoundToInt rounds halves to even.
				// For example, shields of 12.5 and 7.4 add 12 + 7 = 19.
				_status._maxHealth += Mathf.RoundToInt(_buildWepL._wepSys._wepShield) + Mathf.RoundToInt(_buildWepR._wepSys._wepShield);
			}

			if(_isMine) {
				if(ModEngine._runningMod){
					// In modded play the assist cost ceiling comes from the total weight,
					// including both weapons, and the boost force. When at least one part with
					// extra ability 8 is installed, the amount by which cost exceeds the ceiling
					// is kept: cost 120 over a ceiling of 100 gives 20.
					_status._astMaxCost = ModStatusCalc.AssistLoadCalc(_status._currentWeight + _buildWepR._wepSys._wepWeight + _buildWepL._wepSys._wepWeight, _status._boostForce);
                
					if(ModPlayerParameter._JKRmodCount > 0){	// 牙狼リミッター
						_status._astCostJKR = _status._astCost - _status._astMaxCost;
					}else{
						_status._astCostJKR = 0;
					}

					if( _machineDesign != null ){
						_machineDesign._assistDataMax = _status._astMaxCost;
						_machineDesign._assistDataJKR = _status._astCostJKR;
						_machineDesign._assistData    = _status._astCost;
					}
				}

				// If the body or either weapon fails, the design is discarded. The preset code
				// replaces the matching stored code, other clients are told unless offline, both
				// weapons go back to defaults, and the loop runs another pass.
				if(checkRegulation() || _buildWepL.checkRegulation() || _buildWepR.checkRegulation()){

					_c = 0;
					_cp = 0;

					// Only an exact match with the main code counts as main; any other code is
					// treated as sub. The bool in the RPC says which of the two was replaced.
					if(playerParameter._partsCodeMain == _partsCodeTmp) {
						playerParameter._partsCodeMain2 = presets.presetN[0,4];
						if( !PhotonNetwork.offlineMode ) _status._sender._pv.RPC("syncBuildData", PhotonTargets.Others, true, 0);
					} else {
						playerParameter._partsCodeSub2 = presets.presetN[0,4];
						if( !PhotonNetwork.offlineMode ) _status._sender._pv.RPC("syncBuildData", PhotonTargets.Others, false, 0);
					}

					_partsCode = presets.presetN[0,4];
					_buildWepL.setDefaultWeapon();
					_buildWepR.setDefaultWeapon();

					rebuild = true;

				} else {
					setPlayerParameter();
				}
			}else{
				// Machines not owned locally skip regulation and the playerParameter copy, and
				// simply start at full energy.
				_status._currentEnergy = _status._maxEnergy;
			}
		} while(rebuild);

        yield return null;
        yield return null;

		if (_machineDesign != null) {
			Debug.Log( "Complete Building mNum = " + _machineDesign._moduleNum );
		} else {
			Debug.Log("Complete Building");
		}

		// These decrements, paired with the increments at the start, run only once after the final
		// pass.
		commonVariables._fleezeControl--;
		commonVariables._buildRefreshing--;

		_isComplete = true;
		_status._buildCompMachine = true;

		// The builder UI, when present, is refreshed with the vanilla or modded status view.
		if(_buildUI != null) {
			if(!ModEngine._runningMod){
				_buildUI.refreshRightUnderStatus();
			}else{
				_buildUI.refreshRightUnderStatusModded();
			}
		}

		yield return null;
	}

	/// <summary>
	/// Reads one group of entries for slot baseNum and loads at most one part. It returns true only
	/// on the slot terminator, which also resets depth to 0 for the next slot. Example: "MVCD"
	/// "C200" "A090" "1203" pushes the last loaded part, targets its second connector and loads
	/// "A12_03" there, returning false.
	/// </summary>
	private bool analyzeCode(int baseNum) {
		string code;

		code = _partsCodeTmp.Substring(_c,4);
		_c += 4;

		if(code == "EDAL") {
			_cp = 0;
			return true;
		}

		// [MVPR]はチェック(前の部位座標へ戻る)
		if(code == "MVPR"){
			// MVPR goes back one level only when depth is above 1 and then targets connector 0 of
			// that parent. At depth 0 or 1 it changes nothing, so it never returns to the body
			// connector.
			if(_cp > 1) {
				_cp -= 1;
				partsData partsDataTmp = _parentTargetList[_cp].GetComponent<partsData>();
				_targetConnector = partsDataTmp._connectors[0];
			}
			if(code == "EDAL") {
				_cp = 0;
				return true;
			}
		}
		
		// [MVCD]は取り付け(親座標マテリアルコードの中心へ移動)
		if(code == "MVCD") {
			// MVCD pushes the last loaded part as the new parent and targets its connector 0, so a
			// part must already have been loaded. At the depth cap the top entry is overwritten.
			if(_cp + 1 < _parentTargetList.Length) {
				_cp += 1;
			}
			partsData partsDataTmp = _loadObj.gameObject.GetComponent<partsData>();
			_targetConnector = partsDataTmp._connectors[0];
			_parentTargetList[_cp] = _loadObj;
			code = _partsCodeTmp.Substring(_c,4);
			_c += 4;
		}

		if(code == "EDAL") {
			_cp = 0;
			return true;
		}

		// MVCD後のパーツを合わせる
		if(code.Substring(0,1) == "C") {
			// A "C" entry selects connector n of the current parent, counted from 1 and given by a
			// single digit. A number out of range, such as "C3" on a parent with two connectors,
			// keeps the previous target.
			int num = int.Parse(code.Substring(1,1));
			partsData partsDataTmp = _parentTargetList[_cp].GetComponent<partsData>();
			if(num >= 1 && num <= partsDataTmp._connectors.Length) {
				_targetConnector = partsDataTmp._connectors[num-1];
			}

			code = _partsCodeTmp.Substring(_c,4);
			_c += 4;
		}
		
		// 基準座標(_cp=0)の座標を本体の座標に合わせる
		if(_cp == 0) {
			// 本体が同一人物なら事前に取得した座標でなくともある程度生成可能
			if(baseNum < 10) {		// 左脚(10)
				// At depth 0 the target is always the slot's own connector, overriding any C
				// selection. For example, baseNum 22 maps to _leftArmConnector[2] and baseNum 35
				// to _bodyConnector[7].
				_targetConnector = _leftLegConnector[baseNum].transform;

			} else if(baseNum < 20) {	// 右脚(10)
				_targetConnector = _rightLegConnector[baseNum-10].transform;

			} else if(baseNum < 24) {	// 左腕(4)
				_targetConnector = _leftArmConnector[baseNum-20].transform;

			} else if(baseNum < 28) {	// 右腕(4)
				_targetConnector = _rightArmConnector[baseNum-24].transform;

			}else{					// 腹部(10)
				_targetConnector = _bodyConnector[baseNum-28].transform;
			}

			// Keeping entry 0 equal to the current slot's connector means depth-0 lookups refer to
			// this slot.
			_parentTargetList[0] = _targetConnector.gameObject;

		}
		
		// 部位コード読み込みのためのコード変更チェック
		// A:ナイフ,シールド,軽装甲,エネルギータンク,オーバードライブ
        // D…スタガー
		// T:突撃一体型,胴体(脇装甲あり),防御一体型
		// S:ホバー,冷凍機,自動索敵
		// J:冷凍機,精密誘導装置
		// I:ロボットノーマル頭部,女性用頭部
		if(code.Substring(0,1) == "A" || code.Substring(0,1) == "T" || code.Substring(0,1) == "S" || code.Substring(0,1) == "J" || code.Substring(0,1) == "I") {

			guideMarkerManager guideManager = _targetConnector.GetComponent<guideMarkerManager>();
			if(guideManager != null) {
				guideManager._markerEnable = false;
			}

			// Any part loaded for slot 35, at any depth, hides the breast cover; each pass shows
			// it again before parsing.
			if(baseNum == 35) {
				// 胸カバー削除
				_breastCover.SetActive(false);
			}
			loadParts(code,0);
		} else if(code.Substring(0,1) == "M" && code.Substring(0,2) != "MV") {
            
			guideMarkerManager guideManager = _targetConnector.GetComponent<guideMarkerManager>();
			if(guideManager != null) {
				guideManager._markerEnable = false;
			}

			if(baseNum == 35) {
				_breastCover.SetActive(false);
			}
			loadParts(code,1);
		} else if(code.Substring(0,1) == "B") {
            
			guideMarkerManager guideManager = _targetConnector.GetComponent<guideMarkerManager>();
			if(guideManager != null) {
				guideManager._markerEnable = false;
			}

			if(baseNum == 35) {
				_breastCover.SetActive(false);
			}
			loadParts(code,2);
		}

		return false;

	}


	/// <summary>
	/// The code's last three digits are the Z rotation in degrees. The next four characters are a
	/// two-character part id and a two-character variant, where "00" adds no suffix. Type 0
	/// consumes 4 more characters (8 for an assist part), type 1 consumes 12 and type 2 consumes 8,
	/// leaving _c at the next entry.
	/// </summary>
	private void loadParts(string code, int type){

		int addDegZ = int.Parse(code.Substring(1,3));
		if(type == 0) {
			string pNum = _partsCodeTmp.Substring(_c,2);
			string pNum2 = _partsCodeTmp.Substring(_c+2,2);

			string finalNum = code.Substring(0,1) + pNum;
			if(pNum2 != "00") {
				finalNum = finalNum + "_" + pNum2;
			}
			// The part becomes a child of the current target connector with its local position
			// zeroed. It also becomes _loadObj, the parent pushed by a following MVCD.
			_loadObj = Instantiate( ModPartManagment.ResourceInstantiator(finalNum) ,Vector3.zero, Quaternion.identity, _targetConnector) as GameObject;		// 読み込みパーツ

			_loadObj.transform.localPosition = Vector3.zero;
			_loadObj.transform.localRotation = Quaternion.Euler(0f,0f,addDegZ);

			_loadObj.name = finalNum;

			partsData partsDataTmp = _loadObj.GetComponent<partsData>();

			if(!_statusCalcLock){
				// Every stat counts toward weight. For example, armor 10 and maxSpeed 5 with
				// _pbWeight 2 add 30. Each stat is also added to its own total, scaled by its
				// config factor.
				_status._currentWeight += (partsDataTmp._armor + partsDataTmp._energyCapcity + partsDataTmp._generation + partsDataTmp._processing + partsDataTmp._lockRange + partsDataTmp._maxSpeed + partsDataTmp._maxWeight + partsDataTmp._corneringForce + partsDataTmp._bstForce + partsDataTmp._sbstForce + partsDataTmp._etc) * config._pbWeight;
				_status._maxWeight += config._pbMaxWeight * partsDataTmp._maxWeight;
				_status._maxHealth += config._pbArmor * partsDataTmp._armor;
				_status._maxEnergy += config._pbEnergyCapcity * partsDataTmp._energyCapcity;
				_status._thrust += config._pbMaxSpeed * partsDataTmp._maxSpeed;
				_status._defaultGenerator += config._pbGeneration * partsDataTmp._generation;
				_status._processingSpeed += config._pbProcessing * partsDataTmp._processing;
				_status._lockonRange += config._pbLockRange * partsDataTmp._lockRange;
				_status._boostForce += config._pbBstForce * partsDataTmp._bstForce;
				_status._sideBoostForce += config._pbSbstForce * partsDataTmp._sbstForce;
				_status._corneringForce += config._pbCorneringForce * partsDataTmp._corneringForce;
				_status._absorbEnergy += config._pbAbsorbEn * partsDataTmp._absorbEnergy;

				// The braking bonus is under the lock; abilities 2 to 10 below apply regardless of
				// it.
				if(partsDataTmp._extraAbility == 1) {			// 制動増大
					if(!ModEngine._runningMod){
						_status._brakingCoe += 2f;
					}else{
						_status._brakingCoe += ModEngine._brakeAstPower;
					}
				}
			}

			// Abilities 2 to 4 raise error chances by 5 in vanilla play, or by the ModEngine
			// amounts in modded play. In modded play the same amounts are also added to the shared
			// ModPlayerParameter totals when a design is present. Abilities 5 to 10 take effect
			// only on the owner's machine.
			if(partsDataTmp._extraAbility == 2) {			// オシロ
				if(!ModEngine._runningMod){
					_status._errBst += 5;
				}else{
					_status._errBst += ModEngine._virusBSTpercent;
					if(_machineDesign != null){
						ModPlayerParameter._virusBSTchance += ModEngine._virusBSTpercent;
					}
				}
			}else if(partsDataTmp._extraAbility == 3) {	// ワクチン
				if(!ModEngine._runningMod){
					_status._errDam += 5;
				}else{
					_status._errDam += ModEngine._virusDMGpercent;
					if(_machineDesign != null){
						ModPlayerParameter._virusDMGchance += ModEngine._virusDMGpercent;
					}
				}
			}else if(partsDataTmp._extraAbility == 4) {	// オーバーレース
				if(!ModEngine._runningMod){
					_status._errOr += 5;
				}else{
					_status._errOr += ModEngine._virusORpercent;
					if(_machineDesign != null){
						ModPlayerParameter._virusORchance += ModEngine._virusORpercent;
					}
				}
			}else if(partsDataTmp._extraAbility == 5 && _isMine) {	// ステータス拡張　オペレーション[情報増大]
				commonVariables._showPlayerMoreInfo = true;
			}else if(partsDataTmp._extraAbility == 6 && _isMine) {	// オート機能　オペレーション[アシスト受信]
				_autoCruise._enabledAssistCruise = true;
			}else if(partsDataTmp._extraAbility == 7 && _isMine) {	// 一時操作　オペレーション[情量増大]
				ModPlayerParameter._ManualModCount += 1;
			}
            
			if(partsDataTmp._extraAbility == 8 && _isMine) {			// ステータス拡張　オペレーション[操情増大]
				ModPlayerParameter._JKRmodCount += 1;
			}
			if(partsDataTmp._extraAbility == 9 && _isMine) {			// ズーム狙撃　オペレーション[ズーム探査]
				ModPlayerParameter._canZoomSnipe = true;
			}
			if(partsDataTmp._extraAbility == 10 && _isMine) {			// リミットブレイク
				ModPlayerParameter._LimitBreakCount += 1;
			}

			// Assist parts carry an extra four-character field whose last character is the key
			// number, so "0003" means key 3. The first part on a key claims it, and later parts on
			// the same key get _uncountRemain. Keys outside 1–5 are stored but not tracked.
			if(partsDataTmp._isUsableAst){
				_c += 4;
				int keynum = int.Parse(_partsCodeTmp.Substring(_c+3,1));
				assistSystem assistSys = _loadObj.GetComponent<assistSystem>();
				assistSys._usingKeyNum = keynum;
				if(keynum >= 1 && keynum <= _setAssist.Length){
					if(_setAssist[keynum-1]){
						assistSys._uncountRemain = true;
					}else{
						_setAssist[keynum-1] = true;
					}
				}

				if(_machineDesign != null){
					_machineDesign._assistNum++;
					// The design's key slot array has 3 entries in vanilla play and 5 in modded
					// play, so keys 4 and 5 are tallied only in modded play.
					if(keynum >= 1 && keynum <= _machineDesign._astUsingKeySlot.Length){
						_machineDesign._astUsingKeySlot[keynum-1]++;
					}
					_machineDesign._assistData += partsDataTmp._assistPrice;
				}
				_status._astNum += 1;
				_status._astCost += partsDataTmp._assistPrice;
				
			}else if(ModEngine._runningMod && partsDataTmp._isPassiveAssist == 1){	//Mod上でパッシブパーツを積んだ場合はコスト計算へ
				if(_machineDesign != null){
					_machineDesign._assistNum++;
					_machineDesign._assistData += partsDataTmp._assistPrice;
				}
				_status._astNum += 1;
				_status._astCost += partsDataTmp._assistPrice;
			}
			
			_c += 4;
            
		} else if(type == 1) {

			// Layout: 4 characters of part number; a 3-digit start value plus a 1-character
			// trigger; a 1-character speed plus a 3-digit power. For example, "0500" "010B" "c120"
			// gives prefab "M05", start 10, the boost trigger, speed -3 and power 120. Type 1
			// parts add no stats, weight or assist cost.
			string pNum = _partsCodeTmp.Substring(_c,2);
			string pNum2 = _partsCodeTmp.Substring(_c+2,2);

			_c += 4;

			int minVal = int.Parse(_partsCodeTmp.Substring(_c,3));
			string animStat = _partsCodeTmp.Substring(_c+3,1);

			_c += 4;

			int animSpd;
			// Letters a to i map to speeds -1 to -9, and a digit parses as 0 to 9. Any other
			// character throws.
			if(_partsCodeTmp.Substring(_c,1) == "a") {
				animSpd = -1;
			}else if(_partsCodeTmp.Substring(_c,1) == "b") {
				animSpd = -2;
			}else if(_partsCodeTmp.Substring(_c,1) == "c") {
				animSpd = -3;
			}else if(_partsCodeTmp.Substring(_c,1) == "d") {
				animSpd = -4;
			}else if(_partsCodeTmp.Substring(_c,1) == "e") {
				animSpd = -5;
			}else if(_partsCodeTmp.Substring(_c,1) == "f") {
				animSpd = -6;
			}else if(_partsCodeTmp.Substring(_c,1) == "g") {
				animSpd = -7;
			}else if(_partsCodeTmp.Substring(_c,1) == "h") {
				animSpd = -8;
			}else if(_partsCodeTmp.Substring(_c,1) == "i") {
				animSpd = -9;				
			}else{
				animSpd = int.Parse(_partsCodeTmp.Substring(_c,1));
			}

			int powerVal = int.Parse(_partsCodeTmp.Substring(_c+1,3));

			string finalNum = "M" + pNum;
			if(pNum2 != "00") {
				finalNum = finalNum + "_" + pNum2;
			}

			_loadObj = Instantiate( ModPartManagment.ResourceInstantiator(finalNum) ,Vector3.zero, Quaternion.identity, _targetConnector) as GameObject;		// 読み込みパーツ

			_loadObj.transform.localPosition = Vector3.zero;
			_loadObj.transform.localRotation = Quaternion.Euler(0f,0f,addDegZ);

			_loadObj.name = finalNum;

			partsAnimControl partsAnim = _loadObj.GetComponent<partsAnimControl>();
			partsAnim._startVal = minVal;
			partsAnim._actVal = powerVal;
			partsAnim._animationSpd = animSpd;
			
			// Upper and lower case choose the left and right side for R, K and F. B, A, O, J and E
			// have no side. An unlisted letter leaves every trigger off.
			if(animStat == "B") {
				partsAnim.actBst = true;
			}else if(animStat == "R") {
				partsAnim.actReload = true;
				partsAnim.isLeft = true;
			}else if(animStat == "r") {
				partsAnim.actReload = true;
				partsAnim.isRight = true;
			}else if(animStat == "A") {
				partsAnim.actAlways = true;
			}else if(animStat == "K") {
				partsAnim.actKamae = true;
				partsAnim.isLeft = true;
			}else if(animStat == "k") {
				partsAnim.actKamae = true;
				partsAnim.isRight = true;
			}else if(animStat == "F") {
				partsAnim.actFire = true;
				partsAnim.isLeft = true;
			}else if(animStat == "f") {
				partsAnim.actFire = true;
				partsAnim.isRight = true;
			}else if(animStat == "O") {
				partsAnim.actOr = true;
			}else if(animStat == "J") {
				partsAnim.actJkr = true;
			}else if(animStat == "E") {
				partsAnim.actBrk = true;
			}

			_c += 4;

		} else if(type == 2) {

			// After the part number, a four-character field follows whose first digit, when 1,
			// enables the part's trail. For example, "B000" "0700" "1000" loads "B07" with its
			// trail on. Unlike type 0, this type adds no absorbEnergy and has no ability or assist
			// handling.
			string pNum = _partsCodeTmp.Substring(_c,2);
			string pNum2 = _partsCodeTmp.Substring(_c+2,2);

			string finalNum = code.Substring(0,1) + pNum;
			if(pNum2 != "00") {
				finalNum = finalNum + "_" + pNum2;
			}
			_loadObj = Instantiate( ModPartManagment.ResourceInstantiator(finalNum) ,Vector3.zero, Quaternion.identity, _targetConnector) as GameObject;		// 読み込みパーツ

			_loadObj.transform.localPosition = Vector3.zero;
			_loadObj.transform.localRotation = Quaternion.Euler(0f,0f,addDegZ);

			_loadObj.name = finalNum;

			partsData partsDataTmp = _loadObj.GetComponent<partsData>();
			
			_c += 4;

			// バックパック用
			if(int.Parse(_partsCodeTmp.Substring(_c,1)) == 1) {
				partsDataTmp._trail.SetActive(true);
			}

			if(!_statusCalcLock){
				_status._currentWeight += (partsDataTmp._armor + partsDataTmp._energyCapcity + partsDataTmp._generation + partsDataTmp._processing + partsDataTmp._lockRange + partsDataTmp._maxSpeed + partsDataTmp._maxWeight + partsDataTmp._corneringForce + partsDataTmp._bstForce + partsDataTmp._sbstForce + partsDataTmp._etc) * config._pbWeight;
				_status._maxWeight += config._pbMaxWeight * partsDataTmp._maxWeight;
				_status._maxHealth += config._pbArmor * partsDataTmp._armor;
				_status._maxEnergy += config._pbEnergyCapcity * partsDataTmp._energyCapcity;
				_status._thrust += config._pbMaxSpeed * partsDataTmp._maxSpeed;
				_status._defaultGenerator += config._pbGeneration * partsDataTmp._generation;
				_status._processingSpeed += config._pbProcessing * partsDataTmp._processing;
				_status._lockonRange += config._pbLockRange * partsDataTmp._lockRange;
				_status._boostForce += config._pbBstForce * partsDataTmp._bstForce;
				_status._sideBoostForce += config._pbSbstForce * partsDataTmp._sbstForce;
				_status._corneringForce += config._pbCorneringForce * partsDataTmp._corneringForce;
			}

			_c += 4;
		}

		// _moduleNum counts every part of every type for the module limits; the design's counter
		// is raised only when _currentPlace is 3.
		if(_machineDesign != null && commonVariables._currentPlace == 3) {
			_machineDesign._moduleNum++;
		}

		_moduleNum++;

	}
	
	/// <summary>
	/// Resets per-pass state before parsing: the owner-wide flags and counters (own machine only),
	/// the base stats from config (unless locked), the error chances, the assist tallies and the
	/// design's counters. Assist arrays hold 3 entries in vanilla play and 5 in modded play. It
	/// then removes the previous parts.
	/// </summary>
	private void initializeBuild() {
		
		if(_isMine){
			commonVariables._showPlayerMoreInfo = false;
			ModPlayerParameter._ManualModCount = 0;
			ModPlayerParameter._LimitBreakCount = 0;
			ModPlayerParameter._JKRmodCount = 0;
			ModPlayerParameter._virusBSTchance = 0;
			ModPlayerParameter._virusDMGchance = 0;
			ModPlayerParameter._virusORchance = 0;
			ModPlayerParameter._canZoomSnipe = false;
		}

		if(!_statusCalcLock){
			_status._maxWeight = config._fMaxWeight;
			_status._currentWeight = config._fWeight;
			_status._maxHealth = config._fArmor;
			_status._maxEnergy = config._fEnergy;
			_status._thrust = config._fSpeed;
			_status._defaultGenerator = config._fGenerator;
			_status._processingSpeed = config._fProcessing;
			_status._lockonRange = config._fLockrange;
			_status._boostForce = config._fBoost;
			_status._sideBoostForce = config._fSboost;
			_status._corneringForce = config._fCornering;
			_status._absorbEnergy = 0f;
			_status._brakingCoe = 1f;
		}

		_setAssist = new bool[5];
		_status._errBst = 0;
		_status._errDam = 0;
		_status._errOr = 0;

		if(_machineDesign != null){
			_machineDesign._moduleNum = 0;
			_machineDesign._assistNum = 0;
			_machineDesign._assistData = 0;
			_machineDesign._assistDataMax = 0;
			if(!ModEngine._runningMod){
				_machineDesign._astUsingKeySlot = new int[3];
			}else{
				_machineDesign._astUsingKeySlot = new int[5];
			}
		}
		_moduleNum = 0;
		
		if(!ModEngine._runningMod){
			commonVariables._astNames = new string[3];
		}else{
			commonVariables._astNames = new string[5];
		}
		
		_status._astNum = 0;
		_status._astCost = 0;
		_status._astCostJKR = 0;
		_status._astMaxCost = 0;

		// Assist cruise is turned off each pass; ability 6 on the owner's machine turns it back on
		// while loading.
		_autoCruise._enabledAssistCruise = false;
		_autoCruise._movingPlayer._assistCruiseVal = 0;

		// Uses the same slot-to-connector mapping as parsing. For each connector, the first child
		// not named partsConnectGuide is destroyed, along with every part nested under it.
		for(int i=0; i<38; i++){

			GameObject connector;

			if(i < 10) {		// 左脚(10)
				connector = _leftLegConnector[i];
			} else if(i < 20) {	// 右脚(10)
				connector = _rightLegConnector[i-10];
			} else if(i < 24) {	// 左腕(4)
				connector = _leftArmConnector[i-20];
			} else if(i < 28) {	// 右腕(4)
				connector = _rightArmConnector[i-24];
			}else{					// 腹部(10)
				connector = _bodyConnector[i-28];
			}

			for(int j = 0; j<connector.transform.childCount; j++){
				if(connector.transform.GetChild(j).gameObject.name != "partsConnectGuide"){
					Destroy(connector.transform.GetChild(j).gameObject);
					break;
				}
			}
		}

		// Removes the first neck child whose name begins with "head".
		for(int j = 0; j<_neck.transform.childCount; j++){
			GameObject headObj = _neck.transform.GetChild(j).gameObject;
			if(headObj.name.Substring(0,4) == "head"){
				Destroy(headObj);
				break;
			}
		}
	}

	/// <summary>
	/// Applies only an upper clamp: a lock-on range of 1200 with a maximum of 1000 becomes 1000.
	/// </summary>
	private void limitParam(){

		if(_status._lockonRange > config._maxLockrange) {
			_status._lockonRange = config._maxLockrange;
		}
	}

	/// <summary>
	/// Publishes the finished totals to playerParameter. Energy is refilled only when race status
	/// is 1 or lower; otherwise the current energy is left as it was.
	/// </summary>
	private void setPlayerParameter(){

		playerParameter._maxWeight = _status._maxWeight;
		playerParameter._currentWeight = _status._currentWeight;
		playerParameter._maxHealth = _status._maxHealth;
		playerParameter._maxEnergy = _status._maxEnergy;
		if(commonVariables._cv_raceStatus <= 1) {
			_status._currentEnergy = _status._maxEnergy;
			playerParameter._currentEnergy = _status._currentEnergy;
		}
		playerParameter._thrust = _status._thrust;
		playerParameter._defaultGenerator = _status._defaultGenerator;
		playerParameter._processingSpeed = _status._processingSpeed;
		playerParameter._lockonRange = _status._lockonRange;
		playerParameter._boostForce = _status._boostForce;
		playerParameter._sideBoostForce = _status._sideBoostForce;
		playerParameter._corneringForce = _status._corneringForce;
		playerParameter._absorbEnergy = _status._absorbEnergy;
	
	}
	
	/// <summary>
	/// The rules apply only when _currentPlace is 1 and unlimit mode is off. The first failing rule
	/// is logged and true is returned. The weight rules include both weapon weights: a body of 6500
	/// with weapons of 700 and 700 totals 7900 and fails the minimum of 8000.
	/// </summary>
	private bool checkRegulation() {
		// 通常ミッションの場合・アンリミットモードでなければ
		if(commonVariables._currentPlace == 1 && !_status._unlimitMode) {
			// 重量低
			if(_status._currentWeight + _status._wepLweight + _status._wepRweight < 8000){
				Debug.Log ("#Detect Machine Error: Min Weight");
				return true;
			// 重量過多
			}else if(_status._currentWeight + _status._wepLweight + _status._wepRweight > _status._maxWeight){
				Debug.Log ("#Detect Machine Error: Max Weight");
				return true;
			// サイドブースト負の値
			}else if(_status._sideBoostForce < 0) {
				Debug.Log ("#Detect Machine Error: Sideboost Force");
				return true;
			// スロの値が負の値
			}else if(_status._processingSpeed < 0) {
				Debug.Log ("#Detect Machine Error: Throughput");
				return true;
			// 旋回の値が負の値
			}else if(_status._corneringForce < 0) {
				Debug.Log ("#Detect Machine Error: Cornering");
				return true;
			// ロックオンの値が負の値
			}else if(_status._lockonRange < 0 ) {
				Debug.Log ("#Detect Machine Error: Lockon");
				return true;
			}else if(!ModEngine._runningMod){
				// 新仕様モジュール数が少ないとき、Low階級でモジュール数規定越え
				if(commonVariables._newModuleLimit == 1 && !PhotonNetwork.offlineMode && _moduleNum > 80) {
					// Vanilla module limits apply only online: tier 1 allows 80 modules and tier 2
					// allows 160. More than 3 assists fails, and there is no cost rule.
					Debug.Log ("#Detect Machine Error: Vanilla Module Limit Low");
					return true;
				// 新仕様モジュール数が多いとき、Mid/High階級でモジュール数規定越え
				}else if(commonVariables._newModuleLimit == 2 && !PhotonNetwork.offlineMode && _moduleNum > 160) {
					Debug.Log ("#Detect Machine Error: Vanilla Module Limit High");
					return true;
				// アシスト数超過
				}else if(_status._astNum > 3){
					Debug.Log ("#Detect Machine Error: Vanilla Assist limit");
					return true;
				}
			}else{
				// Mod：Low階級でモジュール数規定超過 仕様変更前のMAX
				if(commonVariables._newModuleLimit == 1 && !PhotonNetwork.offlineMode && _moduleNum > 80) {
					// In modded play the 160 limit belongs to tier 3, so tier 2 has no module
					// limit here; more than 5 assists fails.
					Debug.Log ("#Detect Machine Error: Module Limit Low");
					return true;
				}else if(commonVariables._newModuleLimit == 3 && !PhotonNetwork.offlineMode && _moduleNum > 160) {
					Debug.Log ("#Detect Machine Error: Module Limit High");
					return true;
				}else if(_status._astNum > 5){
					Debug.Log ("#Detect Machine Error: Assist limit");
					return true;
				}
				// JKRでない時：コスト計算
				if(ModPlayerParameter._JKRmodCount <= 0 && _status._astCost > _status._astMaxCost){
					// Without ability 8 the total cost must not exceed the ceiling; with it, only
					// the excess must not. With a ceiling of 100, cost 120 fails without the
					// ability, while with it the excess of 20 passes.
					Debug.Log ("#Detect Machine Error: Assist Cost");
					return true;
				// JKR時：コスト計算
				}else if(ModPlayerParameter._JKRmodCount > 0 && _status._astCostJKR > _status._astMaxCost){
					Debug.Log ("#Detect Machine Error: JKR Assist Cost");
					return true;
				}
			}
		}
		
		return false;
	}

	/// <summary>
	/// Copies the six current body and weapon codes, main and sub, into their "2" counterparts.
	/// </summary>
	public void copyCode() {
		playerParameter._partsCodeMain2 = playerParameter._partsCodeMain;
		playerParameter._partsCodeSub2 = playerParameter._partsCodeSub;
		playerParameter._wepRCodeMain2 = playerParameter._wepRCodeMain;
		playerParameter._wepLCodeMain2 = playerParameter._wepLCodeMain;
		playerParameter._wepRCodeSub2 = playerParameter._wepRCodeSub;
		playerParameter._wepLCodeSub2 = playerParameter._wepLCodeSub;
	}

	/// <summary>
	/// Reads a single entry group starting at the current offsets, using the local copies c and cp,
	/// and places at most one part for slot baseNum. It has no yield other than yield break, so it
	/// runs to completion as soon as it is started. The slot's done flag is cleared on entry and
	/// set on exit.
	/// </summary>
	IEnumerator analyzeCodeCoroutine(int baseNum){
		string code;

		_buildCodeDone[baseNum] = false;

		int c = _c;
		int cp = _cp;

		code = _partsCodeTmp.Substring(c,4);
		c += 4;

		// データの終端文字以外
		if(code != "EDAL") {
			// [MVPR]はチェック(前の部位座標へ戻る)
			if(code == "MVPR"){
				if(cp > 1) {
					cp -= 1;
					partsData partsDataTmp = _parentTargetList[cp].GetComponent<partsData>();
					_targetConnector = partsDataTmp._connectors[0];
				}

				if(code == "EDAL") {
					_buildCodeDone[baseNum] = true;
					yield break;
				}
			}
			
			// [MVCD]は取り付け（親座標マテリアルコードの中心へ移動）
			if(code == "MVCD") {
				if(cp + 1 < _parentTargetList.Length) {
					cp += 1;
				}
				partsData partsDataTmp = _loadObj.gameObject.GetComponent<partsData>();
				_targetConnector = partsDataTmp._connectors[0];
				_parentTargetList[cp] = _loadObj;
				code = _partsCodeTmp.Substring(c,4);
				c += 4;
			}

			// データ終端の場合は終了させる
			if(code != "EDAL") {
				// MVCD後のパーツを合わせる
				if(code.Substring(0,1) == "C") {
					int num = int.Parse(code.Substring(1,1));
					partsData partsDataTmp = _parentTargetList[cp].GetComponent<partsData>();
					if(num >= 1 && num <= partsDataTmp._connectors.Length) {
						_targetConnector = partsDataTmp._connectors[num-1];
					}

					code = _partsCodeTmp.Substring(c,4);
					c += 4;
				}
				
				// 基準座標(cp=0)の座標を本体の座標に合わせる
				if(cp == 0) {
					// 本体が同一人物なら事前に取得した座標でなくともある程度生成可能
					if(baseNum < 10) {		// 左脚(10)
						_targetConnector = _leftLegConnector[baseNum].transform;
					} else if(baseNum < 20) {	// 右脚(10)
						_targetConnector = _rightLegConnector[baseNum-10].transform;
					} else if(baseNum < 24) {	// 左腕(4)
						_targetConnector = _leftArmConnector[baseNum-20].transform;
					} else if(baseNum < 28) {	// 右腕(4)
						_targetConnector = _rightArmConnector[baseNum-24].transform;
					}else{					// 腹部(10)
						_targetConnector = _bodyConnector[baseNum-28].transform;
					}
					_parentTargetList[0] = _targetConnector.gameObject;
				}
				
				// 部位コード読み込みのためのコード変更チェック
				// A:ナイフ,シールド,軽装甲,エネルギータンク,オーバードライブ
                // D…スタガー
                // T:突撃一体型,胴体(脇装甲あり),防御一体型
				// S:ホバー,冷凍機,自動索敵
				// J:冷凍機,精密誘導装置
				if(code.Substring(0,1) == "A" || code.Substring(0,1) == "T" || code.Substring(0,1) == "S" || code.Substring(0,1) == "J" || code.Substring(0,1) == "I") {
				
					guideMarkerManager guideManager = _targetConnector.GetComponent<guideMarkerManager>();
					if(guideManager != null) {
						guideManager._markerEnable = false;
					}
					
					if(baseNum == 35) {
						// 胸カバー削除
						_breastCover.SetActive(false);
					}
					loadParts(code,0);
				} else if(code.Substring(0,1) == "M" && code.Substring(0,2) != "MV") {
					
					guideMarkerManager guideManager = _targetConnector.GetComponent<guideMarkerManager>();
					if(guideManager != null) {
						guideManager._markerEnable = false;
					}
					
					if(baseNum == 35) {
						_breastCover.SetActive(false);
					}
					loadParts(code,1);
				} else if(code.Substring(0,1) == "B") {
					
					guideMarkerManager guideManager = _targetConnector.GetComponent<guideMarkerManager>();
					if(guideManager != null) {
						guideManager._markerEnable = false;
					}

					if(baseNum == 35) {
						// 胸カバー削除
						_breastCover.SetActive(false);
					}
					loadParts(code,2);
				}
			}
		}

		_buildCodeDone[baseNum] = true;
	}

	/// <summary>
	/// Walks one entry group like analyzeCode but loads nothing, and returns the resulting depth,
	/// which is 0 at the slot terminator. MVCD raises the depth without a cap or a stack update. C
	/// entries are skipped without choosing a connector, and the target is set only at depth 0.
	/// </summary>
	private int BuildCodeSegmenter(int baseNum) {
		string code;

		code = _partsCodeTmp.Substring(_c,4);
		_c += 4;

		if(code == "EDAL") {
			_cp = 0;
			return _cp;
		}

		// [MVPR]はチェック(前の部位座標へ戻る)
		if(code == "MVPR"){
			// Lowers the depth only when it is above 1, as in analyzeCode.
			if(_cp > 1) {
				_cp -= 1;
			}

			if(code == "EDAL") {
				_cp = 0;
				return _cp;
			}
		}
		
		// [MVCD]は取り付け（親座標マテリアルコードの中心へ移動）
		if(code == "MVCD") {
			_cp += 1;
			code = _partsCodeTmp.Substring(_c,4);
			_c += 4;
		}

		// データ終端の場合は終了させる
		if(code != "EDAL") {
			// MVCD後のパーツを合わせる
			if(code.Substring(0,1) == "C") {
				int num = int.Parse(code.Substring(1,1));
				code = _partsCodeTmp.Substring(_c,4);
				_c += 4;
			}
			
			// 基準座標(_cp=0)の座標を本体の座標に合わせる
			if(_cp == 0) {
				// 本体が同一人物なら事前に取得した座標でなくともある程度生成可能
				if(baseNum < 10) {		// 左脚(10)
					_targetConnector = _leftLegConnector[baseNum].transform;
				} else if(baseNum < 20) {	// 右脚(10)
					_targetConnector = _rightLegConnector[baseNum-10].transform;
				} else if(baseNum < 24) {	// 左腕(4)
					_targetConnector = _leftArmConnector[baseNum-20].transform;
				} else if(baseNum < 28) {	// 右腕(4)
					_targetConnector = _rightArmConnector[baseNum-24].transform;
				}else{					// 腹部(10)
					_targetConnector = _bodyConnector[baseNum-28].transform;
				}
				_parentTargetList[0] = _targetConnector.gameObject;
			}
		}else{
			_cp = 0;
		}

		return _cp;
	}

}
