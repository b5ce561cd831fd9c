/*
 * Runs the main menu scene. On startup it loads the main loadout into the display builders, works
 * out the artist grade from current money and starts at most one unlock popup. It also recolors
 * the stage by grade and rebuilds the grand prix and quick race buttons into select overlays. Each
 * frame it refreshes labels and keeps a coroutine running that swaps the displayed machine between
 * main and sub loadouts about every ten seconds. Hover handlers share the cursor arrays and
 * description boxes, and Start's call order matters because later steps read objects that earlier
 * steps find.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using XInputDotNetPure;
using AmplifyBloom;


/// <summary>
/// Unity calls the constructor first, then Awake, then Start once, then Update every frame. The
/// rank table swap, the builder setup in Awake and the menu rebuild in Start rely on that order.
/// </summary>
public class menuManageMain : MonoBehaviour
{

    public static int _currentSelection;
    public static int _currentSelectionChild = 1;

    public UILabel _playerInfomationLabel;
    /// <summary>
    /// Index 0 is shown in trial mode and 1 to 10 are the per-grade names read by GetRankCode. The
    /// last entry is shown for grades of -1 or below. When a mod is running, the constructor swaps
    /// in the whole mod table. For grades above 10, GetRankCode reads entries up to index 29, so
    /// that table has to be long enough.
    /// </summary>
    private readonly string[] _playerRankCodes = new[]
    {
        "TRIAL MODE", "01-Novice", "02-Fragment", "03-Breaker", "04-Painter", "05-Sculptor", 
        "06-Artist", "07-Wizard", "08-Genius", "09-Iris", "BREAKARTIST"
    };

    public UILabel _mydataTimepast;
    public UILabel _mydataBreak;
    public UILabel _mydataSpeed;

    public TweenAlpha _lvWidgetTw;
    public GameObject _lvLvuObj;
    public GameObject _lvEarnGP;
    public GameObject _lvExrace;
    public GameObject _lvSecret01Obj;
    public GameObject _lvSecret02Obj;

    public TweenAlpha _usingAIcontrolPanel;
    public GameObject _usingAIcontrolSSA;
    public GameObject _usingAIcontrolAFA;
    public GameObject _usingAIcontrol;
    public GameObject _usingAIcontrolAnno;

    public GameObject[] _titleMenuCursors;
    public GameObject[] _garageMenuCursors;
    public GameObject[] _settingMenuCursors;

    public TweenAlpha _titleTweenAlpha;

    public UIButton[] _mainBtns;
    public UIButton _grandprixBtn;

    public TweenAlpha _singlePlayTw;
    public UILabel _singleTitleLabel;
    public UILabel _singleTitleUnder;
    public UILabel _singleRaceMachineName;
    public UILabel _singleRaceMachineWeight;

    /// <summary>
    /// Indexed directly by config._language, so the five entries must keep the order used by
    /// refreshDescriptionTextData: Japanese, English, traditional Chinese, simplified Chinese,
    /// Korean. A language value outside 0 to 4 throws when any of these arrays is read.
    /// </summary>
    private readonly string[] _singleTitleUnderGpRaceTexts =
        {
            "複数のレースからなるグランプリ。総合順位が３位以上でクリアとなる",
            "Grand Prix made up of several races. Win, place, or show to clear this mode.",
            "格蘭披治大賽是由數項競賽組成，只要獲得綜合排名前三名就能通過。",
            "格兰披治是由数项竞赛组成，只要获得综合排名前三名就能通过。",
            "복수의 레이스로 구성된 그랑프리입니다.  클리어하려면 종합 순위가 3위 이상이 되어야 합니다."
        };
    private readonly string[] _singleTitleUnderRaceTexts =
        {
            "手軽にレースをプレイしよう！ 3位以内にゴールすればクリアとなる",
            "Enter races at your leisure! Win, place, or show to clear this mode.",
            "隨時參加比賽吧！只要獲得排名前三名就能通過。",
            "随时参加比赛吧！只要获得排名前三名就能通过。",
            "가볍게 즐기는 레이스!  클리어하려면 3위 이내로 골인해야 합니다."
        };
    private readonly string[] _singleTitleUnderTatkTexts =
        {
            "好きなコースを選んでタイムアタック！ 機体を撃破するとボーナスタイムが獲得できます",
            "Choose your favorite course and take on Time Attack mode! Score extra bonus time by destroying other units.",
            "選擇你最喜歡的賽道進行時間挑戰賽吧！摧毀其他機甲可以獲得額外時間及分數。",
            "选择你最喜欢的赛道进行时间挑战赛吧！摧毁其他机甲可以获得额外时间及分数。",
            "원하는 코스의 타임어택 모드! 다른 유닛을 격파하면 보너스 타임을 획득할 수 있습니다."
        };

    /// <summary>
    /// The two arrays are parallel. A hover handler writes label k and shows box k with the same k.
    /// The title, garage, settings and select handlers all share these boxes, so one box can show
    /// text from different menus.
    /// </summary>
    public GameObject[] _descriptionBoxes;
    public UILabel[] _descriptionLabels;
    /// <summary>
    /// Holds one of the five language tables below and is only a reference to it. It is null until
    /// refreshDescriptionTextData matches a language, so any hover handler that runs before Start
    /// would throw here.
    /// </summary>
    private string[] _descriptionTexts;

    /// <summary>
    /// All five language tables keep the same 19 slots, so an index means the same entry in each.
    /// Slots 0 to 6 are read by the title buttons, 6 to 9 by the garage buttons and 10 to 13 by the
    /// settings buttons. An empty slot shows an empty box.
    /// </summary>
    private readonly string[] _descriptionTextsJP = 
    {
        "オンラインマルチプレイを行います。",
        "複数のレースで構成されるメインモードです。",
        "非公式の野良レースです。手軽に賞金を稼ぐならこちら。",
        "タイムアタックモードです。ブレイクアーツ最速を目指せ。",
        "マシンのカスタマイズや自分の情報を確認できます。",
        "ゲームの設定を行います。",
        "問答無用でゲームを終了します。",
        "マシンの作成を行います。",
        "様々なデータを確認します。",
        string.Empty,
        "グラフィックに関する設定を行います。重いと思ったらまずこちら。",
        "サウンドボリュームの設定を行います。",
        "キーコンフィグを行います。",
        "その他、ゲームに関する設定",
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty
    };
    private readonly string[] _descriptionTextsEN =
    {
        "Play online multiplayer mode.",
        "The main game mode, comprised of multiple races.",
        "An unofficial, unauthorized race. A good place to make some quick prize money.",
        "Time Attack mode. Try to become the fastest artist in BreakArts.",
        "Here you can customize your machine and check your own information.",
        "Configure game settings.",
        "Simulation Shutdown Routine: Disconnect from Neo-Cerebral VR.",
        "Create your machine.",
        "Check various data.",
        string.Empty,
        "Configure graphics settings. If the game feels slow, try here.",
        "Configure sound and volume settings.",
        "Configure controls.",
        "Other game-related settings.",
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty
    };
    private readonly string[] _descriptionTextsCT =
    {
        "多人線上模式。",
        "主要遊戲模式包含多種競賽。",
        "參加非官方、非正式的競賽，可快捷賺取獎金。",
        "時間挑戰賽模式。挑戰成為BreakArts中速度最快的機甲駕駛員。",
        "這裡可以自創獨特的機器人，以及查看個人資訊。",
        "配置遊戲設定。",
        "直接離開遊戲。",
        "創建個人機器人。",
        "檢查各種數據。",
        string.Empty,
        "圖形顯示設定，如果遊戲速度過慢，可以試著從這裡調整。",
        "調整聲音與音量設定。",
        "执行键盘配置",
        "其他遊戲相關設定。",
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty
    };
    private readonly string[] _descriptionTextsCS =
    {
        "多人在线模式。",
        "主要游戏模式，包括多人竞赛。",
        "参加非官方、非正式的竞赛，可快捷赚取奖金。",
        "时间挑战赛模式。 挑战成为BreakArts中速度最快的机甲驾驶员。",
        "自定个人的机体及检索个人信息。",
        "配置游戏设置。",
        "直接退出游戏。",
        "创造你的机甲。",
        "检查各种数据。",
        string.Empty,
        "配置图形设置。如果游戏时感觉很慢，可以试着从这里调整。",
        "配置声音和音量设置。",
        "執行鍵盤配置",
        "其他游戏相关设置。",
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty
    };
    private readonly string[] _descriptionTextsKR =
    {
        "온라인 멀티플레이 모드입니다.",
        "복수의 레이스로 구성된 메인 모드입니다.",
        "비공식 레이스입니다. 빠르게 상금을 벌기 위한 모드.",
        "브레이크아츠에서 가장 빠른 아티스트를 가리는 모드입니다.",
        "탑승할 머신의 커스터마이즈, 플레이어 정보등을 확인할 수 있습니다.",
        "게임 옵션을 설정합니다.",
        "즉시 게임을 종료합니다.",
        "탑승 기체를 제작합니다.",
        "여러가지 데이터를 확인할 수 있습니다.",
        string.Empty,
        "그래픽 관련 설정을 조정할 수 있습니다. 게임이 느린 것 같다면, 먼저 이곳을 체크해보세요.",
        "사운 볼륨을 설정합니다.",
        "키를 설정합니다.",
        "그외 게임에 관련된 설정을 조정합니다.",
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty
    };

    /// <summary>
    /// Picks the description table from config._language. A value outside 0 to 4 matches no case
    /// and leaves the table that was there before. Because only the reference is stored, this has
    /// to be called again after the language changes for hover text to follow.
    /// </summary>
    public void refreshDescriptionTextData()
    {
        switch (config._language)
        {
            case 0:
                _descriptionTexts = _descriptionTextsJP;
                break;
            case 1:
                _descriptionTexts = _descriptionTextsEN;
                break;
            case 2:
                _descriptionTexts = _descriptionTextsCT;
                break;
            case 3:
                _descriptionTexts = _descriptionTextsCS;
                break;
            case 4:
                _descriptionTexts = _descriptionTextsKR;
                break;
        }
    }

    /// <summary>
    /// _runningMachineChange stops Update from starting a second swap coroutine while one is still
    /// waiting. _currentlyShowMain records which loadout the builders were last given, and Update
    /// reads it for the name label.
    /// </summary>
    private bool _runningMachineChange;
    private bool _currentlyShowMain = true;

    public MeshExploder _exploder;
    public buildMachine _buildMachine;
    public machineBuildingData _buildData;
    public buildWeapon _buildLwep;
    public buildWeapon _buildRwep;
    public machineStatus _status;
    public UILabel _versionLabel;

    public GameObject _trialMes;
    public GameObject _loadingObj;

    public TweenAlpha _svPanel;
    /// <summary>
    /// Runtime clone of _lvLvuObj made in Start. It is used for grade-up messages above grade 10,
    /// whose text is built in code rather than taken from the prefab.
    /// </summary>
    GameObject _lvlUpCustom;
    /// <summary>
    /// Shared by every popup coroutine so only one popup shows at a time. A popup requested while
    /// another is up returns at once and is dropped, not queued.
    /// </summary>
    private bool _lvlupBoxActive;

    public GameObject _lvSecret03Obj;

    /// <summary>
    /// The GP and QR select overlays are clones of singlePlayUI built once by MenuButtonsEditor,
    /// which also fills their tween and cursor fields. All of these stay null until Start has
    /// called it.
    /// </summary>
    private GameObject _GPSelectUI;
    private bool _menuButtonsMade;
    private TweenAlpha _GPSelectUITW;
    private singleData _singleData;
    private TweenPosition _GPSelectUITWPos;
    public GameObject[] _gpMenuCursors;

    private GameObject _QRSelectUI;
    private TweenAlpha _QRSelectUITW;
    private TweenPosition _QRSelectUITWPos;
    public GameObject[] _qrMenuCursors;

    /// <summary>
    /// The grand prix loaders set this and the mod quick race and RT loaders clear it.
    /// closeSingleMenu reads it to choose which select overlay to tween and then clears it.
    /// </summary>
    private bool _isGP;

    /// <summary>
    /// Scene objects found in DuplicateMainCam and ChangeMenuColors. SelectMainCam and ResetMainCam
    /// switch them between the normal stage view and the cloned camera view, so both lookups must
    /// have run first.
    /// </summary>
    GameObject _mainCam;
    GameObject _rgnCam;
    GameObject _bgCam;
    UISprite _singleBG;
    AmplifyBloomEffect _bloom;
    GameObject _mainProbe;
    Light _mainPointLight;
    Light _subLight;
    jkrMainMenuEffect _jkr;
    /// <summary>
    /// Buttons on the cloned select overlays, enabled or disabled by setRGN. _grandPrixBtn is a
    /// separate field from the public _grandprixBtn that lvupAndSecretCheck disables at grade 1.
    /// </summary>
    UIButton _grandPrixBtn;
    UIButton _quickRaceBtn;
    UIButton _RTAssaultBtn;

    /// <summary>
    /// Runs before Awake, so the mod rank table is in place before any label is built. A readonly
    /// field can only be reassigned here or in its initializer.
    /// </summary>
    public menuManageMain()
    {
        if (ModEngine._runningMod)
        {
            _playerRankCodes = ModEngine._ModRankCodes;
        }
    }

    private void Awake()
    {
        // Set here and again every frame in Update, so the text always comes from
        // ModPartManagment.SetGameVersionMenu.
        _versionLabel.text = ModPartManagment.SetGameVersionMenu();
        _versionLabel.fontSize = 50;
        // Photon stays in offline mode while in the menu. Online play leaves through
        // onlineMultiPlay's scene change.
        PhotonNetwork.offlineMode = true;

        // Resets shared race state on entering the menu. Update and changeMachineMainSub both gate
        // on _fleezeControl, so it must start at zero or the loading indicator shows and swaps are
        // skipped.
        commonVariables._currentPlace = 0;
        commonVariables._cv_raceStatus = 0;
        commonVariables._fleezeControl = 0;

        // The display always starts on the main loadout, matching _currentlyShowMain being true.
        // The first swap, ten seconds later, loads the sub loadout.
        _buildMachine._partsCode = playerParameter._partsCodeMain;
        _buildLwep._partsCode = playerParameter._wepLCodeMain;
        _buildRwep._partsCode = playerParameter._wepRCodeMain;
        _buildData._colorCode = playerParameter._colorMain;
        _currentlyShowMain = true;

        SoundManager.Instance.PlayBGM(-1);

        // Stops controller vibration on entering the menu.
        forcefeedbackManage.stopVibration();
    }


    private void Start()
    {
        // Must come first. Every hover handler reads _descriptionTexts, which stays null until
        // this runs.
        refreshDescriptionTextData();
        // Fills the break count, top speed and design time labels from stored achievement data.
        refreshMydata();
        // Runs before the grade check and unlocks achievements from the playable class counts.
        checkAchieve();

        // Runs before lvupAndSecretCheck, which reads ModPlayerParameter._modGrade and ends by
        // calling ModSaveData.SaveExtraGrades.
        ModSaveData.LoadExtraGrades();

        // The clone has to exist before lvupAndSecretCheck writes its message. It is parented to
        // the same tweened widget as the other popup objects, so it fades with them.
        _lvlUpCustom = Instantiate(_lvLvuObj, _lvWidgetTw.transform);
        _lvlUpCustom.GetComponent<UILabel>().color = Color.white;
        _lvlUpCustom.GetComponent<UILabel>().effectColor = Color.white;
        _playerInfomationLabel.height = 84;
        _playerInfomationLabel.fontSize = 22;
        _playerInfomationLabel.color = Color.white;
        _playerInfomationLabel.effectColor = Color.white;

        // Removing UILocalize keeps the clone's text from being replaced by its localization key
        // text, so the message built in lvupAndSecretCheck stays.
        Destroy(_lvlUpCustom.GetComponent<UILocalize>());

        // StartCoroutine runs a coroutine up to its first yield at once, and lvupAndSecretCheck
        // yields only at its end. The grade, info label and stage colors are therefore settled
        // before the next line runs.
        StartCoroutine(lvupAndSecretCheck());

        // Reads money after the grade check. A player with exactly $0 outside debug mode gets the
        // first three main buttons disabled for this visit.
        firstTimeLock();

        // Runs again after the grade check's own call. _mainProbe is still null at this point, so
        // ChangeMenuColors finds the probe by name.
        ChangeMenuColors();
        ModPartManagment.MainMenuEditor();

        _menuButtonsMade = false;
        // Clearing the guard lets MenuButtonsEditor build the overlays. It then sets the guard and
        // ends with setRGN.
        MenuButtonsEditor();

        // Finds the cameras, lights, probe and background sprite that the camera switches use,
        // clones the alternate camera and sets the skybox.
        DuplicateMainCam();
        // Must follow DuplicateMainCam because it reads _bgCam. Its fog color also replaces the
        // grade tint that ChangeMenuColors set above.
        enableDarkmode();

        // The auto-control panel opens only for grade 1 players with assist control configured,
        // and only while chkAutoControl is still 0. uacClose sets it to 1, so the panel does not
        // open again once it has been closed.
        if (playerParameter._currentGrade == 1 && SaveData.GetInt("chkAutoControl") == 0 && config._usingAssistControl)
        {
            _usingAIcontrolPanel.PlayForward();
        }

    }

    private void checkAchieve()
    {
        // Two counts from checkPlayableClass, for true and false, are each compared with a lower
        // threshold and an exact top value. A true count of 30 therefore unlocks both 16 and 18,
        // and a false count of 120 unlocks both 15 and 17.
        var gradeCheckPlus = playerParameter.checkPlayableClass(true);
        var gradeCheckMinus = playerParameter.checkPlayableClass(false);
        if (gradeCheckPlus >= 27)SteamAchievements.UnlockAchievement("ACHIEVEMENT_16");
        if (gradeCheckPlus == 30) SteamAchievements.UnlockAchievement("ACHIEVEMENT_18");
        if (gradeCheckMinus >= 108) SteamAchievements.UnlockAchievement("ACHIEVEMENT_15");
        if (gradeCheckMinus == 120) SteamAchievements.UnlockAchievement("ACHIEVEMENT_17");

        // noAch becomes true if any of achievements 01 to 18 is locked or cannot be read.
        // i.ToString("d2") pads to two digits, so i = 5 asks for ACHIEVEMENT_05.
        var noAch = false; bool achBool;
        for (int i = 1; i <= 18; i++)
        {
            bool result = SteamAchievements.GetAchievement("ACHIEVEMENT_" + i.ToString("d2"), out achBool);
            if (result && achBool == false)
            {
                noAch = true;
            }
            else if (result == false)
            {
                noAch = true;
            }
        }

        // ACHIEVEMENT_20 unlocks only when all eighteen reads succeed and each reports unlocked.
        if(!noAch) SteamAchievements.UnlockAchievement("ACHIEVEMENT_20");
    }

    /// <summary>
    /// Recomputes the grade from current money and starts at most one popup through an else-if
    /// chain. It then writes the info label, stores the uncapped and capped grades and unlocks
    /// grade achievements. With no yield before its end it completes in the calling frame. Start
    /// runs it once, and the debug money keys run it again.
    /// </summary>
    private IEnumerator lvupAndSecretCheck()
    {
        // MoneyCalculation(g) is the money needed to leave grade g. Example: grade 1 with $40000.
        // 3500 is at most 40000, so the loop runs; 31500 is at most 40000, so it reaches grade 3;
        // 122500 is more than 40000, so it stops. _proGrade ends at 3 and _result at 122500.
        int _proGrade = ModPlayerParameter._modGrade;
        var _result = MoneyCalculation(_proGrade);
        // The grade only rises here. If money is below the current threshold, _proGrade keeps the
        // stored value and _result stays that threshold for the percentage below.
        if (_result <= playerParameter._currentMoney)
        {
            do
            {
                _proGrade++;
                _result = MoneyCalculation(_proGrade);
            } while (_result <= playerParameter._currentMoney);

            // Above grade 10 the custom clone is filled with a composed message before its window
            // opens. At 10 or below, the prefab popup with its own text is shown instead.
            if (_proGrade > 10)
            {
                _lvlUpCustom.GetComponent<UILabel>().text = "[000000]Artist grade has been upgraded to " + _proGrade + "-" + GetRankCode(_proGrade) + "[000000]. " + "\n" +
                                                            "Congratulations, " + playerParameter._networkName + ".[-]";
                StartCoroutine(ModGradeWindow());
            }
            else
            {
                StartCoroutine(VanillaGradeWindow());
            }
        }
        else if (_proGrade > 1 && SaveData.GetInt("RGP") == 0)
        {
            if (config._isGameSaving)
            {
                SaveData.SetInt("RGP",1);
            }
            StartCoroutine(RGPWindow());
        }
        else if (SaveData.GetInt("secret01") == 0 && playerParameter.checkSecretParts01())
        {
            StartCoroutine(Secret1Window());
        }
        else if (SaveData.GetInt("secret02") == 0 && playerParameter.checkSecretParts02())
        {
            StartCoroutine(Secret2Window());
        }
        else if (SaveData.GetInt("secret03") == 0 && ModPlayerParameter.checkSecretParts03())
        {
            StartCoroutine(Secret3Window());
        }
        else if (SaveData.GetInt("exrace") == 0 && playerParameter.checkExrace())
        {
            StartCoroutine(ExRaceWindow());
        }

        // _reMoney is the lower end of the current grade's band. MoneyPercentage(g) equals
        // MoneyCalculation(g - 1) up to grade 10; for example, MoneyPercentage(3) = 31500 =
        // MoneyCalculation(2). Grade 1 has no band below it, so 0 is used.
        int _reMoney;
        if (_proGrade == 1)
        {
            _reMoney = 0;
        }
        else
        {
            _reMoney = MoneyPercentage(_proGrade);
        }

        // Progress through the current band as a percentage. For the example above, (40000 -
        // 31500) / (122500 - 31500) * 100 is about 9.3, which f0 shows as 9%. The cast applies to
        // the numerator, so the division is done in floating point and is not truncated.
        float _rePrice = (float)(playerParameter._currentMoney - _reMoney) / (_result - _reMoney) * 100;

        if (config._trialMode == false)
        {
            // Negative grades show the last rank entry and the capital with no percentage.
            if (_proGrade <= -1)
            {
                _playerInfomationLabel.text = "[ARTIST GRADE]   " + _playerRankCodes[_playerRankCodes.Length - 1] + "\n" +
                                              "[CAPITAL]   $" + playerParameter._currentMoney;
            }
            else
            {
                // The [000000] and [-] tags are UILabel color markup. GetRankCode adds its own
                // color tag in front of the rank name.
                _playerInfomationLabel.text = "[000000]" + "[ARTIST GRADE]   |   " + _proGrade + "-" + GetRankCode(_proGrade) + "[000000]" + "\n" +
                                              "[CAPITAL]                |   $" + playerParameter._currentMoney + " ( " + _rePrice.ToString("f0") + "% )[-]";
            }
        }
        else
        {
            // Trial mode shows rank entry 0 and hides the capital.
            _playerInfomationLabel.text = "[000000]" + "[ARTIST GRADE] " + _playerRankCodes[0] +
                                          "     [CAPITAL] $-----";
        }

        // Grade 1 players cannot press the grand prix button unless debug mode is on. Nothing here
        // re-enables it once the grade rises during this visit.
        if (_proGrade == 1)
        {
            if (config._usingDebug == false)
                _grandprixBtn.isEnabled = false;
        }

        // _modGrade keeps the uncapped grade while _currentGrade is capped at 10; grade 23 stores
        // 23 and 10. Later steps and other screens read whichever of the two they need.
        ModPlayerParameter._modGrade = _proGrade;

        if (_proGrade < 10)
        {
            playerParameter._currentGrade = _proGrade;
        }
        else
        {
            playerParameter._currentGrade = 10;
        }

        // Recolors the stage for the grade just worked out.
        ChangeMenuColors();

        // Each tier also unlocks every lower tier's achievement, so skipping grades still grants
        // all of them. Either grade field reaching the tier is enough.
        if (playerParameter._currentGrade >= 10 || ModPlayerParameter._modGrade >= 10 )
        {
            SteamAchievements.UnlockAchievement("ACHIEVEMENT_06");
            SteamAchievements.UnlockAchievement("ACHIEVEMENT_05");
            SteamAchievements.UnlockAchievement("ACHIEVEMENT_04");
        }
        else if (playerParameter._currentGrade >= 7 || ModPlayerParameter._modGrade >= 7)
        {
            SteamAchievements.UnlockAchievement("ACHIEVEMENT_04");
            SteamAchievements.UnlockAchievement("ACHIEVEMENT_05");
        }
        else if (playerParameter._currentGrade >= 4 || ModPlayerParameter._modGrade >= 4)
        {
            SteamAchievements.UnlockAchievement("ACHIEVEMENT_04");    
        }
        // Called after _modGrade has been updated above.
        ModSaveData.SaveExtraGrades();
        yield break;
    }

    void firstTimeLock()
    {
        // Disables the first three main buttons only while money is exactly 0 and debug mode is
        // off. Buttons are never re-enabled here.
        if (playerParameter._currentMoney == 0 && config._usingDebug == false)
        {
            _mainBtns[0].isEnabled = false;
            _mainBtns[1].isEnabled = false;
            _mainBtns[2].isEnabled = false;
        }
    }

    public void uacSSAenable()
    {
        // Uses column 4 of presets.firstMachinePlus, with row 0 for the main machine parts and row
        // 1 for the sub. The builders keep their loaded codes until the next swap or scene load.
        playerParameter._partsCodeMain = presets.firstMachinePlus[0, 4];
        playerParameter._partsCodeSub = presets.firstMachinePlus[1, 4];
    }

    public void uacSSAclose()
    {
        // Moves the auto-control panel from the first page to the second. Applying the preset is a
        // separate call, uacSSAenable.
        _usingAIcontrolSSA.SetActive(false);
        _usingAIcontrolAFA.SetActive(true);
    }

    public void uacAFAenable()
    {
        // Both hands get the same weapon code: row 0, column 2 for the main loadout and row 1,
        // column 2 for the sub.
        playerParameter._wepLCodeMain = presets.firstMachinePlus[0, 2];
        playerParameter._wepRCodeMain = presets.firstMachinePlus[0, 2];
        playerParameter._wepLCodeSub = presets.firstMachinePlus[1, 2];
        playerParameter._wepRCodeSub = presets.firstMachinePlus[1, 2];
    }

    public void uacAFAclose()
    {
        // Last page of the step-by-step path. uacClose then saves and hides the panel.
        _usingAIcontrolAFA.SetActive(false);
        _usingAIcontrolAnno.SetActive(true);
        StartCoroutine(uacClose());
    }

    public void uacSSAandAFA()
    {
        // One-click path that applies both presets and jumps straight to the announcement page.
        uacSSAenable();
        uacAFAenable();
        _usingAIcontrol.SetActive(false);
        _usingAIcontrolAnno.SetActive(true);
        StartCoroutine(uacClose());
    }

    IEnumerator uacClose()
    {
        // Writing chkAutoControl = 1 stops Start from opening the panel again. The machine is
        // saved before the four-second wait, so the change is kept even if the scene changes
        // during it.
        SaveData.SetInt("chkAutoControl",1);
        playerParameter.saveLastPlayerMachine();
        yield return new WaitForSeconds(4f);
        _usingAIcontrolPanel.PlayReverse();
    }

    private void Update()
    {
        // Rewritten every frame, so any text set elsewhere is replaced on the next frame.
        _versionLabel.text = ModPartManagment.SetGameVersionMenu();

        // Starts only one swap coroutine at a time. changeMachineMainSub clears the flag when it
        // ends, so a new cycle starts on the next frame. That gives a swap roughly every ten
        // seconds, plus any time spent waiting on a freeze.
        if (!_runningMachineChange)
        {
            _runningMachineChange = true;
            StartCoroutine(changeMachineMainSub());
        }

        // The name follows _currentlyShowMain, not what the builders have finished drawing, so it
        // changes as soon as the flag flips.
        if (_currentlyShowMain)
        {
            _singleRaceMachineName.text = "[MAIN] " + playerParameter._machineNameMain;
        }
        else
        {
            _singleRaceMachineName.text = "[SUB] " + playerParameter._machineNameSub;
        }

        // Shown weight is the body weight from machineStatus plus both weapon weights from
        // playerParameter.
        var weightString = "WEIGHT " + (_status._currentWeight + playerParameter._wWeightL + playerParameter._wWeightR);
        _singleRaceMachineWeight.text = weightString;

        // The loading indicator shows only while controls are frozen and the _svPanel tween has
        // fully faded in.
        if (commonVariables._fleezeControl > 0 && _svPanel.value >= 1.0f)
        {
            _loadingObj.SetActive(true);
        }
        else
        {
            _loadingObj.SetActive(false);
        }

        // Debug keys only. Each money key adds to capital and reruns lvupAndSecretCheck, so the
        // label, grade, colors and popups update straight away.
        if (config._usingDebug)
        {
            if (Input.GetKeyDown(KeyCode.F4) && Input.GetKey(KeyCode.LeftControl))
            {
                // Ctrl+F4 wipes player data and writes a plain label from the reset values. It
                // indexes the rank table with _currentGrade, so that grade must be 0 to 10.
                playerParameter.deletePlayerData();
                _playerInfomationLabel.text = "[ARTIST GRADE] " + _playerRankCodes[playerParameter._currentGrade] +
                          "   [CAPITAL] $" + playerParameter._currentMoney +" (0%)";
            }

            // Shift+F5 drops back to grade 1 with $100. On the rerun 100 is below 3500, so the
            // grade stays 1 and the label shows about 3%.
            if (Input.GetKeyDown(KeyCode.F5) && Input.GetKey(KeyCode.LeftShift))
            {
                playerParameter._currentMoney = 100;
                ModPlayerParameter._modGrade = 1;
                playerParameter._currentGrade = 1;
                
                StartCoroutine(lvupAndSecretCheck());
            }

            if (Input.GetKeyDown(KeyCode.F5) && Input.GetKey(KeyCode.LeftControl))
            {
                playerParameter._currentMoney += 100;
                StartCoroutine(lvupAndSecretCheck());
            }

            if (Input.GetKeyDown(KeyCode.F6) && Input.GetKey(KeyCode.LeftControl))
            {
                playerParameter._currentMoney += 1000;
                StartCoroutine(lvupAndSecretCheck());
            }

            if (Input.GetKeyDown(KeyCode.F7) && Input.GetKey(KeyCode.LeftControl))
            {
                playerParameter._currentMoney += 10000;
                StartCoroutine(lvupAndSecretCheck());
            }

            if (Input.GetKeyDown(KeyCode.F8) && Input.GetKey(KeyCode.LeftControl))
            {
                playerParameter._currentMoney += 100000;
                StartCoroutine(lvupAndSecretCheck());
            }

            // 6051500 equals MoneyCalculation(10), which is 1000 × 3500 + 729 × 3500. From $0 one
            // press is enough to reach grade 10.
            if (Input.GetKeyDown(KeyCode.F9) && Input.GetKey(KeyCode.LeftControl))
            {
                playerParameter._currentMoney += 6051500;
                StartCoroutine(lvupAndSecretCheck());
            }

            // F1 and F2 change rating by 100 in either direction and need no modifier key.
            if (Input.GetKeyDown(KeyCode.F1))
            {
                playerParameter._currentRating += 100;
                Debug.Log("Set Rating: " + playerParameter._currentRating);
            }

            if (Input.GetKeyDown(KeyCode.F2))
            {
                playerParameter._currentRating -= 100;
                Debug.Log("Set Rating: " + playerParameter._currentRating);
            }

            if (Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.F10))
            {
                // Ctrl+F10 turns config._alwaysSpVoice on. No key here turns it off.
                config._alwaysSpVoice = true;
            }
            
        }

    }

    private IEnumerator changeMachineMainSub()
    {
        // Waits ten seconds first. If controls are frozen or a loading screen is showing, it skips
        // the swap and only clears the running flag, so the next cycle tries again.
        yield return new WaitForSeconds(10.0f);
        if (commonVariables._fleezeControl <= 0 && commonVariables._isShowLoading == false)
        {
            // Flips first, then loads the codes for the new side into all three builders and the
            // color data, so body, weapons and color always come from the same loadout.
            _currentlyShowMain = !_currentlyShowMain;
            if (_currentlyShowMain)
            {
                _buildMachine._partsCode = playerParameter._partsCodeMain;
                _buildData._colorCode = playerParameter._colorMain;
                _buildLwep._partsCode = playerParameter._wepLCodeMain;
                _buildRwep._partsCode = playerParameter._wepRCodeMain;
            }
            else
            {
                _buildMachine._partsCode = playerParameter._partsCodeSub;
                _buildData._colorCode = playerParameter._colorSub;
                _buildLwep._partsCode = playerParameter._wepLCodeSub;
                _buildRwep._partsCode = playerParameter._wepRCodeSub;
            }

            // The current model is exploded, then all three builders are flagged to rebuild from
            // the codes just set.
            _exploder.Explode();
            _buildMachine._rebuildSw = true;
            _buildLwep._rebuildSw = true;
            _buildRwep._rebuildSw = true;
            // Repaint mode stays on while the freeze lasts and for one more second after it ends.
            commonVariables._alwaysRepaintMode = true;
            // Polls once per frame while _fleezeControl is above zero.
            while (commonVariables._fleezeControl > 0)
            {
                yield return null;
            }
            yield return new WaitForSeconds(1f);
            commonVariables._alwaysRepaintMode = false;
        }
        // Runs whether or not a swap happened, which lets Update start the next cycle.
        _runningMachineChange = false;
    }

    public void currentlyShowedMain()
    {
        // Sets the flag only and does not reload the builders. The next swap flips from this
        // value, so marking main makes that swap load the sub loadout.
        _currentlyShowMain = true;
    }

    public void currentlyShowedSub()
    {
        _currentlyShowMain = false;
    }

    public void titleBtn00over()
    {
        // Button 0 uses cursor 6 and box 6 with text 0. Buttons 1 to 6 use cursor and box k - 1
        // with text k. Each over handler hides every title cursor first so only one shows, then
        // plays hover sound 3.
        resetTitleCursor();
        _titleMenuCursors[6].SetActive(true);
        _descriptionLabels[6].text = _descriptionTexts[0];
        _descriptionBoxes[6].SetActive(true);
        SoundManager.Instance.PlaySE(3);
    }

    public void titleBtn00out()
    {
        // Each out handler hides every cursor but only its own box, so a box opened by a different
        // handler stays up.
        resetTitleCursor();
        _descriptionBoxes[6].SetActive(false);
    }

    public void titleBtn01over()
    {
        resetTitleCursor();
        _titleMenuCursors[0].SetActive(true);
        _descriptionLabels[0].text = _descriptionTexts[1];
        _descriptionBoxes[0].SetActive(true);
        SoundManager.Instance.PlaySE(3);
    }

    public void titleBtn01out()
    {
        resetTitleCursor();
        _descriptionBoxes[0].SetActive(false);
    }

    public void titleBtn02over()
    {
        resetTitleCursor();
        _titleMenuCursors[1].SetActive(true);
        _descriptionLabels[1].text = _descriptionTexts[2];
        _descriptionBoxes[1].SetActive(true);
        SoundManager.Instance.PlaySE(3);
    }

    public void titleBtn02out()
    {
        resetTitleCursor();
        _descriptionBoxes[1].SetActive(false);
    }

    public void titleBtn03over()
    {
        resetTitleCursor();
        _titleMenuCursors[2].SetActive(true);
        _descriptionLabels[2].text = _descriptionTexts[3];
        _descriptionBoxes[2].SetActive(true);
        SoundManager.Instance.PlaySE(3);
    }

    public void titleBtn03out()
    {
        resetTitleCursor();
        _descriptionBoxes[2].SetActive(false);
    }

    public void titleBtn04over()
    {
        resetTitleCursor();
        _titleMenuCursors[3].SetActive(true);
        _descriptionLabels[3].text = _descriptionTexts[4];
        _descriptionBoxes[3].SetActive(true);
        SoundManager.Instance.PlaySE(3);
    }

    public void titleBtn04out()
    {
        resetTitleCursor();
        _descriptionBoxes[3].SetActive(false);
    }

    public void titleBtn05over()
    {
        resetTitleCursor();
        _titleMenuCursors[4].SetActive(true);
        _descriptionLabels[4].text = _descriptionTexts[5];
        _descriptionBoxes[4].SetActive(true);
        SoundManager.Instance.PlaySE(3);
    }

    public void titleBtn05out()
    {
        resetTitleCursor();
        _descriptionBoxes[4].SetActive(false);
    }

    public void titleBtn06over()
    {
        resetTitleCursor();
        _titleMenuCursors[5].SetActive(true);
        _descriptionLabels[5].text = _descriptionTexts[6];
        _descriptionBoxes[5].SetActive(true);
        SoundManager.Instance.PlaySE(3);
    }

    public void titleBtn06out()
    {
        resetTitleCursor();
        _descriptionBoxes[5].SetActive(false);
    }

    private void resetTitleCursor()
    {
        // Shared by every title handler, so a cursor left on by a missed out event is cleared on
        // the next hover.
        for (var i = 0; i < _titleMenuCursors.Length; i++)
        {
            _titleMenuCursors[i].SetActive(false);
        }
    }
    public void garageBtn00over()
    {
        // Garage button k uses cursor k, box k + 1 and text k + 6. Boxes are shared with other
        // menus; garage 0 and title 2 both use box 1.
        garageTitleCursor();
        _garageMenuCursors[0].SetActive(true);
        _descriptionLabels[1].text = _descriptionTexts[6];
        _descriptionBoxes[1].SetActive(true);
        SoundManager.Instance.PlaySE(3);
    }

    public void garageBtn00out()
    {
        garageTitleCursor();
        _descriptionBoxes[1].SetActive(false);
    }
    public void garageBtn01over()
    {
        garageTitleCursor();
        _garageMenuCursors[1].SetActive(true);
        _descriptionLabels[2].text = _descriptionTexts[7];
        _descriptionBoxes[2].SetActive(true);
        SoundManager.Instance.PlaySE(3);
    }

    public void garageBtn01out()
    {
        garageTitleCursor();
        _descriptionBoxes[2].SetActive(false);
    }
    public void garageBtn02over()
    {
        garageTitleCursor();
        _garageMenuCursors[2].SetActive(true);
        _descriptionLabels[3].text = _descriptionTexts[8];
        _descriptionBoxes[3].SetActive(true);
        SoundManager.Instance.PlaySE(3);
    }

    public void garageBtn02out()
    {
        garageTitleCursor();
        _descriptionBoxes[3].SetActive(false);
    }

    public void garageBtn03over()
    {
        garageTitleCursor();
        _garageMenuCursors[3].SetActive(true);
        _descriptionLabels[4].text = _descriptionTexts[9];
        _descriptionBoxes[4].SetActive(true);
        SoundManager.Instance.PlaySE(3);
    }

    public void garageBtn03out()
    {
        garageTitleCursor();
        _descriptionBoxes[4].SetActive(false);
    }

    private void garageTitleCursor()
    {
        for (var i = 0; i < _garageMenuCursors.Length; i++)
        {
            _garageMenuCursors[i].SetActive(false);
        }
    }

    public void settingBtn00over()
    {
        // Settings buttons use their own cursor array but the same description boxes. Button k for
        // 0 to 2 uses cursor k, box k + 1 and text k + 10.
        settingTitleCursor();
        _settingMenuCursors[0].SetActive(true);
        _descriptionLabels[1].text = _descriptionTexts[10];
        _descriptionBoxes[1].SetActive(true);
        SoundManager.Instance.PlaySE(3);
    }

    public void settingBtn00out()
    {
        settingTitleCursor();
        _descriptionBoxes[1].SetActive(false);
    }

    public void settingBtn01over()
    {
        settingTitleCursor();
        _settingMenuCursors[1].SetActive(true);
        _descriptionLabels[2].text = _descriptionTexts[11];
        _descriptionBoxes[2].SetActive(true);
        SoundManager.Instance.PlaySE(3);
    }

    public void settingBtn01out()
    {
        settingTitleCursor();
        _descriptionBoxes[2].SetActive(false);
    }

    public void settingBtn02over()
    {
        settingTitleCursor();
        _settingMenuCursors[2].SetActive(true);
        _descriptionLabels[3].text = _descriptionTexts[12];
        _descriptionBoxes[3].SetActive(true);
        SoundManager.Instance.PlaySE(3);
    }

    public void settingBtn02out()
    {
        settingTitleCursor();
        _descriptionBoxes[3].SetActive(false);
    }
    public void settingBtn03over()
    {
        settingTitleCursor();
        _settingMenuCursors[2].SetActive(true);
        _descriptionLabels[3].text = _descriptionTexts[13];
        _descriptionBoxes[3].SetActive(true);
        SoundManager.Instance.PlaySE(3);
    }

    public void settingBtn03out()
    {
        settingTitleCursor();
        _descriptionBoxes[3].SetActive(false);
    }

    public void settingBtn04over()
    {
        settingTitleCursor();
        _settingMenuCursors[3].SetActive(true);
        _descriptionLabels[4].text = _descriptionTexts[12];
        _descriptionBoxes[4].SetActive(true);
        SoundManager.Instance.PlaySE(3);
    }

    public void settingBtn04out()
    {
        settingTitleCursor();
        _descriptionBoxes[4].SetActive(false);
    }

    private void settingTitleCursor()
    {
        for (var i = 0; i < _settingMenuCursors.Length; i++)
        {
            _settingMenuCursors[i].SetActive(false);
        }
    }

    public void showKeyAssign()
    {
        // Loads the key assignment scene on top of the menu. The isLoaded check stops repeated
        // clicks from stacking copies.
        if (!SceneManager.GetSceneByName("keyAssign").isLoaded)
        {
            SceneManager.LoadScene("keyAssign", LoadSceneMode.Additive);
        }
    }

    //single

    public void loadSingleTatk()
    {
        // Fades the title out and single play in. With a mod running it shows the time attack
        // title and description for the language; otherwise it shows a red disabled title with
        // localized text 23.
        _titleTweenAlpha.PlayForward();
        _singlePlayTw.PlayForward();
        if (ModEngine._runningMod)
        {
            _singleTitleLabel.text = "TIME ATTACK MODE";
            _singleTitleLabel.color = new Color(0, 0.83f, 1);
            _singleTitleUnder.text = _singleTitleUnderTatkTexts[config._language];
        }
        else
        {
            _singleTitleLabel.text = "TIME ATTACK DISABLED";
            _singleTitleLabel.color = Color.red;
            _singleTitleUnder.text = ModLocalization.LocalizationEditor(23);
        }
        SoundManager.Instance.PlaySE(0);
    }

    public void loadSingleRaceGp()
    {
        // Marks grand prix so closeSingleMenu tweens the GP overlay.
        _isGP = true;
        _titleTweenAlpha.PlayForward();
        _singlePlayTw.PlayForward();
        _singleTitleLabel.text = "BREAKARTS GRAND PRIX";
        _singleTitleLabel.color = new Color(0, 0.83f, 1);
        _singleTitleUnder.text = _singleTitleUnderGpRaceTexts[config._language];
        SoundManager.Instance.PlaySE(0);
    }

    public void loadSingleRaceUr()
    {
        // Does not change _isGP. closeSingleMenu clears it.
        _titleTweenAlpha.PlayForward();
        _singlePlayTw.PlayForward();
        _singleTitleLabel.text = "QUICK RACE MODE";
        _singleTitleLabel.color = new Color(0,0.83f,1);
        _singleTitleUnder.text = _singleTitleUnderRaceTexts[config._language];
        SoundManager.Instance.PlaySE(0);
    }

    public void closeSingleMenu()
    {
        // Chooses the GP or QR overlay from _isGP and plays its tweens forward, then clears the
        // flag and fades the title back in. Both overlays are built in MenuButtonsEditor, so this
        // must not run before Start.
        if(_isGP)
        {
            _GPSelectUITW.PlayForward();
            _GPSelectUI.GetComponent<TweenPosition>().PlayForward();
        }
        else
        {
            _QRSelectUITW.PlayForward();
            _QRSelectUI.GetComponent<TweenPosition>().PlayForward();
        }
        _isGP = false;
        _titleTweenAlpha.PlayReverse();
        SoundManager.Instance.PlaySE(2);
    }

    private void refreshMydata()
    {
        // Loads stored achievement data before the labels are filled. Speed and design time are
        // rounded to whole numbers by f0, and time gets an m suffix.
        playerParameter.loadAcvData();
        _mydataBreak.text = playerParameter._acvBreakCount.ToString();
        _mydataSpeed.text = playerParameter._acvMaxSpeed.ToString("f0");
        _mydataTimepast.text = playerParameter._acvDesignPastTime.ToString("f0") + "m";
    }

    public void trialMesClose()
    {
        _trialMes.SetActive(false);
    }

    public void trialJumpGoodspage()
    {
        // Opens an external page in the system browser.
        Application.OpenURL("https://goods-store.example/");
    }

    public void garageMvDesign()
    {
        // Both scene jumps store the target name in commonVariables._loadSceneName and then load
        // the loading scene rather than the target directly.
        SoundManager.Instance.PlaySE(1);
        commonVariables._loadSceneName = "machineBuilder";
        SceneManager.LoadScene("loading");
    }

    public void onlineMultiPlay()
    {
        SoundManager.Instance.PlaySE(1);
        commonVariables._loadSceneName = "omLobby";
        SceneManager.LoadScene("loading");
    }

    public void endGame()
    {
        // Ends the application.
        Application.Quit();
    }

    public void selectSE()
    {
        // Sound effect indexes as used across this class: 3 on hover, 0 on decide, 2 on cancel and
        // 1 on scene jumps.
        SoundManager.Instance.PlaySE(3);
    }

    public void decideSE()
    {
        SoundManager.Instance.PlaySE(0);
    }

    public void canselSE()
    {
        SoundManager.Instance.PlaySE(2);
    }

    public void decideLargeSE()
    {
        SoundManager.Instance.PlaySE(1);
    }

    // mod

    string GetRankCode(int playergrade)
    {
        // Grades 1 to 10 use color index grade - 1 and the rank entry at the grade, so grade 3
        // gives color 2 and entry 3. Grades 11 to 99 take the tens digit t, use color t - 1 and
        // entry 10 + t, and add entry 20 + ones unless the grade is a multiple of ten. Grade 23
        // gives color 1 with entries 12 and 23; grade 40 gives color 3 and entry 14 only. From 100
        // up it uses color 9 and entry 20.
        string _lvCode;
        if (playergrade <= 10)
        {
            _lvCode = "[" + ModEngine._ModRankColors[playergrade - 1] + "]" + _playerRankCodes[playergrade];
        }
        else if (playergrade <= 99)
        {
            if (playergrade % 10 == 0)
            {
                _lvCode = "[" + ModEngine._ModRankColors[(playergrade / 10) - 1] + "]" + _playerRankCodes[10 + (playergrade / 10)];
            }
            else
            {
                _lvCode = "[" + ModEngine._ModRankColors[(playergrade / 10) - 1] + "]" + _playerRankCodes[10 + (playergrade / 10)] + " " + _playerRankCodes[20 + (playergrade % 10)];
            }
        }
        else
        {
            _lvCode = "[" + ModEngine._ModRankColors[9] + "]" + _playerRankCodes[20];
        }

        return _lvCode;
    }

    int MoneyCalculation(int grade)
    {
        // Up to grade 10 the exit threshold is 3500 × (g³ + (g - 1)³). Grade 1 needs 3500, grade 2
        // needs 31500, grade 3 needs 122500 and grade 10 needs 6051500. Above 10 it switches to
        // the linear steps in GradeCapital.
        int resultGrade;
        if (grade <= 10)
        {
            resultGrade = (grade * grade * grade * 3500) + Mathf.RoundToInt(Mathf.Pow((grade - 1), 3) * 3500);            
        }
        else
        {
            resultGrade = GradeCapital(grade);
        }

        return resultGrade;
    }

    int MoneyPercentage(int grade)
    {
        // The lower end of grade g's band is 3500 × ((g - 1)³ + (g - 2)³), which is
        // MoneyCalculation(g - 1); grade 2 gives 3500 and grade 3 gives 31500. Above 10 it calls
        // GradeCapital with an offset of 1, which for grades 12 and up equals GradeCapital(g - 1).
        // Grade 1 would give -3500, but lvupAndSecretCheck uses 0 for it instead.
        int resultGrade;
        if (grade <= 10)
        {
            resultGrade = Mathf.RoundToInt((Mathf.Pow((grade - 1), 3) * 3500) + (Mathf.Pow((grade - 2), 3) * 3500));
        }
        else
        {
            resultGrade = GradeCapital(grade, 1);
        }

        return resultGrade;
    }

    IEnumerator ModGradeWindow()
    {
        // Each popup coroutine follows the same pattern. It returns at once if another popup is
        // up, raises the shared flag, fades the widget in and shows its object. After four seconds
        // it fades out, waits half a second for the fade before hiding the object, and then clears
        // the flag.
        if (_lvlupBoxActive)
            yield break;
        _lvlupBoxActive = true;
        _lvWidgetTw.PlayForward();
        _lvlUpCustom.SetActive(true);
        yield return new WaitForSeconds(4);
        _lvWidgetTw.PlayReverse();
        yield return new WaitForSeconds(0.5f);
        _lvlUpCustom.SetActive(false);
        _lvlupBoxActive = false;
    }

    IEnumerator VanillaGradeWindow()
    {
        if (_lvlupBoxActive)
            yield break;
        _lvlupBoxActive = true;
        _lvWidgetTw.PlayForward();
        _lvLvuObj.SetActive(true);
        yield return new WaitForSeconds(4);
        _lvWidgetTw.PlayReverse();
        yield return new WaitForSeconds(0.5f);
        _lvLvuObj.SetActive(false);
        _lvlupBoxActive = false;
    }

    IEnumerator RGPWindow()
    {
        if (_lvlupBoxActive)
            yield break;
        _lvlupBoxActive = true;
        _lvWidgetTw.PlayForward();
        _lvEarnGP.SetActive(true);
        yield return new WaitForSeconds(4);
        _lvWidgetTw.PlayReverse();
        yield return new WaitForSeconds(0.5f);
        _lvEarnGP.SetActive(false);
        _lvlupBoxActive = false;
    }

    IEnumerator Secret1Window()
    {
        if (_lvlupBoxActive)
            yield break;
        _lvlupBoxActive = true;
        _lvWidgetTw.PlayForward();
        _lvSecret01Obj.SetActive(true);
        yield return new WaitForSeconds(4);
        _lvWidgetTw.PlayReverse();
        yield return new WaitForSeconds(0.5f);
        _lvSecret01Obj.SetActive(false);
        _lvlupBoxActive = false;
    }

    IEnumerator Secret2Window()
    {
        if (_lvlupBoxActive)
            yield break;
        _lvlupBoxActive = true;
        _lvWidgetTw.PlayForward();
        _lvSecret02Obj.SetActive(true);
        yield return new WaitForSeconds(4);
        _lvWidgetTw.PlayReverse();
        yield return new WaitForSeconds(0.5f);
        _lvSecret02Obj.SetActive(false);
        _lvlupBoxActive = false;
    }

    IEnumerator ExRaceWindow()
    {
        if (_lvlupBoxActive)
            yield break;
        _lvlupBoxActive = true;
        _lvWidgetTw.PlayForward();
        _lvExrace.SetActive(true);
        yield return new WaitForSeconds(4);
        _lvWidgetTw.PlayReverse();
        yield return new WaitForSeconds(0.5f);
        _lvExrace.SetActive(false);
        _lvlupBoxActive = false;
    }

    int GradeCapital(int grade, int percentage = 0)
    {
        // Linear above grade 10: (g - 10 - percentage) × 3000000 + 3025750. Grade 12 gives
        // 9025750. With percentage 1, grade 12 gives 6025750, which is grade 11's threshold.
        var resultGrade = ((grade - 10 - percentage) * 3000000) + 3025750;
        return resultGrade;
    }

    void ChangeMenuColors()
    {
        // Cached here for SelectMainCam and ResetMainCam. Start runs this twice before either can
        // be called.
        _mainPointLight = GameObject.Find("Directional Light").GetComponent<Light>();
        int tempColor;
        // Picks a color slot from the uncapped grade. Grade 7 gives 6 and grade 45 gives 3.
        // Anything above 9 is held at 9, so grade 150 gives 14 and then 9.
        if (ModPlayerParameter._modGrade <= 10)
        {
            tempColor = ModPlayerParameter._modGrade - 1;
        }
        else
        {
            tempColor = ModPlayerParameter._modGrade / 10 - 1;
        }

        if (tempColor > 9)
            tempColor = 9;

        Color newcolor;
        // The rank colors are read as hex with # added in front. If parsing fails, the whole
        // recolor is skipped and the stage keeps its current look.
        if (ColorUtility.TryParseHtmlString("#" + ModEngine._ModRankColors[tempColor], out newcolor))
        {
            // Outside dark mode, the four background materials and the fog get random tints around
            // the rank color, so each call looks slightly different. Channel values above 1 are
            // passed to the colors as they are.
            if (!ModEngine._enableDarkMode)
            {
                float newIntensity = 0.3f;

                //Boundary
                GameObject.Find("daiza/onlineBg").GetComponent<MeshRenderer>().materials[0].color = new Color(1f + (newcolor.r * Random.Range(0.3f, 0.7f)), 1f + (newcolor.g * Random.Range(0.3f, 0.7f)), 1f + (newcolor.b * Random.Range(0.3f, 0.7f)));
                GameObject.Find("daiza/onlineBg").GetComponent<MeshRenderer>().materials[1].color = new Color(1f + (newcolor.r * Random.Range(0.3f, 0.7f)), 1f + (newcolor.g * Random.Range(0.3f, 0.7f)), 1f + (newcolor.b * Random.Range(0.3f, 0.7f)));
                GameObject.Find("daiza/onlineBg").GetComponent<MeshRenderer>().materials[2].color = new Color(0.7f - (newcolor.r * Random.Range(0.0f, 1.0f)), 0.7f - (newcolor.g * Random.Range(0.0f, 1.0f)), 0.7f - (newcolor.b * Random.Range(0.0f, 1.0f)));
                GameObject.Find("daiza/onlineBg").GetComponent<MeshRenderer>().materials[3].color = new Color(0.5f - (newcolor.r * Random.Range(0.0f, 1.0f)), 0.5f - (newcolor.g * Random.Range(0.0f, 1.0f)), 0.5f - (newcolor.b * Random.Range(0.0f, 1.0f)));

                RenderSettings.fogEndDistance = 45f;
                RenderSettings.fogColor = new Color(1f + (newcolor.r * newIntensity), 1f + (newcolor.g * newIntensity), 1f + (newcolor.b * newIntensity));
            }

            // Every background material is switched to transparent blending. On the Standard
            // shader, setting _Mode alone does not change rendering at runtime, so the blend
            // factors, depth write, alpha keywords and the 3000 render queue are set by hand.
            Material[] clouds = GameObject.Find("daiza/onlineBg").GetComponent<MeshRenderer>().materials;

            for (int i = 0; i < clouds.Length; i++)
            {
                // The cloud tint is the rank color at 80% with half alpha, and the emission uses
                // the same 80% color without alpha.
                Color32 color = new Color(newcolor.r * 0.8f, newcolor.g * 0.8f, newcolor.b * 0.8f, 0.5f);
                clouds[i].shader = ModPartManagment._shaderLibrary[0];
                clouds[i].SetFloat("_Mode", 3);
                clouds[i].SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
                clouds[i].SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
                clouds[i].SetInt("_ZWrite", 1);
                clouds[i].DisableKeyword("_ALPHATEST_ON");
                clouds[i].EnableKeyword("_ALPHABLEND_ON");
                clouds[i].DisableKeyword("_ALPHAPREMULTIPLY_ON");
                clouds[i].renderQueue = 3000;
                clouds[i].SetFloat("_Metallic", 0.7f);
                clouds[i].SetFloat("_Glossiness", 1.0f);
                clouds[i].SetFloat("_SpecularHighlights", 1f);
                clouds[i].SetFloat("_GlossyReflections", 1f);
                clouds[i].color = color;
                clouds[i].EnableKeyword("_EMISSION");
                clouds[i].SetColor("_EmissionColor", new Color(newcolor.r * 0.8f, newcolor.g * 0.8f, newcolor.b * 0.8f));
            }

            // Donut

            Material donut = new Material(Shader.Find("Standard"));
            // One new material is shared by both donut layers. Its emission runs at 120% of the
            // rank color, so it glows brighter than its base color.
            donut.SetFloat("_Metallic", 0.7f);
            donut.SetFloat("_Glossiness", 1.0f);
            donut.SetFloat("_SpecularHighlights", 0f);
            donut.SetFloat("_GlossyReflections", 0);
            donut.color = new Color(newcolor.r, newcolor.g, newcolor.b);
            donut.EnableKeyword("_EMISSION");
            donut.SetColor("_EmissionColor", new Color(newcolor.r * 1.2f, newcolor.g * 1.2f, newcolor.b * 1.2f));

            // The colorChanger components on both layers are removed before the shared material is
            // assigned to them.
            Destroy(GameObject.Find("daiza/daiza:Layer2").GetComponent<colorChanger>());
            Destroy(GameObject.Find("daiza/daiza:Layer3").GetComponent<colorChanger>());

            GameObject.Find("daiza/daiza:Layer2").GetComponent<MeshRenderer>().material = donut;
            GameObject.Find("daiza/daiza:Layer3").GetComponent<MeshRenderer>().material = donut;

            //Probe

            GameObject probeObj = _mainProbe != null ? _mainProbe : GameObject.Find("Reflection Probe");
            // On Start's calls _mainProbe is still null, so the probe is looked up by name. Later
            // calls from the debug keys use the cached object.
            if (probeObj != null)
            {
                ReflectionProbe probe = probeObj.GetComponent<ReflectionProbe>();
                if (probe != null) probe.enabled = false;
            }

            GameObject.Find("Directional light").GetComponent<Light>().intensity = 0;
        }
    }

    IEnumerator Secret3Window()
    {
        // The guard comes before the Instantiate, so a blocked call creates no object.
        if (_lvlupBoxActive)
            yield break;
        // Each run that passes the guard builds a fresh popup from the secret 2 object. Its
        // UILocalize is dropped so localized text 39, set in code, stays.
        _lvSecret03Obj =
            Instantiate(_lvSecret02Obj, _lvWidgetTw.gameObject.transform);
        Destroy(_lvSecret03Obj.GetComponent<UILocalize>());
        _lvSecret03Obj.GetComponent<UILabel>().text = ModLocalization.LocalizationEditor(39);
        _lvlupBoxActive = true;
        _lvWidgetTw.PlayForward();
        _lvSecret03Obj.SetActive(true);

        yield return new WaitForSeconds(4);
        _lvWidgetTw.PlayReverse();
        yield return new WaitForSeconds(0.5f);
        _lvSecret03Obj.SetActive(false);
        _lvlupBoxActive = false;
    }

    public void openGPselect()
    {
        // Wired onto the title GP button by MenuButtonsEditor in place of its single-play
        // handlers. It slides and fades the GP select overlay in.
        _GPSelectUITWPos.PlayForward();
        _GPSelectUITW.PlayForward();
        SoundManager.Instance.PlaySE(0);
    }
    void MenuButtonsEditor()
    {

        // Builds everything once. The guard stops duplicate overlays and doubled delegates if this
        // is called again.
        if (!_menuButtonsMade)
        {
            // These are scene hierarchy paths. A renamed or missing object makes GameObject.Find
            // return null, and the chained call then throws.
            _singleData = GameObject.Find("UI Root/singlePlay").GetComponent<singleData>();

            UISprite button_Lable = GameObject.Find("UI Root/1stUI/btn01").GetComponent<UISprite>();
            button_Lable.width = 176;
            button_Lable.aspectRatio = 4.4f;
            GameObject
               .Find("UI Root/1stUI/btn01").transform
               .GetChild(0)
               .GetComponent<UILabel>().text = "GRAND PRIX";
            GameObject.Find("UI Root/1stUI/btn01").transform.localPosition = new Vector3(101f, 61.9f);

            UIButton vanillaGP = GameObject.Find("UI Root/1stUI/btn01").GetComponent<UIButton>();
            // Takes the single-play handlers off the title GP button so a click opens the GP
            // select overlay instead. EventDelegate.Remove matches by target and method, so the
            // same component instances are looked up again.
            EventDelegate.Remove(vanillaGP.onClick, GameObject.Find("UI Root/singlePlayUI").GetComponent<TweenAlpha>().PlayForward);
            EventDelegate.Remove(vanillaGP.onClick, GameObject.Find("UI Root/singlePlayUI").GetComponent<TweenPosition>().PlayForward);
            EventDelegate.Remove(vanillaGP.onClick, _singleData.setDefaultGp);
            EventDelegate.Remove(vanillaGP.onClick, loadSingleRaceGp);
            EventDelegate.Add(vanillaGP.onClick, openGPselect);

            // The overlay is a full clone of singlePlayUI, including its tweens and button
            // delegates, which is why single-play handlers are stripped from its buttons below.
            _GPSelectUI = Instantiate(GameObject.Find("UI Root/singlePlayUI"), GameObject.Find("UI Root").transform);
            _GPSelectUI.name = "GPSelect";

            // Destroy takes effect at the end of the frame, so all these child indexes refer to
            // the layout as cloned. Going from the highest index down would keep them valid even
            // if removal were immediate.
            Destroy(_GPSelectUI.transform.GetChild(10).gameObject);
            Destroy(_GPSelectUI.transform.GetChild(9).gameObject);
            Destroy(_GPSelectUI.transform.GetChild(8).gameObject);
            Destroy(_GPSelectUI.transform.GetChild(4).gameObject);
            Destroy(_GPSelectUI.transform.GetChild(3).gameObject);
            Destroy(_GPSelectUI.transform.GetChild(2).gameObject);
            Destroy(_GPSelectUI.transform.GetChild(1).gameObject);
            Destroy(_GPSelectUI.transform.GetChild(0).gameObject);


            GameObject _vanillaBtn = GameObject.Find("UI Root/GPSelect/btn04");
            GameObject _modBtn = GameObject.Find("UI Root/GPSelect/btn05");

            _vanillaBtn.transform.GetChild(0).GetComponent<UILabel>().text = "BREAKARTS GP";
            _modBtn.transform.GetChild(0).GetComponent<UILabel>().text = "REGENESYS GP";

            // UIEventTrigger is added in code to supply hover callbacks. These drive the GP
            // cursors and description boxes 2 and 3.
            _vanillaBtn.AddComponent<UIEventTrigger>();
            UIEventTrigger _vTriggerGP = _vanillaBtn.GetComponent<UIEventTrigger>();
            EventDelegate.Add(_vTriggerGP.onHoverOver, gpSelectBtn00over);
            EventDelegate.Add(_vTriggerGP.onHoverOut, gpSelectBtn00out);

            _modBtn.AddComponent<UIEventTrigger>();
            UIEventTrigger _vTriggerRGP = _modBtn.GetComponent<UIEventTrigger>();
            EventDelegate.Add(_vTriggerRGP.onHoverOver, gpSelectBtn01over);
            EventDelegate.Add(_vTriggerRGP.onHoverOut, gpSelectBtn01out);

            UISprite gpSelectGP_Label = GameObject.Find("UI Root/GPSelect/btn04").GetComponent<UISprite>();
            gpSelectGP_Label.width = 223;
            gpSelectGP_Label.aspectRatio = 5.575f;

            // Strips the single-play back handlers that the clone copied from singlePlayUI.
            UIButton gpselectBack = GameObject.Find("UI Root/GPSelect/btnBack").GetComponent<UIButton>();
            EventDelegate.Remove(gpselectBack.onClick, closeSingleMenu);
            EventDelegate.Remove(gpselectBack.onClick, _singleData.exitSingleMode);
            EventDelegate.Remove(gpselectBack.onClick, GameObject.Find("UI Root/singlePlayUI").GetComponent<TweenAlpha>().PlayReverse);
            EventDelegate.Remove(gpselectBack.onClick, GameObject.Find("UI Root/singlePlayUI").GetComponent<TweenPosition>().PlayReverse);

            _GPSelectUITW = _GPSelectUI.GetComponent<TweenAlpha>();
            _GPSelectUITWPos = _GPSelectUI.GetComponent<TweenPosition>();

            // Cursor objects are cloned from garage cursors 1 to 3 and parented to the overlay, so
            // they fade with it. Index 2 is only used by the QR overlay's RT Assault hover.
            _gpMenuCursors = new GameObject[3];
            _gpMenuCursors[0] = Instantiate(_garageMenuCursors[1], _GPSelectUI.transform);
            _gpMenuCursors[1] = Instantiate(_garageMenuCursors[2], _GPSelectUI.transform);
            _gpMenuCursors[2] = Instantiate(_garageMenuCursors[3], _GPSelectUI.transform);


            // QRSelect
            UIButton vanillaQR = GameObject.Find("UI Root/1stUI/btn02").GetComponent<UIButton>();
            // Same rewiring for the quick race button, whose single-play handlers give way to
            // openQRselect.
            EventDelegate.Remove(vanillaQR.onClick, GameObject.Find("UI Root/singlePlayUI").GetComponent<TweenAlpha>().PlayForward);
            EventDelegate.Remove(vanillaQR.onClick, GameObject.Find("UI Root/singlePlayUI").GetComponent<TweenPosition>().PlayForward);
            EventDelegate.Remove(vanillaQR.onClick, _singleData.setDefaultUr);
            EventDelegate.Remove(vanillaQR.onClick, loadSingleRaceUr);
            EventDelegate.Add(vanillaQR.onClick, openQRselect);

            _QRSelectUI = Instantiate(GameObject.Find("UI Root/singlePlayUI"), GameObject.Find("UI Root").transform);
            _QRSelectUI.name = "QRSelect";

            // Same deferred child removal as for GPSelect, with the same indexes, since both are
            // clones of the same object.
            Destroy(_QRSelectUI.transform.GetChild(10).gameObject);
            Destroy(_QRSelectUI.transform.GetChild(9).gameObject);
            Destroy(_QRSelectUI.transform.GetChild(8).gameObject);
            Destroy(_QRSelectUI.transform.GetChild(4).gameObject);
            Destroy(_QRSelectUI.transform.GetChild(3).gameObject);
            Destroy(_QRSelectUI.transform.GetChild(2).gameObject);
            Destroy(_QRSelectUI.transform.GetChild(1).gameObject);
            Destroy(_QRSelectUI.transform.GetChild(0).gameObject);

            GameObject _vanillaQR = GameObject.Find("UI Root/QRSelect/btn04");
            GameObject _modQR = GameObject.Find("UI Root/QRSelect/btn05");

            _vanillaQR.transform.GetChild(0).GetComponent<UILabel>().text = "BREAKARTS RACES";
            _modQR.transform.GetChild(0).GetComponent<UILabel>().text = "REGENESYS RACES";

            _vanillaQR.AddComponent<UIEventTrigger>();
            UIEventTrigger _vTriggerQR = _vanillaQR.GetComponent<UIEventTrigger>();
            EventDelegate.Add(_vTriggerQR.onHoverOver, qrSelectBtn00over);
            EventDelegate.Add(_vTriggerQR.onHoverOut, qrSelectBtn00out);

            _modQR.AddComponent<UIEventTrigger>();
            UIEventTrigger _vTriggerRQR = _modQR.GetComponent<UIEventTrigger>();
            EventDelegate.Add(_vTriggerRQR.onHoverOver, qrSelectBtn01over);
            EventDelegate.Add(_vTriggerRQR.onHoverOut, qrSelectBtn01out);

            UISprite gpSelectQR_Label = GameObject.Find("UI Root/QRSelect/btn04").GetComponent<UISprite>();
            gpSelectQR_Label.width = 223;
            gpSelectQR_Label.aspectRatio = 5.575f;

            UIButton qrselectBack = GameObject.Find("UI Root/QRSelect/btnBack").GetComponent<UIButton>();
            EventDelegate.Remove(qrselectBack.onClick, closeSingleMenu);
            EventDelegate.Remove(qrselectBack.onClick, _singleData.exitSingleMode);
            EventDelegate.Remove(qrselectBack.onClick, GameObject.Find("UI Root/singlePlayUI").GetComponent<TweenAlpha>().PlayReverse);
            EventDelegate.Remove(qrselectBack.onClick, GameObject.Find("UI Root/singlePlayUI").GetComponent<TweenPosition>().PlayReverse);

            _QRSelectUITW = _QRSelectUI.GetComponent<TweenAlpha>();
            _QRSelectUITWPos = _QRSelectUI.GetComponent<TweenPosition>();

            _qrMenuCursors = new GameObject[3];
            _qrMenuCursors[0] = Instantiate(_garageMenuCursors[1], _QRSelectUI.transform);
            _qrMenuCursors[1] = Instantiate(_garageMenuCursors[2], _QRSelectUI.transform);
            _qrMenuCursors[2] = Instantiate(_garageMenuCursors[3], _QRSelectUI.transform);


            // Each select button is cleared and rebuilt in a fixed order: show single play, set
            // the title and default race data, then hide the select overlay behind it. The first
            // button keeps the standard loaders, while the second uses the mod loaders and the
            // alternate camera.
            UIButton _vanillaGP = _vanillaBtn.GetComponent<UIButton>();
            _vanillaGP.onClick.Clear();
            EventDelegate.Add(_vanillaGP.onClick, GameObject.Find("UI Root/singlePlayUI").GetComponent<TweenAlpha>().PlayForward);
            EventDelegate.Add(_vanillaGP.onClick, GameObject.Find("UI Root/singlePlayUI").GetComponent<TweenPosition>().PlayForward);
            EventDelegate.Add(_vanillaGP.onClick, loadSingleRaceGp);
            EventDelegate.Add(_vanillaGP.onClick, _singleData.setDefaultGp);
            EventDelegate.Add(_vanillaGP.onClick, _GPSelectUITWPos.PlayReverse);
            EventDelegate.Add(_vanillaGP.onClick, _GPSelectUITW.PlayReverse);

            _grandPrixBtn = _modBtn.GetComponent<UIButton>();
            _grandPrixBtn.onClick.Clear();
            EventDelegate.Add(_grandPrixBtn.onClick, GameObject.Find("UI Root/singlePlayUI").GetComponent<TweenAlpha>().PlayForward);
            EventDelegate.Add(_grandPrixBtn.onClick, GameObject.Find("UI Root/singlePlayUI").GetComponent<TweenPosition>().PlayForward);
            EventDelegate.Add(_grandPrixBtn.onClick, loadSingleRaceGpRGN);
            EventDelegate.Add(_grandPrixBtn.onClick, _singleData.setDefaultModGp);
            EventDelegate.Add(_grandPrixBtn.onClick, _GPSelectUITWPos.PlayReverse);
            EventDelegate.Add(_grandPrixBtn.onClick, _GPSelectUITW.PlayReverse);

            UIButton _vanillaQRbtn = _vanillaQR.GetComponent<UIButton>();
            _vanillaQRbtn.onClick.Clear();
            EventDelegate.Add(_vanillaQRbtn.onClick, GameObject.Find("UI Root/singlePlayUI").GetComponent<TweenAlpha>().PlayForward);
            EventDelegate.Add(_vanillaQRbtn.onClick, GameObject.Find("UI Root/singlePlayUI").GetComponent<TweenPosition>().PlayForward);
            EventDelegate.Add(_vanillaQRbtn.onClick, loadSingleRaceUr);
            EventDelegate.Add(_vanillaQRbtn.onClick, _singleData.setDefaultUr);
            EventDelegate.Add(_vanillaQRbtn.onClick, _QRSelectUITWPos.PlayReverse);
            EventDelegate.Add(_vanillaQRbtn.onClick, _QRSelectUITW.PlayReverse);

            _quickRaceBtn = _modQR.GetComponent<UIButton>();
            _quickRaceBtn.onClick.Clear();
            EventDelegate.Add(_quickRaceBtn.onClick, GameObject.Find("UI Root/singlePlayUI").GetComponent<TweenAlpha>().PlayForward);
            EventDelegate.Add(_quickRaceBtn.onClick, GameObject.Find("UI Root/singlePlayUI").GetComponent<TweenPosition>().PlayForward);
            EventDelegate.Add(_quickRaceBtn.onClick, loadSingleRaceUrRGN);
            EventDelegate.Add(_quickRaceBtn.onClick, _singleData.setDefaultModUr);
            EventDelegate.Add(_quickRaceBtn.onClick, _QRSelectUITWPos.PlayReverse);
            EventDelegate.Add(_quickRaceBtn.onClick, _QRSelectUITW.PlayReverse);

            // Backing out of single play no longer reverses the 1stUI tweens from this button.
            // ResetMainCam is added instead, restoring the stage camera and lights after a mod
            // race screen.
            UIButton singleBack = GameObject.Find("UI Root/singlePlayUI/btnBack").GetComponent<UIButton>();
            EventDelegate.Remove(singleBack.onClick, GameObject.Find("UI Root/1stUI").GetComponent<TweenAlpha>().PlayReverse);
            EventDelegate.Remove(singleBack.onClick, GameObject.Find("UI Root/1stUI").GetComponent<TweenPosition>().PlayReverse);

            EventDelegate.Add(singleBack.onClick, ResetMainCam);

            // RT Assault is cloned from the finished mod quick race button and carries that
            // button's components and handlers. Those handlers are swapped for the RT versions,
            // and the clone sits 60 units lower.
            GameObject _rtaGo = Instantiate(_modQR, _QRSelectUI.transform);
            _rtaGo.transform.GetChild(0).GetComponent<UILabel>().text = "RT ASSAULT";
            _rtaGo.transform.localPosition = new Vector3(_rtaGo.transform.localPosition.x, _rtaGo.transform.localPosition.y - 60f);
            _RTAssaultBtn = _rtaGo.GetComponent<UIButton>();

            UIEventTrigger _modTriggerQR = _rtaGo.GetComponent<UIEventTrigger>();
            EventDelegate.Remove(_modTriggerQR.onHoverOver, qrSelectBtn01over);
            EventDelegate.Remove(_modTriggerQR.onHoverOut, qrSelectBtn01out);
            EventDelegate.Add(_modTriggerQR.onHoverOver, qrSelectBtn02over);
            EventDelegate.Add(_modTriggerQR.onHoverOut, qrSelectBtn02out);

            EventDelegate.Remove(_RTAssaultBtn.onClick, loadSingleRaceUrRGN);
            EventDelegate.Remove(_RTAssaultBtn.onClick, _singleData.setDefaultModUr);
            EventDelegate.Add(_RTAssaultBtn.onClick, loadSingleRaceRaRGN);
            EventDelegate.Add(_RTAssaultBtn.onClick, _singleData.setDefaultModRa);

            // Must run last, after the three mod buttons exist, to set their enabled state.
            setRGN();

            _menuButtonsMade = true;
        }

    }

    public void gpSelectBtn00over()
    {
        // The GP and QR select hovers use their own cursors but the shared description boxes 2, 3
        // and 4. Their text is fixed English rather than coming from the language tables.
        gpTitleCursor();
        _gpMenuCursors[0].SetActive(true);
        _descriptionLabels[2].text = "The original BREAKARTS experience.";
        _descriptionBoxes[2].SetActive(true);
        SoundManager.Instance.PlaySE(3);
    }

    public void gpSelectBtn00out()
    {
        gpTitleCursor();
        _descriptionBoxes[2].SetActive(false);
    }
    public void gpSelectBtn01over()
    {
        gpTitleCursor();
        _gpMenuCursors[1].SetActive(true);
        _descriptionLabels[3].text = "A set of races featuring custom machines built by the REGENESYS community.";
        _descriptionBoxes[3].SetActive(true);
        SoundManager.Instance.PlaySE(3);
    }

    public void gpSelectBtn01out()
    {
        gpTitleCursor();
        _descriptionBoxes[3].SetActive(false);
    }

    private void gpTitleCursor()
    {
        for (var i = 0; i < _gpMenuCursors.Length; i++)
        {
            _gpMenuCursors[i].SetActive(false);
        }
    }

    public void openQRselect()
    {
        // Counterpart of openGPselect for the quick race overlay.
        _QRSelectUITWPos.PlayForward();
        _QRSelectUITW.PlayForward();
        SoundManager.Instance.PlaySE(0);
    }

    public void qrSelectBtn00over()
    {
        qrTitleCursor();
        _qrMenuCursors[0].SetActive(true);
        _descriptionLabels[2].text = "The original BREAKARTS experience.";
        _descriptionBoxes[2].SetActive(true);
        SoundManager.Instance.PlaySE(3);
    }

    public void qrSelectBtn00out()
    {
        qrTitleCursor();
        _descriptionBoxes[2].SetActive(false);
    }
    public void qrSelectBtn01over()
    {
        qrTitleCursor();
        _qrMenuCursors[1].SetActive(true);
        _descriptionLabels[3].text = "A set of races featuring custom machines built by the REGENESYS community.";
        _descriptionBoxes[3].SetActive(true);
        SoundManager.Instance.PlaySE(3);
    }

    public void qrSelectBtn01out()
    {
        qrTitleCursor();
        _descriptionBoxes[3].SetActive(false);
    }

    private void qrTitleCursor()
    {
        for (var i = 0; i < _qrMenuCursors.Length; i++)
        {
            _qrMenuCursors[i].SetActive(false);
        }
    }

    public void loadSingleRaceGpRGN()
    {
        // Mod grand prix: sets _isGP, a red title and fixed English text, then switches to the
        // alternate camera. SelectMainCam plays sound 9 before this method's decide sound.
        _isGP = true;
        _titleTweenAlpha.PlayForward();
        _singlePlayTw.PlayForward();
        _singleTitleLabel.text = "REGENESYS GRAND PRIX";
        _singleTitleLabel.color = new Color(1, 0, 0);
        _singleTitleUnder.text = "Race against the top REGENESYS players and their machines.";
        SelectMainCam(1);
        SoundManager.Instance.PlaySE(0);
    }

    public void loadSingleRaceUrRGN()
    {
        // Unlike loadSingleRaceUr, this clears _isGP itself.
        _isGP = false;
        _titleTweenAlpha.PlayForward();
        _singlePlayTw.PlayForward();
        _singleTitleLabel.text = "REGENESYS QUICK RACES";
        _singleTitleLabel.color = new Color(1, 0, 0);
        _singleTitleUnder.text = "A series of races against the highest performing RegeneSYS players.";
        SelectMainCam(1);
        SoundManager.Instance.PlaySE(0);
    }

    void ResetMainCam()
    {
        // Applies the same settings as SelectMainCam(0). The bloom threshold lowered for the
        // alternate camera is left as it is, since that effect lives on the alternate camera.
        _mainCam.SetActive(true);
        _rgnCam.SetActive(false);
        _bgCam.SetActive(true);
        _singleBG.color = new Color32(20, 20, 20, 255);
        ChangeFontColor(new Color32(0, 0, 0, 230), 1);
        _mainPointLight.intensity = 1.1f;
        _mainProbe.SetActive(true);
        _subLight.intensity = 0.61f;
    }

    void DuplicateMainCam()
    {
        // Looks up the objects that the camera switches toggle, then clones Main Camera (1) with
        // all its components, including the bloom effect, as the alternate camera.
        _jkr = GameObject.Find("jkr").GetComponent<jkrMainMenuEffect>();
        _subLight = GameObject.Find("Directional light").GetComponent<Light>();
        _mainProbe = GameObject.Find("Reflection Probe");
        _singleBG = GameObject.Find("UI Root/singlePlay/bg (1)").GetComponent<UISprite>();
        _singleBG.color = new Color32(20, 20, 20, 255);
        _bgCam = GameObject.Find("Main Camera (2)");
        _mainCam = GameObject.Find("Main Camera (1)");
        _rgnCam = Instantiate(_mainCam);
        _rgnCam.name = "RGNcam";
        _rgnCam.transform.localPosition = new Vector3(-0.18f,1,-1.42f);
        _rgnCam.transform.localRotation = new Quaternion(0,0,0,0);
        _bloom = _rgnCam.GetComponent<AmplifyBloomEffect>();

        // Skybox textures come from the HD bundle when _hdAssets is set, otherwise from the core
        // bundle.
        var coreBundle = ModPartManagment._coreBundle;
        if(ModPartManagment._hdAssets)
        {
            coreBundle = ModPartManagment._hdAssetsBundle;
        }
        Material rgnSkybox = new Material(Shader.Find("Skybox/6 Sided"));
        rgnSkybox.SetColor("_Tint", new Color32(128, 128, 128, 128));
        rgnSkybox.SetFloat("_Exposure", 1);
        rgnSkybox.SetTexture("_FrontTex", coreBundle.LoadAsset<Texture2D>("Purple_Front"));
        rgnSkybox.SetTexture("_BackTex", coreBundle.LoadAsset<Texture2D>("Purple_Back"));
        rgnSkybox.SetTexture("_LeftTex", coreBundle.LoadAsset<Texture2D>("Purple_Left"));
        rgnSkybox.SetTexture("_RightTex", coreBundle.LoadAsset<Texture2D>("Purple_Right"));
        rgnSkybox.SetTexture("_UpTex", coreBundle.LoadAsset<Texture2D>("Purple_Up"));
        rgnSkybox.SetTexture("_DownTex", coreBundle.LoadAsset<Texture2D>("Purple_Down"));
        // RenderSettings.skybox applies to the whole scene, so every camera that clears to skybox
        // shows it, not only the alternate one.
        RenderSettings.skybox = rgnSkybox;

        _rgnCam.GetComponent<Camera>().clearFlags = CameraClearFlags.Skybox;
        // Stays off until SelectMainCam(1) turns it on.
        _rgnCam.SetActive(false);
    }

    void SelectMainCam(int pos)
    {
        // 0 restores the stage camera, lights and probe. 1 switches to the alternate camera, turns
        // the stage lights and probe off and lowers the bloom threshold to 0.5. Any other value
        // does nothing. Both branches set the same background color and font style.
        if (pos == 0)
        {
            _mainCam.SetActive(true);
            _rgnCam.SetActive(false);
            _bgCam.SetActive(true);
            _singleBG.color = new Color32(20, 20, 20, 255);
            ChangeFontColor(new Color32(0, 0, 0, 230), 1);
            _mainPointLight.intensity = 1.1f;
            _mainProbe.SetActive(true);
            _subLight.intensity = 0.61f;
        }
        else if (pos == 1)
        {
            SoundManager.Instance.PlaySE(9);
            _mainCam.SetActive(false);
            _rgnCam.SetActive(true);
            _bgCam.SetActive(false);
            _singleBG.color = new Color32(20, 20, 20, 255);
            ChangeFontColor(new Color32(0, 0, 0, 230), 1);
            _bloom.OverallThreshold = 0.5f;
            _mainPointLight.intensity = 0;
            _mainProbe.SetActive(false);
            _subLight.intensity = 0;
        }


    }

    void ChangeFontColor(Color32 color, int size)
    {
        // Size 0 gives an outline with grey text and size 1 a shadow with white text; other values
        // change only the effect color. The title label's text color is not changed in either
        // case.
        UILabel temp0 = GameObject.Find("UI Root/singlePlay/title").GetComponent<UILabel>();

        temp0.effectColor = color;

        if (size == 0)
        {
            temp0.effectStyle = UILabel.Effect.Outline;
            temp0.effectDistance.Set(1f, 1f);
        }
        else if (size == 1)
        {
            temp0.effectStyle = UILabel.Effect.Shadow;
            temp0.effectDistance.Set(3f, 3f);
        }

        UILabel[] temp1 = new UILabel[]
        {
            GameObject.Find("UI Root/singlePlayUI/raceInfo/Label").GetComponent<UILabel>(),
            GameObject.Find("UI Root/singlePlayUI/raceInfo/prizeBox/prize_gold/Label").GetComponent<UILabel>(),
            GameObject.Find("UI Root/singlePlayUI/raceInfo/prizeBox/prize_gold (1)/Label").GetComponent<UILabel>(),
            GameObject.Find("UI Root/singlePlayUI/raceInfo/prizeBox/prize_gold (2)/Label").GetComponent<UILabel>(),
            GameObject.Find("UI Root/singlePlay/info").GetComponent<UILabel>(),
            GameObject.Find("UI Root/singlePlay/machineStatus/name").GetComponent<UILabel>(),
            GameObject.Find("UI Root/singlePlay/machineStatus/weight").GetComponent<UILabel>()
        };
        
        foreach (UILabel target in temp1)
        {
            if (size == 0)
            {
                target.color = new Color32(62, 62, 62, 255);
                target.effectStyle = UILabel.Effect.Outline;
                target.effectDistance.Set(1f, 1f);
            }
            else if (size == 1)
            {
                target.effectStyle = UILabel.Effect.Shadow;
                target.effectDistance.Set(3f, 3f);
                target.color = Color.white;

            }

            target.effectColor = color;
        }
    }

    public void qrSelectBtn02over()
    {
        qrTitleCursor();
        _qrMenuCursors[2].SetActive(true);
        _descriptionLabels[4].text = "The legends of the BREAKARTS Roundtable, immortalized in REGENESYS.";
        _descriptionBoxes[4].SetActive(true);
        SoundManager.Instance.PlaySE(3);
    }

    public void qrSelectBtn02out()
    {
        qrTitleCursor();
        _descriptionBoxes[4].SetActive(false);
    }

    public void loadSingleRaceRaRGN()
    {
        _isGP = false;
        _titleTweenAlpha.PlayForward();
        _singlePlayTw.PlayForward();
        _singleTitleLabel.text = "ROUNDTABLE ASSAULT";
        _singleTitleLabel.color = new Color(1, 0, 0);
        _singleTitleUnder.text = "A series of 1v1 races against the top artists of the REGENESYS Roundtable.";
        SelectMainCam(1);
        SoundManager.Instance.PlaySE(0);
    }

    public void enableDarkmode()
    {
        // Its fog color replaces the grade tint set earlier in Start by ChangeMenuColors. The two
        // Layer4 materials get fixed dark greys.
        RenderSettings.fogColor = new Color32(41, 41, 41, 255);
        _bgCam.GetComponent<Camera>().backgroundColor = new Color32(0, 0, 0, 5);
        GameObject.Find("daiza/daiza:Layer4").GetComponent<MeshRenderer>().materials[0].color = new Color32(65, 65, 65, 255);
        GameObject.Find("daiza/daiza:Layer4").GetComponent<MeshRenderer>().materials[1].color = new Color32(20, 20, 20, 255);

        ChangeFontColor(new Color32(0, 0, 0, 230), 1);
    }

    public void setRGN()
    {
        // When mod races are disabled, all three buttons are off. Otherwise each follows its own
        // unlock check, so they can be enabled independently.
        if (ModEngine._disableModRaces == true)
        {
            _grandPrixBtn.isEnabled = false;
            _quickRaceBtn.isEnabled = false;
            _RTAssaultBtn.isEnabled = false;
        }
        else
        {
            _grandPrixBtn.isEnabled = ModPlayerParameter.checkModGp();
            _quickRaceBtn.isEnabled = ModPlayerParameter.checkModQuickrace();
            _RTAssaultBtn.isEnabled = ModPlayerParameter.checkRTAssault();
        }
    }

}
