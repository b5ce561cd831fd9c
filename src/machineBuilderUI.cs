/*
 * Holds the scene references, per-language text tables and view settings for the machine and
 * weapon builder screen, and prepares them once in Start. Start shares the status and building
 * data through commonVariables and resets the floor, background, depth-of-field and light
 * settings. It sets linear fog from the camera background and picks the HD or core asset bundle.
 * Many lookup tables are parallel arrays, matched by a shared position or by language. The parts
 * snapshot methods walk the built machine or the weapon edit object and record each part's name,
 * local position and local angles in matching arrays.
 */
using UnityEngine;

/// <summary>
/// マシンビルダーのUI全体とカメラを扱うスクリプト
/// </summary>

public partial class machineBuilderUI : MonoBehaviour {
	public GameObject _helpBox;
	public UILabel _helpLabel;
	// extro help text under main
	public UILabel _underHelpLabel;
	/// <summary>
	/// Static, so one value is shared by every instance of this component and outlives any single
	/// instance in the same run; any code can change it without a reference to this object.
	/// </summary>
	public static int _underHelpNum = 0;
	private int _underHelpNumBack;
	/// <summary>
	/// Each language array holds four lines, so an index into them must be 0 to 3. The JP and EN
	/// lines come from ModLocalization, while the CT, CS and KR lines are written inline and change
	/// only here.
	/// </summary>
	private readonly string[] _underHelpTextJP = {ModLocalization.LocalizationEditor(13), ModLocalization.LocalizationEditor(14), ModLocalization.LocalizationEditor(15), ModLocalization.LocalizationEditor(16)};
	private readonly string[] _underHelpTextEN = {ModLocalization.LocalizationEditor(13), ModLocalization.LocalizationEditor(14), ModLocalization.LocalizationEditor(15), ModLocalization.LocalizationEditor(16)};
	private readonly string[] _underHelpTextCT = {"[TAB]攝影模式 [Z]顯示詳細參數設定 [H]求助 [滑鼠標右鍵/滑鼠中間滾輪] 機體轉向／移動", "[TAB]顯示UI [B]動畫・姿勢確認 [N]相機設定 [F, G]顯示效果", "[TAB]顯示UI [B]動畫・姿勢確認", "[TAB]動畫・姿勢確認 [Z]顯示詳細參數設定 [H]求助\n[滑鼠標左键]零件選擇・配置 [滑鼠標右鍵]部分零件設定 [R]移除所選零件 [A,D]旋轉零件 [C]複製所選零件 [V]連接機體"};
	private readonly string[] _underHelpTextCS = {"[TAB]摄影模式 [Z]显示参数详细信息 [鼠标一直按着右键移动/鼠标中间滚轮]翻转/移动相机", "[TAB]显示UI [B]动画・姿势确认 [N]相机设置 [F, G]显示效果", "[TAB]显示UI [B]动画・姿势确认",
	"[TAB]动画・姿势确认 [Z]显示参数详细信息 [H]求助\n[鼠标左键]零件选择/放置 [鼠标右键]部分零件设置 [R]移除选定零件 [A,D]翻转零件 [C]复制选定零件 [V]连接机体"};
	private readonly string[] _underHelpTextKR = {"[TAB]촬영 모드 [Z]파라미터 상세 표시 [마우스 오른쪽/가운데 버튼 드래그]카메라회전 및 이동", "[TAB]UI 보기 [B]애니메이션 확정 [N]카메라 설정 [F, G]이팩트 표시", "[TAB]UI 보기 [B]애니메이션 확정",
	"[TAB]애니메이션 확인 모드 [Z]파라미터 상세 표시 [H]도움말\n[LMB]파츠 선택 및 배치 [RMB]일부 파츠 설정 [R]선택한 파츠 삭제 [A,D]파츠 회전 [C]선택한 파츠를 복사 [V]복사한 파츠를 붙이기"};

	public GameObject _loadingObj;

	public TweenPosition _mainMenu;
	public UIButton _mDesignExitBtn, _wDesignExitBtn;
	public GameObject _vanishUI;
	public TweenAlpha _topColumn;
    public machineDesign _machineDesign;
	public TweenPosition _partsMenuTw;
	public GameObject[] _mainSubIcons;
	public TweenPosition _paintMenu;
	public TweenAlpha _selectColorPanel;

	public GameObject _machineStatus;
	/// <summary>
	/// The initializers give 21 slots, matching the 21 names in each _machineStatusName language
	/// array below, so label, bar and name can share one index. Unity replaces these arrays with
	/// whatever the inspector has serialized.
	/// </summary>
	public UILabel[] _machineStatusLabels = new UILabel[21];
	public UISprite[] _machineStatusBars = new UISprite[21];
	private string[] _machineStatusName;
	private readonly string[] _machineStatusNameJP = {"シールド耐久値: ", "データ重量: ", "スピード: ", "加速力: ", "コーナリング: ", "総エネルギー: ", "秒間エネルギー回復力: ", "ブースト加速力: ", "秒間ブースト消費EN: ", "腕部データ重量: ", "ロックオン距離: ", "ロックオン速度: ", "サイドブースト加速力: ", "サイドブースト消費エネルギー: ", "システムエラー復帰時間: ", "被弾エネルギー吸収率: ", "推力: ", "旋回推力: ", "ブースト推力: ", "サイドブースト推力: ", "ジェネレータ出力: "};
	private readonly string[] _machineStatusNameEN = {"Shield Endurance: ", "Data Load: ", "Cruise Speed: ", "Acceleration: ", "Cornering: ", "Total Energy: ", "Energy Regeneration/s: ", "Boost Acceleration: ", "Boost Energy Consumption/s: ", "Arm Data Load: ", "Lock-on Range: ", "Lock-on Speed: ", "Side Boost Acceleration: ", "Side Boost Energy Consumption: ", "System Error Recovery Time: ", "Hit Energy Absorption Rate: ", "Thrust: ", "Turning Thrust: ", "Boost Thrust: ", "Side Boost Thrust: ", "Generator Output: "};
	private readonly string[] _machineStatusNameCT = {"護盾耐久度: ", "數據負荷: ", "速度: ", "加速力: ", "轉彎: ", "總能量: ", "能量回復力: ", "提升加速力: ", "提升能量消耗: ", "腕部限重: ", "鎖定範圍: ", "鎖定速度: ", "側面提升加速力: ", "側面提升能量消耗: ", "系統錯誤回復時間: ", "受到攻擊的能量吸收率: ", "推力: ", "迴旋推力: ", "提升推力: ", "側面推進推力: ", "能量儀產量: "};
	private readonly string[] _machineStatusNameCS = {"护盾耐久值: ", "数据负载: ", "速度: ", "加速力: ", "转向力: ", "总能量: ", "能量回复力: ", "提升加速力: ", "提升能量消耗: ", "腕部数据负载: ", "锁定范围: ", "锁定速度: ", "侧面提升加速力: ", "侧面提升能量消耗: ", "系统错误恢复时间: ", "中弹能量吸收率: ", "推力: ", "转向推力: ", "提升推力: ", "侧面提升推力: ", "发电机输出: "};
	private readonly string[] _machineStatusNameKR = {"실드 내구치: ", "데이터 중량: ", "최고속도: ", "가속력: ", "코너링: ", "에너지 합계: ", "에너지 회복력: ", "부스트 가속력: ", "부스트 에너지 소비량: ", "완부 데이터 중량: ", "록온 거리: ", "록온 속도: ", "사이드 부스트 가속력: ", "사이드 부스트 에너지 소비량: ", "시스템 에러 복구 시간: ", "피탄 에너지 흡수율: ", "추력: ", "선회시 추력: ", "부스트 추력: ", "사이드 부스트 추력: ", "제너레이터 출력: "};

	public TweenAlpha _machineStatusWindow01alpha;
	public TweenPosition _machineStatusWindow01pos;
	public TweenAlpha _machineStatusWindow02alpha;
	private bool _showStatusDetail = false;
	private bool _isCurrentlyShowStatusDetail = false;


	public UILabel _alertLabel;
	/// <summary>
	/// Starts with 18 flags, all false.
	/// </summary>
	public bool[] _alertList = new bool[18];
	private string[] _alertTexts;
    /// <summary>
    /// Parallel per-language alert texts: the same position holds the same alert in each language.
    /// In the EN, CT and CS arrays, position 0 is string.Empty.
    /// </summary>
    private readonly string[] _alertTextsJP = {"[パーツが干渉しています]", "[データ重量が最大値をオーバーしています]", "[エミッタがありません]", "[エミッタは一つしかつけることができません]", "[キャパシティ（エネルギー容量）不足です。]", "[領域外に配置しています]", ModLocalization.LocalizationEditor(18), "[再使用不可 - 冷却性能が不足しています]", ModLocalization.LocalizationEditor(17), "[アシストモジュールのキー配置が重複しています]", "[再使用不可 - ジェネレータ出力が不足しています]", "[データ重量は8000以上必要です]", "[武装は最大4000以下の重量にしてください]", "[データ重量は500以上必要です]", "[攻撃力・弾速・弾丸サイズは０以下にできません]", "[各ステータスを０より小さくすることはできません]", "[攻撃力は500以上必要です]", "[誘導性能に関するモジュールは１つしか搭載できません]", ModLocalization.LocalizationEditor(33)};
	private readonly string[] _alertTextsEN = {string.Empty, "[Data Load exceeds maximum limit]", "[No emitter]", "[Only one emitter can be equipped at a time]", "[Not enough capacity (Energy Reserves)]", "[Placed outside of allowed area]", ModLocalization.LocalizationEditor(18), "[Not enough cooldown ability]", ModLocalization.LocalizationEditor(17), "[Assist keys are overlapping]", "[Not enough generator output]", "[Minimum required data load of 8000]", "[Maximum allowed data load of 4000]", "[Minimum required data load of 500]", "[Attack Power, Shot Speed or Shot Size cannot be below 0]", "[Parameters cannot be set below 0]", "[Attack Power must be above 500]", "[You can only equip one homing function module]", ModLocalization.LocalizationEditor(33)};
    private readonly string[] _alertTextsCT = { string.Empty, "[數據量超過最大限制]", "[無發射器]", "[只能裝置一個發射器]", "[性能不足（能量槽）]", "[放置於許可領域之外]", "[機型配置超過限制]", "[無法再次使用 - 冷卻力不足]", "[最多只能裝備3個輔助組件]", "[此輔助組件已重複設置]", "[無法再次使用 - 能量儀產量不足]", "[數據負載須要至少8000]", "[請將武器重量最大值設定為4000]", "[數據負載須要至少500]", "[攻擊力・弾速・子弾尺寸不能在0以下]", "[各種狀態參數不能低於0]", "[攻擊力必須為500以上]", "[只能裝備一個自動導引性能模塊]" };
    private readonly string[] _alertTextsCS = { string.Empty, "[数据负载超过最大限制]", "[没有发射器]", "[只能装载一个发射器]", "[没有足够容量（能量容量）]", "[放置在允许区域外]", "[达到组件放置上限]", "[无法再次使用：没有足够的冷却能力]", "[你最多只能装备3个免费使用的辅助组件]", "[分配的辅助组件键位重复]", "[无法再次使用：没有足够的发电机输出]", "[至少需要8000数据负载]", "[请将武器负载设置最大值为4000]", "[至少需要500数据负载]", "[攻击力・弾速・子弾尺寸不能在0以下]", "[各种状态参数不能低於0]", "[攻击力必须为500以上]", "[只能装备一个制导性能模块]" };
    private readonly string[] _alertTextsKR = { "[パーツが干渉しています]", "[데이터 중량이 최대치를 오버하였습니다]", "[이미터가 없습니다]", "[이미터는 하나만 장비할 수 있습니다]", "[캐퍼시터(에너지 용량)가 부족합니다]", "[領域外に配置しています]", "[모듈 배치 한계에 도달했습니다]", "[재사용 불가 - 냉각성능이 부족합니다]", "[임의로 사용하는 어시스트 모듈은 3개까지만 탑재 가능합니다]", "[어시스트 모듈의 키 배치가 중복합니다]", "[재사용 불가 - 제네레이터 출력이 부족합니다]", "[데이터 중량이 8000 이상 필요합니다]", "[무장은 최대 4000 이하의 중량으로 설정해 주십시오]", "[데이터 중량이 500 이상 필요합니다]", "[공격력・탄환 속도・탄환 사이즈는 0이하로 설정할 수 없습니다]", "[각 능력치는 0이하로 설정할 수 없습니다]", "[공격력은 반드시 500이상이 필요합니다]", "[유도 성능에 관련된 모듈은 하나만 장비할 수 있습니다]" };
	public UIButton[] _alertLockBtns;
	/// <summary>
	/// Starts true, so this lock is on from the first frame.
	/// </summary>
	private bool _wepAlertLock = true;

	public GameObject[] _moduleLimitAlertTexts;
	public TweenAlpha _moduleLimitAlertTw;
	private bool _moduleLimitAlertOnce = false;

	public Animator _myAnim;
	private bool _runningPose = false;
	private bool _runningOnce = false;
	private int _currentCondition;
	public GameObject _currentConditionObj;
	public machineStatus _status;
	public machineBuildingData _bData;
	private bool _conditionChangeLock = false;//anim switching
	public MeshExploder _exploder;
	public ParticleSystem _particleEffect01;
	public ParticleSystem _particleEffect02;
	public ParticleSystem _particleEffect03;
	private int _machinePoseNum;
	public GameObject[] _currentAnimEnabledMarker;
	public UILabel _machineName;
	public UILabel _machineNameInputLabel;
	public GameObject _machineNameInput;
	public UIInput _machineNameInputSc;
	private string _machineNameTmp;
	public GameObject _partsMenuMachine;
	public GameObject _partsMenuWep;
	public UILabel _currentlyModulesNumber;
	public UILabel _pModul;//Count of the machine's modules
	public UILabel _pnAsst;//Count of the machine's assists
	public UILabel _pnEm;//Count of the machine's emitters
	public UILabel _wepEmNum;//Count of the weapon's emitters
	public UILabel _wepModulNum;//Count of the weapon's modules
	public GameObject _vanishUIunder;//The UI under the machine, hidden with _vanishUI
	public MotionCondition[] _motionCondition;//The animator's motion for each moving condition
	/// <summary>
	/// The empty inner arrays keep their places, so "appealR"/"appealL" stay at outer index 6, the
	/// fifteen win poses "pose00"–"pose14" at 7 and "assemble" at 10.
	/// </summary>
	private string[][] _poses = {//Animator states by layer: reset, boost, cruise, -, -, -, appeal R/L, win poses, -, -, assembly pose
		new string[] { "default" }, new string[] { "boost" }, new string[] { "cruise" }, new string[0], new string[0], new string[0], new string[] { "appealR", "appealL" },
		new string[] { "pose00", "pose01", "pose02", "pose03", "pose04", "pose05", "pose06", "pose07", "pose08", "pose09", "pose10", "pose11", "pose12", "pose13", "pose14" },
		new string[0], new string[0], new string[] { "assemble" } };

	/// <summary>
	/// Serializable, so Unity can show and save each entry of _motionCondition in the inspector as
	/// a name and an integer time.
	/// </summary>
	[System.Serializable]
	public class MotionCondition
	{
		public string motionName;
		public int animTime;
	}

	//武器ステータス表示
	public GameObject _weaponStatus;
	/// <summary>
	/// 21 slots, matching the 21 names in each _weaponStatusName language array, so label, bar and
	/// name share one index.
	/// </summary>
	public UILabel[] _weaponStatusLabels = new UILabel[21];
	public UISprite[] _weaponStatusBars = new UISprite[21];
	private string[] _weaponStatusName;
	private readonly string[] _weaponStatusNameJP = {"データ重量: ", "シールド: ", "攻撃力: ", "弾速: ", "リチャージ時間: ", "排熱時間: ", "エネルギー容量: ", "武器タイプ: ", "誘導性能: ", "弾丸消失時間: ", "弾丸サイズ: ", "弾丸重量: ", "衝撃力: ", "ジェネレータ出力: ", "冷却性能: ", "常時消費エネルギー: ", "常時発熱: ", "攻撃時消費エネルギー: ", "攻撃時発熱: ", "秒間攻撃力: ", "秒間攻撃力(リチャージ無視): "};
    private readonly string[] _weaponStatusNameEN = {"Data Load: ", "Shield Endurance: ", "Attack Power: ", "Shot Speed: ", "Recharge Time: ", "Heat Exhaust Time: ", "Energy Reserves: ", "Weapon Type: ", "Homing Type: ", "Shot Half-life: ", "Shot Size: ", "Shot Load: ", "Impact: ", "Generator Output: ", "Cooldown Ability: ", "Passive Energy Consumption: ", "Passive Heat Generation: ", "Attack Energy Consumption: ", "Attack Heat: ", "Attack Power/sec: ", "Attack Power/sec (Ignore Recharge): "};
	private readonly string[] _weaponStatusNameCT = {"數據負荷: ", "護盾耐久度: ", "攻擊力: ", "射擊速度: ", "裝彈時間: ", "散熱時間: ", "能量槽: ", "武器種類: ", "自動導引性能: ", "砲彈消失時間: ", "砲彈口徑: ", "砲彈重量: ", "衝擊力: ", "能量儀產量: ", "冷卻性能: ", "常態能量消耗: ", "常態熱度: ", "攻擊時能量消耗: ", "攻擊時熱度: ", "每秒攻擊力: ", "每秒攻擊力（装填不計算在內）: "};
	private readonly string[] _weaponStatusNameCS = {"数据负载: ", "护盾耐久值: ", "攻击力: ", "射击速度: ", "装填时间: ", "排热时间: ", "能量容量: ", "武器类型: ", "制导性能: ", "弹丸消失时间: ", "弹丸尺寸: ", "弹丸重量: ", "冲击力: ", "发电机输出: ", "冷却性能: ", "恒定能量消耗: ", "恒定热量: ", "攻击能量消耗: ", "攻击热量: ", "攻击力/秒: ", "攻击力/秒（装填不计算在内）: "};
	private readonly string[] _weaponStatusNameKR = {"데이터 중량: ", "실드 내구치: ", "공격력: ", "탄속: ", "재충전 시간: ", "냉각시간: ", "에너지 용량: ", "무기 타입: ", "유도성능: ", "탄환 소실 시간: ", "탄환 크기: ", "탄환 중량: ", "충격력: ", "제너레이터 출력: ", "냉각성능: ", "상시 에너지 소비량: ", "상시 발열량: ", "공격시 에너지 소비량: ", "공격시 발열량: ", "초당 공격력: ", "초당 공격력(재충전 시간 무시): "};
	/// <summary>
	/// Rows are languages in the order JP, EN, CT, CS, KR. Columns 0–2 are weapon types
	/// (projectile, close-range, trap), column 3 is empty, columns 4–6 are homing types (semi,
	/// full, none) and column 7 is special.
	/// </summary>
	private readonly string[,] _weaponStatusSp = new string[5,8] {
		{"射撃", "近接", "設置罠", string.Empty, "半誘導", "完全誘導", "なし", "特殊"},
        {"Projectile", "Close-range", "Trap", string.Empty, "Semi-homing", "Full-homing", "None", "Special"},
        {"射擊", "近距離", "陷阱", string.Empty, "半導引", "全導引", "無", "特殊"},
        {"射弹", "近距离", "陷阱", string.Empty, "半制导", "全制导", "无", "特殊"},
        {"사격", "근접", "설치형 트랩", string.Empty, "반유도", "완전 유도", "없음", "특수"}
	};

	public TweenAlpha _weaponStatusWindow01alpha;
	public TweenPosition _weaponStatusWindow01pos;
	public TweenAlpha _weaponStatusWindow02alpha;
	private float _currentRecharge = 0f;
	private float _currentCooling = 0f;

	public UILabel _wepNameInputLabel;
	public GameObject _wepNameInput;
	public UIInput _wepNameInputSc;

	public GameObject _helpPanel;
	public GameObject _cameraSettingPanel;

	public Material _daizaMat, _daizaMat2;
	public Camera _mainCam;
	public UnityStandardAssets.CinematicEffects.DepthOfField _dof;
	public CandelaSSRRV3 _ssrr;
	public UnityStandardAssets.CinematicEffects.TonemappingColorGrading _grading;
	public AmplifyBloom.AmplifyBloomEffect _bloom;
	public UILabel _camSettingBgLabel, _camSettingDofModeLabel, _camSettingLightLabel, _camSettingSsrrLabel;
	private bool _ssrrIsActive = false;
	private int _currentBgCol, _currentDofMode, _currentDofDist, _currentLightPos;
	/// <summary>
	/// _daizaColors01, _daizaColors02, _bgColors and _bgNames each hold fifteen entries in the same
	/// order, so one index gives a matching name, background colour and two _daiza colours. For
	/// example, index 3 pairs "Kurenai" with "#d80010" in _bgColors.
	/// </summary>
	private string[] _daizaColors01 = new string[] { "#151515", "#000000", "#f8f8f8", "#d80010", "#0088f3", "#ffd900", "#7800a3", "#000000", "#ffffff", "#0f0f0f", "#d9d99e", "#ff5900", "#040085", "#452727", "#00ff00" };
	private string[] _daizaColors02 = new string[] { "#3E3E3E", "#353535", "#ffffff", "#0f0f0f", "#ffffff", "#ffffff", "#ffffff", "#8fbec9", "#00bbff", "#00ff00", "#bda78c", "#ffd900", "#000000", "#ff0000", "#00ff00" };
	private string[] _bgColors = {"#414345","#0f0f0f","#ffffff","#d80010","#0088f3","#ffae00","#630085","#000000","#ffffff","#0f0f0f","#b5b09a","#4f0900","#020045","#540000","#00ff00"};
	/// <summary>
	/// Seven positions, matching the seven rotations in _lightRot and the seven rows of _lightRI by
	/// index.
	/// </summary>
	private Vector3[] _lightPos = {new Vector3(-10f,2.5f,-12.5f),new Vector3(1.5f,2.7f,-10f),new Vector3(0f,-.5f,-8.5f),new Vector3(-7.1f,2.6f,-7.7f),new Vector3(-1f,7.5f,-3f),new Vector3(0f,5.5f,0f),new Vector3(0f,2.5f,-3f)};
    public Light _mainLight;
	public UISlider _camDofDistSlider, _camAngleSlider, _camPovSlider, _camBrightness, _camContrast, _camBloom;
	public GameObject _dbgPartsCode;
	public UILabel _dbgPartsCodeLabel;
	public UIInput _dbgPartsCodeInput;
	public bool _displayModuleKeyAlert = false, _displayModuleLimitAlert = false;
	/// <summary>
	/// The bracketed six-digit hex at the start of each string is NGUI colour markup, so text
	/// appended to these prefixes is drawn in that colour.
	/// </summary>
	public string _moduleNumColor = "[ffffff]LOWML - ", _astNumColor = "[ff0000]";
	private Vector3[] _lightRot = {new Vector3(1.7f,34.2f,0f),new Vector3(12f,351.3f,0f),new Vector3(-6f,0f,0f),new Vector3(10.2f,46.2f,0f),new Vector3(70f,25.6f,0f), new Vector3(90f,0f,0f),new Vector3(27.4f,0f,0f)};
	/// <summary>
	/// Seven rows of two values each, one row per entry of _lightPos and _lightRot.
	/// </summary>
	private float[,] _lightRI = {{30f,2.5f},{16f,3f},{13.9f,2.5f},{22.4f,2.5f},{13f,3.5f},{13.4f,2.5f},{30f,1.2f}};
	public Color _lightColor;
	public int _mainLightCount = 0;
	private string[] _bgNames = new string[] { "Default", "Dark", "Bright", "Kurenai", "Ruri", "Sunset", "Lavender", "KessekiExtra", "Criteria", "Mainframe", "Desert", "Volcano", "Abyss", "Blood Moon", "Chromakey" };



	public int _daizaState = 0;
	public UILabel _daizaUILabel;
    public UILabel _daizaTitle;
	public GameObject _daizaButtonObj;
	public UIButton _daizaButton;
	public bool _firstRunGaragebtn = false;

	private bool _toggle = true;

	public bool _firstRunAnimBtn;
	public GameObject _JKRAnimEnabledMarker;

	public int _skyboxState = 0;
	public UILabel _skyboxUILabel;
	public UILabel _skyboxTitle;
	public GameObject _skyboxButtonObj; // For hiding UI
	public UIButton _skyboxButton; // For enabling UI

	/// <summary>
	/// Set only from saved data in Start, so it is false unless the "jkr" key holds 1.
	/// </summary>
	private bool JKRunlocked = false;
	private UISlider _skyRotation;

	public GameObject _lightSettingsPanel;
	public GameObject _lightType, _lightRange, _lightIntensity, _lightColR, _lightColG, _lightColB, _lightPosX, _lightPosY, _lightPosZ, _lightRotX, _lightRotY;
	public bool _firstRunLightbtn = false;

    public UILabel _lightTypeLabel;
	public UISlider _lightRangeSlider, _lightIntensitySlider, _lightColRSlider, _lightColGSlider, _lightColBSlider, _lightPosXSlider, _lightPosYSlider, _lightPosZSlider, _lightRotXSlider, _lightRotYSlider;
    public UILabel _lightControlLabel;

	/// <summary>
	/// Kept as Color32 (0–255 per channel), while _lightColorR/G/B hold 0–1 floats. Start sets both
	/// to white, that is 255 and 1.0 per channel.
	/// </summary>
	public Color32 _lightColorRGB;
	public float _lightColorR, _lightColorG, _lightColorB;

	public int _lightControlSurface = 0;
	public UILabel _lightSettingLightLabel;

	public bool _pauseLightUpdate = false;

	//modcompat
	private AssetBundle _currentBundle;
	
	public GameObject _garageItemsObj;
	private ModGarageItems _garageItems;
	public int _floorState;
	public UILabel _floorUILabel;
	public UILabel _floorTitle;
	public GameObject _floorButtonObj; // For hiding UI
	public UIButton _floorButton; // For enabling UI
	
	public Material _floorMatMain;
	public Material _floorMatSub;
	
	private int _ssrrMode;
	
	private UISlider _floorHeight;
	
	private GameObject _daizaObject;
	
	private GameObject _reflectionProbe;

	private GameObject _wepBtnHands;
	private bool _wepButtonsMade = false;
	
	private GameObject _wepBtnAmpB; //Below
	private GameObject _wepBtnAmpT; //Above
	private GameObject _wepBtnAmpEnd; //Left and Right

	private bool _machineButtonsMade = false;
	
	private GameObject _machineBtnGenerators;
	private GameObject _machineBtnPassiveAST;

	/// <summary>
	/// Becomes true in Start only when ModPartManagment._hdAssets is on; otherwise it stays false.
	/// </summary>
	private bool _hdAssets = false;
	private int _skyboxNum = 0;
	
	private GameObject _machineBtnSPHeads;

	private GameObject _machineBtnArmorStr;

	private GameObject _spritethingy;
	
	private GameObject _machineBtnJointSP;
	
	private GameObject _valueCheckerCam;
	private UILabel _valueCheckerLabelCam;
	
	private GameObject _valueCheckerLight;
	private UILabel _valueCheckerLabelLight;
	
	private string _valueCheckerVar;
	
	private GameObject _ambientLights;
	
	private string _debugUpdateCol = string.Empty;
	
	/// <summary>
	/// Runs once before this component's first Update. Its order matters because later steps read
	/// values set by earlier ones.
	/// </summary>
	private void Start () {
		// Appends to a shared static debug string rather than logging, so each start adds lines
		// that stay until something clears that string.
		ModGarageItems._GarageItemsDebug += "Starting debug.\n";
		ModGarageItems._GarageItemsDebug += "UV: "+Application.unityVersion+"\n";
		
        commonVariables._alwaysRepaintMode = false;
        _machineNameInputLabel.text = playerParameter._machineNameMain; //現在の機体名を見て更新
        _machineNameTmp = playerParameter._machineNameMain;
        // Publishes the inspector-assigned status and building data through static fields, so
        // other code reaches them without a reference to this component.
        commonVariables._machineStatus = _status;
        commonVariables._buildingData = _bData;

        //ダイザー確認
        FindDaiza();
        // The floor index is reset to 0 before the floor materials are refreshed, so the refresh
        // sees the first floor entry.
        _floorState = 0;
        _garageItems.UpdateFloorMaterials();

        // Each setting index is set to -1 right before its setting method runs, so that method
        // starts from the same value on every start. The same pattern repeats for the
        // depth-of-field mode and the light position below.
        _currentBgCol = -1;
        camSettingBgCol();

        _currentDofMode = -1;
        camSettingDofMode();

        StartCoroutine(loadingObjRefresh());

        _mainLight.range = 10f;
        
        // Runs after camSettingBgCol, so the fog takes whatever background colour the camera holds
        // at this point. With linear fog, objects nearer than 5 units are unfogged and those
        // beyond 45 are fully fogged.
        RenderSettings.fogColor = _mainCam.backgroundColor;
		RenderSettings.fogMode = FogMode.Linear;
		RenderSettings.fogStartDistance = 5f;
		RenderSettings.fogEndDistance = 45f;

		_daizaState = 0;
		_skyboxState = 0;

        _firstRunGaragebtn = true;
        _firstRunAnimBtn = true;
        _firstRunLightbtn = true;

		_lightControlSurface = 0;
		_mainLightCount = 0;

		// The default of 0 is used when the key is absent, so a missing save counts as locked.
		if(SaveData.GetInt("jkr", 0) == 1) {JKRunlocked = true;}
		
		ModPartManagment.AtlasGenerator();
		
		// Color.white converts to Color32 (255,255,255,255). These values are set before
		// EditLightSettingsPanel runs, so that call sees a white light.
		_lightColorRGB = Color.white;
		_lightColorR = 1f;
		_lightColorG = 1f;
		_lightColorB = 1f;
		EditLightSettingsPanel();
		
		// The light becomes a spot before camSettingLightPos runs, so the position and rotation
		// step applies to a spot light.
		_mainLight.type = LightType.Spot;
		
		_currentLightPos = -1;
		camSettingLightPos();
		
		_currentBundle = ModPartManagment._coreBundle;

        // mode only labels the debug text; it is appended with no trailing newline, so the next
        // debug entry continues on the same line.
        string mode = "SD";
		if(ModPartManagment._hdAssets)
		{
			mode = "HD";
			_hdAssets = true;
			_currentBundle = ModPartManagment._hdAssetsBundle;
		}
		
		ModGarageItems._GarageItemsDebug += mode;
		
	}

	//The parts of the machine (or weapon) being built, with their places, as saved beside a slot
	[System.Serializable]
	public class PartsTransformData
	{
		public string[] names;
		public Vector3[] positions;
		public Vector3[] angles;
	}

	/// <summary>
	/// Snapshots the parts of the machine under construction.
	/// </summary>
	public PartsTransformData partsDataMachinePush()
	{
		return partsTransformOf(_machineDesign._buildMachine.transform);
	}

	/// <summary>
	/// Snapshots the parts of the weapon being edited instead of the machine.
	/// </summary>
	public PartsTransformData partsDataMachinePushWep()
	{
		return partsTransformOf(_machineDesign._buildWepEdit.transform);
	}

	/// <summary>
	/// Builds three arrays of equal length, where index i of names, positions and angles all
	/// describe the same part. A root with no partsData anywhere below it yields three empty arrays
	/// rather than null.
	/// </summary>
	private PartsTransformData partsTransformOf(Transform root)
	{
		// GetComponentsInChildren includes the root itself if it carries partsData, skips inactive
		// objects by default, and returns depth-first hierarchy order, which becomes the saved
		// order.
		partsData[] parts = root.GetComponentsInChildren<partsData>();
		PartsTransformData data = new PartsTransformData { names = new string[parts.Length], positions = new Vector3[parts.Length], angles = new Vector3[parts.Length] };
		for (int i = 0; i < parts.Length; i++)
		{
			// GameObject names are copied as they are, so two parts with the same name give
			// duplicate entries.
			data.names[i] = parts[i].name;
			// Local values are relative to each part's own parent, not to root, so a part nested
			// under another part is stored relative to that part.
			data.positions[i] = parts[i].transform.localPosition;
			data.angles[i] = parts[i].transform.localEulerAngles;
		}
		return data;
	}

	public void loadDesignedMachine()
	{
		// Passing true selects one mode of buildSaveCoroutine. The coroutine runs over frames on
		// this component and stops if this GameObject is deactivated or destroyed, so callers get
		// no finished result when this method returns.
		StartCoroutine(_machineDesign.buildSaveCoroutine(true));
	}
}
