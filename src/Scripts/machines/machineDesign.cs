using UnityEngine;
using System.Collections;
using System.Linq;
using System;
using System.Threading;

public partial class machineDesign : MonoBehaviour
{
    //debug
    public string _dbgPresetCode;
    /// <summary>
    /// Inspector toggle: the next Update clears it and starts dbgLoadPreset once, so setting it
    /// again is needed for another load.
    /// </summary>
    public bool _dbgLoadPresetMachine;

    public TweenPosition _sideMenuTw;
    public TweenPosition _sideMenuTw2;

    //partsメニュー系
    public TweenPosition _partsMenu;
    public TweenPosition _partsMenuAssist;
    /// <summary>
    /// Set by sideMenuClose and cleared by sideMenuOpen; while true, moving the cursor past 45% of
    /// the screen width still retracts _partsMenu but no longer plays _partsMenuAssist forward.
    /// </summary>
    bool _pmaLock;
    bool _sideMenuOpenDelay;

    //コンフィグ系
    public GameObject _partsConfigWindow;
    public UILabel _pcStartVal;
    public UILabel _pcEndVal;
    public UILabel _pcCondition;
    public UILabel _pcSpd;

    public GameObject[] _pcStartAndEndObj;

    /// <summary>
    /// Japanese labels for part trigger conditions; the entry order is the index shared with the
    /// other language arrays below, and this array and the English one end with a fifteenth "JKR"
    /// entry.
    /// </summary>
    string[] _conditionJp = new string[]
    {
        "なし",
        "ブースト",
        "リロード",
        "常時",
        "攻撃",
        "構え",
        "オーバーライド",
        "ブレーキ",
        "左腕リロード",
        "右腕リロード",
        "左腕攻撃",
        "右腕攻撃",
        "左腕構え",
        "右腕構え",
        "JKR" //P89
    };

    /// <summary>
    /// English labels in the same index order as the Japanese list, so the same condition number
    /// picks the matching text in either language.
    /// </summary>
    string[] _conditionEn = new string[]
    {
        "None",
        "Boost",
        "Reload",
        "Cruising",
        "Attack",
        "En Garde",
        "Override",
        "Brake",
        "L-Reload",
        "R-Reload",
        "L-Attack",
        "R-Attack",
        "L-En Garde",
        "R-En Garde",
        "JKR" //P89
    };
    string[] _conditionCt = new string[]
    {
        "無",
        "推進",
        "重裝",
        "常態",
        "攻擊",
        "備戰",
        "壓制",
        "煞車",
        "左手裝彈",
        "右手裝彈",
        "左手攻擊",
        "右手攻擊",
        "左手備戰",
        "右手備戰"
    };
    string[] _conditionCs = new string[]
{
        "无",
        "提升",
        "填装",
        "恒定",
        "攻击",
        "备战",
        "压制",
        "煞车",
        "左臂填装",
        "右臂填装",
        "左臂攻击",
        "右臂攻击",
        "左臂备战",
        "右臂备战",
};
    string[] _conditionKr = new string[]
    {
        "없음",
        "부스트",
        "리로드",
        "상시",
        "공격",
        "준비",
        "오버 라이드",
        "브레이크",
        "좌완 재장전",
        "우완 재장전",
        "좌완 공격",
        "우완 공격",
        "좌완 준비",
        "우완 준비"
    };

    string[] _conditionTexts;
    public UILabel _pc2TrailVal;



    public GameObject _partsConfigWindow2;
    partsData _pc2pd;

    //ビューイング系
    public GameObject _vanishUI;

    //初期化確認系
    public TweenAlpha _svConfirmTw;
    public UILabel _svComfirmLabel;
    bool _svSorL; //0で初期化確認、1で編集中データ破棄確認
    /// <summary>
    /// Two confirmation texts: index 0 asks before overwriting data and index 1 asks before
    /// discarding unsaved edits, matching the two values of _svSorL; the other language arrays keep
    /// the same order.
    /// </summary>
    string[] _svTextsJP = new string[]{
        "データを上書きします\nよろしいですか？",
        "編集中のデータは破棄されます\nよろしいですか？"
    };
    string[] _svTextsEN = new string[]{
        "Data will be overwritten.\nProceed?",
        "Unsaved edits will be lost.\nProceed?"
    };
    string[] _svTextsCT = new string[]{
        "資料將會被覆蓋，\n確定嗎？",
        "尚未儲存的編輯將會遺失，確定嗎？"
    };
    string[] _svTextsCS = new string[]{
        "数据将会覆盖。\n继续吗？",
        "未保存的编辑将会丢失。\n继续吗？"
    };
    string[] _svTextsKR = new string[]{
        "데이터를 덮어씁니다. \n진행하시겠습니까?",
        "편집중인 데이터가 파기됩니다.\n진행하시겠습니까?"
    };

    //ヘルプ
    public GameObject _partsListHelp;//P89


    //角度表示
    public GameObject _partsAngleViewer;
    public UILabel _partsAngleViewerLabel;
    /// <summary>
    /// Seconds left to show the angle readout; every rotation key press sets it to 1.0 and
    /// showCurrentAngle counts it down and hides the viewer when it reaches zero.
    /// </summary>
    float _partsAngleViewerTimer;

    //assist系---------
    public GameObject _partsConfigWindowAst;
    public UILabel _pcwaVal;
    assistSystem _astSys;
    /// <summary>
    /// Five entries; partsSetProcessing stores the assist digit 0 to 4 at the same index, while
    /// digits 5, 6 and 7 are each stored at index 0.
    /// </summary>
    public int[] _astUsingKeySlot = new int[5];


    //パーツの詳細系
    public GameObject _detailRoot;
    public UILabel _detailName;
    public UILabel _detailMainText;
    public GameObject _detailCamera;
    GameObject _detailObj;
    public GameObject _detailObjPivot;

    /// <summary>
    /// Name of the part whose details are showing; Update calls openPartsDetail again only when the
    /// detail root is hidden or this differs from the name under the mouse.
    /// </summary>
    string _detailNameBack;

    /// <summary>
    /// Twenty-six stat labels; every language array keeps this order, so one stat index selects the
    /// same line in each, and the last entry is left in English in all of them.
    /// </summary>
    string[] _detailParamTextJP = new string[]{
        "データ重量: ",
        "シールド追加: ",
        "最大データ重量: ",
        "エネルギー容量: ",
        "推力: ",
        "ジェネレータ出力: ",
        "演算速度: ",
        "ロックオン距離: ",
        "ブースト推力: ",
        "サイドブースト推力: ",
        "旋回推力: ",
        "攻撃力: ",
        "弾速: ",
        "弾丸の大きさ: ",
        "弾丸重量: ",
        "冷却性能: ",
        "発熱: ",
        "消費エネルギー: ",
        "攻撃力補正: ",
        "弾速補正: ",
        "弾丸重量補正: ",
        "攻撃時の発熱: ",
        "弾丸消失時間補正: ",
        "弾丸消失時間: ",
        "被弾エネルギー吸収: ",
        "Targeting: ",
    };

    string[] _detailParamTextEN = new string[]{
        "Data Load: ",
        "Shield: ",
        "Maximum Data Load: ",
        "Energy Reserves: ",
        "Thrust: ",
        "Generator Output: ",
        "Throughput: ",
        "Lock-on Range: ",
        "Boost Thrust: ",
        "Side Boost Thrust: ",
        "Turning Thrust: ",
        "Attack Power: ",
        "Shot Speed: ",
        "Shot Size: ",
        "Shot Load: ",
        "Cooldown Ability: ",
        "Heat: ",
        "Energy Consumption: ",
        "Attack Power Offset: ",
        "Shot Speed Offset: ",
        "Shot Load Offset: ",
        "Attack Heat: ",
        "Shot Half-Life Offset: ",
        "Shot Half-life: ",
        "Hit Energy Absorption: ",
        "Targeting: ",
    };
    string[] _detailParamTextCT = new string[]{
        "數據負荷: ",
"追加護盾: ",
"最大數據重量: ",
"能量槽: ",
"推力: ",
"能量儀產量: ",
"演算速度: ",
"鎖定範圍: ",
"提升推力: ",
"側面推進推力: ",
"迴旋推力: ",
"攻擊力: ",
"射擊速度: ",
"砲彈口徑: ",
"砲彈重量: ",
"冷卻性能: ",
"熱度: ",
"能量消耗: ",
"攻擊力修補: ",
"砲彈速度修補: ",
"砲彈重量修補: ",
"攻擊時熱度: ",
"砲彈消失時間修補: ",
"砲彈消失時間: ",
"受到攻擊的能量吸收率: ",
"Targeting: ",
    };
    string[] _detailParamTextCS = new string[]{
"数据负载: ",
"追加护盾: ",
"最大数据重量: ",
"能量容量: ",
"推力: ",
"发电机输出: ",
"演算速度: ",
"锁定范围: ",
"提升推力: ",
"侧面提升推力: ",
"转向推力: ",
"攻击力: ",
"射击速度: ",
"弹丸尺寸: ",
"弹丸重量: ",
"冷却性能: ",
"热量: ",
"能量消耗: ",
"攻击力修正: ",
"弹丸速度修正: ",
"弹丸重量修正: ",
"攻击热量: ",
"弹丸消失时间修正: ",
"弹丸消失时间: ",
"中弹能量吸收率: ",
"Targeting: ",
    };
    string[] _detailParamTextKR = new string[]{
"데이터 중량: ",
"실드 추가: ",
"최대 데이터 중량: ",
"에너지 합계: ",
"추력: ",
"제너레이터 출력: ",
"연산 속도: ",
"록온 거리: ",
"부스트 추력: ",
"사이드 부스트 추력: ",
"선회시 추력: ",
"공격력: ",
"탄속: ",
"탄환 크기: ",
"탄환 중량: ",
"냉각성능: ",
"발열량: ",
"에너지 소비량: ",
"공격력 보정: ",
"탄속 보정: ",
"탄환 중량 보정: ",
"공격시 발열량: ",
"탄환 소실 시간 보정: ",
"탄환 소실 시간: ",
"피탄 에너지 흡수율: ",
"Targeting: "
    };
    string[] _detailParamText;

    //パーツ未表示テキスト
    public GameObject _noImageText;

    //パーツ選択状態ならtrue
    public static bool _partsSelecting;
    bool _partsSelecting2;
    /// <summary>
    /// The part instance carried by the cursor; loadPartsAssist and pasteParts create it, and the
    /// Delete/R key, a selection reset or a head refresh destroy it. While it exists it follows the
    /// mouse or snaps onto a hovered connector.
    /// </summary>
    GameObject _selectPartsObj;

    //レイヤーマスク
    public LayerMask _mask;

    //乗せるオブジェクトの際立ちの色を決める要素
    public Material _outlineMat;
    /// <summary>
    /// Set true when a left click on a connector starts partsSet; while it stays true, further
    /// clicks on a connector do not start another placement.
    /// </summary>
    bool _setOnce;

    GameObject _targetConnecter;  //ターゲットになっているコネクタ
    GameObject _connectorObj;   //end
    GameObject _targetParts; //ホバーしてるパーツ
    /// <summary>
    /// partsData of the hovered part; Update switches its outline on and off, and deleteFunction
    /// reads its isEmitter and isModule flags to choose how codes and counters are rebuilt.
    /// </summary>
    partsData _targetPartsData;

    /// <summary>
    /// Z angle in degrees applied as the held part's local rotation on a connector. Each step wraps
    /// it back inside -360..360, for example 350 plus a 15 step gives 365 and becomes 5;
    /// loadPartsAssist and pasteParts reset it to 0.
    /// </summary>
    int _currentSetAngle; //n度ごと回転
    int _c0, _c1, _c2, _c3, _c4, _c5, _c6, _c7;//Assist slot N already counted in ModLockedModules
    bool[] _aIE = new bool[8];//Assist slot N in use

    //Number of parts of one kind (first letter of the part's name) in the machine or weapon being built, without the part being deleted
    int evaluatePartsNum(string kind)
    {
        // Counts in the machine builder when the current place equals places.asmMachine and in the
        // weapon-edit builder otherwise.
        Transform root = commonVariables._currentPlace == (int)places.asmMachine ? _buildMachine.transform : _buildWepEdit.transform;
        int num = 0;
        foreach (partsData data in root.GetComponentsInChildren<partsData>())
        {
            // With nothing held and a part hovered, parts inside the hovered part's subtree are
            // skipped, so during a deletion the count already leaves out what is about to be
            // destroyed. Example: 4 emitters, one of them under the hovered part, gives 3. While a
            // part is held, every part under the root counts.
            if (data.name.Substring(0, 1) == kind && (_selectPartsObj != null || _targetParts == null || !data.transform.IsChildOf(_targetParts.transform)))
            {
                num++;
            }
        }
        return num;
    }

    /// <summary>
    /// Only the connector branch reads this while false, and there it re-parents and re-aligns the
    /// held part every frame the connector stays hovered; the other branches unparent the held part
    /// only when it is true.
    /// </summary>
    bool _focusOnce;

    /// <summary>
    /// When set, delayCollisionDelete turns all of its markers off before the hovered part is
    /// deleted.
    /// </summary>
    partsAnimControl _targetPac;

    public static string _currentSelectHead;
    /// <summary>
    /// Set by other code together with _currentSelectHead; Update clears it, drops any held part,
    /// replaces the model under _neck whose name starts with "head" and spawns the newly chosen
    /// head.
    /// </summary>
    public static bool _headRefresh;

    public GameObject _neck;

    //生成が終わるまで次の動作を禁止するフラグ
    bool _partsSetRunning;
    /// <summary>
    /// Raised when a delete click starts and cleared when the delayed check cancels or goes ahead,
    /// so that the check acts at most once.
    /// </summary>
    bool _partsDeleteRunning;


    public buildMachine _buildMachine;
    public buildWeapon _buildWepL;
    public buildWeapon _buildWepR;
    public buildWeapon _buildWepEdit;

    public machineBuildingData _buildData;

    public machineBuilderUI _buildUI;

    public GameObject _machineObj;
    public GameObject _wepObj;


    public sumbnailLoaderSvld _sumbLoader;

    /// <summary>
    /// Parent for the hidden clipboard copies made by the C key.
    /// </summary>
    public GameObject _capParent;
    /// <summary>
    /// Clipboard used when _currentPlace is 3; weapon places use _capObjWep, so a copy taken in one
    /// kind of place is never pasted into the other.
    /// </summary>
    GameObject _capObj;
    GameObject _capObjWep;



    /// <summary>
    /// Emitter, module and assist counts shown in _buildUI; Start sets _emitterNum to 1, so the
    /// first branch of deleteFunction is taken until a recount changes it.
    /// </summary>
    public int _emitterNum;
    public int _moduleNum;
    public int _assistNum;

    public TweenAlpha _presetConfirmTw;
    /// <summary>
    /// Set elsewhere to request a preset load; Update clears it and plays _presetConfirmTw forward
    /// so the player confirms before anything loads.
    /// </summary>
    public static bool _presetLoadTrigger;
    public static string _presetLoadName;

    void Awake()
    {
        // Photon offline mode makes network calls run locally without a server connection while
        // the builder is open.
        PhotonNetwork.offlineMode = true;

        // Starts below 3, so none of the editing input in Update runs until something raises
        // _currentPlace.
        commonVariables._currentPlace = 2;

        commonVariables._asmCurrentBuildingIsMain = true; //初回読み込み時にメインから開始するためにtrueを渡す必要がある

        commonVariables._fleezeControl = 0; //ロック解除
        commonVariables._buildRefreshing = 0; //リフレッシュ解除
        commonVariables._fleezeBuilding = false;

        commonVariables._currentOnMousePartsName = string.Empty;

        //初期化
        _buildMachine._partsCode = playerParameter._partsCodeMain;
        _buildWepL._partsCode = playerParameter._wepLCodeMain;
        _buildWepR._partsCode = playerParameter._wepRCodeMain;
        _buildData._colorCode = playerParameter._colorMain;
        _wepCodeGenerationIsFinished = false;

        // Refreshes which parts are accessible before the parts menus are used.
        ModLockedModules.PartAccessRefresh();
        SoundManager.Instance.PlayBGM(-2);
    }
    void Start()
    {
        var cam = _detailCamera.GetComponent<Camera>();
        // The detail camera's viewport x is scaled by height/width. Example: 1920x1080 gives h =
        // 0.5625 and rX ≈ 0.380, so the preview sits at x 0.380, y 0.745 with size 0.148 by 0.18
        // in normalized viewport units.
        float h = (float)Screen.height / (float)Screen.width;
        float rX = 0.675f * h;
        cam.rect = new Rect(rX, 0.745f, 0.148f, 0.18f);

        // Cached once; Update divides the mouse x by this value to decide when to retract the
        // parts menu, so a later change of resolution is not reflected.
        _screenWidth = Screen.width;

        _emitterNum = 1;


        ModPartManagment.FixMaterials();
        
    }

    int _pcCurrentConditionNum;

    public float _assistData;
    public float _assistDataMax;
    public float _assistDataJKR;



    bool _wepCodeGenerationIsFinished;

    /// <summary>
    /// Seconds added up from Time.deltaTime; every 60 seconds Update raises
    /// playerParameter._acvDesignPastTime by one and saves it.
    /// </summary>
    float _acvTimer;

    int _screenWidth;

    public bool _captureRunning;
    public bool _skipMachineSetAtFinishLoading;//The builder UI clears it before switching main/sub

    public TweenAlpha _svldPanelAlpha;

    public static GameObject _componentDebug;

    void Update()
    {

        // Cleared before the coroutine starts so a single toggle triggers exactly one preset load.
        if (_dbgLoadPresetMachine)
        {
            _dbgLoadPresetMachine = false;
            StartCoroutine(dbgLoadPreset());
        }

        _acvTimer += Time.deltaTime;

        // Only one achievement is requested per tick and the highest threshold is tested first.
        // Example: a counter of 1800 requests ACHIEVEMENT_09 only, and the same request repeats on
        // every later tick until the next threshold is reached.
        if(_acvTimer >= 60.0f)
        {
            _acvTimer = 0.0f;
            //SDが開いている間の時間を計測する
            playerParameter._acvDesignPastTime++;
            playerParameter.saveAcvData();
            if (playerParameter._acvDesignPastTime >= 5940)
            {
                SteamAchievements.UnlockAchievement("ACHIEVEMENT_10");
            }
            else if (playerParameter._acvDesignPastTime >= 1800)//３０分
            {
                SteamAchievements.UnlockAchievement("ACHIEVEMENT_09");
            }
            else if (playerParameter._acvDesignPastTime >= 600)//１０分
            {
                SteamAchievements.UnlockAchievement("ACHIEVEMENT_08");
            }
            else if (playerParameter._acvDesignPastTime >= 60)//１分
            {
                SteamAchievements.UnlockAchievement("ACHIEVEMENT_07");
            }
        }

        if(config._usingDebug)
        {
            // With debugging on, F4 adds 300 to the time counter so the achievement thresholds can
            // be reached quickly.
            if (Input.GetKeyDown(KeyCode.F4))
            {
                playerParameter._acvDesignPastTime += 300.0f;
            }
        }

        if(_detailObjPivot != null)
        {
            // The 3D part preview is shown only while _vanishUI is active, so hiding the UI also
            // hides the preview.
            _detailObjPivot.SetActive(_vanishUI.activeInHierarchy);

        }

        // All editing input below requires a place of 3 or more, no building freeze, no loading
        // screen and a save/load panel whose alpha is exactly 0.
        if (commonVariables._currentPlace >= 3)
        {

            if(commonVariables._fleezeBuilding == false && _buildUI._loadingObj.activeInHierarchy == false)
            {
                if (_svldPanelAlpha.value == 0.0f)
                {




                    //パーツメニュー収納
                    if (Input.mousePosition.x / _screenWidth > 0.45f)
                    {
                        _partsMenu.PlayReverse();
                        if (!_pmaLock)
                        {
                            _partsMenuAssist.PlayForward();
                        }

                    }

                    // Hovering a named part while control is unlocked opens its detail panel;
                    // otherwise the panel is hidden and its preview object destroyed.
                    if (commonVariables._currentOnMousePartsName != string.Empty && commonVariables._fleezeControl <= 0)
                    {
                        if (_detailRoot.activeInHierarchy == false || _detailNameBack != commonVariables._currentOnMousePartsName)
                        {
                            openPartsDetail();
                        }
                        else
                        {
                            Debug.Log("openPartsDetail Failed.");
                        }
                    }
                    else
                    {
                        if (_detailRoot.activeInHierarchy)
                        {
                            _detailRoot.SetActive(false);
                            if (_detailObj != null) Destroy(_detailObj);
                        }
                    }

                    //パーツを除外対象にeしている時は塗りの色が違います
                    if (commonVariables._partsCollisionError > 0)
                    {
                        _outlineMat.SetColor("_OutlineColor", Color.red);
                    }

                    //選択状態を解除する
                    if (_partsSelecting)
                    {
                        if (commonVariables._fleezeControl <= 0)
                        {
                            _partsSelecting = false;
                            Destroy(_selectPartsObj);
                            _outlineMat.SetColor("_OutlineColor", Color.green);

                            loadPartsAssist();

                            _partsMenu.PlayReverse();
                            _partsMenuAssist.PlayForward();
                        }
                    }

                    //削除
                    if (Input.GetKeyDown(KeyCode.Delete) || Input.GetKeyDown(KeyCode.R))
                    {
                        if (_selectPartsObj != null)
                        {
                            if (_partsSetRunning == false)
                            {
                                commonVariables._currentSelectPartsName = string.Empty;
                                commonVariables._markerReady = false;
                                commonVariables._partsCollisionEnable = true;
                                Destroy(_selectPartsObj);
                                SoundManager.Instance.PlaySE(5);
                                return;
                            }
                        }
                    }

                    //コピー
                    if (Input.GetKeyDown(KeyCode.C))
                    {
                        if (_selectPartsObj != null)
                        {
                            if (commonVariables._currentPlace == 3)
                            {
                                Destroy(_capObj);
                                _capObj = (GameObject)Instantiate(_selectPartsObj, Vector3.zero, Quaternion.identity, _capParent.transform);
                                _capObj.transform.localPosition = Vector3.zero;
                                _capObj.name = _selectPartsObj.name;
                                _capObj.SetActive(false);
                            }
                            else
                            {
                                Destroy(_capObjWep);
                                _capObjWep = (GameObject)Instantiate(_selectPartsObj, Vector3.zero, Quaternion.identity, _capParent.transform);
                                _capObjWep.transform.localPosition = Vector3.zero;
                                _capObjWep.name = _selectPartsObj.name;
                                _capObjWep.SetActive(false);
                            }

                        }
                    }

                    //ペースト
                    if (Input.GetKeyDown(KeyCode.V))
                    {
                        if (_buildUI._loadingObj.activeInHierarchy == false)
                        {
                            if ((commonVariables._currentPlace == 3 && _capObj != null || commonVariables._currentPlace >= 4 && _capObjWep != null))
                            {
                                if (_selectPartsObj != null)
                                {
                                    Destroy(_selectPartsObj);
                                }

                                pasteParts();
                            }
                        }
                    }

                    // World point 4 units in front of the camera under the cursor; a held part
                    // that is not on a connector moves 20% of the remaining distance toward it
                    // each frame.
                    Vector3 mousePosInWorld = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 4.0f));


                    //レイキャストとレイヤーマスクの組み合わせでコネクタのみとコリジョンのみがターゲットになる
                    if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out var _hit, 30, _mask))
                    {
                        if (commonVariables._fleezeControl <= 0)
                        {
                            if (_hit.collider.gameObject.layer == 22)
                            {
                                // The hit collider is a child of the connector object, so its
                                // parent becomes the target connector.
                                _targetConnecter = _hit.collider.gameObject.transform.parent.gameObject;

                                if (_focusOnce == false)
                                {
                                    _focusOnce = false;
                                    _selectPartsObj.transform.parent = _targetConnecter.transform;
                                    _selectPartsObj.transform.localPosition = Vector3.zero;
                                    _selectPartsObj.transform.localRotation = Quaternion.Euler(0, 0, _currentSetAngle);
                                    // The held part takes the scale of the object that owns the
                                    // connector, so it matches the size of the part it attaches
                                    // to.
                                    _selectPartsObj.transform.localScale = _targetConnecter.transform.parent.localScale;
                                }


                                if (Input.GetMouseButtonDown(0))
                                {
                                    // _setOnce blocks repeated clicks from starting a second
                                    // placement; it clears the marker-ready flag and re-enables
                                    // part collisions before partsSet runs.
                                    if (_setOnce == false)
                                    {
                                        Debug.Log("partsSet Running...");
                                        _setOnce = true;

                                        commonVariables._markerReady = false;
                                        commonVariables._partsCollisionEnable = true;
                                        partsSet();
                                        SoundManager.Instance.PlaySE(4);
                                    }
                                }

                                //回転
                                if (_selectPartsObj != null)
                                {
                                    partsData _pd = _selectPartsObj.GetComponent<partsData>();

                                    // Rotation keys work for any part when the place is 3, and
                                    // only for parts that are not small in weapon places. Step
                                    // sizes: Shift 45°, Ctrl 5°, Alt 1°, no modifier 15°; A turns
                                    // negative and D positive.
                                    if(commonVariables._currentPlace == 3 || (commonVariables._currentPlace >= 4 && _pd._isSmall == false))
                                    {
                                        if (Input.GetKey(KeyCode.LeftShift))
                                        {
                                            if (Input.GetKeyDown(KeyCode.A))
                                            {
                                                _currentSetAngle -= 45;
                                                _partsAngleViewerTimer = 1.0f;
                                            }
                                            else if (Input.GetKeyDown(KeyCode.D))
                                            {
                                                _currentSetAngle += 45;
                                                _partsAngleViewerTimer = 1.0f;
                                            }
                                        }
                                        else if (Input.GetKey(KeyCode.LeftControl))
                                        {
                                            if (Input.GetKeyDown(KeyCode.A))
                                            {
                                                _currentSetAngle -= 5;
                                                _partsAngleViewerTimer = 1.0f;
                                            }
                                            else if (Input.GetKeyDown(KeyCode.D))
                                            {
                                                _currentSetAngle += 5;
                                                _partsAngleViewerTimer = 1.0f;
                                            }
                                        }
                                        else if (Input.GetKey(KeyCode.LeftAlt))
                                        {
                                            if (Input.GetKeyDown(KeyCode.A))
                                            {
                                                _currentSetAngle -= 1;
                                                _partsAngleViewerTimer = 1.0f;
                                            }
                                            else if (Input.GetKeyDown(KeyCode.D))
                                            {
                                                _currentSetAngle += 1;
                                                _partsAngleViewerTimer = 1.0f;
                                            }
                                        }
                                        else
                                        {
                                            if (Input.GetKeyDown(KeyCode.A))
                                            {
                                                _currentSetAngle -= 15;
                                                _partsAngleViewerTimer = 1.0f;
                                            }
                                            else if (Input.GetKeyDown(KeyCode.D))
                                            {
                                                _currentSetAngle += 15;
                                                _partsAngleViewerTimer = 1.0f;
                                            }
                                        }

                                        // The wrap keeps the angle strictly between -360 and 360.
                                        // Example: -350 minus 15 gives -365, which becomes -5.
                                        if (_currentSetAngle >= 360)
                                        {
                                            _currentSetAngle -= 360;
                                        }
                                        else if (_currentSetAngle <= -360)
                                        {
                                            _currentSetAngle += 360;
                                        }
                                    }

                                    // Applied every frame, so the connector snap above and a new
                                    // key step both end with the same rotation.
                                    _selectPartsObj.transform.localRotation = Quaternion.Euler(0, 0, _currentSetAngle);
                                }

                                if (_targetPartsData != null)
                                {
                                    // The hovered part's outline is turned off while the cursor is
                                    // on a connector, so only the held part stays highlighted.
                                    _targetPartsData.outlineCtrl(false);
                                }
                            }
                            else if (_hit.collider.gameObject.layer == 24)
                            {
                                if (_selectPartsObj != null)
                                {
                                    // On layer 24 the held part eases toward the cursor, facing
                                    // the camera with a fixed Y rotation of 180°, without snapping
                                    // to anything.
                                    Vector3 _v = mousePosInWorld - _selectPartsObj.transform.position;

                                    _selectPartsObj.transform.position += _v * 0.2f;
                                    _selectPartsObj.transform.rotation = Quaternion.Euler(0, 180, 0);
                                }
                            }
                            else
                            {
                                if (_selectPartsObj == null)
                                {
                                    if (_targetPartsData != null)
                                    {
                                        if (commonVariables._partsCollisionError == 0) _targetPartsData.outlineCtrl(false);
                                    }

                                    // A part's collider is a child of the part, so the parent
                                    // becomes the hover target for deletion and configuration.
                                    _targetParts = _hit.collider.gameObject.transform.parent.gameObject;

                                    if (_targetParts != null)
                                    {
                                        _componentDebug = _targetParts;
                                    }

                                    // A delete click is accepted only when no config window is
                                    // open and the parts menu is retracted, meaning its local x is
                                    // negative; colliders tagged "partsMask" can never start a
                                    // delete.
                                    if (Input.GetMouseButtonDown(0) && _partsConfigWindow.activeInHierarchy == false && _partsConfigWindow2.activeInHierarchy == false && _partsConfigWindowAst.activeInHierarchy == false && _partsMenu.transform.localPosition.x < 0)
                                    {
                                        if (_hit.collider.gameObject.tag != "partsMask")
                                        {
                                            _outlineMat.SetColor("_OutlineColor", Color.green);
                                            deletePartsSelect();
                                        }
                                    }
                                    else if (Input.GetMouseButtonDown(1))
                                    {
                                        if (commonVariables._currentPlace == 3)
                                        {
                                            if (_targetParts.name.Substring(0, 1) == "M")
                                            {
                                                openMjointConfig();
                                            }
                                            else if (_targetParts.name.Substring(0, 1) == "B")
                                            {
                                                openBoostConfig();
                                            }
                                            else if(_targetParts.name.Substring(0, 1) == "I")
                                            {
                                                openAssistConfig();
                                            }
                                            else
                                            {
                                                _partsConfigWindow.SetActive(false);
                                                _partsConfigWindow2.SetActive(false);
                                                _partsConfigWindowAst.SetActive(false);
                                            }
                                        }
                                        else if (commonVariables._currentPlace >= 4)
                                        {
                                            if (_targetParts.name.Substring(0, 1) == "M")
                                            {
                                                openMjointConfig();
                                            }
                                            else
                                            {
                                                _partsConfigWindow.SetActive(false);
                                                _partsConfigWindow2.SetActive(false);
                                                _partsConfigWindowAst.SetActive(false);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (_targetParts != null)
                                        {
                                            // Plain hover outlines the part unless a collision
                                            // error is pending, and sets the outline colour to
                                            // red.
                                            if (commonVariables._partsCollisionError == 0)
                                            {
                                                _targetPartsData = _targetParts.GetComponent<partsData>();
                                                if (_targetPartsData != null)
                                                {
                                                    _targetPartsData.outlineCtrl(true);
                                                }
                                            }
                                        }

                                        _outlineMat.SetColor("_OutlineColor", Color.red);
                                    }
                                }
                                else
                                {
                                    // Over a placed part while carrying one, the held part keeps
                                    // following the cursor instead of selecting the part under it.
                                    Vector3 _v = mousePosInWorld - _selectPartsObj.transform.position;

                                    _selectPartsObj.transform.position += _v * 0.2f;
                                    _selectPartsObj.transform.rotation = Quaternion.Euler(0, 180, 0);
                                }
                            }
                        }
                        else //操作がロックされているとき
                        {
                            // While control is frozen, the held part only follows the cursor and a
                            // right click closes all config windows; no placement, deletion or
                            // selection happens.
                            if (_selectPartsObj != null)
                            {
                                if (_focusOnce)
                                {
                                    _focusOnce = false;
                                    _selectPartsObj.transform.parent = null;
                                }

                                Vector3 _v = mousePosInWorld - _selectPartsObj.transform.position;

                                _selectPartsObj.transform.position += _v * 0.2f;
                                _selectPartsObj.transform.rotation = Quaternion.Euler(0, 180, 0);
                                if (Input.GetMouseButtonDown(1))
                                {
                                    _partsConfigWindow.SetActive(false);
                                    _partsConfigWindow2.SetActive(false);
                                    _partsConfigWindowAst.SetActive(false);
                                }
                            }
                            else
                            {
                                if (_focusOnce)
                                {
                                    _focusOnce = false;
                                    _selectPartsObj.transform.parent = null;
                                }


                                if (_targetPartsData != null)
                                {
                                    if (commonVariables._partsCollisionError == 0) _targetPartsData.outlineCtrl(false);
                                }

                                if (Input.GetMouseButtonDown(1))
                                {
                                    _partsConfigWindow.SetActive(false);
                                    _partsConfigWindow2.SetActive(false);
                                    _partsConfigWindowAst.SetActive(false);
                                }
                            }
                        }
                    }
                    else //絶対に当たらない時はここを通る。毎フレーム最新の位置でオブジェクトを移動させる
                    {
                        // With no ray hit, the same follow-and-close behaviour applies every
                        // frame, so the held part keeps tracking the cursor away from the model.
                        if (_selectPartsObj != null)
                        {
                            if (_focusOnce)
                            {
                                _focusOnce = false;
                                _selectPartsObj.transform.parent = null;
                            }

                            Vector3 _v = mousePosInWorld - _selectPartsObj.transform.position;

                            _selectPartsObj.transform.position += _v * 0.2f;
                            _selectPartsObj.transform.rotation = Quaternion.Euler(0, 180, 0);
                            if (Input.GetMouseButtonDown(1))
                            {
                                _partsConfigWindow.SetActive(false);
                                _partsConfigWindow2.SetActive(false);
                                _partsConfigWindowAst.SetActive(false);
                            }

                        }
                        else
                        {
                            if (_focusOnce)
                            {
                                _focusOnce = false;
                                _selectPartsObj.transform.parent = null;
                            }

                            if (_targetPartsData != null)
                            {
                                if (commonVariables._partsCollisionError == 0) _targetPartsData.outlineCtrl(false);
                            }

                            if (Input.GetMouseButtonDown(1))
                            {
                                _partsConfigWindow.SetActive(false);
                                _partsConfigWindow2.SetActive(false);
                                _partsConfigWindowAst.SetActive(false);
                            }
                        }
                    }

                    //パーツ表示のためのロジック
                    if (_headRefresh)
                    {
                        // Any held part is dropped first, so it cannot stay in the scene after the
                        // head changes.
                        if (_selectPartsObj != null)
                        {
                            commonVariables._currentSelectPartsName = string.Empty;
                            commonVariables._markerReady = false;
                            commonVariables._partsCollisionEnable = true;
                            Destroy(_selectPartsObj);
                            SoundManager.Instance.PlaySE(5);
                        }

                        _headRefresh = false;
                        //まず子要素のheadオブジェクトを削除する
                        for (int i = 0; i < _neck.transform.childCount; i++)
                        {
                            GameObject _gObj = _neck.transform.GetChild(i).gameObject;
                            if (_gObj.name.Substring(0, 4) == "head")
                            {
                                Destroy(_gObj);
                                break;
                            }
                        }

                        //変更後のheadオブジェクトを表示する
                        GameObject _headObj = (GameObject)Instantiate(ModPartManagment.ResourceInstantiator(_currentSelectHead, 0), _neck.transform);
                        _headObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                        _headObj.transform.localRotation = Quaternion.Euler(0, 90, -90);
                        _headObj.transform.localPosition = new Vector3(0.0047f, 0.0004f, -0.0116f);
                    }

                    // Runs every frame so the angle readout follows the hovered part and its timer
                    // keeps counting down.
                    showCurrentAngle();
                    if (_presetLoadTrigger)
                    {
                        _presetLoadTrigger = false;
                        _presetConfirmTw.PlayForward();
                    }
                }
            }
        }
    }

    public void sideMenuOpen()
    {
        // Clearing the lock lets Update open the assist panel again when the cursor moves past the
        // menu threshold.
        _pmaLock = false;
    }
    public void sideMenuClose()
    {
        _pmaLock = true;
    }

    //初期化処理
    public void initBuild()
    {
        // Requests a rebuild of the machine from its current part code and turns part collisions
        // back on.
        _buildMachine._rebuildSw = true;
        commonVariables._partsCollisionEnable = true;
    }

    //初期化
    public void initBuildWeapon()
    {
        // Place 4 edits the left weapon and any other place edits the right one; main or sub is
        // chosen by _asmCurrentBuildingIsMain.
        if (commonVariables._currentPlace == 4)
        {
            if (commonVariables._asmCurrentBuildingIsMain)
            {
                _buildWepEdit._partsCode = playerParameter._wepLCodeMain;
            }
            else
            {
                _buildWepEdit._partsCode = playerParameter._wepLCodeSub;
            }
        }
        else
        {
            if (commonVariables._asmCurrentBuildingIsMain)
            {
                _buildWepEdit._partsCode = playerParameter._wepRCodeMain;
            }
            else
            {
                _buildWepEdit._partsCode = playerParameter._wepRCodeSub;
            }
        }


        // Rebuilds the weapon-edit model, then hides the machine and shows the weapon view.
        _buildWepEdit._rebuildSw = true;
        commonVariables._partsCollisionEnable = true;

        _machineObj.SetActive(false);
        _wepObj.SetActive(true);
    }


    /// <summary>
    /// Creates the held part from the name selected in the parts list; in places 4 and above the
    /// weapon flag 1 is passed to the instantiator. Markers are enabled but hidden until
    /// markerEnableDelay reports them ready, part collisions are switched off while carrying, and
    /// the rotation angle starts again at 0.
    /// </summary>
    private void loadPartsAssist()
    {


        int _isWeaponFlg = 0;
        if (commonVariables._currentPlace >= 4)
        {
            _isWeaponFlg = 1;
        }

        _selectPartsObj = (GameObject)Instantiate(ModPartManagment.ResourceInstantiator(commonVariables._currentSelectPartsName, _isWeaponFlg), Vector3.zero, Quaternion.Euler(0.0f, 180.0f, 0.0f));

        partsData _pd = _selectPartsObj.GetComponent<partsData>();
        _pd.outlineCtrl(true);
        _pd._hitCol.SetActive(false);
        _pd.enabledAllMarker();
        _pd.hideAllMarker();
        _selectPartsObj.name = commonVariables._currentSelectPartsName;

        StartCoroutine(markerEnableDelay(_pd._isSmall));
        commonVariables._partsCollisionEnable = false;

        _currentSetAngle = 0;
    }

    IEnumerator markerEnableDelay(bool _isSmall)
    {
        //１フレーム後にマーカー表示を行う　それまではコライダーを切る（物理演算に触れてはいけないタイミングでの実行回避）
        yield return new WaitForSeconds(0.1f);
        commonVariables._currentSelectSmall = _isSmall;
        commonVariables._markerReady = true;
    }

    void deletePartsSelect()
    {
        // Started by name, so the coroutine can also be stopped by that same name.
        StartCoroutine("delayCollisionDelete");
    }
    IEnumerator delayCollisionDelete()
    {
        _partsDeleteRunning = true;
        // After the short wait the delete goes ahead only if the left button is still held and no
        // config window opened in the meantime; otherwise the running flag is cleared and nothing
        // is removed.
        yield return new WaitForSeconds(0.01f);

        if (_partsConfigWindow.activeInHierarchy == true || _partsConfigWindow2.activeInHierarchy == true || _partsConfigWindowAst.activeInHierarchy == true)
        {
            _partsDeleteRunning = false;
        }
        else
        {
            if (Input.GetMouseButton(0))
            {

                if (_partsDeleteRunning)
                {
                    _partsDeleteRunning = false;

                    commonVariables._partsCollisionEnable = true;

                    if (_targetPac != null)
                    {
                        _targetPac.markerOffAll();
                    }

                    //assist系
                    if (commonVariables._currentPlace == 3)
                    {
                        // Assist parts are named "I" followed by a slot digit. Example: "I3…"
                        // clears playerParameter._assistDataMain[3] before the codes are
                        // regenerated.
                        if (_targetPartsData.gameObject.name.Substring(0, 1) == "I")
                        {
                            switch (_targetPartsData.gameObject.name.Substring(1, 1))
                            {
                                case "0":
                                    playerParameter._assistDataMain[0] = 0;
                                    break;
                                case "1":
                                    playerParameter._assistDataMain[1] = 0;
                                    break;
                                case "2":
                                    playerParameter._assistDataMain[2] = 0;
                                    break;
                                case "3":
                                    playerParameter._assistDataMain[3] = 0;
                                    break;
                                case "4":
                                    playerParameter._assistDataMain[4] = 0;
                                    break;
                                case "5":
                                    playerParameter._assistDataMain[5] = 0;
                                    break;
                                case "6":
                                    playerParameter._assistDataMain[6] = 0;
                                    break;
                                case "7":
                                    playerParameter._assistDataMain[7] = 0;
                                    break;
                                default:
                                    break;
                            }
                            // Clearing the flag before regeneration makes the wait loop below end
                            // only after a new rebuild reports completion.
                            ModPartManagment._wepCodeRebuilded = false;

                            //宙返り用の弾
                            if(_targetPartsData._isSh)
                            {
                                ModPartManagment._wepCodeRebuildedSh = false;
                            }

                            //仕様変更
                            ModPartManagment.CreateMachineAssiCodeNew();
                            ModPartManagment.CreateWepCodeNew();
                            // Yields one frame at a time until ModPartManagment marks the rebuilt
                            // code ready, then copies the new main part code into the machine
                            // builder.
                            while (ModPartManagment._wepCodeRebuilded == false)
                            {
                                yield return null;
                            }
                            _buildMachine._partsCode = playerParameter._partsCodeMain;

                            // Counted before the Destroy below; with nothing held,
                            // evaluatePartsNum already leaves out the hovered part's subtree, so
                            // the label shows the count after the deletion.
                            _assistNum = evaluatePartsNum("I");
                            _buildUI._pnAsst.text = "x " + _assistNum;

                            //最後に対象の子供以下を削除する
                            Destroy(_targetParts);
                        }
                        else
                        {
                            //通常系
                            yield return StartCoroutine(deleteFunction());
                        }


                    }
                    else
                    {
                        yield return StartCoroutine(deleteFunction());
                    }
                }
            }
            else
            {
                _partsDeleteRunning = false;
            }
        }
    }

    IEnumerator deleteFunction()
    {
        // The first test that passes decides the branch: an emitter count of at least 1, then a
        // module count of at least 1, then neither. Inside each branch the part's isEmitter or
        // isModule flag selects how counters and codes are rebuilt.
        if (_emitterNum >= 1)
        {
            if (_targetPartsData.isEmitter)
            {

                _emitterNum = evaluatePartsNum("E");

                if (commonVariables._currentPlace == 3)
                {
                    // The label subtracts locked mod emitters from the count. Example: 5 remaining
                    // emitters with ModsEmitterNum 2 shows "x 3".
                    _buildUI._pnEm.text = "x " + (_emitterNum - ModLockedModules.ModsEmitterNum);
                }
                else
                {
                    _buildUI._wepEmNum.text = "x " + (_emitterNum - ModLockedModules.ModsEmitterNum);
                }

                //エミッタならデータを更新する
                //削除されるオブジェクトと同じハッシュを除外したデータを生成する
                if (commonVariables._currentPlace == 3)
                {
                    ModPartManagment._wepCodeRebuilded = false;
                    //仕様変更
                    ModPartManagment.CreateMachineAssiCodeNew();
                    ModPartManagment.CreateWepCodeNew();
                    while (ModPartManagment._wepCodeRebuilded == false)
                    {
                        yield return null;
                    }
                    _buildMachine._partsCode = playerParameter._partsCodeMain;
                }
                else
                {
                    if (commonVariables._asmCurrentBuildingIsMain)
                    {
                        // For weapons the hovered part is passed to ModelCodeCreator, so the
                        // resulting code leaves that part out; the builder gets a code made the
                        // same way.
                        playerParameter._wepLCodeMain = ModPartManagment.ModelCodeCreator(_buildWepEdit.ModelDataList, 0, _targetParts);
                    }
                    else
                    {
                        playerParameter._wepLCodeSub = ModPartManagment.ModelCodeCreator(_buildWepEdit.ModelDataList, 0, _targetParts);
                    }
                    _buildWepEdit._partsCode = ModPartManagment.ModelCodeCreator(_buildWepEdit.ModelDataList, 0, _targetParts);
                }

            }
            else if (_targetPartsData.isModule)
            {
                _moduleNum = evaluatePartsNum("M");
                if (commonVariables._currentPlace == 3)
                {
                    // The module label subtracts locked mod modules. Example: 6 remaining with
                    // ModsModuleNum 1 shows "x 5".
                    _buildUI._pModul.text = "x " + (_moduleNum - ModLockedModules.ModsModuleNum);
                    //コードの更新
                    ModPartManagment._wepCodeRebuilded = false;
                    //仕様変更
                    ModPartManagment.CreateMachineAssiCodeNew();
                    ModPartManagment.CreateWepCodeNew();
                    while (ModPartManagment._wepCodeRebuilded == false)
                    {
                        yield return null;
                    }
                    _buildMachine._partsCode = playerParameter._partsCodeMain;
                }
                else
                {
                    _buildUI._wepModulNum.text = "x " + (_moduleNum - ModLockedModules.ModsModuleNum);

                    if (commonVariables._asmCurrentBuildingIsMain)
                    {
                        playerParameter._wepLCodeMain = ModPartManagment.ModelCodeCreator(_buildWepEdit.ModelDataList, 0, _targetParts);
                    }
                    else
                    {
                        playerParameter._wepLCodeSub = ModPartManagment.ModelCodeCreator(_buildWepEdit.ModelDataList, 0, _targetParts);
                    }
                    _buildWepEdit._partsCode = ModPartManagment.ModelCodeCreator(_buildWepEdit.ModelDataList, 0, _targetParts);
                }
            }
            else
            {
                if (commonVariables._currentPlace == 3)
                {
                    //どちらでもない
                    ModPartManagment._wepCodeRebuilded = false;
                    //仕様変更
                    ModPartManagment.CreateMachineAssiCodeNew();
                    ModPartManagment.CreateWepCodeNew();
                    while (ModPartManagment._wepCodeRebuilded == false)
                    {
                        yield return null;
                    }
                    _buildMachine._partsCode = playerParameter._partsCodeMain;
                }
                else
                {
                    //削除されるオブジェクトと同じハッシュを除外したデータを生成する
                    if (commonVariables._asmCurrentBuildingIsMain)
                    {
                        playerParameter._wepLCodeMain = ModPartManagment.ModelCodeCreator(_buildWepEdit.ModelDataList, 0, _targetParts);
                    }
                    else
                    {
                        playerParameter._wepLCodeSub = ModPartManagment.ModelCodeCreator(_buildWepEdit.ModelDataList, 0, _targetParts);
                    }

                    _buildWepEdit._partsCode = ModPartManagment.ModelCodeCreator(_buildWepEdit.ModelDataList, 0, _targetParts);
                }
            }

        }
        else if (_moduleNum >= 1)
        {
            if (_targetPartsData.isModule)
            {
                _moduleNum = evaluatePartsNum("M");
                if (commonVariables._currentPlace == 3)
                {
                    _buildUI._pModul.text = "x " + (_moduleNum - ModLockedModules.ModsModuleNum);
                    //コードの更新
                    ModPartManagment._wepCodeRebuilded = false;
                    //仕様変更
                    ModPartManagment.CreateMachineAssiCodeNew();
                    ModPartManagment.CreateWepCodeNew();
                    while (ModPartManagment._wepCodeRebuilded == false)
                    {
                        yield return null;
                    }
                    _buildMachine._partsCode = playerParameter._partsCodeMain;
                }
                else
                {
                    _buildUI._wepModulNum.text = "x " + (_moduleNum - ModLockedModules.ModsModuleNum);

                    if (commonVariables._asmCurrentBuildingIsMain)
                    {
                        playerParameter._wepLCodeMain = ModPartManagment.ModelCodeCreator(_buildWepEdit.ModelDataList, 0, _targetParts);
                    }
                    else
                    {
                        playerParameter._wepLCodeSub = ModPartManagment.ModelCodeCreator(_buildWepEdit.ModelDataList, 0, _targetParts);
                    }

                    _buildWepEdit._partsCode = ModPartManagment.ModelCodeCreator(_buildWepEdit.ModelDataList, 0, _targetParts);
                }

            }
            else if (_targetPartsData.isEmitter)
            {
                _emitterNum = evaluatePartsNum("E");

                if (commonVariables._currentPlace == 3)
                {
                    _buildUI._pnEm.text = "x " + (_emitterNum - ModLockedModules.ModsEmitterNum);
                }
                else
                {
                    _buildUI._wepEmNum.text = "x " + (_emitterNum - ModLockedModules.ModsEmitterNum);
                }

                //エミッタならデータを更新する
                //削除されるオブジェクトと同じハッシュを除外したデータを生成する
                if (commonVariables._currentPlace == 3)
                {
                    ModPartManagment._wepCodeRebuilded = false;
                    //仕様変更
                    ModPartManagment.CreateMachineAssiCodeNew();
                    ModPartManagment.CreateWepCodeNew();
                    while (ModPartManagment._wepCodeRebuilded == false)
                    {
                        yield return null;
                    }
                    _buildMachine._partsCode = playerParameter._partsCodeMain;
                }
                else
                {
                    if (commonVariables._asmCurrentBuildingIsMain)
                    {
                        playerParameter._wepLCodeMain = ModPartManagment.ModelCodeCreator(_buildWepEdit.ModelDataList, 0, _targetParts);
                    }
                    else
                    {
                        playerParameter._wepLCodeSub = ModPartManagment.ModelCodeCreator(_buildWepEdit.ModelDataList, 0, _targetParts);
                    }
                    _buildWepEdit._partsCode = ModPartManagment.ModelCodeCreator(_buildWepEdit.ModelDataList, 0, _targetParts);
                }
            }
            else
            {
                //どちらでもない
                if (commonVariables._currentPlace == 3)
                {
                    ModPartManagment._wepCodeRebuilded = false;
                    //仕様変更
                    ModPartManagment.CreateMachineAssiCodeNew();
                    ModPartManagment.CreateWepCodeNew();
                    while (ModPartManagment._wepCodeRebuilded == false)
                    {
                        yield return null;
                    }
                    _buildMachine._partsCode = playerParameter._partsCodeMain;
                }
                else
                {
                    if (commonVariables._asmCurrentBuildingIsMain)
                    {
                        playerParameter._wepLCodeMain = ModPartManagment.ModelCodeCreator(_buildWepEdit.ModelDataList, 0, _targetParts);
                    }
                    else
                    {
                        playerParameter._wepLCodeSub = ModPartManagment.ModelCodeCreator(_buildWepEdit.ModelDataList, 0, _targetParts);
                    }

                    _buildWepEdit._partsCode = ModPartManagment.ModelCodeCreator(_buildWepEdit.ModelDataList, 0, _targetParts);
                }
            }
        }
        else
        {
            if (commonVariables._currentPlace == 3)
            {
                //どちらでもない
                ModPartManagment._wepCodeRebuilded = false;
                //仕様変更
                ModPartManagment.CreateMachineAssiCodeNew();
                ModPartManagment.CreateWepCodeNew();
                while (ModPartManagment._wepCodeRebuilded == false)
                {
                    yield return null;
                }
                _buildMachine._partsCode = playerParameter._partsCodeMain;
            }
            else
            {
                if (commonVariables._asmCurrentBuildingIsMain)
                {
                    playerParameter._wepLCodeMain = ModPartManagment.ModelCodeCreator(_buildWepEdit.ModelDataList, 0, _targetParts);
                }
                else
                {
                    playerParameter._wepLCodeSub = ModPartManagment.ModelCodeCreator(_buildWepEdit.ModelDataList, 0, _targetParts);
                }
                _buildWepEdit._partsCode = ModPartManagment.ModelCodeCreator(_buildWepEdit.ModelDataList, 0, _targetParts);
            }
        }

        //それでもいずれにもひっからない
        //削除
        Destroy(_targetParts);
        yield return new WaitForSeconds(0.1f);
        commonVariables._partsCollisionEnable = true;
    }

    /// <summary>
    /// Pastes by cloning the inactive clipboard object. It is activated briefly because a clone of
    /// an inactive object would also be inactive, then put back inactive. The copy then gets the
    /// same held-part setup as a list selection, with hidden markers, collisions off and the angle
    /// reset to 0.
    /// </summary>
    void pasteParts()
    {
        if (commonVariables._currentPlace == 3)
        {
            _capObj.SetActive(true);
            _selectPartsObj = (GameObject)Instantiate(_capObj, Vector3.zero, Quaternion.Euler(0.0f, 180.0f, 0.0f));
            _selectPartsObj.name = _capObj.name;
            _capObj.SetActive(false);
        }
        else
        {
            _capObjWep.SetActive(true);
            _selectPartsObj = (GameObject)Instantiate(_capObjWep, Vector3.zero, Quaternion.Euler(0.0f, 180.0f, 0.0f));
            _selectPartsObj.name = _capObjWep.name;
            _capObjWep.SetActive(false);
        }

        // Scale is reset to 1 because the clipboard copy may carry the scale of the connector it
        // was taken from.
        _selectPartsObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        partsData _pd = _selectPartsObj.GetComponent<partsData>();
        _pd.outlineCtrl(true);
        _pd._hitCol.SetActive(false);
        _pd.enabledAllMarker();
        _pd.hideAllMarker();
        // Storing the name as the current selection makes a later selection reset rebuild the same
        // part.
        commonVariables._currentSelectPartsName = _selectPartsObj.name;
        _selectPartsObj.name = commonVariables._currentSelectPartsName;

        StartCoroutine(markerEnableDelay(_pd._isSmall));
        commonVariables._partsCollisionEnable = false;

        _currentSetAngle = 0;
    }
    //現在の角度を表示する
    void showCurrentAngle()
    {
        // The readout is positioned only while a part is hovered, but the timer counts down and
        // hides the viewer in any case.
        if (_partsAngleViewerTimer > 0)
        {
            if (_targetParts != null)
            {
                _partsAngleViewer.SetActive(true);
                _partsAngleViewerLabel.text = string.Concat(_currentSetAngle, "°");

                //スクリーン座標
                Vector3 _scrPos = new Vector3();
                _scrPos = Camera.main.WorldToScreenPoint(_targetParts.transform.position);
                // Screen coordinates are shifted so the screen centre becomes the origin for the
                // UI local position, then moved 80 px left and 30 px down. Example: 1920x1080 with
                // the part at (1000, 600) gives (-40, 30).
                _scrPos = new Vector3(_scrPos.x - (Screen.width / 2) + -80, _scrPos.y - (Screen.height / 2) - 30.0f, 0);

                _partsAngleViewer.transform.localPosition = _scrPos;
            }

            _partsAngleViewerTimer -= Time.deltaTime;
            if (_partsAngleViewerTimer <= 0)
            {
                _partsAngleViewer.SetActive(false);
            }
        }

    }


    void partsSet()
    {
        // The running flag is raised before the coroutine starts, so the Delete/R check in the
        // same and later frames already sees the placement as in progress.
        _partsSetRunning = true;
        StartCoroutine("partsSetProcessing");
    }

    IEnumerator partsSetProcessing()
    {
        // Short wait before any code is rebuilt after the placement click.
        yield return new WaitForSeconds(0.05f);

        //assist系
        if (commonVariables._currentPlace == 3 && _selectPartsObj.name.Substring(0, 1) == "I")//消しが生えるのを防止する
        {


            switch (_selectPartsObj.name.Substring(1, 1))
            {
                case "0":
                    // Each slot's counter and its ModLockedModules amount are set only on the
                    // first placement into that slot, while the slot's assist data and type are
                    // written every time.
                    if(_c0 == 0)
                    {
                        _c0 = 1;
                        ModLockedModules.Bit0Amount = 1;
                        _aIE[0] = true;
                    }
                    _astUsingKeySlot[0] = 0;
                    playerParameter._assistDataMain[0] = 1;
                    playerParameter._assistTypeMain[0] = _selectPartsObj.GetComponent<partsData>()._assistType;
                    break;
                case "1":
                    if (_c1 == 0)
                    {
                        _c1 = 1;
                        ModLockedModules.Bit1Amount = 1;
                        _aIE[1] = true;
                    }
                    _astUsingKeySlot[1] = 1;
                    playerParameter._assistDataMain[1] = 1;
                    playerParameter._assistTypeMain[1] = _selectPartsObj.GetComponent<partsData>()._assistType;
                    break;
                case "2":
                    if (_c2 == 0)
                    {
                        _c2 = 1;
                        ModLockedModules.Bit2Amount = 1;
                        _aIE[2] = true;
                    }
                    _astUsingKeySlot[2] = 2;
                    playerParameter._assistDataMain[2] = 1;
                    playerParameter._assistTypeMain[2] = _selectPartsObj.GetComponent<partsData>()._assistType;
                    break;
                case "3":
                    if (_c3 == 0)
                    {
                        _c3 = 1;
                        ModLockedModules.Bit3Amount = 1;
                        _aIE[3] = true;
                    }
                    _astUsingKeySlot[3] = 3;
                    playerParameter._assistDataMain[3] = 1;
                    playerParameter._assistTypeMain[3] = _selectPartsObj.GetComponent<partsData>()._assistType;
                    break;
                case "4":
                    if (_c4 == 0)
                    {
                        _c4 = 1;
                        ModLockedModules.Bit4Amount = 1;
                        _aIE[4] = true;
                    }
                    _astUsingKeySlot[4] = 4;
                    playerParameter._assistDataMain[4] = 1;
                    playerParameter._assistTypeMain[4] = _selectPartsObj.GetComponent<partsData>()._assistType;
                    break;
                case "5":
                    if (_c5 == 0)
                    {
                        _c5 = 1;
                        ModLockedModules.Bit5Amount = 1;
                        _aIE[5] = true;
                    }
                    _astUsingKeySlot[0] = 5;
                    playerParameter._assistDataMain[5] = 1;
                    playerParameter._assistTypeMain[5] = _selectPartsObj.GetComponent<partsData>()._assistType;
                    break;
                case "6":
                    if (_c6 == 0)
                    {
                        _c6 = 1;
                        ModLockedModules.Bit6Amount = 1;
                        _aIE[6] = true;
                    }
                    _astUsingKeySlot[0] = 6;
                    playerParameter._assistDataMain[6] = 1;
                    playerParameter._assistTypeMain[6] = _selectPartsObj.GetComponent<partsData>()._assistType;
                    break;
                case "7":
                    if (_c7 == 0)
                    {
                        _c7 = 1;
                        ModLockedModules.Bit7Amount = 1;
                        _aIE[7] = true;
                    }
                    _astUsingKeySlot[0] = 7;
                    playerParameter._assistDataMain[7] = 1;
                    playerParameter._assistTypeMain[7] = _selectPartsObj.GetComponent<partsData>()._assistType;
                    break;
                default:
                    break;
            }

            //宙返り用の弾
            if (_selectPartsObj.GetComponent<partsData>()._isSh)
            {
                ModPartManagment._wepCodeRebuildedSh = false;
            }


            //仕様変更
            ModPartManagment.CreateMachineAssiCodeNew();
            ModPartManagment.CreateWepCodeNew();
            // Waits frame by frame for the rebuilt flag, then saves the progress data and hands
            // the new main part code to the machine builder.
            while (ModPartManagment._wepCodeRebuilded == false)
            {
                yield return null;
            }

            playerParameter.saveAcvData();
            _buildMachine._partsCode = playerParameter._partsCodeMain;
            // Recounts assist parts under the build root, which now includes the newly placed one.
            _assistNum = evaluatePartsNum("I");
            _buildUI._pnAsst.text = "x " + _assistNum;

        }
        else
        {

            // Non-assist placements branch on the first letter of _targetParts, the hovered part,
            // not of the held part.
            if (_targetParts.name.Substring(0, 1) == "E")
            {
                _emitterNum = evaluatePartsNum("E");

                if (commonVariables._currentPlace == 3)
                {
                    // The emitter label shows the raw count here, without the locked-mod offset
                    // used by deleteFunction.
                    _buildUI._pnEm.text = "x " + _emitterNum;
                    ModPartManagment._wepCodeRebuilded = false;
                    //仕様変更
                    ModPartManagment.CreateMachineAssiCodeNew();
                    ModPartManagment.CreateWepCodeNew();
                    while (ModPartManagment._wepCodeRebuilded == false)
                    {
                        yield return null;
                    }
                    _buildMachine._partsCode = playerParameter._partsCodeMain;
                }
                else
                {
                    _buildUI._wepEmNum.text = "x " + _emitterNum;
                    if (commonVariables._asmCurrentBuildingIsMain)
                    {
                        // For weapons the code is rebuilt from the whole model list, with no part
                        // left out, and stored in the left-weapon main or sub slot.
                        playerParameter._wepLCodeMain = ModPartManagment.ModelCodeCreator(_buildWepEdit.ModelDataList);
                    }
                    else
                    {
                        playerParameter._wepLCodeSub = ModPartManagment.ModelCodeCreator(_buildWepEdit.ModelDataList);
                    }
                }
            }
            else if (_targetParts.name.Substring(0, 1) == "M")
            {
                _moduleNum = evaluatePartsNum("M");
                if (commonVariables._currentPlace == 3)
                {
                    // The module label adds locked mod modules. Example: 4 placed with
                    // ModsModuleNum 2 shows "x 6".
                    _buildUI._pModul.text = "x " + (_moduleNum + ModLockedModules.ModsModuleNum);

                    ModPartManagment._wepCodeRebuilded = false;
                    //仕様変更
                    ModPartManagment.CreateMachineAssiCodeNew();
                    ModPartManagment.CreateWepCodeNew();
                    while (ModPartManagment._wepCodeRebuilded == false)
                    {
                        yield return null;
                    }
                    _buildMachine._partsCode = playerParameter._partsCodeMain;
                }
                else
                {
                    _buildUI._wepModulNum.text = "x " + (_moduleNum + ModLockedModules.ModsModuleNum);
                    if (commonVariables._asmCurrentBuildingIsMain)
                    {
                        playerParameter._wepLCodeMain = ModPartManagment.ModelCodeCreator(_buildWepEdit.ModelDataList);
                    }
                    else
                    {
                        playerParameter._wepLCodeSub = ModPartManagment.ModelCodeCreator(_buildWepEdit.ModelDataList);
                    }
                }
            }
            else
            {
                if (commonVariables._currentPlace == 3)
                {
                    ModPartManagment._wepCodeRebuilded = false;
                    //仕様変更
                    ModPartManagment.CreateMachineAssiCodeNew();
                    ModPartManagment.CreateWepCodeNew();
                    while (ModPartManagment._wepCodeRebuilded == false)
                    {
                        yield return null;
                    }
                    _buildMachine._partsCode = playerParameter._partsCodeMain;
                }
                else
                {
                    if (commonVariables._asmCurrentBuildingIsMain)
                    {
                        playerParameter._wepLCodeMain = ModPartManagment.ModelCodeCreator(_buildWepEdit.ModelDataList);
                    }
                    else
                    {
                        playerParameter._wepLCodeSub = ModPartManagment.ModelCodeCreator(_buildWepEdit.ModelDataList);
                    }
                }
            }

        }
        // Cleared only after every yield above has finished, so Update keeps running for several
        // frames while the placement is still marked as running.
        _partsSetRunning = false; //設置を終了
    }
}
