public class config
{
	/* EDITION */
	public const bool _trialMode = true;//Trial edition: fixed, nothing turns it off
	public static string _gameVersion = "v1.4.2";//Base game version, ModEngine.CheckModVersion() requires it
	public static bool _isGameSaving = true;//false: nothing is written to the save data
	public static bool _keepSecret = false;//Hides the secret parts and races even when unlocked
	public static bool _usingDebug = false;
	public static bool _debugRaceMode = false;//Race scene started on its own (test scene), no menu before it
	public static bool _devMatchMode = false;//Online rooms only for developers
	public static bool _allSingleRaceOpen = false;//Every single race level selectable
	public static bool _usingCreativeMode = false;//Every part usable in the garage
	public static bool _usingAssistControl = true;//Offers the assist control setup to new players
	public static bool _alwaysSpVoice = false;//Special voice in every race (otherwise 2% of the races)

	/* SETTINGS (PlayerPrefs "cfg*") */
	public static int _language = 1;//0: Japanese, 1: English, 2: ChinaT, 3: ChinaS, 4: Korean
	public static int _voiceType = 0;
	public static int _uiType = 1;//1: type-01, 2: type-02 (the UI type row of the settings)
	public static int _gBaseQuality = 1;//0..2
	public static int _gMotionBlur = 1;//0: off, 1: camera blur, 2: object blur
	public static int _gShadow = 1;//0..2
	public static bool _gAntialias = true;
	public static bool _gSSAO = false;
	public static bool _gSSRR = false;
	public static bool _gAlwaysSimple = false;//Simple effects for every machine
	public static bool _gBreakEffects = true;
	public static bool _gLightEffects = true;
	public static int _sBGMvol = 8;//0..10
	public static int _sSEvol = 8;//0..10
	public static int _sVOICEvol = 8;//0..10
	public static bool _forcefeedback = true;//Gamepad vibration
	public static float _stearSensibility = 0.5f;//0..1, steering dead zone = value * 10 + 1
	public static int _cameraPositionType = 0;//Index in ModEngine._ModCamPositions
	public static int _lastMachineSlot = 2;//Garage slot of the sub machine (the main one is slot 1)

	/* MACHINE BASE DATA: frame values, then added per status point of each part */
	public static float _fMaxWeight = 6000f;
	public static float _fWeight = 2000f;
	public static int _fArmor = 5000;
	public static float _fEnergy = 150f;
	public static float _fSpeed = 80f;//Thrust
	public static float _fGenerator = 30f;
	public static float _fProcessing = 60f;
	public static float _fLockrange = 150f;
	public static float _fBoost = 300f;
	public static float _fSboost = 150f;
	public static float _fCornering = 200f;
	public static float _pbWeight = 15f;//Weight of each status point
	public static float _pbMaxWeight = 80f;
	public static int _pbArmor = 100;
	public static float _pbEnergyCapcity = 10f;
	public static float _pbMaxSpeed = 8f;
	public static float _pbGeneration = 2f;
	public static float _pbProcessing = 3f;
	public static float _pbLockRange = 10f;
	public static float _pbBstForce = 20f;
	public static float _pbSbstForce = 10f;
	public static float _pbCorneringForce = 10f;
	public static float _pbAbsorbEn = 0.5f;
	public static float _maxLockrange = 350f;//Lock-on range cap

	/* WEAPON BASE DATA: added per status point of each weapon part */
	public static float _wbWeight = 20f;
	public static float _wbArmor = 100f;
	public static float _wbCapacity = 50f;
	public static float _wbCooling = 10f;
	public static float _wbGeneration = 10f;
	public static float _wbAddPow = 0.05f;//Power coefficient (+5% a point)
	public static float _wbAddSpd = 0.05f;
	public static float _wbAddWeight = 0.05f;
	public static float _wbAddTime = 0.1f;//Seconds
}
