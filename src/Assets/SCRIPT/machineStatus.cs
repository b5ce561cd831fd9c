/*
 * Holds one machine's stats, flags and references as public fields, which other components read
 * and write directly. statusLoader refills current health from maximum health. setStatusBackup
 * copies 18 stat values into either a main or a sub float array, and getBackupStatus copies them
 * back from the same slot. Awake resizes the three per-ability arrays to 5 or 3 entries depending
 * on ModEngine._runningMod, so their initializers only matter before Awake runs.
 */
using UnityEngine;

public class machineStatus : MonoBehaviour {

    public int _maxHealthSub = 0;

    public float _currentEnergy = 0f;
    public float _thrust = 0f;
    public float _currentOrGage = 0f;

    //local
    public float _currentVelocity = 0f;
    public bool _isTurned = false;
    public bool _isTurnStart = false;

    public bool _enabledOverride = false;
    public float _sbstLR = 0f;

    //local
    public float _xAxis = 0f, _yAxis = 0f;

    //remote joySync(Trans)
    public float _xAxisDelay = 0f, _xAxis2Delay = 0f, _yAxisDelay = 0f, _yAxis2Delay = 0f;

    public bool _enabledBst = false, _enabledSbst = false;

    public GameObject _lockTarget;
    public float _lockProgress = 0f;
    public float _lockonAngle = 0f;
    public GameObject _lockTargetBehind;
    public float _lockTargetRange = 0f;

    public float _standbyTimerL = 0f, _standbyTimerR = 0f;

    public float _distanceToPlayer = 0f;

    public int _winPose = 0;
    public bool _isShifting = false;
    public bool _isLeftSnipe = false;
    public bool _isSnipeMode = false;
    public bool _buildCompMachine = false, _buildCompLWep = false, _buildCompRWep = false;

    public bool _currentyAutoDrive = false;

    public bool _runningScc = false;
    public float _absorbEnergy = 0f;
    public int _errBst = 0, _errDam = 0, _errOr = 0;

    public bool _jkrEnabled = false;

    //------
    public int _myNumber = 0;
    public bool _colorRefreshSw = false;
    public bool _noSimpleView = false;
    public bool _isSpectatorTarget = false;
    /// <summary>
    /// Stays null until setStatusBackup(true) runs. Slot order is fixed: 0 to 3 are the weights, 4
    /// is max health, 5 and 6 are max and current energy, 7 to 13 are the generator, forces, speeds
    /// and lock-on range, then 14 absorb, 15 braking, 16 thrust and 17 _astNum.
    /// </summary>
    public float[] _rsParamBackupMain;
    /// <summary>
    /// Uses the same 18-slot layout as the main backup and stays null until setStatusBackup(false)
    /// runs.
    /// </summary>
    public float[] _rsParamBackupSub;
    //------

    //AnimCommunicator
    public bool _animBst = false;
    public bool _animReloadL = false;
    public bool _animReloadR = false;
    public bool _animFireL = false;
    public bool _animFireR = false;
    public bool _animKamaeL = false;
    public bool _animKamaeR = false;
    public bool _animOr = false;
    public bool _animBrake = false;
    public bool _animJkr = false;
    public myAnimControl _myAnim;
    
    public bool _lockBst = false, _lockRwep = false, _lockLwep = false;

    public int _isBldAtk;
	
	public aiMaster _aiMaster;
	public PhotonView _photonview;
	public photonSender _sender;

    public bool _unlimitMode = false;

    //----モード設定別----
    public float _astNum = 0f;
    public float _astCost = 0f;
    public float _astMaxCost = 0f;
    public float _astCostJKR = 0f;
    public float _calcCruise = 0f;
    public float _calcBoost = 0f;
    //--------------------

    //ステータス実数--------------
    public float _maxWeight = 12000f; //武器最大装備重量上限
    public float _currentWeight = 10000f; //機体重量

    public float _wepLweight = 1500f;   //装備重量
    public float _wepRweight = 1500f;   //装備重量
    
    public int _maxHealth = 20000;    //最大HP

    /// <summary>
    /// Starts below _maxHealth (18000 against 20000) until statusLoader runs.
    /// </summary>
    public int _currentHealth = 18000;    //現在のHP
    public float _maxEnergy = 500f; //最大EN
    public float _defaultGenerator = 100f;//定格出力
    public float _boostForce = 1000f; //加速力
    public float _sideBoostForce = 1000f; //横加速力
    public float _corneringForce = 500f; //旋回力
    public float _maxSpeed = 150f; //最高速度
    public float _processingSpeed = 120f; //限界速度
    public float _lockonRange = 370f;   //ロックオン距離


    //ロジック関数実数------
    public float _brakingCoe = 1f;
    //ランキング情報
    public int _currentRank = 1;
    public int _currentLap = 1;
    //残弾数
    public int[] _astRemaining = new int[5];
    public int[] _astRemainingSub = new int[5];
    //アビリティの発動状況
    public bool[] _currentlyUsingAst = new bool[5];

    /// <summary>
    /// Current health only matches maximum health after this runs, so call it after anything that
    /// changes _maxHealth, such as getBackupStatus.
    /// </summary>
    public void statusLoader()
    {
        _currentHealth = _maxHealth;
    }
    /// <summary>
    /// Each call allocates a new array for the chosen slot, so the earlier snapshot in that slot is
    /// dropped rather than merged. The main and sub slots are independent: saving one never touches
    /// the other.
    /// </summary>
    public void setStatusBackup(bool isMain)
    {
        if (isMain)
        {
            _rsParamBackupMain = new float[18];
            _rsParamBackupMain[0] = _maxWeight;
            _rsParamBackupMain[1] = _currentWeight;
            _rsParamBackupMain[2] = _wepLweight;
            _rsParamBackupMain[3] = _wepRweight;
            // The int is stored as float, which holds every whole number up to 2^24 exactly, so
            // values like 20000 come back unchanged through RoundToInt.
            _rsParamBackupMain[4] = (float)_maxHealth;
            _rsParamBackupMain[5] = (float)_maxEnergy;
            // Current energy is captured at index 6, but getBackupStatus never reads it back.
            _rsParamBackupMain[6] = (float)_currentEnergy;
            _rsParamBackupMain[7] = _defaultGenerator;
            _rsParamBackupMain[8] = _boostForce;
            _rsParamBackupMain[9] = _sideBoostForce;
            _rsParamBackupMain[10] = _corneringForce;
            _rsParamBackupMain[11] = _maxSpeed;
            _rsParamBackupMain[12] = _processingSpeed;
            _rsParamBackupMain[13] = _lockonRange;
            _rsParamBackupMain[14] = _absorbEnergy;
            _rsParamBackupMain[15] = _brakingCoe;
            _rsParamBackupMain[16] = _thrust;
            _rsParamBackupMain[17] = _astNum;
        }
        else
        {
            _rsParamBackupSub = new float[18];
            _rsParamBackupSub[0] = _maxWeight;
            _rsParamBackupSub[1] = _currentWeight;
            _rsParamBackupSub[2] = _wepLweight;
            _rsParamBackupSub[3] = _wepRweight;
            _rsParamBackupSub[4] = (float)_maxHealth;
            _rsParamBackupSub[5] = (float)_maxEnergy;
            _rsParamBackupSub[6] = (float)_currentEnergy;
            _rsParamBackupSub[7] = _defaultGenerator;
            _rsParamBackupSub[8] = _boostForce;
            _rsParamBackupSub[9] = _sideBoostForce;
            _rsParamBackupSub[10] = _corneringForce;
            _rsParamBackupSub[11] = _maxSpeed;
            _rsParamBackupSub[12] = _processingSpeed;
            _rsParamBackupSub[13] = _lockonRange;
            _rsParamBackupSub[14] = _absorbEnergy;
            _rsParamBackupSub[15] = _brakingCoe;
            _rsParamBackupSub[16] = _thrust;
            _rsParamBackupSub[17] = _astNum;

        }
    }
    /// <summary>
    /// Needs a prior setStatusBackup call with the same isMain value; otherwise the chosen array is
    /// null and the first read throws. It restores 17 of the 18 slots and skips index 6, so current
    /// energy, current health and every non-stat field keep their live values.
    /// </summary>
    public void getBackupStatus(bool isMain)
    {
        if (isMain)
        {
            _maxWeight =_rsParamBackupMain[0];
            _currentWeight =_rsParamBackupMain[1];
            _wepLweight = _rsParamBackupMain[2];
            _wepRweight =_rsParamBackupMain[3];
            // Turns the stored float back into an int. For example, 20000f gives 20000.
            _maxHealth = Mathf.RoundToInt(_rsParamBackupMain[4]);
            _maxEnergy =_rsParamBackupMain[5];
            // Index 6 is skipped on purpose in both branches, so energy spent since the backup is
            // not refilled here.
            _defaultGenerator =_rsParamBackupMain[7];
            _boostForce =_rsParamBackupMain[8];
            _sideBoostForce = _rsParamBackupMain[9];
            _corneringForce = _rsParamBackupMain[10];
            _maxSpeed = _rsParamBackupMain[11];
            _processingSpeed = _rsParamBackupMain[12];
            _lockonRange = _rsParamBackupMain[13];
            _absorbEnergy =_rsParamBackupMain[14];
            _brakingCoe = _rsParamBackupMain[15];
            _thrust = _rsParamBackupMain[16];
            _astNum =_rsParamBackupMain[17];
        }
        else
        {
            _maxWeight =_rsParamBackupSub[0];
            _currentWeight =_rsParamBackupSub[1];
            _wepLweight = _rsParamBackupSub[2];
            _wepRweight =_rsParamBackupSub[3];
        // Converts the sub slot's float health back to an int, the same way as the main branch.
        _maxHealth =Mathf.RoundToInt(_rsParamBackupSub[4]);
            _maxEnergy =_rsParamBackupSub[5];
            _defaultGenerator =_rsParamBackupSub[7];
            _boostForce =_rsParamBackupSub[8];
            _sideBoostForce =_rsParamBackupSub[9];
            _corneringForce = _rsParamBackupSub[10];
            _maxSpeed = _rsParamBackupSub[11];
            _processingSpeed = _rsParamBackupSub[12];
            _lockonRange = _rsParamBackupSub[13];
            _absorbEnergy = _rsParamBackupSub[14];
            _brakingCoe = _rsParamBackupSub[15];
            _thrust = _rsParamBackupSub[16];
            _astNum =_rsParamBackupSub[17];
        }
    }

    /// <summary>
    /// Runs once when the component is created, before any Start methods. It replaces the field
    /// initializers so the three ability arrays always share one length.
    /// </summary>
    public void Awake()
    {
        // With a mod running, the arrays hold 5 entries, indices 0 to 4. Otherwise they hold 3
        // entries, and any index of 3 or more throws.
        if (ModEngine._runningMod)
        {
            _astRemaining = new int[5];
            _astRemainingSub = new int[5];
            _currentlyUsingAst = new bool[5];
        }
        else
        {
            _astRemaining = new int[3];
            _astRemainingSub = new int[3];
            _currentlyUsingAst = new bool[3];
        }
    }
}
