using UnityEngine;

// State shared between the scenes and during a race.
public class commonVariables
{
	public const int _maxPlayers = 6;//Racers in a race (player + CPUs or online players)
	public const int _checkPointSlots = 32;//Columns of _timePlayer: 0 goal, then the checkpoints of a lap

	/* SCENES */
	public static string _loadSceneName = "mainMenu";//Scene the loading scene goes on to
	public static int _currentPlace = 0;//0: menus, 1: race, 2: garage, 3: machine assembly, 4/5: left/right weapon assembly
	public static bool _partCheckComplete = false;//The start's parts check is done
	public static int _fleezeControl = 0;//> 0: loading or building, input frozen
	public static bool _isShowLoading = false;
	public static bool _isSaving = false;
	public static int _errNumber = 0;//Network error that sent the player back to the lobby
	public static bool _welcomeVoiceOnce = false;
	public static bool deprecated//The garage saves to and loads from the custom data files
	{
		get
		{
			return ModSaveData._isCustomData;
		}
	}

	/* GARAGE */
	public static machineStatus _machineStatus;
	public static machineBuildingData _buildingData;
	public static bool _asmCurrentBuildingIsMain = true;//Main (true) or sub machine in the garage
	public static int _currentSelectedSaveSlot = 0;//0: none
	public static svldSumbBtn _sumbBtn;
	public static string _currentSelectPartsName = string.Empty;
	public static string _currentOnMousePartsName = string.Empty;
	public static bool _currentSelectPartsIsSmall = false;
	public static bool _currentSelectSmall = false;
	public static bool _markerReady = false;
	public static bool _partsCollisionEnable = true;
	public static int _partsCollisionError = 0;
	public static int _buildRefreshing = 0;//Builds running
	public static bool _fleezeBuilding = false;
	public static bool _alwaysRepaintMode = false;
	public static bool _cameraActionStop = false;
	public static bool _inShowRoom = false;

	/* RACE SET-UP (menus, lobby) */
	public static int _raceMode = 0;//0: test play, 1: online battle, 2: single race / GP, 3: time attack, 4: mod races
	public static bool _isOnline = false;
	public static bool _spectatorMode = false;
	public static int _currentCourseNumber = 1;
	public static int[] _courseNumbers = new int[9];//Courses of a GP
	public static int _maxRaceCount = 1;//Races of a GP
	public static int _raceCurrentProgress = 0;//Races done in the GP
	public static int _maxLap = 3;
	public static int _maxChkPoints = 0;
	public static int _currentRacingPlayerNumbers = 1;
	public static string[] _cpuUsing = new string[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };//CPU machine codes by racer number
	public static int[] _cpuLevel = new int[_maxPlayers];
	public static bool _useReverseshift = false;
	public static int _basePrize = 0;
	public static int _singleSelectLv = 1;
	public static int _singleSelectNum = 1;
	public static bool _showRacingTutorial = false;
	public static int _lockRank = 0;//Test play: rank fixed for the player (0: free)
	public static string _defaultPositions = string.Empty;//Time attack: start position of each racer, 2 digits each
	public static int[] _playerGpPoints = new int[_maxPlayers];
	public static int[] _gpPointsTmp = new int[_maxPlayers];//Points of the last race
	public static int[] _gpPlayerRanks = new int[3];
	public static string[,] _onlinePlayerBuildingData = new string[_maxPlayers, 5];//machine, left weapon, right weapon, colour, name
	public static int _newModuleLimit = 0;//Room's module limit (0: none)
	public static int _regionCode = 0;
	public static string _channelName = string.Empty;
	public static string _serverTime = "0";
	public static bool _usingHnd = false;//Handicap on
	public static float _currentHndPer = 1f;
	public static string[,] _offlineTatkData = new string[,] { { string.Empty, "9999" }, { string.Empty, "9999" }, { string.Empty, "9999" }, { string.Empty, "9999" }, { string.Empty, "9999" } };//Offline time attack top 5: name, time
	public static string _offlineTatkPlayerName = string.Empty;
	public static int _offlineTatkSelectNum = 0;

	/* RACE */
	public static int _cv_raceStatus = 0;//0: loading, 1: start countdown, 2: racing, 3: goal, 4: result
	public static int _raceStartUIstate = 0;
	public static bool _racingTimeCountStart = false;
	public static GameObject _myPlayer;
	public static GameObject[] _otherPlayers = new GameObject[_maxPlayers];//Racers by number (0: the player offline)
	public static float[,] _timePlayer = new float[_maxPlayers, _checkPointSlots];//Goal time, then the time at each checkpoint
	public static int[] _lapPlayer = new int[] { 1, 1, 1, 1, 1, 1 };
	public static float[] _endDistance = new float[_maxPlayers];//Distance to the next checkpoint
	public static int _currentLap = 1;
	public static int _currentPos = 1;//Last checkpoint passed
	public static int _currentRank = 1;
	public static bool _goalMe = false;
	public static bool _completeWpLoad = false;//Podium set up
	public static float _tatkTime = 0f;
	public static bool _isPause = false;
	public static bool _isPhotoMode = false;
	public static bool _spVoiceFlag = false;
	public static GameObject _racingUI_gameobject;

	/* PLAYER'S MACHINE IN THE RACE */
	public static float _currentVelocity = 0f;
	public static float _xAxis = 0f;
	public static float _yAxis = 0f;
	public static float _xAxis2Delay = 0f;
	public static bool _enabledBst = false;
	public static bool _enabledSbst = false;
	public static float _sbstLR = 0f;//Side boost direction: -1 left, 1 right
	public static bool _isBoosting = false;
	public static bool _enabledOverride = false;
	public static bool _preOverride = false;
	public static bool _isTurned = false;
	public static bool _isTurnStart = false;
	public static int _jkrState = 0;
	public static bool[] _isPerfectShift = new bool[ModEngine.GearTime.Length];//By gear
	public static bool _previousShiftPerfect = false;
	public static int _gearGaugeRange = 0;//1: shift timing in the perfect range
	public static GameObject _lockTarget;
	public static float _lockProgress = 0f;//0..1
	public static bool _changeScopeView = false;
	public static bool _showPlayerMoreInfo = false;
	public static bool _uiDam = false;
	public static bool _uiHit = false;
	public static float _returnTimer = 0f;
	public static float _rsProgress = 0f;//Reverse-shift gauge 1..0
	public static float[] _systemErrorAmounts = new float[3];//BST, DAM, OR errors 0..1
	public static float[] _wepCoolingVal = new float[2];//Left, right: heat 1..0 (0: cooled)
	public static float[] _wepEnergyVal = new float[] { 1f, 1f };//Left, right: charge 0..1 (1: ready)
	public static string[] _astNames = new string[5];
	public static int[] _astRemanings = new int[5];
	public static int[] _astMaxNum = new int[5];//99: unlimited
	public static int[] _astReloading = new int[] { 100, 100, 100, 100, 100 };//Percent, 100: ready
	public static float _astAutoDriveRemaining = 0f;

	// Start of a race: the race's own state back to its start values (the set-up from the menus stays).
	public static void initVarBeforeRace()
	{
		resetRaceRun();
		_currentLap = 1;
		_currentPos = 1;
		_currentRank = 1;
		_tatkTime = 0f;
		_myPlayer = null;
		_otherPlayers = new GameObject[_maxPlayers];
		_timePlayer = new float[_maxPlayers, _checkPointSlots];
		_lapPlayer = new int[] { 1, 1, 1, 1, 1, 1 };
		_endDistance = new float[_maxPlayers];
		_isPerfectShift = new bool[ModEngine.GearTime.Length];
		_previousShiftPerfect = false;
		_gearGaugeRange = 0;
		_systemErrorAmounts = new float[3];
		_wepCoolingVal = new float[2];
		_wepEnergyVal = new float[] { 1f, 1f };
		_astNames = new string[5];
		_astRemanings = new int[5];
		_astMaxNum = new int[5];
		_astReloading = new int[] { 100, 100, 100, 100, 100 };
		_returnTimer = 0f;
		_rsProgress = 0f;
		_showPlayerMoreInfo = false;
	}

	// Leaving a race (to the results, the next race, the menus or the lobby).
	public static void initVarAfterRace()
	{
		resetRaceRun();
		_lockRank = 0;
		_showRacingTutorial = false;
		_isPhotoMode = false;
		_myPlayer = null;
	}

	// Retry of the same race: its GP points were taken back, the tutorial was seen.
	public static void initRetry()
	{
		_gpPointsTmp = new int[_maxPlayers];
		_showRacingTutorial = false;
		_fleezeControl = 0;
	}

	private static void resetRaceRun()
	{
		_cv_raceStatus = 0;
		_raceStartUIstate = 0;
		_racingTimeCountStart = false;
		_goalMe = false;
		_completeWpLoad = false;
		_isPause = false;
		_spVoiceFlag = false;
		_currentVelocity = 0f;
		_xAxis = 0f;
		_yAxis = 0f;
		_xAxis2Delay = 0f;
		_enabledBst = false;
		_enabledSbst = false;
		_sbstLR = 0f;
		_isBoosting = false;
		_enabledOverride = false;
		_preOverride = false;
		_isTurned = false;
		_isTurnStart = false;
		_jkrState = 0;
		_lockTarget = null;
		_lockProgress = 0f;
		_changeScopeView = false;
		_uiDam = false;
		_uiHit = false;
		_astAutoDriveRemaining = 0f;
	}
}
