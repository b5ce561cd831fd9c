/*
 * Drives the player machine each frame. Every half second while the race is in status 2 or 3, it
 * turns the machine's weight, thrust, generator, boost and cornering figures into Rigidbody mass,
 * cruise speed, acceleration, boost thrust, energy use and regen. Update reads boost, side-boost,
 * override, steering, brake, camera and turn-around input into flags and shared statics.
 * FixedUpdate turns those flags into forces and torque. While boost is held, the gear routines
 * step ModPlayerParameter._currentGear up or down and set _GearSpeedModifier, which the next
 * recalculation adds to max speed. State is shared through commonVariables, playerParameter,
 * ModPlayerParameter and ModEngine statics and through the machineStatus component.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start, Update and FixedUpdate dereference _machineStatus, myRigid, _autoCruise, _sound,
/// _sManage, _sender, _playerModelBase and _backCam without checks, so all of them must be assigned
/// before the component runs.
/// </summary>
public class movingPlayer : MonoBehaviour
{
    /// <summary>
    /// Rebuilt during the half-second recalculation only when config._usingDebug is set; holds the
    /// speed, energy, gear and virus readout, followed by the gear table.
    /// </summary>
    static public string _debugMovingPlayer;
    /// <summary>
    /// This class only seeds this string and _debugAIAssistC, in Start, when ModEngine._usingDebug
    /// is set.
    /// </summary>
    static public string _debugPlayerAssists;
    static public string _debugAIAssistC;
    /// <summary>
    /// Copied from ModEngine._manualTiming in the constructor; RRGearSys caps
    /// ModPlayerParameter._manualShiftTimer at this value.
    /// </summary>
    private float _manualTiming;
    /// <summary>
    /// Holds the bonus or penalty earned by each manual upshift, at index newGear - 1, so
    /// RRManualShiftDown can take back exactly what the matching upshift added to
    /// _GearSpeedAdditive.
    /// </summary>
    private float[] _manualBonuses = new float[7] {
       0f, 0f, 0f,
       0f, 0f, 0f, 0f
   };
    public machineStatus _machineStatus;
    public Rigidbody myRigid;
    /// <summary>
    /// Seconds since the last stat recalculation. It keeps growing while the race is outside status
    /// 2 or 3, so the first frame in a running race recalculates at once.
    /// </summary>
    private float calcTimer;
    /// <summary>
    /// This field and the derived stats below stay zero until the first recalculation, so
    /// FixedUpdate applies no cruise thrust, boost or cornering before then.
    /// </summary>
    private float _weightCoe;
    private float _energyRecovery;
    private float _acceleration;
    private float _cornering;
    private float _boostAcceleration;
    private float _boostConsumption;
    /// <summary>
    /// Ramps from 0 to 1 over one second once boost has been held past 0.3 s, and scales boost
    /// thrust so it builds up rather than hitting at full strength.
    /// </summary>
    private float _bstAccelTimer;
    /// <summary>
    /// Seconds the boost button has been held. Zero marks the first frame of a press, which plays
    /// the start sound. The value also sets the boost loop volume and gates boost thrust after 0.5
    /// s.
    /// </summary>
    private float _bstDelayTimer;
    /// <summary>
    /// Set when energy runs out while boosting. It blocks the boost input until more than two
    /// seconds have passed on _bstLockTimer and energy is above zero.
    /// </summary>
    private bool _bstLock;
    private float _bstLockTimer;
    private float _sideBoostAcceleration;
    private float _sideBoostConsumption;
    private float _sideBstLockTimer;
    private bool _sideBstLock;
    /// <summary>
    /// Added to the steering axis in Update. Added again to _xAxis when FixedUpdate computes
    /// cornering torque.
    /// </summary>
    public float _assistCruiseVal;
    public autoCruise _autoCruise;
    private float _xAxis;
    private float _yAxis;
    private bool _boostBtn;
    private bool _sideBoostBtn;
    private float _xAxis2;
    private float _yAxis2;
    /// <summary>
    /// Sign applied to the turn-around rotation; every "back" press sets it to 1.
    /// </summary>
    private float _whichLR;
    private bool isTurned;
    private bool isTurnStart;
    public GameObject _playerModelBase;
    public GameObject _playerModelInner;
    private float _xAxis2tmp;
    private float _xAxis2chkTimer;
    /// <summary>
    /// Current yaw of the turn-around animation, in degrees. It eases toward 184 when turning and
    /// toward -4 when turning back.
    /// </summary>
    private float _turnTmp;
    /// <summary>
    /// Times the pre-override phase. Override switches on after 1.2 s, and the pre-override flag
    /// clears after 2 s.
    /// </summary>
    private float _orStartTimer;
    public battleSoundsController _sound;
    /// <summary>
    /// Set by a FixedUpdate step in which health hit zero without override; while it is set, later
    /// steps skip all driving forces.
    /// </summary>
    private bool _breakingMe;
    public statusManagement _sManage;
    public GameObject _backCam;
    public photonSender _sender;
    public Text debugText;
    /// <summary>
    /// Debug-only (F2). Gives 400 boost thrust at zero consumption at each recalculation.
    /// </summary>
    private bool _superMode;
    /// <summary>
    /// Seconds since the mouse last moved more than 0.05 on either axis; after 2.5 s the
    /// accumulated mouse offsets reset to zero.
    /// </summary>
    private float _mouseTimer;
    private float _mouseX;
    private float _mouseY;
    /// <summary>
    /// Time spent in the current gear while boosting. The automatic upshift compares it against the
    /// gear's scaled GearTime.
    /// </summary>
    private float _gearTimer;
    /// <summary>
    /// _trueBoostConsumption with anything above 350 replaced by 341. It feeds the formula that
    /// scales gear up and gear drop times.
    /// </summary>
    private float _consumptionLimiter;
    /// <summary>
    /// Boost consumption without the rank coefficient. Gear timing and the GetMaxGear call use
    /// this, not _boostConsumption.
    /// </summary>
    private float _trueBoostConsumption;
    /// <summary>
    /// Gear speed bonus. The next recalculation adds it to _machineStatus._maxSpeed, and the debug
    /// gear table reports it.
    /// </summary>
    private float _GearSpeedModifier;
    /// <summary>
    /// Running sum of the manual-shift bonuses for the gears currently engaged. Automatic gear
    /// changes and the error-boost reset set it to zero.
    /// </summary>
    private float _GearSpeedAdditive;
    /// <summary>
    /// True while sounds and force feedback are live. The first paused frame saves and mutes them
    /// and clears this flag; the first unpaused frame restores them and sets it again.
    /// </summary>
    private bool _pauseOnce;
    private float _bstvol;
    private float _crsvol;
    private float _powval;
    private float _powOSval;
    private float _brkvol;
    private float _crnvol;
    /// <summary>
    /// Boost thrust without the rank coefficient or super mode. It is shown as the machine's boost
    /// stat and used for the gear max-speed figures.
    /// </summary>
    private float _bstAccelCalc;
    /// <summary>
    /// Cruise speed before the gear bonus is added.
    /// </summary>
    private float _maxCruise;
    private float _finalSpeed;
    private float _finalSpeedGears;
    private float _finalSpeedGearsPB;
    /// <summary>
    /// Lowest energy seen while debugging, for the readout.
    /// </summary>
    private float _minEnergy;
    /// <summary>
    /// Debug toggle (G). While it is set, the gear bonus is forced to zero each frame.
    /// </summary>
    private bool _gearToggle;
    /// <summary>
    /// Written by FixedUpdate from the brake axis. Update reads it on later frames to refuse boost
    /// while braking.
    /// </summary>
    private bool _brakeBtn;
    /// <summary>
    /// Weight divisor in the cruise-speed formula.
    /// </summary>
    private float _cruiseMod;
    /// <summary>
    /// Boost thrust lost per unit of total weight.
    /// </summary>
    private float _lowBoost;
    /// <summary>
    /// Fraction of boost thrust kept above 200.
    /// </summary>
    private float _highboost;
    /// <summary>
    /// Time since boost was released in automatic mode. A gear is dropped when it passes the scaled
    /// GearTime.
    /// </summary>
    private float _gearDropTimer;
    private bool _sideBoostLeftBtn;
    private bool _sideBoostRightBtn;

    /// <summary>
    /// Unity creates MonoBehaviours itself, so this runs on instantiation before Start. _pauseOnce
    /// starts true so that the first paused frame mutes sound.
    /// </summary>
    public movingPlayer()
    {
        _manualTiming = ModEngine._manualTiming;
        _pauseOnce = true;
    }

    void Start()
    {
        ModPartManagment.FixMaterials();
        if (ModEngine._usingDebug)
        {
            _debugPlayerAssists = "Starting Assist Debug...\n";
            _debugAIAssistC = "Starting AI Assist Control Debug...\n";
        }
        // Gear and manual-shift state live in static ModPlayerParameter fields, so they are zeroed
        // here rather than carried over from whatever used them before.
        ModPlayerParameter._manualShiftTimer = 0f;

        calcTimer = 0f;

        _bstAccelTimer = 0f;
        _bstDelayTimer = 0f;
        _bstLock = false;
        _bstLockTimer = 0f;

        _sideBstLock = false;
        _sideBstLockTimer = 0f;

        _boostBtn = false;
        _sideBoostBtn = false;
        _sideBoostLeftBtn = false;
        _sideBoostRightBtn = false;

        _xAxis2tmp = 0f;
        _xAxis2chkTimer = 0f;

        isTurnStart = false;
        _turnTmp = 0f;

        _orStartTimer = 0f;

        _GearSpeedModifier = 0f;

        _pauseOnce = true;

        // Starts at full energy so the debug minimum can only fall from there.
        _minEnergy = _machineStatus._maxEnergy;

        ModPlayerParameter._currentGear = 0;
        ModPlayerParameter._maxGear = 0;

        // Shared boost flag, cleared so a new machine does not start out boosting.
        commonVariables._isBoosting = false;

        // Defaults when no mod is running: a cruise weight divisor of 2, a boost penalty of 0.0027
        // per weight unit, and 0.7 of boost thrust kept above 200. A running mod replaces all
        // three.
        _cruiseMod = 2f;
        _lowBoost = (27f / 10000f);
        _highboost = 0.7f;

        if (ModEngine._runningMod)
        {
            _cruiseMod = ModEngine._cruiseDataloadMultiplier;
            _lowBoost = ModEngine._boostDataloadLowMultiplier;
            _highboost = ModEngine._boostDataloadHighMultiplier;
        }
    }

    void Update()
    {
        calcTimer += Time.deltaTime;

        // Runs once on the first paused frame. It saves the loop volumes and force-feedback power
        // and then mutes them, so they can be restored exactly on resume.
        if (commonVariables._isPause && _pauseOnce)
        {
            _bstvol = _sound._bstLoop.volume;
            _crsvol = _sound._cuizeSnd.volume;
            _crnvol = _sound._corneringSnd.volume;
            _brkvol = _sound._brakeSnd.volume;

            _powOSval = forcefeedbackManage._powOneshot;
            _powval = forcefeedbackManage._pow;

            _sound._bstLoop.volume = 0f;
            _sound._cuizeSnd.volume = 0f;
            _sound._corneringSnd.volume = 0f;
            _sound._brakeSnd.volume = 0f;

            forcefeedbackManage._powOneshot = 0f;
            forcefeedbackManage._pow = 0f;
            forcefeedbackManage.stopVibration();

            _pauseOnce = false;
        }

        if (!commonVariables._isPause)
        {
            // The first unpaused frame after a pause restores the saved volumes and rumble and
            // re-arms the mute for the next pause.
            if (!_pauseOnce)
            {
                _sound._bstLoop.volume = _bstvol;
                _sound._cuizeSnd.volume = _crsvol;
                _sound._corneringSnd.volume = _crnvol;
                _sound._brakeSnd.volume = _brkvol;

                forcefeedbackManage._powOneshot = _powOSval;
                forcefeedbackManage._pow = _powval;

                _pauseOnce = true;
            }
            // Stats are recalculated at most every half second and only during race status 2 or 3.
            // Input handling below runs every frame.
            if (calcTimer > 0.5f)
            {
                if (commonVariables._cv_raceStatus == 2 || commonVariables._cv_raceStatus == 3)
                {
                    calcTimer = 0f;

                    // Total load is the machine weight plus both weapon weights. Every stat below
                    // derives from it.
                    float weightCalc = (_machineStatus._currentWeight + _machineStatus._wepLweight + _machineStatus._wepRweight);

                    // Mass above 1100 counts double. For example, weightCalc 12000 gives 1200, and
                    // the excess of 100 is added again, giving a Rigidbody mass of 1300.
                    float WeightInTons = weightCalc / 10f;

                    if (WeightInTons > 1100f)
                    {
                        WeightInTons = WeightInTons + ((WeightInTons - 1100f) * 1f);
                    }

                    myRigid.mass = WeightInTons;

                    // _weightCoe runs from 2 at no load to 1 at max weight, so the first log term
                    // adds up to about 90 regen for a light machine and 0 at max weight. The
                    // generator term is 0 at a generator value of 19 and goes negative below it.
                    _weightCoe = 2f - weightCalc / _machineStatus._maxWeight;
                    _energyRecovery = Mathf.Log10(_weightCoe) * 300f + Mathf.Log10(_machineStatus._defaultGenerator / 19f) * 145f;
                    // Regen above 150 counts half, and it is floored at 0. For example, a raw 200
                    // becomes 150 + 25 = 175.
                    if (_energyRecovery > 150f)
                    {
                        _energyRecovery = 150f + ((_energyRecovery - 150f) * 0.5f);
                    }
                    if (_energyRecovery < 0f)
                    {
                        _energyRecovery = 0f;
                    }

                    // Cruise speed grows with the log of thrust over weight and is floored at 10.
                    _machineStatus._maxSpeed = (Mathf.Log10((_machineStatus._thrust * 0.3f) / (weightCalc * _cruiseMod) * 1200f) * 250f);
                    if (_machineStatus._maxSpeed < 10f) { _machineStatus._maxSpeed = 10f; }

                    // Two halving stages follow. For example, a raw 300 becomes 180 + 60 = 240,
                    // which is under 250 and stays. A raw 400 becomes 290 and then 250 + 20 = 270.
                    if (_machineStatus._maxSpeed > 180f)
                    {
                        _machineStatus._maxSpeed = 180f + ((_machineStatus._maxSpeed - 180f) * 0.5f);
                    }

                    if (_machineStatus._maxSpeed > 250f)
                    {
                        _machineStatus._maxSpeed = 250f + ((_machineStatus._maxSpeed - 250f) * 0.5f);
                    }

                    // Both copies keep the speed before the gear bonus, so the cruise stat and
                    // MaxSpeedCalc never include gears.
                    _maxCruise = _machineStatus._maxSpeed;

                    _machineStatus._calcCruise = _machineStatus._maxSpeed;

                    // The gear bonus reaches the max speed only here, so a gear change takes
                    // effect at the next recalculation, up to half a second later.
                    _machineStatus._maxSpeed = _machineStatus._maxSpeed + _GearSpeedModifier;

                    // Acceleration is floored at 20, and the part above 120 counts half. For
                    // example, a raw 140 becomes 130.
                    _acceleration = ((Mathf.Log10(((_machineStatus._thrust * 90f) / weightCalc)) * 200f / weightCalc) * 9000f + Mathf.Log10(weightCalc) * 7f - weightCalc * 0.0007f);
                    if (_acceleration < 20f) { _acceleration = 20f; }

                    if (_acceleration > 120f)
                    {
                        _acceleration = 120f + ((_acceleration - 120f) * 0.5f);
                    }

                    // Log10 of a ratio below 1 is negative, so cornering is floored at 0 for a
                    // weak cornering force against heavy weight.
                    _cornering = Mathf.Log10((_machineStatus._corneringForce * 0.1f) / (weightCalc * 2f) * 1200f) * 2.15f;
                    if (_cornering < 0f) { _cornering = 0f; }

                    float mCoe = 1.0f;
                    float mCoe2 = 1.0f;
                    float mCoe3 = 1.0f;

                    // Rank coefficients apply only offline or when commonVariables._usingHnd is
                    // set; otherwise all three stay 1. Rank 0 gives 0.8, 1.15 and 1.09 (weaker and
                    // costlier boost). Rank 1 gives 1 for all three. Rank 2 gives 1.2, 0.85 and
                    // 0.91.
                    if (PhotonNetwork.offlineMode == true || commonVariables._usingHnd == true)
                    {
                        mCoe = _machineStatus._currentRank * 0.2f + 0.8f;
                        mCoe2 = (1.15f - 0.15f * _machineStatus._currentRank);
                        mCoe3 = (1.09f - 0.09f * _machineStatus._currentRank);
                    }

                    // Boost thrust is log of the boost force minus a weight penalty, floored at 0.
                    // Above 200 only _highboost of the excess is kept. For example, with 0.7 a raw
                    // 300 becomes 270.
                    _boostAcceleration = (Mathf.Log10(_machineStatus._boostForce * 0.15f * mCoe) - 1.4f) * 280f - weightCalc * _lowBoost;
                    if (_boostAcceleration < 0f) { _boostAcceleration = 0f; }
                    if (_boostAcceleration > 200f)
                    {
                        _boostAcceleration = 200f + ((_boostAcceleration - 200f) * _highboost);
                    }

                    // Same formula without mCoe. It gives the rank-free boost stat published to
                    // _machineStatus._calcBoost.
                    _bstAccelCalc = (Mathf.Log10(_machineStatus._boostForce * 0.15f) - 1.4f) * 280f - weightCalc * _lowBoost;
                    if (_bstAccelCalc < 0f) { _bstAccelCalc = 0f; }
                    if (_bstAccelCalc > 200f)
                    {
                        _bstAccelCalc = 200f + ((_bstAccelCalc - 200f) * _highboost);
                    }

                    _machineStatus._calcBoost = _bstAccelCalc;

                    // For example, boostForce 1000 costs round(290 + 35) = 325 per second. At rank
                    // 0, mCoe2 of 1.15 makes it round(373.75) = 374.
                    _boostConsumption = (float)Math.Round((_machineStatus._boostForce * 0.29f + 35f) * mCoe2);
                    _trueBoostConsumption = (float)Math.Round(_machineStatus._boostForce * 0.29f + 35f);

                    // Side boost uses the same log-of-force-over-weight shape and is floored at 0.
                    // Its cost is a flat fraction of side boost force, paid per use.
                    _sideBoostAcceleration = Mathf.Log10((_machineStatus._sideBoostForce * 0.1f) / (weightCalc * 3f) * 1500f) * 750f;
                    if (_sideBoostAcceleration < 0f) { _sideBoostAcceleration = 0f; }
                    _sideBoostConsumption = _machineStatus._sideBoostForce * 0.08f * mCoe3;


                    // Set after the normal stats so that it overrides them until the next
                    // recalculation.
                    if (_superMode == true)
                    {
                        _boostAcceleration = 400f;
                        _boostConsumption = 0f;
                    }

                    // Computed with a gear bonus of 0 and the rank-free boost, so this is the base
                    // top-speed figure handed to GetMaxGear together with the true consumption.
                    _finalSpeed = ModStatusCalc.MaxSpeedCalc(_maxCruise, _bstAccelCalc, 0f);
                    ModStatusCalc.GetMaxGear(_trueBoostConsumption, _finalSpeed);

                    if (config._usingDebug)
                    {
                        _finalSpeedGears = ModStatusCalc.MaxSpeedCalc(_maxCruise, _bstAccelCalc, _GearSpeedModifier);
                        _finalSpeedGearsPB = ModStatusCalc.MaxSpeedCalc(_maxCruise, _boostAcceleration, _GearSpeedModifier);

                        string gearCalcString = "\n\nDATALOAD DEBUG" +
                            "\nPlayerParameter Dataload (Current/WepL/WepR/Total): " + playerParameter._currentWeight + " / " + playerParameter._wWeightL + " / " + playerParameter._wWeightR + " / " + (playerParameter._currentWeight + playerParameter._wWeightL + playerParameter._wWeightR) +
                            "\nPlayerParameter Boostforce: " + playerParameter._boostForce +
                            "\nStatusManagment Dataload (Machine/WepL/WepR/Total): " + _machineStatus._currentWeight + " / " + _machineStatus._wepLweight + " / " + _machineStatus._wepRweight + " / " + (_machineStatus._currentWeight + _machineStatus._wepLweight + _machineStatus._wepRweight) +
                            "\nStatusManagment BoostForce: " + _machineStatus._boostForce +
                            "\nAssist Load (Current/Max/JKRMax): " + _machineStatus._astCost + " / " + _machineStatus._astMaxCost + " / " + _machineStatus._astCostJKR;

                        // The gear table is replaced by a heading when both _isUsingSBL and
                        // _isUsingSBR are set. RRGearSys does nothing in that case.
                        if (ModPlayerParameter._isUsingSBL && ModPlayerParameter._isUsingSBR)
                        {
                            gearCalcString = gearCalcString + "\n\nGear Calculations - SwordBoosting";
                        }

                        if (!ModPlayerParameter._isUsingSBL && !ModPlayerParameter._isUsingSBR)
                        {
                            // Manual table. For gear i, P is GearMultiplier[i] plus
                            // RRManualMultiplier[0..i], and F is GearMultiplier[i] minus
                            // RRShiftFail[0..i]. For gear 2 (i = 1), P is GearMultiplier[1] +
                            // RRManualMultiplier[0] + RRManualMultiplier[1].
                            if (ModPlayerParameter._ManualModCount > 0)
                            {
                                gearCalcString = gearCalcString + "\n\nGear Calculations - Manual [MAX = " + (ModPlayerParameter._maxGear + 1) + " ]";
                                for (int i = 0; i <= ModPlayerParameter._maxGear; i++)
                                {
                                    float _tempMultiP = ModEngine.GearMultiplier[i];
                                    float _tempMultiF = ModEngine.GearMultiplier[i];
                                    string perfectShift = string.Empty;
                                    for (int j = 0; j <= i; j++)
                                    {
                                        _tempMultiP += ModEngine.RRManualMultiplier[j];
                                        _tempMultiF -= ModEngine.RRShiftFail[j];
                                    }
                                    // The top gear has no shift after it, so it gets no
                                    // perfect-shift entry.
                                    if (i != ModPlayerParameter._maxGear)
                                    {
                                        perfectShift = " PerfectShift: " + commonVariables._isPerfectShift[i];
                                    }
                                    gearCalcString = gearCalcString + "\n" + (i + 1) + ": " + "GearBonus[ P:" + _tempMultiP + " F:" + _tempMultiF + " ] " + "MaxSpeed[ P:" + ModStatusCalc.MaxSpeedCalc(_maxCruise, _bstAccelCalc, _tempMultiP) + " F:" + ModStatusCalc.MaxSpeedCalc(_maxCruise, _bstAccelCalc, _tempMultiF) + " ]" + perfectShift;
                                }
                            }
                            else
                            {
                                gearCalcString = gearCalcString + "\n\nNEW Gear Calculations - Auto [MAX = " + (ModPlayerParameter._maxGear + 1) + " ]";
                                for (int i = 0; i <= ModPlayerParameter._maxGear; i++)
                                {
                                    gearCalcString = gearCalcString + "\n" + (i + 1) + ": " + "GearBonus[ " + ModEngine.GearMultiplier[i] + " ] " + "MaxSpeed[ " + ModStatusCalc.MaxSpeedCalc(_maxCruise, _bstAccelCalc, ModEngine.GearMultiplier[i]) + " ]";
                                }
                            }
                        }

                        if (_minEnergy > playerParameter._currentEnergy)
                        {
                            _minEnergy = playerParameter._currentEnergy;
                        }

                        // Virus percentages come from the first power value of each weapon. They
                        // are then scaled by the machine's damage, boost and override error
                        // factors for display.
                        int _rrvirusdebugWepL = ModStatusCalc.VirusPercentageCalcRound(_sManage._wepL._wepPow[0]);
                        int _rrvirusdebugWepR = ModStatusCalc.VirusPercentageCalcRound(_sManage._wepR._wepPow[0]);
                        _debugMovingPlayer =
                            "\nMACHINE STATUS" +
                            "\n\nSPEED" +
                            "\nCruiseSpeed: " + _maxCruise + " (Gear: " + _machineStatus._maxSpeed + ")" +
                            "\nBoostAccel: " + _bstAccelCalc + " (PB: " + _boostAcceleration + ")" +
                            "\nMax Speed: " + _finalSpeed + " (Gear: " + _finalSpeedGears + ")" + " (Gear + PB: " + _finalSpeedGearsPB + ")" +
                            "\n\nENERGY" +
                            "\nBoostConsumption: " + _boostConsumption +
                            "\nEnergyConsumption: " + (_boostConsumption - _energyRecovery) +
                            "\nEnergyRegen: " + _energyRecovery +
                            "\nCurrentEnergy / MaxEnergy [" + playerParameter._currentEnergy + " / " + _machineStatus._maxEnergy + "] (Min: " + _minEnergy + ")" +
                            "\n\nGEARS" +
                            "\nGearsActive: " + !_gearToggle +
                            "\nCurrentGear: " + (ModPlayerParameter._currentGear + 1) +
                            "\nMaxGear: " + (ModPlayerParameter._maxGear + 1) +
                            "\nGearMultiplier: " + _GearSpeedModifier +
                            "\n\nVIRUS DEBUG:" +
                            "\nL| DMG:" + _sManage._wepL._wepPow[0] + " BASE: " + _rrvirusdebugWepL + "%" + " DMG: " + (_rrvirusdebugWepL * _machineStatus._errDam) + "%" + " BST: " + (_rrvirusdebugWepL * _machineStatus._errBst) + "%" + " ORR: " + (_rrvirusdebugWepL * _machineStatus._errOr) + "%" + " LSCV: " + _sManage._wepL._lastShotContainedVirus +
                            "\nR| DMG:" + _sManage._wepR._wepPow[0] + " BASE: " + _rrvirusdebugWepR + "%" + " DMG: " + (_rrvirusdebugWepR * _machineStatus._errDam) + "%" + " BST: " + (_rrvirusdebugWepR * _machineStatus._errBst) + "%" + " ORR: " + (_rrvirusdebugWepR * _machineStatus._errOr) + "%" + " LSCV: " + _sManage._wepR._lastShotContainedVirus
                            + gearCalcString;
                    }
                }
            }
            //Pass to the machine status controller
            _machineStatus._xAxis = commonVariables._xAxis;
            // These values are copied before this frame's input is read further down, so
            // _machineStatus gets the axes and flags written on the previous frame.
            _machineStatus._yAxis = commonVariables._yAxis;
            _machineStatus._enabledSbst = commonVariables._enabledSbst;
            _machineStatus._enabledBst = commonVariables._enabledBst;
            _machineStatus._enabledOverride = commonVariables._enabledOverride;

            if (commonVariables._cv_raceStatus == 2 || commonVariables._cv_raceStatus == 3)
            {
                if (commonVariables._goalMe == false)
                {

                    // Debug keys act only while the race is running and this player has not
                    // reached the goal.
                    if (config._usingDebug && Input.GetKeyDown(KeyCode.F2))
                    {
                        _superMode = !_superMode;
                    }

                    // F3 toggles between normal time and 0.3 slow motion. Anything at or below 0.3
                    // counts as slowed.
                    if ((config._usingDebug == true || ModEngine._debugSoft == true) && Input.GetKeyDown(KeyCode.F3))
                    {
                        if (Time.timeScale <= 0.3f)
                        {
                            Time.timeScale = 1f;
                        }
                        else
                        {
                            Time.timeScale = 0.3f;
                        }
                    }

                    // Boost needs the button plus no turn-around, no machine or energy lock, no
                    // autocruise, no brake and no snipe mode. An active override forces this
                    // branch whatever the input.
                    if ((cInput.GetButton("boost") && commonVariables._isTurned == false && _machineStatus._lockBst == false && _bstLock == false && _autoCruise._enebledAutocruise == false && _brakeBtn == false && _machineStatus._isSnipeMode == false) || commonVariables._enabledOverride == true)
                    {
                        _boostBtn = true;
                        // Both timers are zero only on the first boosting frame with no
                        // error-boost penalty running, so the start sound, network sound and
                        // rumble fire once per press.
                        if ((_bstDelayTimer == 0f) && (_sManage._errBstTimer == 0f))
                        {
                            commonVariables._isBoosting = true;
                            _sound._bstStart.Play();
                            _sender._pv.RPC("sendSe", PhotonTargets.Others, 0, null);
                            forcefeedbackManage._powOneshot = forcefeedbackManage._powOneshot + 0.5f;
                        }
                        // Holding boost cancels any pending gear drop and lets the gear system
                        // step gears each frame.
                        _gearDropTimer = 0f;
                        ModPlayerParameter._isDroppingGear = false;
                        RRGearSys();
                        // Thrust ramp starts 0.3 s into the hold. At 60 fps _bstAccelTimer then
                        // reaches its cap of 1 about one second later.
                        _bstDelayTimer = _bstDelayTimer + Time.deltaTime;
                        if (_bstDelayTimer > 0.3f)
                        {
                            _bstAccelTimer = _bstAccelTimer + Time.deltaTime;
                        }
                        if (_bstAccelTimer > 1f)
                        {
                            _bstAccelTimer = 1f;
                        }
                    }
                    else
                    {
                        // Releasing boost resets the ramp and gear timers. Any gear above 0 then
                        // starts dropping.
                        ModPlayerParameter._manualShiftTimer = 0f;
                        commonVariables._isBoosting = false;
                        _boostBtn = false;
                        _bstAccelTimer = 0f;
                        _bstDelayTimer = 0f;
                        _gearTimer = 0f;
                        // In automatic mode a gear is dropped each time _gearDropTimer passes the
                        // current gear's GearTime divided by the consumption factor. The bonus is
                        // recomputed from the lower gear and manual additives are cleared.
                        if (ModPlayerParameter._currentGear != 0)
                        {
                            ModPlayerParameter._isDroppingGear = true;
                            if (ModPlayerParameter._ManualModCount <= 0)
                            {
                                _gearDropTimer += Time.deltaTime;

                                if (_trueBoostConsumption > 350f)
                                {
                                    _consumptionLimiter = 341f;
                                }
                                else
                                {
                                    _consumptionLimiter = _trueBoostConsumption;
                                }
                                // For example, a limiter of 147 gives a factor of 1, so the drop
                                // waits GearTime. A limiter of 294 gives 1 - (147/441) * 2 = 1/3,
                                // so the drop waits three times GearTime.
                                if (_gearDropTimer >= ModEngine.GearTime[ModPlayerParameter._currentGear] / (1f - ((_consumptionLimiter - 147f) / 441f * (_consumptionLimiter / 147f))))
                                {
                                    ModPlayerParameter._currentGear--;
                                    _GearSpeedModifier = ModEngine.GearMultiplier[ModPlayerParameter._currentGear];
                                    _GearSpeedAdditive = 0f;
                                    _gearDropTimer = 0f;
                                    ModPlayerParameter._isDroppingGear = false;
                                }
                            }
                            else
                            {
                                // In manual mode one gear is dropped on each frame boost is not
                                // held, so the gear falls back to 0 over successive frames. Each
                                // drop removes that gear's manual bonus.
                                RRManualShiftDown();
                                _gearDropTimer = 0f;
                                ModPlayerParameter._isDroppingGear = false;
                            }
                        }
                        else
                        {
                            _GearSpeedModifier = ModEngine.GearMultiplier[ModPlayerParameter._currentGear];
                            _GearSpeedAdditive = 0f;
                        }
                    }
                    // An active error-boost penalty without override cancels boost and resets the
                    // gear to 0 with no bonus. This runs after the branches above and overrides
                    // what they set.
                    if (_machineStatus._enabledOverride == false && _sManage._errBstTimer > 0f)
                    {
                        commonVariables._isBoosting = false;
                        _boostBtn = false;
                        _bstAccelTimer = 0f;
                        _bstDelayTimer = 0f;
                        _gearTimer = 0f;
                        ModPlayerParameter._manualShiftTimer = 0f;
                        ModPlayerParameter._currentGear = 0;
                        _GearSpeedModifier = ModEngine.GearMultiplier[0];
                        _GearSpeedAdditive = 0f;
                        _gearDropTimer = 0f;
                        ModPlayerParameter._isDroppingGear = false;
                    }
                    // While _gearToggle is set, the bonus is held at zero every frame. Pressing G
                    // recomputes it from the current gear and manual additives.
                    if (config._usingDebug)
                    {
                        if (_gearToggle)
                        {
                            _GearSpeedModifier = 0f;
                        }
                        if (Input.GetKeyDown(KeyCode.G))
                        {
                            _gearToggle = !_gearToggle;
                            _GearSpeedModifier = ModEngine.GearMultiplier[ModPlayerParameter._currentGear] + _GearSpeedAdditive;
                        }
                    }
                    // Only one of the three side-boost buttons is taken per frame. Energy is only
                    // checked here; FixedUpdate applies the impulse and deducts the cost.
                    if (cInput.GetButtonDown("sboost") && _machineStatus._lockBst == false)
                    {
                        Debug.Log("sboost on _ " + commonVariables._isPause.ToString());
                        if (playerParameter._currentEnergy >= _sideBoostConsumption)
                        {
                            _sideBoostBtn = true;
                            _sound._sbstSnd.Play();
                            _sender._pv.RPC("sendSe", PhotonTargets.Others, 1, null);
                            if (forcefeedbackManage._powOneshot < 0.9f)
                            {
                                // Rumble rises to 0.5 + 0.45 × current. For example, 0 becomes 0.5
                                // and 0.8 becomes 0.86. Values of 0.9 or more are left alone.
                                forcefeedbackManage._powOneshot = forcefeedbackManage._powOneshot + 0.5f - (forcefeedbackManage._powOneshot * 0.55f);
                            }
                        }
                    }
                    else if (cInput.GetButtonDown("sbLeft") && _machineStatus._lockBst == false)
                    {
                        Debug.Log("sboost on _ " + commonVariables._isPause.ToString());
                        if (playerParameter._currentEnergy >= _sideBoostConsumption)
                        {
                            _sideBoostLeftBtn = true;
                            _sound._sbstSnd.Play();
                            _sender._pv.RPC("sendSe", PhotonTargets.Others, 1, null);
                            if (forcefeedbackManage._powOneshot < 0.9f)
                            {
                                forcefeedbackManage._powOneshot = forcefeedbackManage._powOneshot + 0.5f - (forcefeedbackManage._powOneshot * 0.55f);
                            }
                        }
                    }
                    else if (cInput.GetButtonDown("sbRight") && _machineStatus._lockBst == false)
                    {
                        Debug.Log("sboost on _ " + commonVariables._isPause.ToString());
                        if (playerParameter._currentEnergy >= _sideBoostConsumption)
                        {
                            _sideBoostRightBtn = true;
                            _sound._sbstSnd.Play();
                            _sender._pv.RPC("sendSe", PhotonTargets.Others, 1, null);
                            if (forcefeedbackManage._powOneshot < 0.9f)
                            {
                                forcefeedbackManage._powOneshot = forcefeedbackManage._powOneshot + 0.5f - (forcefeedbackManage._powOneshot * 0.55f);
                            }
                        }
                    }
                    //Set & probate steering status
                    _xAxis = cInput.GetAxis("turn") + _assistCruiseVal;
                    if (_xAxis > 1f) _xAxis = 1f;
                    else if (_xAxis < -1f) _xAxis = -1f;
                    // The brake axis is inverted, so pressing the brake gives a negative _yAxis.
                    // FixedUpdate brakes below -0.5.
                    _yAxis = cInput.GetAxis("brakeAxis") * -1f;
                    if (_machineStatus._isSnipeMode == true)
                    {
                        if (_xAxis > 0.6f)
                        {
                            _xAxis = 0.6f;
                        }
                        else if (_xAxis < -0.6f)
                        {
                            _xAxis = -0.6f;
                        }
                    }
                    // A destroyed machine without override sends zero steering and throttle to the
                    // shared axes. The local _xAxis and _yAxis keep the input.
                    if (_machineStatus._currentHealth <= 0 && _machineStatus._enabledOverride == false)
                    {
                        commonVariables._xAxis = 0f;
                        commonVariables._yAxis = 0f;
                    }
                    else
                    {
                        commonVariables._xAxis = _xAxis;
                        commonVariables._yAxis = _yAxis;
                    }

                    // Brake input is weakened at low speed. The factor is squared speed × 0.00004,
                    // capped at 1. At speed 100 that is 0.4, and from about 158 upward it is 1.
                    float _brakeCoe;
                    _brakeCoe = myRigid.velocity.sqrMagnitude * 0.00004f;
                    if (_brakeCoe > 1f)
                    {
                        _brakeCoe = 1f;
                    }
                    if (commonVariables._yAxis < 0f)
                    {
                        commonVariables._yAxis = commonVariables._yAxis * _brakeCoe;
                    }
                    // Override can start only from a full gauge (100 or more), with health above
                    // 0, no lock, no override error timer, and no override already starting or
                    // running.
                    if (cInput.GetButtonDown("override") && commonVariables._preOverride == false && commonVariables._enabledOverride == false && _machineStatus._currentHealth > 0 && _machineStatus._lockBst == false && _sManage._errOrTimer == 0f && playerParameter._currentOrGage >= 100f)
                    {
                        commonVariables._preOverride = true;
                        _machineStatus._animOr = true;
                        SoundManager.Instance.PlaySE(8);
                    }
                    // For example, override switches on once 1.2 s of the start phase have passed.
                    // The start phase ends at 2 s, and health at or below 0 during it cancels both
                    // flags and the animation.
                    if (commonVariables._preOverride == true)
                    {
                        _orStartTimer = _orStartTimer + Time.deltaTime;
                        if (_orStartTimer > 2f)
                        {
                            _orStartTimer = 0f;
                            commonVariables._preOverride = false;
                        }
                        else if (_orStartTimer > 1.2f)
                        {
                            commonVariables._enabledOverride = true;
                        }
                        if (_machineStatus._currentHealth <= 0)
                        {
                            commonVariables._preOverride = false;
                            commonVariables._enabledOverride = false;
                            _machineStatus._animOr = false;
                            _orStartTimer = 0f;
                        }
                    }
                }
            }
            // At race status 4 the body stops responding to physics, the loops are muted, and this
            // component is destroyed. Unity completes the destroy after the current update, so the
            // rest of this frame still runs.
            if (commonVariables._cv_raceStatus == 4)
            {
                myRigid.isKinematic = true;
                _sound._bstLoop.volume = 0f;
                _sound._cuizeSnd.volume = 0f;
                UnityEngine.Object.Destroy(this);
            }

            // Energy regenerates at _energyRecovery per second only while below max, not shifting
            // and not on autocruise. It is clamped to max afterwards.
            if (_machineStatus._maxEnergy > playerParameter._currentEnergy && _machineStatus._isShifting == false && _autoCruise._enebledAutocruise == false)
            {
                playerParameter._currentEnergy = playerParameter._currentEnergy + Time.deltaTime * _energyRecovery;
            }

            if (playerParameter._currentEnergy > _machineStatus._maxEnergy)
            {
                playerParameter._currentEnergy = _machineStatus._maxEnergy;
            }

            if (_boostBtn == true)
            {
                // Running dry or losing health without override while boosting sets the boost
                // lock.
                if (playerParameter._currentEnergy <= 0f || (playerParameter._currentHealth <= 0 && _machineStatus._enabledOverride == false))
                {
                    _boostBtn = false;
                    _bstLock = true;
                }
                else if (_bstLock == false)
                {
                    if (commonVariables._enabledOverride == false)
                    {
                        // Full consumption is subtracted only when it exceeds regen. The regen
                        // above is still added separately on the same frame.
                        if (_boostConsumption - _energyRecovery > 0f)
                        {
                            playerParameter._currentEnergy = playerParameter._currentEnergy - _boostConsumption * Time.deltaTime; // Energy subtraction
                        }

                        if (playerParameter._currentEnergy <= 0f)
                        {
                            _boostBtn = false;
                            _bstLock = true;
                            playerParameter._currentEnergy = 0f;
                        } // Running out of energy...
                    }
                }
                else
                {
                    // While locked, boost is cancelled unless override is active, which keeps it
                    // on.
                    if (commonVariables._enabledOverride == false)
                    {
                        _boostBtn = false;
                    }
                }
            }
            commonVariables._enabledBst = _boostBtn;
            // The plain side-boost button picks its side from the steering sign. The left and
            // right buttons force -1 and 1. The last chosen side persists while no side boost is
            // pending.
            bool flag = (_sideBoostBtn || _sideBoostRightBtn || _sideBoostLeftBtn);
            if (_sideBoostBtn == true)
            {
                commonVariables._sbstLR = Mathf.Sign(_xAxis);
            }
            else if (_sideBoostRightBtn == true)
            {
                commonVariables._sbstLR = 1f;
            }
            else if (_sideBoostLeftBtn == true)
            {
                commonVariables._sbstLR = -1f;
            }
            _machineStatus._sbstLR = commonVariables._sbstLR;
            commonVariables._enabledSbst = flag;
            // The lock timer is not reset while energy stays at 0, so it clears as soon as energy
            // is positive after two seconds.
            if (_bstLock == true)
            {
                _bstLockTimer = _bstLockTimer + Time.deltaTime;
                if (_bstLockTimer > 2f && 0f < playerParameter._currentEnergy)
                {
                    _bstLockTimer = 0f;
                    _bstLock = false;
                }
            }

            // Update calls mousePos twice per frame, one call for each axis, and each call adds
            // the mouse delta and advances the idle timer again.
            _xAxis2 = cInput.GetAxis("camTurn") + mousePos().x;
            _yAxis2 = cInput.GetAxis("camTurn2") + mousePos().y;

            if (_machineStatus._currentHealth <= 0 && _machineStatus._enabledOverride == false)
            {
                _xAxis2 = 0f;
            }

            //This part is just for probating camera movement.
            commonVariables._xAxis2Delay = commonVariables._xAxis2Delay + (_xAxis2 - commonVariables._xAxis2Delay) * 6f * Time.deltaTime;
            _machineStatus._xAxis2Delay = commonVariables._xAxis2Delay;
            _machineStatus._yAxis2Delay = _machineStatus._yAxis2Delay + (_yAxis2 - _machineStatus._yAxis2Delay) * 6f * Time.deltaTime;

            // Each "back" press starts a turn-around or a turn-back, chosen by isTurned. The back
            // camera is shown only when starting from the unturned state.
            if (cInput.GetButtonDown("back"))
            {
                isTurnStart = true;
                commonVariables._isTurnStart = isTurnStart;
                _whichLR = 1f;
                forcefeedbackManage._powOneshot = forcefeedbackManage._powOneshot + 0.4f;
                _backCam.SetActive(!commonVariables._isTurned);
            }

            if (isTurnStart == true)
            {
                if (isTurned == false)
                {
                    if (_turnTmp >= 178f)
                    {
                        isTurnStart = false;
                        isTurned = true;
                        commonVariables._isTurnStart = isTurnStart;
                        commonVariables._isTurned = true;
                        _xAxis2tmp = commonVariables._xAxis2Delay;
                    }
                    else
                    {
                        // Eases toward 184 rather than 180. Exponential approach never reaches its
                        // target, so aiming past it guarantees the 178 finish check is crossed.
                        // Turn-back likewise aims at -4 to cross 2.
                        _turnTmp = _turnTmp + (184f - _turnTmp) * 5f * Time.deltaTime;
                        _playerModelBase.transform.localRotation = Quaternion.Euler(0f, _turnTmp * _whichLR, 0f);
                    }
                }
                else if (_turnTmp <= 2f)
                {
                    isTurnStart = false;
                    isTurned = false;
                    commonVariables._isTurnStart = isTurnStart;
                    commonVariables._isTurned = false;
                    _xAxis2tmp = commonVariables._xAxis2Delay;
                }
                else
                {
                    _turnTmp = _turnTmp + (-4f - _turnTmp) * 5f * Time.deltaTime;
                    _playerModelBase.transform.localRotation = Quaternion.Euler(0f, _turnTmp * _whichLR * -1f, 0f);
                }
            }

            _machineStatus._isTurned = commonVariables._isTurned;
            _machineStatus._isTurnStart = commonVariables._isTurnStart;

            _machineStatus._currentEnergy = playerParameter._currentEnergy;


            // Race status 4 snaps the model back to facing forward.
            if (commonVariables._cv_raceStatus == 4)
            {
                _playerModelBase.transform.localRotation = Quaternion.identity;
            }

            // Records the highest speed seen, ignoring readings above 1000. ACHIEVEMENT_12 unlocks
            // once the record reaches 500.
            if (commonVariables._currentVelocity > playerParameter._acvMaxSpeed && commonVariables._currentVelocity <= 1000f)
            {
                playerParameter._acvMaxSpeed = commonVariables._currentVelocity;
                if (playerParameter._acvMaxSpeed >= 500f)
                {
                    SteamAchievements.UnlockAchievement("ACHIEVEMENT_12");
                }
            }
        }
    }

    /// <summary>
    /// Forces are applied only in race status 2 or 3, with the goal not reached and autocruise off.
    /// A brake held on the previous step suppresses all forward thrust.
    /// </summary>
    void FixedUpdate()
    {

        if (commonVariables._cv_raceStatus == 2 || commonVariables._cv_raceStatus == 3)
        {

            if (commonVariables._goalMe == false && _autoCruise._enebledAutocruise == false)
            {

                if (_breakingMe == false)
                {

                    if (_brakeBtn == false)
                    {
                        // Cruise thrust is used when boost is off or boost thrust is zero. Because
                        // the force is multiplied by mass, the resulting acceleration is
                        // _acceleration × adjustment whatever the weight. Thrust stops once speed
                        // reaches max speed.
                        if (!_boostBtn || _boostAcceleration <= 0f)
                        {
                            if (_machineStatus._maxSpeed > commonVariables._currentVelocity)
                            {
                                myRigid.AddForce(base.transform.TransformDirection(Vector3.forward) * _acceleration * myRigid.mass * adjustValue._adj_acceleration);
                            }

                            // Cruise sound scales with speed up to 200 and then holds at the
                            // configured volume. For example, speed 100 with an SE volume of 10
                            // gives 0.5.
                            _sound._cuizeSnd.volume = (commonVariables._currentVelocity / 200f) * (config._sSEvol * 0.1f);
                            if (_sound._cuizeSnd.volume > config._sSEvol * 0.1f)
                            {
                                _sound._cuizeSnd.volume = config._sSEvol * 0.1f;
                            }

                            _sound._bstLoop.volume = 0f;

                        }
                        else
                        {
                            float trueVelo = commonVariables._currentVelocity;
                            // For the first 0.5 s of a boost hold, only cruise thrust applies.
                            // After that, boost thrust applies, scaled by _bstAccelTimer.
                            if (_bstDelayTimer > 0.5f)
                            {
                                float bstplous = 0.0f;
                                // Tops weak boosts up to an effective 20. For example, a boost
                                // thrust of 12 gets 8 more.
                                if (_boostAcceleration < 20f)
                                {
                                    bstplous = 20f - _boostAcceleration;
                                }
                                if (commonVariables._currentVelocity > _machineStatus._maxSpeed)
                                {
                                    // Above max speed, boost is opposed in proportion to speed
                                    // times overshoot, capped at 90% of the boost. For example, at
                                    // 300 against a max of 280 that is 300 × 20 × 0.003 = 18.
                                    float bstVeloCoupling = trueVelo * (trueVelo - _machineStatus._maxSpeed) * 0.003f;
                                    if (bstVeloCoupling > _boostAcceleration * 0.9f)
                                    {
                                        bstVeloCoupling = _boostAcceleration * 0.9f;
                                    }
                                    myRigid.AddForce(base.transform.TransformDirection(Vector3.forward) * (_boostAcceleration + bstplous - bstVeloCoupling) * myRigid.mass * adjustValue._adj_bstForce * _bstAccelTimer);
                                }
                                else
                                {
                                    myRigid.AddForce(base.transform.TransformDirection(Vector3.forward) * (_boostAcceleration + bstplous) * myRigid.mass * adjustValue._adj_bstForce * _bstAccelTimer);
                                }
                            }
                            else
                            {
                                if (_machineStatus._maxSpeed > commonVariables._currentVelocity)
                                {
                                    myRigid.AddForce(base.transform.TransformDirection(Vector3.forward) * _acceleration * myRigid.mass * adjustValue._adj_acceleration);
                                }
                            }
                            _sound._cuizeSnd.volume = 0f;
                            // Boost loop fades in with hold time and reaches full volume after one
                            // second at an SE volume of 10. Other volumes scale the same way.
                            _sound._bstLoop.volume = _bstDelayTimer * (config._sSEvol * 0.1f);
                            if (_sound._bstLoop.volume > config._sSEvol * 0.1f)
                            {
                                _sound._bstLoop.volume = config._sSEvol * 0.1f;
                            }
                        }
                    }

                    // One impulse per pending side-boost press. With ForceMode.Impulse and force
                    // scaled by mass, velocity changes by _sideBoostAcceleration × adjustment × 2
                    // sideways.
                    if (_sideBstLock == false && (_sideBoostBtn || _sideBoostLeftBtn || _sideBoostRightBtn))
                    {
                        float _sideBoostRight = 0f;

                        if (_sideBoostBtn)
                        {
                            _sideBoostRight = Mathf.Sign(_xAxis);
                        }
                        else if (_sideBoostLeftBtn)
                        {
                            _sideBoostRight = -1f;
                        }
                        else if (_sideBoostRightBtn)
                        {
                            _sideBoostRight = 1f;
                        }

                        commonVariables._sbstLR = _sideBoostRight;
                        myRigid.AddForce(base.transform.TransformDirection(Vector3.right) * _sideBoostAcceleration * myRigid.mass * _sideBoostRight * adjustValue._adj_sideBstForce * 2f, ForceMode.Impulse);
                        if (commonVariables._enabledOverride == false)
                        {
                            // The cost is deducted once per impulse and floored at 0. Override
                            // makes it free.
                            playerParameter._currentEnergy = playerParameter._currentEnergy - _sideBoostConsumption;
                            if (playerParameter._currentEnergy < 0f)
                            {
                                playerParameter._currentEnergy = 0f;
                            }
                        }
                        // Clearing all three flags makes each button press give exactly one
                        // impulse.
                        _sideBoostBtn = false;
                        _sideBoostLeftBtn = false;
                        _sideBoostRightBtn = false;
                    }

                    // Override raises cornering torque by half.
                    float _corneringBoostCoe;
                    _corneringBoostCoe = 1f;
                    if (commonVariables._enabledOverride == true)
                    {
                        _corneringBoostCoe = _corneringBoostCoe + 0.5f;
                    }

                    // Steering torque uses _xAxis plus the assist value once more. It stays active
                    // while health is above 0 or override is on.
                    if (commonVariables._enabledOverride == true || _machineStatus._currentHealth > 0)
                    {
                        float _assistedCorneringVal = _xAxis + _assistCruiseVal;
                        myRigid.AddTorque(base.transform.TransformDirection(Vector3.up) * _cornering * myRigid.mass * _assistedCorneringVal * adjustValue._adj_cornering * _corneringBoostCoe);
                    }

                    // Braking starts when the axis is below -0.5 or _jkrState is 1. The brake
                    // strength is -_yAxis; for example, -0.8 brakes at 0.8, and a _jkrState brake
                    // with no input applies no force.
                    if (_yAxis < -0.5 || commonVariables._jkrState == 1)
                    {
                        _brakeBtn = true;
                        float _brakeVal = 1f - (1f + _yAxis);
                        myRigid.AddForce(-myRigid.velocity.normalized * 1000f * adjustValue._adf_brake * _brakeVal * _machineStatus._brakingCoe);
                        // The brake sound, network sound and rumble fire only on the first step of
                        // a brake. After that _animBrake stays set until release.
                        if (_machineStatus._animBrake == false)
                        {
                            _sound._brakeSnd.volume = (commonVariables._currentVelocity / 300f) * (config._sSEvol * 0.1f);
                            if (_sound._brakeSnd.volume > config._sSEvol * 0.1f)
                            {
                                _sound._brakeSnd.volume = config._sSEvol * 0.1f;
                            }
                            _sound._brakeSnd.Play();
                            _sender._pv.RPC("sendSe", PhotonTargets.Others, 2, null);
                            forcefeedbackManage._powOneshot = forcefeedbackManage._powOneshot + commonVariables._currentVelocity * 0.002f;
                        }
                        _machineStatus._animBrake = true;
                        _sound._cuizeSnd.volume = (commonVariables._currentVelocity / 200f) * (config._sSEvol * 0.1f);
                        if (_sound._cuizeSnd.volume > config._sSEvol * 0.1f)
                        {
                            _sound._cuizeSnd.volume = config._sSEvol * 0.1f;
                        }
                        _sound._bstLoop.volume = 0f;
                    }
                    else
                    {
                        _brakeBtn = false;
                        _machineStatus._animBrake = false;
                    }

                    // During override with no side boost pending, the component of velocity along
                    // the machine's right axis is pushed back at 5000 per unit, which damps
                    // sliding. This force is not scaled by mass.
                    if (_sideBstLock == false && _sideBoostBtn == false && _sideBoostLeftBtn == false && _sideBoostRightBtn == false && _machineStatus._enabledOverride == true)
                    {
                        Vector3 _sideSpeedCalc = base.transform.InverseTransformDirection(myRigid.velocity);
                        myRigid.AddForce(base.transform.TransformDirection(Vector3.left) * _sideSpeedCalc.x * 5000f);
                    }
                }

                // A destroyed machine without override is frozen every step. _breakingMe then
                // skips all driving forces on the following steps.
                if (_machineStatus._currentHealth <= 0 && commonVariables._enabledOverride == false)
                {
                    myRigid.velocity = Vector3.zero;
                    myRigid.angularVelocity = Vector3.zero;
                    _breakingMe = true;
                }
                else
                {
                    _breakingMe = false;
                }
            }
        }
    }

    /// <summary>
    /// Accumulates mouse movement into offsets clamped to ±1, at 0.04 per unit of axis input. Both
    /// offsets reset to 0 after 2.5 s without movement above 0.05.
    /// </summary>
    private Vector2 mousePos()
    {

        _mouseX = _mouseX + Input.GetAxis("Mouse X") * 0.04f;
        if (_mouseX > 1f)
        {
            _mouseX = 1f;
        }
        else if (_mouseX < -1f)
        {
            _mouseX = -1f;
        }

        _mouseY = _mouseY + Input.GetAxis("Mouse Y") * 0.04f;
        if (_mouseY > 1f)
        {
            _mouseY = 1f;
        }
        else if (_mouseY < -1f)
        {
            _mouseY = -1f;
        }

        _mouseTimer = _mouseTimer + Time.deltaTime;

        if (Mathf.Abs(Input.GetAxis("Mouse X")) > 0.05f || Mathf.Abs(Input.GetAxis("Mouse Y")) > 0.05f)
        {
            _mouseTimer = 0f;
        }
        if (_mouseTimer > 2.5f)
        {
            _mouseX = 0f;
            _mouseY = 0f;
        }


        return new Vector2(_mouseX, _mouseY);
    }

    /// <summary>
    /// Runs every frame boost is held, only when a mod is running and _isUsingSBL and _isUsingSBR
    /// are both clear. It picks automatic or manual shifting by _ManualModCount.
    /// </summary>
    private void RRGearSys()
    {
        if (ModEngine._runningMod && !ModPlayerParameter._isUsingSBL && !ModPlayerParameter._isUsingSBR)
        {
            _gearTimer += Time.deltaTime;

            if (_trueBoostConsumption > 350)
            {
                _consumptionLimiter = 341;
            }
            else
            {
                _consumptionLimiter = _trueBoostConsumption;
            }

            if (ModPlayerParameter._ManualModCount <= 0)
            {
                // Automatic upshift waits the gear's GearTime × (1 - ((L - 147) / 441) × (L /
                // 147)). For example, L = 294 shortens it to a third of GearTime, while L below
                // 147 lengthens it slightly.
                if (ModPlayerParameter._currentGear < ModPlayerParameter._maxGear && _gearTimer >= ModEngine.GearTime[ModPlayerParameter._currentGear] * (1 - (((_consumptionLimiter - 147) / 441) * (_consumptionLimiter / 147))))
                {
                    ModPlayerParameter._currentGear++;
                    _GearSpeedModifier = ModEngine.GearMultiplier[ModPlayerParameter._currentGear];
                    _gearTimer = 0f;
                }
                else
                {
                    // Drops a gear when speed falls below the threshold of the gear below. Manual
                    // additives are cleared.
                    if (ModPlayerParameter._currentGear != 0 && commonVariables._currentVelocity < ModEngine.GearSpd[ModPlayerParameter._currentGear - 1])
                    {
                        ModPlayerParameter._currentGear--;
                        _GearSpeedModifier = ModEngine.GearMultiplier[ModPlayerParameter._currentGear];
                        _GearSpeedAdditive = 0f;
                        _gearTimer = 0f;
                    }
                }
            }
            else
            {
                // Shift timing builds only while speed exceeds the current gear's GearSpd, up to
                // _manualTiming, and resets to 0 below it. A late shift therefore earns the most.
                if(commonVariables._currentVelocity > ModEngine.GearSpd[ModPlayerParameter._currentGear])
                {
                    ModPlayerParameter._manualShiftTimer += Time.deltaTime;
                    if (ModPlayerParameter._manualShiftTimer > _manualTiming)
                    {
                        ModPlayerParameter._manualShiftTimer = _manualTiming;
                    }
                }
                else
                {
                    ModPlayerParameter._manualShiftTimer = 0f;
                }

                if (ModPlayerParameter._currentGear < ModPlayerParameter._maxGear && cInput.GetKeyDown("shiftUp"))
                {
                    RRManualShiftUp();
                }
                else
                {
                    // Manual mode still drops a gear automatically when speed falls below the
                    // threshold of the gear below, or on a shiftDown press.
                    if (ModPlayerParameter._currentGear != 0 && (commonVariables._currentVelocity < ModEngine.GearSpd[ModPlayerParameter._currentGear - 1] || cInput.GetKeyDown("shiftDown")))
                    {
                        RRManualShiftDown();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Bonus is RRManualMultiplier[newGear] / 2 × (4^(t/T) - 2), where t is the shift timer and T
    /// is ModEngine._manualTiming. At t = 0 this is half the multiplier as a penalty, at t = T/2 it
    /// is 0, and at t = T it is the full multiplier.
    /// </summary>
    private void RRManualShiftUp()
    {
        ModPlayerParameter._currentGear++;
        _manualBonuses[ModPlayerParameter._currentGear - 1] = (((ModEngine.RRManualMultiplier[ModPlayerParameter._currentGear] / 2f) * ((float)Math.Pow(4, (ModPlayerParameter._manualShiftTimer / ModEngine._manualTiming)) - 2)));
        ModPlayerParameter._manualSpeedBonus = _manualBonuses[ModPlayerParameter._currentGear - 1];
        _GearSpeedAdditive += _manualBonuses[ModPlayerParameter._currentGear - 1];
        _GearSpeedModifier = ModEngine.GearMultiplier[ModPlayerParameter._currentGear] + _GearSpeedAdditive;
        ModPlayerParameter._manualShiftTimer = 0f;
        _gearTimer = 0f;
    }

    /// <summary>
    /// Removes the bonus recorded by the upshift into the gear being left (index newGear) and
    /// recomputes the gear bonus.
    /// </summary>
    private void RRManualShiftDown()
    {
        ModPlayerParameter._currentGear--;
        _GearSpeedAdditive -= _manualBonuses[ModPlayerParameter._currentGear];
        _GearSpeedModifier = ModEngine.GearMultiplier[ModPlayerParameter._currentGear] + _GearSpeedAdditive;
        ModPlayerParameter._manualShiftTimer = 0f;
        _gearTimer = 0f;
    }

    /// <summary>
    /// Variant of RRGearSys that does not advance _gearTimer itself. Its manual upshift needs
    /// shiftUp held and _gearTimer at least RRShiftTimer minus ModEngine._RRShiftErrorMargin; the
    /// automatic path is the same.
    /// </summary>
    private void RRGearSysOriginal()
    {
        if (ModEngine._runningMod && !ModPlayerParameter._isUsingSBL && !ModPlayerParameter._isUsingSBR)
        {
            
            if(_trueBoostConsumption > 350)
            {
                _consumptionLimiter = 341;
            }
            else
            {
                _consumptionLimiter = _trueBoostConsumption;
            }

            if(ModPlayerParameter._ManualModCount <= 0)
            {
                if (ModPlayerParameter._currentGear < ModPlayerParameter._maxGear && _gearTimer >= ModEngine.GearTime[ModPlayerParameter._currentGear] * (1 - (((_consumptionLimiter - 147) / 441) * (_consumptionLimiter / 147))))
                {
                    ModPlayerParameter._currentGear++;
                    _GearSpeedModifier = ModEngine.GearMultiplier[ModPlayerParameter._currentGear];
                    _gearTimer = 0f;
                }
                else
                {
                    if (ModPlayerParameter._currentGear != 0 && commonVariables._currentVelocity < ModEngine.GearSpd[ModPlayerParameter._currentGear - 1])
                    {
                        ModPlayerParameter._currentGear--;
                        _GearSpeedModifier = ModEngine.GearMultiplier[ModPlayerParameter._currentGear];
                        _GearSpeedAdditive = 0f;
                        _gearTimer = 0f;
                    }
                }
            }
            else
            {
                if (ModPlayerParameter._currentGear < ModPlayerParameter._maxGear && cInput.GetKey("shiftUp") && _gearTimer >= ModEngine.RRShiftTimer[ModPlayerParameter._currentGear] - ModEngine._RRShiftErrorMargin)
                {
                    RRManualShiftUp();
                }
                else
                {
                    if (ModPlayerParameter._currentGear != 0 && (commonVariables._currentVelocity < ModEngine.GearSpd[ModPlayerParameter._currentGear - 1] || cInput.GetKeyDown("shiftDown")))
                    {
                        RRManualShiftDown();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Variant upshift that records per gear whether the shift was perfect. _gearGaugeRange 1 adds
    /// the next gear's RRManualMultiplier. Otherwise it subtracts that gear's RRShiftFail and sets
    /// _shiftVirusTrigger.
    /// </summary>
    private void RRManualShiftUpOriginal()
    {
        if (commonVariables._gearGaugeRange == 1)
        {
            commonVariables._isPerfectShift[ModPlayerParameter._currentGear] = true;
            commonVariables._previousShiftPerfect = true;
            ModPlayerParameter._currentGear++;
            _GearSpeedAdditive += ModEngine.RRManualMultiplier[ModPlayerParameter._currentGear];
            _GearSpeedModifier = ModEngine.GearMultiplier[ModPlayerParameter._currentGear] + _GearSpeedAdditive;
            _gearTimer = 0f;
        }
        else
        {
            commonVariables._isPerfectShift[ModPlayerParameter._currentGear] = false;
            commonVariables._previousShiftPerfect = false;
            ModPlayerParameter._currentGear++;
            _GearSpeedAdditive -= ModEngine.RRShiftFail[ModPlayerParameter._currentGear];
            _GearSpeedModifier = ModEngine.GearMultiplier[ModPlayerParameter._currentGear] + _GearSpeedAdditive;
            _gearTimer = 0f;
            ModPlayerParameter._shiftVirusTrigger = true;
        }
    }

    /// <summary>
    /// Reverses the matching variant upshift using the recorded perfect flag. It takes back the
    /// multiplier or restores the fail amount of the gear being left.
    /// </summary>
    private void RRManualShiftDownOriginal()
    {
        ModPlayerParameter._currentGear--;
        if (commonVariables._isPerfectShift[ModPlayerParameter._currentGear])
        {
            _GearSpeedAdditive -= ModEngine.RRManualMultiplier[ModPlayerParameter._currentGear + 1];
        }
        else
        {
            _GearSpeedAdditive += ModEngine.RRShiftFail[ModPlayerParameter._currentGear + 1];
        }
        _GearSpeedModifier = ModEngine.GearMultiplier[ModPlayerParameter._currentGear] + _GearSpeedAdditive;
        _gearTimer = 0f;
    }
}
