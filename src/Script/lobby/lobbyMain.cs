/*
 * Runs the online lobby scene on Photon. It connects to a region, lists open rooms, creates rooms
 * from the create-room settings and runs the in-room screen until the master client starts a race.
 * A player's role travels in the nickname: the first character is a slot digit 1–6, '0' for a
 * player with no slot yet, or '#' for a spectator; the second is the player type; the rest is the
 * display name. The master assigns slots, packs the CPU entries and sends CPU and course arrays by
 * RPC. Every client polls player and room properties in Update and refreshRoomData.
 */
using UnityEngine;
using System;
using System.Collections;
using XInputDotNetPure;
using Photon;

/// <summary>
/// A Photon callback receiver for the lobby scene. Its public fields are scene references, and its
/// public methods are UI button handlers or [PunRPC] targets that are invoked through _photonview.
/// </summary>
public class lobbyMain : Photon.PunBehaviour
{
    //---------------------------------------------
    public UILabel _uiMachineName;
    /// <summary>
    /// Update copies this into the machine-name label before it recomputes the value later in the
    /// same frame, so the label shows the value from the previous frame.
    /// </summary>
    private string _uiMachineNameTmp;
    public UILabel _uiMachineWeight;
    public UILabel _uiMachineInfo;
    public UIButton _uiMachineLoadBtn;
    public UIButton _uiRegionBtn;
    public UIButton _uiCreateBtn;
    public UIButton _uiMachineDesignBtn;
    //---------------------------------------------
    public TweenAlpha _uiRoomlistTw;
    public UILabel _uiRoomTopInfo;
    public Transform _uiRoomListParent;
    /// <summary>
    /// Room bars built by refreshRoomlist, indexed like the RoomInfo array. Closed rooms get no
    /// bar, so their entries stay null.
    /// </summary>
    private GameObject[] _uiRoomListObj = new GameObject[0];
    //---------------------------------------------
    public UIInput _uiRoomCrName;
    public UIInput _uiRoomCrPass;
    public UILabel _uiRoomCrRaceruleValue;
    public UILabel _uiRoomCrRacecountValue;
    public UILabel _uiRoomCrRsValue;
    public UILabel _uiRoomCrHndValue;
    public UILabel _uiRoomCrPrivateValue;
    public UILabel _uiRoomCrMLimitValue;
    public UILabel _uiRoomCrMaxPlayerValue;
    public UILabel _uiRoomCrSpectatorValue;
    /// <summary>
    /// Race rule: 0 is shown as SINGLE and 1 as TEAM. crRaceruleUp and crRaceruleDown keep it
    /// within 0–1.
    /// </summary>
    private int _selectCrRacerule = 0;
    /// <summary>
    /// Number of rounds minus one, from 0 to 8. createRoom stores it plus one as 'round'. Inside a
    /// room, refreshRoomData writes it back from that property, and shiftShowRoom turns it into the
    /// race count.
    /// </summary>
    private int _selectCrRacecount = 0;
    private bool _selectCrRs = true;
    private bool _selectCrHnd = false;
    private bool _selectCrPrivate = false;
    /// <summary>
    /// Set by createRoom so that a repeated click cannot create a second room. It is cleared on
    /// leaving a room, on a connection failure, and in Start.
    /// </summary>
    private bool _createRoomLock = false;
    /// <summary>
    /// Module limit choice that cycles through 1, 2 and 3. createRoom stores it as the 'mlimit'
    /// room property, and refreshRoomlist shows it as LOWML, NOML or HIGHML.
    /// </summary>
    private int _selectCrMLimit = 3;
    private bool _usingSpactator = true;
    /// <summary>
    /// Limit on racer slots, kept within 2–6 by the buttons. Inside a room, refreshRoomData
    /// overwrites it from the 'max' property, and the master's refreshPlayerID uses it to decide
    /// who gets a slot.
    /// </summary>
    private int _maxRacingPlayerNumber = 6;
    /// <summary>
    /// Both tables are indexed by config._language, so their five entries follow the language order
    /// 0–4 used by every localized branch.
    /// </summary>
    private string[] _localizeEnabled = new string[5] {"使用","ENABLED","可以使用","可以使用","사용 가능"};
    private string[] _localizeDisabled = new string[5] {"不使用","DISABLED","禁止使用","禁止使用","사용 불가능"};
    //---------------------------------------------
    public TweenAlpha _uiInRoomTw;
    public UILabel _uiInRoomName;
    public UISprite _uiInRoomCoursePic;
    public UILabel _uiInRoomCourseInfo;
    public UILabel _uiInRoomPrize;
    public UILabel _uiInRoomRaceInfo;
    public UILabel[] _uiInRoomPlayersName;
    public UILabel[] _uiInRoomPlayersInfo;
    public GameObject[] _uiInRoomPlayersReady;
    public chatSystem _chatSys;
    //----------------
    public GameObject _uiInRoomReadyBtn;
    //----------------
    public GameObject _uiInRoomPcd;
    public GameObject _uiInRoomPcdPlayer;
    public GameObject _uiInRoomPcdCPU;
    public UILabel _uiInRoomPcdPlayerInfo;
    public UILabel _uiInRoomPcdCpuInfo;
    public GameObject _uiInRoomPcdPlayerKickBtn;
    /// <summary>
    /// Slot 0–5 whose player or CPU panel is open. The kick, CPU edit and close handlers act on
    /// this slot.
    /// </summary>
    private int _pcdCurrentShowNumber;
    public GameObject _uiInRoomPcdCpuBtns;
    //----------------
    public GameObject _allSpectators;
    public UILabel _spectatorNumber;
    public UIButton _viewAllSpectatorsBtn;
    public GameObject _spectatorColumnRoot;
    /// <summary>
    /// Rows built by viewAllSpectators. The length of 36 equals the room's MaxPlayers, so every
    /// member fits.
    /// </summary>
    private GameObject[] _spectatorRows = new GameObject[36];
    private int _currentSpectatorNumber = 0;
    /// <summary>
    /// Reallocated at each in-room poll to the size of the player list. Spectators are packed at
    /// the front in list order, and only the first _currentSpectatorNumber entries are set.
    /// </summary>
    private PhotonPlayer[] _currentSpectators = new PhotonPlayer[30];
    //----------------
    public GameObject _changeSpectatorBtn;
    //---------------------------------------------
    public GameObject _errPanel;
    public GameObject _err01;
    public GameObject _errReConnect;
    //
    private bool _reconnectOnce = false;
    //---------------------------------------------
    public UILabel _csSelectedCourses;
    public UILabel _csName;
    public UILabel _csLaps;
    public UISprite _csPic01;
    public UISprite _csPic02;
    /// <summary>
    /// Next index of _courseNumbers that a course button writes. It stops advancing at
    /// _selectCrRacecount, so further picks overwrite the last round.
    /// </summary>
    private int _csCurrentSelectPos = 0;
    //---------------------------------------------
    private bool _runningMachineChange = false;
    /// <summary>
    /// Which machine the preview shows. changeMachineMainSub flips it, and Update turns it into the
    /// [MAIN] or [SUB] name prefix. The flag just above is true while that coroutine runs, and
    /// Update starts the coroutine again whenever the flag is false.
    /// </summary>
    private bool _currentlyShowMain = true;
    //
    public buildMachine _buildMachine;
    public machineBuildingData _buildData;
    public buildWeapon _buildLwep;
    public buildWeapon _buildRwep;
    public machineStatus _status;
    public GameObject _loadingObj;
    public TweenAlpha _svPanel;
    //
    private ExitGames.Client.Photon.Hashtable _myProperties;
    /// <summary>
    /// Collects frame time for the 0.3 s in-room poll. A negative value delays the next poll by
    /// that many seconds.
    /// </summary>
    private float _refreshTimer = 0;
    //
    public PhotonView _photonview;
    /// <summary>
    /// Players holding a racer slot (first nickname character is a digit), counted at every poll.
    /// The slot buttons compare against it.
    /// </summary>
    private int _joinRacePlayerNumber = 0;
    private bool _myReady = false;
    /// <summary>
    /// Maps each display slot to an index into PhotonNetwork.playerList, filled during the poll.
    /// playerDetailSet and playerKick read it, so it is only as current as the last poll.
    /// </summary>
    private int[] _joinRacePlayerID = new int[6];
    //
    public GameObject _passwordInputWindow;
    public UILabel _passwordValueLabel;
    public string _currentPassword;
    public string _currentTargetRoomName;
    //
    public GameObject _debugView;
    public UILabel _debugLabel;

    /// <summary>
    /// Runs before Start. It clears race globals left over from a previous race and loads the main
    /// machine's codes into the preview builders. A stored 'cfgVanilla' int is read as a flag, any
    /// nonzero value meaning true, and the mod flag keeps its value when the key is absent.
    /// NetworkSync.EndSync is called here, while shiftShowRoom calls StartSync before it leaves the
    /// scene.
    /// </summary>
    void Awake()
    {
        //これまでのバトル結果を初期化
        commonVariables._currentPlace = 0;
        commonVariables._fleezeControl = 0;
        commonVariables._buildRefreshing = 0;
        commonVariables._cv_raceStatus = 0;
        //
        //マシン情報の反映
        _buildMachine._partsCode = playerParameter._partsCodeMain;
        _buildData._colorCode = playerParameter._colorMain;
        _buildLwep._partsCode = playerParameter._wepLCodeMain;
        _buildRwep._partsCode = playerParameter._wepRCodeMain;
        _currentlyShowMain = true;
        //
        //コントローラーの振動を停止
        forcefeedbackManage.stopVibration();
        //
        //ロビーBGM再生
        SoundManager.Instance.PlayBGM(-1);
        //
        //カーソル表示
        Cursor.visible = true;
        //
        if(PlayerPrefs.HasKey("cfgVanilla"))
          ModEngine._runningMod = Convert.ToBoolean(PlayerPrefs.GetInt("cfgVanilla"));
          
        config._gameVersion = ModPartManagment.SetGameVersion();
        NetworkSync.EndSync();
    }
        
    /// <summary>
    /// Takes one of two paths. A client still inside a room, as after a race, goes straight back to
    /// the in-room screen. Any other client connects to Photon and sets up its nickname and
    /// properties. Both paths then fill the create-room labels, start the in-room course preview
    /// loop and tint the background.
    /// </summary>
    void Start()
    {
        // Captures the vanilla atlas before any TrackVisualLoader call, because those calls switch
        // back to it for courses 1–6. An instantiated copy goes to ModPartManagment before
        // UIAtlasAdder runs.
        _vanillaAtlas = GameObject.Find("UI Root/main/roomList/bg").GetComponent<UISprite>().atlas;
        ModPartManagment._mainAtlas = (UIAtlas)Instantiate(_vanillaAtlas);
        ModPartManagment.UIAtlasAdder();
        
        LocalizeLobby();
        //
        if (PhotonNetwork.connectionStateDetailed.ToString() == "Joined")
        {
            // The detailed state 'Joined' means inside a room; being in a lobby reports a
            // different state. This happens when the scene reloads after a race without leaving
            // the room.
            Debug.Log("Already Joined");
            _myProperties = PhotonNetwork.player.CustomProperties;
            // Reuses the table kept by Photon and rewrites 'state' and 'rate'. 'ready' is
            // overwritten by the next poll with this instance's _myReady, which starts false.
            _myProperties["state"] = 0;
            _myProperties["rate"] = playerParameter._currentRating;
            PhotonNetwork.player.SetCustomProperties(_myProperties);
            _createRoomLock = false;
            // Reopens the room that the master closed when the race started, so other players can
            // join again.
            if(PhotonNetwork.isMasterClient)
            {   
                PhotonNetwork.room.IsOpen = true;
            }
            alreadyJoined();
        }
        else
        {
            Debug.Log(PhotonNetwork.connectionStateDetailed.ToString());
            _uiMachineNameTmp = "[MAIN] " + playerParameter._machineNameMain;
            //
            _createRoomLock = false;
            // Only this path starts the room-list coroutine. It ends by itself once the client is
            // inside a room, and OnLeftRoom starts it again.
            StartCoroutine(refreshRoomlist());
            //
            commonVariables._courseNumbers = new int[9];
            // Default CPU setup. Slots 0 and 1 stay empty for humans, and slots 2–5 hold '020',
            // which is type digit 0 plus the two-digit level 20.
            commonVariables._cpuUsing = new string[6] {string.Empty,string.Empty,"020","020","020","020"};
            //
            //ネットワークライブラリを接続する
            commonVariables._isOnline = true;
            PhotonNetwork.offlineMode = false;
            // With automatic lobby joining off, the lobby is joined here when already connected,
            // or by OnConnectedToMaster once the connection is made.
            PhotonNetwork.autoJoinLobby = false;
            if(PhotonNetwork.connected)
            {
                PhotonNetwork.JoinLobby();
            }
            else
            {
                // Region codes are 1 for asia, 2 for us and 3 for eu; 0 and any other value use
                // jp. The app version string 'ba2' plus the game version keeps clients of
                // different versions apart, because Photon only matches clients with equal
                // versions.
                if (commonVariables._regionCode == 0)
                {
                    PhotonNetwork.ConnectToRegion(CloudRegionCode.jp, "ba2"+config._gameVersion);
                }
                else if (commonVariables._regionCode == 1)
                {
                    PhotonNetwork.ConnectToRegion(CloudRegionCode.asia, "ba2"+config._gameVersion);
                }
                else if (commonVariables._regionCode == 2)
                {
                    PhotonNetwork.ConnectToRegion(CloudRegionCode.us, "ba2"+config._gameVersion);
                }
                else if (commonVariables._regionCode == 3)
                {
                    PhotonNetwork.ConnectToRegion(CloudRegionCode.eu, "ba2"+config._gameVersion);
                }
                else
                {
                    PhotonNetwork.ConnectToRegion(CloudRegionCode.jp, "ba2"+config._gameVersion);
                }
            }
            //
            if(playerParameter._networkName == "BrasaVo")
            {
                // A network name equal to the fixed literal above is replaced by 'Artist' plus a
                // random number. Random.Range with ints excludes the maximum, so the number is
                // 1000–9998.
                string tmpStr = "Artist" + UnityEngine.Random.Range(1000, 9999);
                playerParameter._networkName = tmpStr;
            }
            //
            if(config._devMatchMode == false)
            {
                // Builds the nickname as '0' (no slot yet), then the type character from
                // assignPlayerType, then the display name. Dev match mode instead uses a fixed
                // nickname whose first two characters are both '0'.
                PhotonNetwork.player.NickName = "0"+assignPlayerType()+playerParameter._networkName;
            }
            else
            {
                PhotonNetwork.player.NickName = "00BrasaVo";
            }
            //今回利用するプロパティ
            _myProperties = new ExitGames.Client.Photon.Hashtable();
            // Every player publishes these keys. The poll reads 'ready' and 'ping' from each
            // player. The eight machine keys below stay empty until readyGame fills them with the
            // body, left weapon, right weapon and colour codes: the m keys for the main machine
            // and the s keys for the sub machine.
            _myProperties.Add("rate",playerParameter._currentRating);
            _myProperties.Add("ping",PhotonNetwork.GetPing());
            _myProperties.Add("ready",false);
            _myProperties.Add("state",0);
            //
            _myProperties.Add("pcm",string.Empty);
            _myProperties.Add("wlm",string.Empty);
            _myProperties.Add("wrm",string.Empty);
            _myProperties.Add("crm",string.Empty);
            _myProperties.Add("pcs",string.Empty);
            _myProperties.Add("wls",string.Empty);
            _myProperties.Add("wrs",string.Empty);
            _myProperties.Add("crs",string.Empty);
            _myProperties.Add("dev",config._devMatchMode);
            _myProperties.Add("syncTime",0);
            //
            PhotonNetwork.player.SetCustomProperties(_myProperties);
        }
        // Called on both paths. Through csRefCurrentSelected it also wires the extra course button
        // once via createModCourses.
        initCreateRoomUI();
        StartCoroutine(refreshCourseData());
        ChangeOnlineColors();
    }

    /// <summary>
    /// Runs every frame. It restarts the preview swap, refreshes the lobby labels and handles any
    /// pending reconnect. Inside a room it runs a 0.3 s poll that lays out the six slots,
    /// republishes ping and ready, and lets the master start the race once nobody blocks it.
    /// </summary>
    void Update()
    {
        //
        if (!_runningMachineChange)
        {
            _runningMachineChange = true;
            StartCoroutine(changeMachineMainSub());
        }
        //
        _uiMachineName.text = _uiMachineNameTmp;
        // The displayed weight is the machine's own weight plus the left and right weapon weights.
        _uiMachineWeight.text = "WEIGHT " + (_status._currentWeight + playerParameter._wWeightL + playerParameter._wWeightR).ToString();

        // The loading object shows only while a rebuild holds control frozen and the panel tween
        // has reached full alpha.
        if (commonVariables._fleezeControl > 0 && _svPanel.value >= 1)
        {
            _loadingObj.SetActive(true);
        }
        else
        {
            _loadingObj.SetActive(false);
        }

        //ハンデキャップ率
        float _hndper = (1000 - playerParameter._currentRating) / 100f;
        // The shown handicap is the rating's distance below 1000 divided by 100. For example,
        // rating 850 gives (1000 - 850) / 100 = 1.5, printed as '1.5 %', and a rating above 1000
        // gives a negative value. The shared multiplier set here is always 1.
        commonVariables._currentHndPer = 1f;

        //=======================================================
        if(PhotonNetwork.connectionStateDetailed.ToString() != "Joined")
        {
            // Outside a room, the info panel adds the lobby player count and the region name.
            // Inside a room it shows only the name, money and handicap. Only languages 0–4 set any
            // text.
            string _regionstr = "\n\nREGION: ";
            switch(commonVariables._regionCode)
            {
                case 1: _regionstr += "Asia"; break;
                case 2: _regionstr += "US"; break;
                case 3: _regionstr += "EU"; break;
                default: _regionstr += "JP"; break;
            }

            if (config._language == 0)
            {
                _uiMachineInfo.text = "Artist Name: "+playerParameter._networkName+"\nCapital: "+playerParameter._currentMoney+"\nハンデキャップ: "+_hndper.ToString("f1")+" %"+"\n\nこのロビーには現在 " + PhotonNetwork.countOfPlayers + " 人のアーティストがいます。\nREGIONから他の地域のサーバーへと接続が可能です。"+_regionstr;
            }
            else if (config._language == 1)
            {
                _uiMachineInfo.text = "Artist Name: "+playerParameter._networkName+"\nCapital: "+playerParameter._currentMoney+"\nHandicap: "+_hndper.ToString("f1")+" %"+"\n\nThere are currently " + PhotonNetwork.countOfPlayers + " artists(s) in this lobby.\nYou can connect to other servers through REGION."+_regionstr;
            }
            else if (config._language == 2)
            {
                _uiMachineInfo.text = "玩家名稱: "+playerParameter._networkName+"\n資金: "+playerParameter._currentMoney+"\n障礙: "+_hndper.ToString("f1")+" %"+"\n\n大廳中目前有 " + PhotonNetwork.countOfPlayers + " 名玩家。\n你可以通過「REGION」連接至其他伺服器。"+_regionstr;
            }
            else if (config._language == 3)
            {
                _uiMachineInfo.text = "玩家名称: "+playerParameter._networkName+"\n资金: "+playerParameter._currentMoney+"\n障碍: "+_hndper.ToString("f1")+" %"+"\n\n当前大厅里有 " + PhotonNetwork.countOfPlayers + " 个玩家。\n你可以通过「REGION」连接到其他服务器。"+_regionstr;
            }
            else if (config._language == 4)
            {
                _uiMachineInfo.text = "플레이어이름: "+playerParameter._networkName+"\n상금: "+playerParameter._currentMoney+"\n핸디캡: "+_hndper.ToString("f1")+" %"+"\n\n이 로비에는 현재 "+PhotonNetwork.countOfPlayers+" 명의 플레이어가 있습니다. \nREGION(지역선택) 메뉴에서 다른 서버에 접속할 수 있습니다."+_regionstr;
            }
        }
        else
        {
            if (config._language == 0)
            {
                _uiMachineInfo.text = "Artist Name: "+playerParameter._networkName+"\nCapital: "+playerParameter._currentMoney+"\nハンデキャップ: "+_hndper.ToString("f1")+" %";
            }
            else if (config._language == 1)
            {
                _uiMachineInfo.text = "Artist Name: "+playerParameter._networkName+"\nCapital: "+playerParameter._currentMoney+"\nHandicap: "+_hndper.ToString("f1")+" %";
            }
            else if (config._language == 2)
            {
                _uiMachineInfo.text = "玩家名稱: "+playerParameter._networkName+"\n資金: "+playerParameter._currentMoney+"\n障礙: "+_hndper.ToString("f1")+" %";
            }
            else if (config._language == 3)
            {
                _uiMachineInfo.text = "玩家名称: "+playerParameter._networkName+"\n资金: "+playerParameter._currentMoney+"\n障碍: "+_hndper.ToString("f1")+" %";
            }
            else if (config._language == 4)
            {
                _uiMachineInfo.text = "플레이어이름: "+playerParameter._networkName+"\n상금: "+playerParameter._currentMoney+"\n핸디캡: "+_hndper.ToString("f1")+" %";
            }
        }
        
        //機体名称
        if(_currentlyShowMain)
        {
            // Recomputes the name shown next frame from whichever machine the preview currently
            // holds.
            _uiMachineNameTmp = "[MAIN] " + playerParameter._machineNameMain;
        }
        else
        {
            _uiMachineNameTmp = "[SUB] " + playerParameter._machineNameSub;
        }

        //ロビーに入室している場合
        if(PhotonNetwork.connectionStateDetailed.ToString() == "Joined")
        {
            // A poll runs once more than 0.3 s has gathered, and the timer then restarts from 0.
            _refreshTimer += Time.deltaTime;
            if(_refreshTimer > 0.3f)
            {
                _refreshTimer = 0;
                //---------------------
                _joinRacePlayerNumber = 0;
                _currentSpectatorNumber = 0;
                int _sLoopNum = 0;
                _currentSpectators = new PhotonPlayer[PhotonNetwork.playerList.Length];
                // Racers are nicknames starting with a digit and spectators those starting with
                // '#'. Nicknames starting with '0' count as neither, so they are not blocked from
                // the race by spectator status.
                foreach (PhotonPlayer player in PhotonNetwork.playerList)
                {
                    if(player.NickName.Substring(0,1) != "0")
                    {
                      if (player.NickName.Substring(0,1) != "#")
                      {
                          _joinRacePlayerNumber++;
                      }
                      else
                      {
                          _currentSpectatorNumber++;
                          _currentSpectators[_sLoopNum] = player;
                          _sLoopNum++;
                      }
                    }
                }

                // If every member is a spectator, or the master itself is one, the master sends
                // initName to all clients, resetting each prefix to '0'. Setting the timer to -5
                // then holds the next poll for about 5.3 s.
                if(_currentSpectatorNumber == PhotonNetwork.playerList.Length || PhotonNetwork.player.NickName.Substring(0,1) == "#")
                {
                    if(PhotonNetwork.isMasterClient)
                    {
                        _photonview.RPC("initName", PhotonTargets.All);
                        _refreshTimer = -5f;
                    }
                }

                //---------------------
                int _sync_loopNumber = 0;
                string _debugLabelText = string.Empty;
                // Fills the six slot labels. Slots below the racer count take the next player in
                // list order that is not a spectator; the other slots show a CPU or NO PLAYER.
                // _sync_loopNumber carries across slots, so each player fills one slot.
                for(int p=0;p<6;p++)
                {
                    if(p < _joinRacePlayerNumber)
                    {
                        //---------------------
                        while(PhotonNetwork.playerList.Length > _sync_loopNumber)
                        {
                            if(PhotonNetwork.playerList[_sync_loopNumber].NickName.Substring(0,1) != "#")
                            {
                                ExitGames.Client.Photon.Hashtable _players = PhotonNetwork.playerList[_sync_loopNumber].CustomProperties;
                                //---------------------
                                if(PhotonNetwork.playerList[_sync_loopNumber].NickName.Substring(2) == "BrasaVo")
                                {
                                    // A name part equal to the fixed literal gets its own colour.
                                    // Otherwise the type character '2' or '1' selects a coloured
                                    // tag, and any other type shows the plain name.
                                    _uiInRoomPlayersName[p].text = "[00aaff]"+PhotonNetwork.playerList[_sync_loopNumber].NickName.Substring(2)+"[-]\n";
                                }
                                else if(PhotonNetwork.playerList[_sync_loopNumber].NickName.Substring(1,1) == "2")
                                {
                                    _uiInRoomPlayersName[p].text = "["+"[fcba03]"+PhotonNetwork.playerList[_sync_loopNumber].NickName.Substring(2)+"[-]"+"]["+"[fcba03]"+"LANVEVEX Staff"+"[-]"+"]\n";
                                }
                                else if(PhotonNetwork.playerList[_sync_loopNumber].NickName.Substring(1,1) == "1")
                                {
                                    _uiInRoomPlayersName[p].text = "["+"[ff0000]"+PhotonNetwork.playerList[_sync_loopNumber].NickName.Substring(2)+"[-]"+"]["+"[ff0000]"+"LANVEVEX Lead"+"[-]"+"]\n";
                                }
                                else
                                {
                                    _uiInRoomPlayersName[p].text = PhotonNetwork.playerList[_sync_loopNumber].NickName.Substring(2)+"\n";
                                }
                                //
                                _debugLabelText += "FULL STR: "+PhotonNetwork.playerList[_sync_loopNumber].NickName+" NUM3: "+_sync_loopNumber+" LABEL: "+_uiInRoomPlayersName[p].text+"\n";
                                if(PhotonNetwork.playerList[_sync_loopNumber].IsMasterClient)
                                {
                                    _uiInRoomPlayersName[p].text += "[MASTER]";
                                }
                                //
                                if((bool)_players["ready"])
                                {
                                    _uiInRoomPlayersName[p].text += "[READY]";
                                }
                                _uiInRoomPlayersInfo[p].text = "PING: "+(int)_players["ping"]+"ms";
                                // Remembers which playerList entry fills this slot, for the detail
                                // panel and kick.
                                _joinRacePlayerID[p] = _sync_loopNumber;
                                _sync_loopNumber++;
                                break;
                            }
                            _sync_loopNumber++;
                        }
                    }
                    else
                    {
                        // A CPU code starts with the type digit (1 speed, 2 battle, 3 technical,
                        // otherwise normal) followed by two level digits. For example, '215' is
                        // shown as BATTLE at LEVEL 15; any preset suffix is ignored here.
                        if(commonVariables._cpuUsing[p] == string.Empty)
                        {
                            _uiInRoomPlayersName[p].text = "[cccccc]NO PLAYER[-]";
                            _uiInRoomPlayersInfo[p].text = string.Empty;
                        }
                        else
                        {
                            _uiInRoomPlayersName[p].text = "AI ARTIST";
                            //
                            int _cputype = int.Parse(commonVariables._cpuUsing[p].Substring(0,1));
                            int _cpulv = int.Parse(commonVariables._cpuUsing[p].Substring(1,2));
                            string _cpustr = "NORMAL";
                            if(_cputype == 1)
                            {
                                _cpustr = "SPEED";
                            }
                            else if(_cputype == 2)
                            {
                                _cpustr = "BATTLE";
                            }
                            else if(_cputype == 3)
                            {
                                _cpustr = "TECHNICAL";
                            }
                            _uiInRoomPlayersInfo[p].text = "CPU TYPE: "+_cpustr+"\nLEVEL: "+_cpulv;
                        }
                    }
                    _debugLabelExtra = _debugLabelText;
                }
                //自分の情報を更新
                _myProperties["ping"] = PhotonNetwork.GetPing();
                // Ping and ready are republished at every poll, so toggling ready in readyGame
                // reaches other players within about 0.3 s.
                _myProperties["ready"] = _myReady;
                PhotonNetwork.player.SetCustomProperties(_myProperties);
                //Readyボタン
                if(PhotonNetwork.player.NickName.Substring(0,1) == "#" || PhotonNetwork.player.NickName.Substring(0,1) == "0")
                {
                    // The Ready button is hidden for spectators and for players still waiting for
                    // a slot.
                    _uiInRoomReadyBtn.SetActive(false);
                }
                else
                {
                    _uiInRoomReadyBtn.SetActive(true);
                }
                //
                //reverseshift
                if((bool)PhotonNetwork.room.CustomProperties["rs"])
                {
                    // Copies the room's 'rs' flag into the shared reverse-shift flag at every
                    // poll. refreshRoomData sets the same flag.
                    commonVariables._useReverseshift = true;
                }
                else
                {
                    commonVariables._useReverseshift = false;
                }
                //
                //
                if(PhotonNetwork.isMasterClient)
                {
                    // The flag is inverted: true means the race may not start. It is set by a
                    // player who has a slot but is not ready, by any player without a slot, or by
                    // having one racer or none. In solo-online mode a ready player clears it. All
                    // checks run per player in list order, so a later player can set it again
                    // after an earlier clear.
                    bool _isAllReady = false;
                    foreach (PhotonPlayer player in PhotonNetwork.playerList)
                    {
                        if (((bool)player.CustomProperties["ready"] == false && player.NickName.Substring(0,1) != "#") || player.NickName.Substring(0,1) == "0")
                        {
                            _isAllReady = true;
                        }
                        if (_joinRacePlayerNumber <= 1)
                        {
                            _isAllReady = true;
                        }
                        if ((bool)player.CustomProperties["ready"] == true && ModEngine._soloOnline == true)
                        {
                            _isAllReady = false;
                        }
                    }
                    //
                    if (!_isAllReady)
                    {
                        // Starts the race: closes the room so nobody joins mid-start, then counts
                        // members who are not spectators, including those without a slot, plus the
                        // CPU entries.
                        PhotonNetwork.room.IsOpen = false;
                        //
                        int _playerNumber = 0;
                        foreach (PhotonPlayer player in PhotonNetwork.playerList)
                        {
                            if(player.NickName.Substring(0,1) != "#")
                            {
                                _playerNumber++;
                            }
                        }
                        //
                        int _cpuNumber = 0;
                        foreach (string _cputemp in commonVariables._cpuUsing)
                        {
                            if (_cputemp != string.Empty)
                            {
                                _cpuNumber++;
                            }
                        }
                        //
                        _playerNumber += _cpuNumber;
                        //
                        refreshCPUdata(false);
                        rndCpuSelect();
                        //
                        _photonview.RPC("inRoomDetailSyncAll",PhotonTargets.Others, commonVariables._cpuUsing[2], commonVariables._cpuUsing[3], commonVariables._cpuUsing[4], commonVariables._cpuUsing[5]);
                        _photonview.RPC("inRoomCourseDataSync",PhotonTargets.Others, commonVariables._courseNumbers[0], commonVariables._courseNumbers[1], commonVariables._courseNumbers[2], commonVariables._courseNumbers[3], commonVariables._courseNumbers[4], commonVariables._courseNumbers[5], commonVariables._courseNumbers[6], commonVariables._courseNumbers[7], commonVariables._courseNumbers[8]);
                        _photonview.RPC("shiftShowRoom",PhotonTargets.All, _playerNumber);
                    }
                }
            }
        }
        //
        if (commonVariables._errNumber > 0 && !_reconnectOnce)
        {
            // connectionFailProcess sets the error number, and the once flag keeps a single
            // reconnect coroutine running at a time.
            StartCoroutine(reconnectProcess(commonVariables._errNumber));
            _reconnectOnce = true;
        }

        // With debugging on, Delete toggles a view showing the connection state, the nickname and
        // the slot trace built at the last poll.
        if(config._usingDebug == true)
        {
            if(Input.GetKeyDown(KeyCode.Delete))
            {
                _debugView.SetActive(!_debugView.activeInHierarchy);
            }
            _debugLabel.text = PhotonNetwork.connectionStateDetailed+"\n"+PhotonNetwork.player.NickName+"\n"+_debugLabelExtra;
        }
    }
    //-----リージョン変更
    public void regionJp()
    {
        // The region buttons store a code and reload the lobby through the loading scene. Start
        // then connects to the chosen region.
        commonVariables._regionCode = 0;
        changeRegion();
    }
    public void regionAsia()
    {
        commonVariables._regionCode = 1;
        changeRegion();
    }
    public void regionUs()
    {
        commonVariables._regionCode = 2;
        changeRegion();
    }
    public void regionEu()
    {
        commonVariables._regionCode = 3;
        changeRegion();
    }
    /// <summary>
    /// Disconnects first, so that Start, seeing no connection after the reload, calls
    /// ConnectToRegion with the new code instead of JoinLobby.
    /// </summary>
    private void changeRegion()
    {
        PhotonNetwork.Disconnect();
        SoundManager.Instance.PlaySE(1);
        commonVariables._loadSceneName = "omLobby";
        UnityEngine.SceneManagement.SceneManager.LoadScene("loading");
    }

    //-----------------------------------------------
    private IEnumerator changeMachineMainSub()
    {
        // Every 12 s, unless a rebuild or the loading screen is active, flips the preview between
        // the main and sub machines. It loads their codes, flags all three builders to rebuild,
        // and keeps always-repaint on until control unfreezes plus 1 s. Clearing the running flag
        // at the end lets Update start the next cycle.
        yield return new WaitForSeconds(12);
        if (commonVariables._fleezeControl <= 0 && commonVariables._isShowLoading == false)
        {
            _currentlyShowMain = !_currentlyShowMain;
            //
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
            //
            _buildMachine._rebuildSw = true;
            _buildLwep._rebuildSw = true;
            _buildRwep._rebuildSw = true;
            commonVariables._alwaysRepaintMode = true;
            //
            while (commonVariables._fleezeControl > 0)
            {
                yield return 0;
            }
            //
            yield return new WaitForSeconds(1);
            commonVariables._alwaysRepaintMode = false;
        }
        _runningMachineChange = false;
    }

    //-----------------------------------------------
    IEnumerator reconnectProcess(int eType)
    {
        // Shows the error panel, plus the first message for 2 s when the type is 1. It then
        // reconnects the same way Start does and waits until the client is inside the lobby.
        // Finally it re-enables the buttons that connectionFailProcess disabled and clears the
        // error so Update stops scheduling it.
        _errPanel.SetActive(true);
        if (eType == 1)
        {
            _err01.SetActive(true);
        }
        yield return new WaitForSeconds(2);
        _err01.SetActive(false);
        if(PhotonNetwork.connected)
        {
            PhotonNetwork.JoinLobby();
        }
        else
        {
            if (commonVariables._regionCode == 0)
            {
                PhotonNetwork.ConnectToRegion(CloudRegionCode.jp, "ba2"+config._gameVersion);
            }
            else if (commonVariables._regionCode == 1)
            {
                PhotonNetwork.ConnectToRegion(CloudRegionCode.asia, "ba2"+config._gameVersion);
            }
            else if (commonVariables._regionCode == 2)
            {
                PhotonNetwork.ConnectToRegion(CloudRegionCode.us, "ba2"+config._gameVersion);
            }
            else if (commonVariables._regionCode == 3)
            {
                PhotonNetwork.ConnectToRegion(CloudRegionCode.eu, "ba2"+config._gameVersion);
            }
            else
            {
                PhotonNetwork.ConnectToRegion(CloudRegionCode.jp, "ba2"+config._gameVersion);
            }
        }
        _errReConnect.SetActive(true);
        while (!PhotonNetwork.insideLobby)
        {
            yield return 0;
        }
        _errReConnect.SetActive(false);
        _errPanel.SetActive(false);

        _uiMachineLoadBtn.isEnabled = true;
        _uiCreateBtn.isEnabled = true;
        _uiMachineDesignBtn.isEnabled = true;
        _uiRegionBtn.isEnabled = true;
        _reconnectOnce = false;
        commonVariables._errNumber = 0;
    }
    
    //=========================================================
    IEnumerator refreshRoomlist()
    {
        //
        while (!PhotonNetwork.inRoom)
        {
            // Rebuilds the list every 10 s until the client is in a room. Old bars are destroyed
            // one per frame and new bars added one room per frame. Only open rooms get a bar,
            // stacked 54 units apart downward from y = 100.
            RoomInfo[] rooms = PhotonNetwork.GetRoomList();
            
            for (int p = 0; p < _uiRoomListObj.Length; p++)
            {
                Destroy(_uiRoomListObj[p]);
                yield return null;
            }
            
            int _rmlength = rooms.Length;
            _uiRoomListObj = new GameObject[_rmlength];
            
            float _yPointer = 0;
            for (int i = 0; i < _rmlength; i++)
            {
                if(rooms[i] != null)
                {
                    Debug.Log("room "+i+"   open "+rooms[i].IsOpen);
                }
                if(rooms[i].IsOpen)
                {
                    //
                    _uiRoomListObj[i] = Instantiate(Resources.Load("UI/omBar"),Vector3.zero,Quaternion.identity,_uiRoomListParent) as GameObject;
                    //
                    _uiRoomListObj[i].GetComponent<UISprite>().width = Mathf.RoundToInt(_uiRoomListParent.GetComponent<UIPanel>().width-14f);
                    _uiRoomListObj[i].transform.localPosition = new Vector3(2f,100-_yPointer,0);
                    //
                    roomInfomation _roomInfo = _uiRoomListObj[i].GetComponent<roomInfomation>();
                    // The shown name comes from the 'name' property. The server-side name is kept
                    // for joining, and a nonempty 'pass' value turns on the lock icon.
                    _roomInfo._roomName.text = (string)rooms[i].CustomProperties["name"];
                    _roomInfo._roomName_serverside = rooms[i].Name;
                    _roomInfo._roomPassword = (string)rooms[i].CustomProperties["pass"];
                    if(_roomInfo._roomPassword != string.Empty)
                    {
                        _roomInfo._roomLock.SetActive(true);
                    }
                    else
                    {
                        _roomInfo._roomLock.SetActive(false);
                    }
                    _roomInfo._lobbyMain = this;
                    //
                    string _roomInfoStr = "[";
                    int _ropunProbertyRR = (int)rooms[i].CustomProperties["round"];
                    if(_ropunProbertyRR == 1)
                    {
                        _roomInfoStr += "ONE";
                    }
                    else if(_ropunProbertyRR >= 1)
                    {
                        _roomInfoStr += "GP 0"+_ropunProbertyRR;
                    }
                    if((bool)rooms[i].CustomProperties["rs"] == false)
                    {
                        _roomInfoStr += ", NORS";
                    }
                    if((int)rooms[i].CustomProperties["mlimit"] == 1)
                    {
                        _roomInfoStr += ", LOWML";
                    }
                    else if((int)rooms[i].CustomProperties["mlimit"] == 2)
                    {
                        _roomInfoStr += ", NOML";
                    }
                    else if((int)rooms[i].CustomProperties["mlimit"] == 3)
                    {
                        _roomInfoStr += ", HIGHML";
                    }
                    if((bool)rooms[i].CustomProperties["hnd"] == true)
                    {
                        _roomInfoStr += ", PBUFF";
                    }
                    if((bool)rooms[i].CustomProperties["spe"] == true)
                    {
                        _roomInfoStr += ", SPE";
                    }
                    _roomInfoStr += "]";
                    _roomInfoStr += "[ARTIST: "+(int)rooms[i].CustomProperties["num"]+"/"+(int)rooms[i].CustomProperties["max"]+"]";
                    _roomInfo._roomInfo.text = _roomInfoStr;
                    //
                    _yPointer += 54f;
                }
                yield return null;
            }
            //
            yield return new WaitForSeconds(10);
            // Waits while the password window is open, so the list is not rebuilt underneath it.
            while(GameObjectExtensions.GetActive(_passwordInputWindow) == true)
            {
                yield return 0;
            }
        }
        Debug.Log("in room");
    }

    /// <summary>
    /// Compares _currentPassword with the label text. On a match it closes the window and joins by
    /// server-side room name; otherwise it only plays a sound.
    /// </summary>
    public void inputPasswordDecided()
    {
        if(_currentPassword == _passwordValueLabel.text)
        {
            _passwordInputWindow.SetActive(false);
            SoundManager.Instance.PlaySE(0);
            PhotonNetwork.JoinRoom(_currentTargetRoomName);
        }
        else
        {
            //SE
            SoundManager.Instance.PlaySE(2);
        }
    }
    public void inputPasswordCancel()
    {
        _passwordInputWindow.SetActive(false);
        SoundManager.Instance.PlaySE(2);
    }
    
    //-----部屋作成
    public void createRoom()
    {
        // Builds a room from the create-room settings. An empty name becomes 'Room # ' plus
        // 0–99998, and all six CPU slots are cleared. Any course left at 0 within the chosen
        // rounds gets a random course 1–6, because the int range excludes 7.
        if (_createRoomLock == false)
        {
            _createRoomLock = true;
            //
            if(_uiRoomCrName.value == string.Empty)
            {
                _uiRoomCrName.value = "Room # "+UnityEngine.Random.Range(0,99999);
            }
            //
            commonVariables._cpuUsing = new string[6] {string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty};
            //
            string _tmpStr = _uiRoomCrPass.value;
            if (_tmpStr == string.Empty)
            {
                Debug.Log(_tmpStr);
                _tmpStr = string.Empty;
            }
            //
            RoomOptions _roomop = new RoomOptions();
            if(_selectCrPrivate)
            {
                _roomop.IsVisible = false;
            }
            else
            {
                _roomop.IsVisible = true;
            }
            //--------------------
            for(int i = 0; i < _selectCrRacecount+1;i++)
            {
                if(commonVariables._courseNumbers[i] == 0)
                {
                    commonVariables._courseNumbers[i] = UnityEngine.Random.Range(1,7);
                }
            }
            //--------------------
            //lobbyプロパティ
            RoomOptions _rts_roomop = _roomop;
            _rts_roomop.CustomRoomProperties = new ExitGames.Client.Photon.Hashtable()
            {
                {"rule",_selectCrRacerule},
                {"round",_selectCrRacecount+1},
                {"rate",1000},
                {"rs",_selectCrRs},
                {"hnd",_selectCrHnd},
                {"pass",_tmpStr},
                {"name",_uiRoomCrName.value},
                {"mlimit",_selectCrMLimit},
                {"max",_maxRacingPlayerNumber},
                {"spe",_usingSpactator},
                {"num",1}
            };
            // Only these keys are visible to clients in the lobby list, and refreshRoomlist reads
            // every one of them.
            _roomop.CustomRoomPropertiesForLobby = new string[]{"rule","rs","hnd","round","name","rate","pass","mlimit","spe","max","num"};
            //--------------------
            _roomop.MaxPlayers = 36;
            //
            commonVariables._useReverseshift = _selectCrRs;
            // With an empty room name the server generates a unique one, while the display name
            // travels in 'name'. MaxPlayers 36 covers racers, at most six, plus spectators.
            PhotonNetwork.CreateRoom(string.Empty,_rts_roomop,TypedLobby.Default);
            // Hides the room list; OnPhotonCreateRoomFailed plays the tween back.
            _uiRoomlistTw.PlayForward();
        }
    }
    /// <summary>
    /// Writes the current settings into the create-room labels. Handicap is forced on first, so new
    /// rooms default to it.
    /// </summary>
    private void initCreateRoomUI()
    {
        GameObject.Find("UI Root/main/createRoom/createRoom/cHnd/name").GetComponentInChildren<UILabel>().text = ModLocalization.LocalizationEditor(2);
        //
        _selectCrHnd = true;
        //
        if (_selectCrRacecount == 0)
        {
            _uiRoomCrRacecountValue.text = "ONE RACE";
        }
        else
        {
            _uiRoomCrRacecountValue.text = "GP 0"+(_selectCrRacecount+1);
        }
        //
        csRefCurrentSelected();
        //
        if (_selectCrRs)
        {
            _uiRoomCrRsValue.text = _localizeEnabled[config._language];
        }
        else
        {
            _uiRoomCrRsValue.text = _localizeDisabled[config._language];
        }
        //
        if (_selectCrHnd)
        {
            _uiRoomCrHndValue.text = "ENABLED";
        }
        else
        {
            _uiRoomCrHndValue.text = "DISABLED";
        }
        //
        if (_selectCrMLimit == 1)
        {
            _uiRoomCrMLimitValue.text = ModLocalization.LocalizationEditor(10);
        }
        else if (_selectCrMLimit == 2)
        {
            _uiRoomCrMLimitValue.text = ModLocalization.LocalizationEditor(11);
        }
        else if (_selectCrMLimit == 3)
        {
            _uiRoomCrMLimitValue.text = ModLocalization.LocalizationEditor(12);
        }
        //
        _uiRoomCrMaxPlayerValue.text = _maxRacingPlayerNumber.ToString();
        //
        if (_usingSpactator)
        {
            _uiRoomCrSpectatorValue.text = _localizeEnabled[config._language];
        }
        else
        {
            _uiRoomCrSpectatorValue.text = _localizeDisabled[config._language];
        }
    }
    /// <summary>
    /// Changes the rule label only when the value actually moves.
    /// </summary>
    public void crRaceruleDown()
    {
        if (_selectCrRacerule > 0)
        {
            _selectCrRacerule -= 1;
            _uiRoomCrRaceruleValue.text = "SINGLE";
        }
    }
    public void crRaceruleUp()
    {
        if (_selectCrRacerule < 1)
        {
            _selectCrRacerule += 1;
            _uiRoomCrRaceruleValue.text = "TEAM";
        }
    }
    /// <summary>
    /// The round count runs 0–8 and is shown as ONE RACE or 'GP 0n' with n = count + 1, up to 'GP
    /// 09'. The selected-course list is redrawn for the new count.
    /// </summary>
    public void crRacecountDown()
    {
        if (_selectCrRacecount > 0)
        {
            _selectCrRacecount -= 1;
            if (_selectCrRacecount == 0)
            {
                _uiRoomCrRacecountValue.text = "ONE RACE";
            }
            else
            {
                _uiRoomCrRacecountValue.text = "GP 0"+(_selectCrRacecount+1);
            }
            csRefCurrentSelected();
        }
    }
    public void crRacecountUp()
    {
        if (_selectCrRacecount < 8)
        {
            _selectCrRacecount += 1;
            _uiRoomCrRacecountValue.text = "GP 0"+(_selectCrRacecount+1);
            csRefCurrentSelected();
        }
    }
    public void crRsDown()
    {
        if (_selectCrRs)
        {
            _selectCrRs = false;
            _uiRoomCrRsValue.text = _localizeDisabled[config._language];
        }
    }
    public void crRsUp()
    {
        if (!_selectCrRs)
        {
            _selectCrRs = true;
            _uiRoomCrRsValue.text = _localizeEnabled[config._language];
        }
    }
    public void crHndDown()
    {
        if (_selectCrHnd)
        {
            _selectCrHnd = false;
            _uiRoomCrHndValue.text = "DISABLED";
        }
    }
    public void crHndUp()
    {
        if (!_selectCrHnd)
        {
            _selectCrHnd = true;
            _uiRoomCrHndValue.text = "ENABLED";
        }
    }
    public void crPrivateDown()
    {
        if (_selectCrPrivate)
        {
            _selectCrPrivate = false;
            _uiRoomCrPrivateValue.text = _localizeDisabled[config._language];
        }
    }
    public void crPrivateUp()
    {
        if (!_selectCrPrivate)
        {
            _selectCrPrivate = true;
            _uiRoomCrPrivateValue.text = _localizeEnabled[config._language];
        }
    }
    /// <summary>
    /// Cycles 1 → 2 → 3 → 1; crModuleLimitOff cycles in the opposite direction.
    /// </summary>
    public void crModuleLimitOn()
    {
        if (_selectCrMLimit == 1)
        {
            _selectCrMLimit = 2;
            _uiRoomCrMLimitValue.text = ModLocalization.LocalizationEditor(11);
        }
        else if (_selectCrMLimit == 2)
        {
            _selectCrMLimit = 3;
            _uiRoomCrMLimitValue.text = ModLocalization.LocalizationEditor(12);
        }
        else if (_selectCrMLimit == 3)
        {
            _selectCrMLimit = 1;
            _uiRoomCrMLimitValue.text = ModLocalization.LocalizationEditor(10);
        }
    }
    public void crModuleLimitOff()
    {
        if (_selectCrMLimit == 1)
        {
            _selectCrMLimit = 3;
            _uiRoomCrMLimitValue.text = ModLocalization.LocalizationEditor(12);
        }
        else if (_selectCrMLimit == 2)
        {
            _selectCrMLimit = 1;
            _uiRoomCrMLimitValue.text = ModLocalization.LocalizationEditor(10);
        }
        else if (_selectCrMLimit == 3)
        {
            _selectCrMLimit = 2;
            _uiRoomCrMLimitValue.text = ModLocalization.LocalizationEditor(11);
        }
    }
    /// <summary>
    /// Keeps the racer limit within 2–6, matching the six slots.
    /// </summary>
    public void crMaxRacingPlayerAdd()
    {
        if (_maxRacingPlayerNumber < 6)
        {
            _maxRacingPlayerNumber ++;
            _uiRoomCrMaxPlayerValue.text = _maxRacingPlayerNumber.ToString();
        }
    }
    public void crMaxRacingPlayerSub()
    {
        if (_maxRacingPlayerNumber > 2)
        {
            _maxRacingPlayerNumber --;
            _uiRoomCrMaxPlayerValue.text = _maxRacingPlayerNumber.ToString();
        }
    }
    /// <summary>
    /// Spectator permission, stored as 'spe'. When it is off, refreshPlayerID disconnects a
    /// newcomer who finds no free slot.
    /// </summary>
    public void crUsingSpectatorOn()
    {
        _usingSpactator = true;
        _uiRoomCrSpectatorValue.text = _localizeEnabled[config._language];
    }
    public void crUsingSpectatorOff()
    {
        _usingSpactator = false;
        _uiRoomCrSpectatorValue.text = _localizeDisabled[config._language];
    }

    /// <summary>
    /// The creator is master, so it assigns its own slot at once and again on the delayed schedule.
    /// </summary>
    public override void OnCreatedRoom()
    {
        Debug.Log("#CREATED ROOM");
        refreshPlayerID(null);
        StartCoroutine(refreshPlayerIDdelay(null));
    }
    /// <summary>
    /// Not an override; Photon's callback messaging finds it by name and reverses the tween that
    /// createRoom started.
    /// </summary>
    private void OnPhotonCreateRoomFailed()
    {
        Debug.Log("#CREATED ROOM FAILED");
        _uiRoomlistTw.PlayReverse();
    }

    //-------------コースリセット、選択反映、選択
    public void csReset()
    {
        // Clears all nine courses to 0, meaning unset, and returns the write position to round 1.
        commonVariables._courseNumbers = new int[9];
        _csCurrentSelectPos = 0;
        csRefCurrentSelected();
    }
    /// <summary>
    /// Lists the chosen course for each round, showing '-----' for 0 and taking the name from
    /// column 0. For one race it shows the plain first entry; for count 2 it shows e.g. '01: A',
    /// '02: B', '03: -----'. createModCourses runs first so the extra button exists.
    /// </summary>
    private void csRefCurrentSelected()
    {
        createModCourses();
        if (_selectCrRacecount == 0)
        {
            if (commonVariables._courseNumbers[0] == 0)
            {
                _csSelectedCourses.text = "-----";
            }
            else
            {
                _csSelectedCourses.text = singleData._courseData[commonVariables._courseNumbers[0], 0];
            }
        }
        else
        {
            if (commonVariables._courseNumbers[0] == 0)
            {
                _csSelectedCourses.text = "01: -----";
            }
            else
            {
                _csSelectedCourses.text = "01: " + singleData._courseData[commonVariables._courseNumbers[0], 0];
            }
            //
            for (int i = 0; i < _selectCrRacecount; i++)
            {
                if (commonVariables._courseNumbers[i + 1] != 0)
                {
                    _csSelectedCourses.text += ("\n0" + (i + 2) + ": " + singleData._courseData[commonVariables._courseNumbers[i + 1], 0]);
                }
                else
                {
                    _csSelectedCourses.text += ("\n0" + (i + 2) + ": -----");
                }
            }
        }
    }
   
    /// <summary>
    /// Hover handlers preview course N: sprites through TrackVisualLoader, the name from column 0
    /// and the lap count from column 2.
    /// </summary>
    public void csOver01()
    {
        TrackVisualLoader(1);
        //
        _csName.text = singleData._courseData[1,0];
        _csLaps.text = singleData._courseData[1,2]+" LAPS";
    }
    public void csOver02()
    {
        TrackVisualLoader(2);
        //
        _csName.text = singleData._courseData[2,0];
        _csLaps.text = singleData._courseData[2,2]+" LAPS";
    }
    public void csOver03()
    {
        TrackVisualLoader(3);
        //
        _csName.text = singleData._courseData[3,0];
        _csLaps.text = singleData._courseData[3,2]+" LAPS";
    }
    public void csOver04()
    {
        TrackVisualLoader(4);
        //
        _csName.text = singleData._courseData[4,0];
        _csLaps.text = singleData._courseData[4,2]+" LAPS";
    }
    public void csOver05()
    {
        TrackVisualLoader(5);
        //
        _csName.text = singleData._courseData[5,0];
        _csLaps.text = singleData._courseData[5,2]+" LAPS";
    }
    public void csOver06()
    {
        TrackVisualLoader(6);
        //
        _csName.text = singleData._courseData[6, 0];
        _csLaps.text = singleData._courseData[6, 2] + " LAPS";
    }
    /// <summary>
    /// Select handlers write course N at the current position, then advance unless that position is
    /// already the last round.
    /// </summary>
    public void csSelect01()
    {
        commonVariables._courseNumbers[_csCurrentSelectPos] = 1;
        if (_csCurrentSelectPos < _selectCrRacecount)
        {
            _csCurrentSelectPos++;
        }
        //
        csRefCurrentSelected();
    }
    public void csSelect02()
    {
        commonVariables._courseNumbers[_csCurrentSelectPos] = 2;
        if (_csCurrentSelectPos < _selectCrRacecount)
        {
            _csCurrentSelectPos++;
        }
        //
        csRefCurrentSelected();
    }
    public void csSelect03()
    {
        commonVariables._courseNumbers[_csCurrentSelectPos] = 3;
        if (_csCurrentSelectPos < _selectCrRacecount)
        {
            _csCurrentSelectPos++;
        }
        //
        csRefCurrentSelected();
    }
    public void csSelect04()
    {
        commonVariables._courseNumbers[_csCurrentSelectPos] = 4;
        if (_csCurrentSelectPos < _selectCrRacecount)
        {
            _csCurrentSelectPos++;
        }
        //
        csRefCurrentSelected();
    }
    public void csSelect05()
    {
        commonVariables._courseNumbers[_csCurrentSelectPos] = 5;
        if (_csCurrentSelectPos < _selectCrRacecount)
        {
            _csCurrentSelectPos++;
        }
        //
        csRefCurrentSelected();
    }
    public void csSelect06()
    {
        commonVariables._courseNumbers[_csCurrentSelectPos] = 6;
        if (_csCurrentSelectPos < _selectCrRacecount)
        {
            _csCurrentSelectPos++;
        }
        //
        csRefCurrentSelected();
    }

    //
    public override void OnConnectedToMaster()
    {
        // Lobby joining is manual, so it is requested as soon as the master server is reached.
        Debug.Log("#Connected Master");
        PhotonNetwork.JoinLobby();
    }
    
    /// <summary>
    /// Logs only; the room list stays as it was.
    /// </summary>
    private void OnPhotonJoinRoomFailed()
    {
        Debug.Log("#JOIN ROOM FAILED");
    }
    /// <summary>
    /// Locks the lobby-only buttons, slides in the room panel and starts the room-property loop.
    /// Chat uses the room's server-side name as its channel.
    /// </summary>
    public override void OnJoinedRoom()
    {
        Debug.Log("#JOINED ROOM");
        // 
        // コース選択と部屋を作る 関連処理を中断
        _uiCreateBtn.isEnabled = false;
        _uiMachineDesignBtn.isEnabled = false;
        _uiRegionBtn.isEnabled = false;
        _uiInRoomTw.PlayForward();
        _uiRoomlistTw.PlayForward();
        //
        //roomプロパティ更新
        StartCoroutine(refreshRoomData());
        //
        commonVariables._channelName = PhotonNetwork.room.Name;
        _chatSys.connectChat();
        //
    }
    
    /// <summary>
    /// The same entry as OnJoinedRoom for a client already in a room at scene start, plus the slot
    /// refresh, which acts only when this client is master.
    /// </summary>
    private void alreadyJoined()
    {
        // 
        // コース選択と部屋を作る 関連処理を中断
        _uiCreateBtn.isEnabled = false;
        _uiMachineDesignBtn.isEnabled = false;
        _uiRegionBtn.isEnabled = false;
        _uiInRoomTw.PlayForward();
        _uiRoomlistTw.PlayForward();
        //
        //roomプロパティ更新
        StartCoroutine(refreshRoomData());
        //
        commonVariables._channelName = PhotonNetwork.room.Name;
        _chatSys.connectChat();
        //
        refreshPlayerID(null);
        StartCoroutine(refreshPlayerIDdelay(null));
    }
    
    public override void OnMasterClientSwitched(PhotonPlayer newMasterClient)
    {
        Debug.Log("#SWITCH MASTER");
    }
    
    /// <summary>
    /// Every client closes the spectator list, because its rows reflect the old membership. The
    /// master announces the newcomer, sends it the current CPUs and courses, and assigns it a slot.
    /// Passing the player lets refreshPlayerID disconnect them if there is no slot and spectators
    /// are off.
    /// </summary>
    public override void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
    {
        Debug.Log("#JOINED ROOM NEW PLAYER");
        closeAllSpectators();
        //---------------
        if(PhotonNetwork.isMasterClient)
        {
            _chatSys.sendSystemMessage("[00ddff]System: "+newPlayer.NickName.Substring(2)+" JOINED[-]");
            _photonview.RPC("inRoomDetailSyncAll",newPlayer, commonVariables._cpuUsing[2], commonVariables._cpuUsing[3], commonVariables._cpuUsing[4], commonVariables._cpuUsing[5]);
            _photonview.RPC("inRoomCourseDataSync",newPlayer, commonVariables._courseNumbers[0], commonVariables._courseNumbers[1], commonVariables._courseNumbers[2], commonVariables._courseNumbers[3], commonVariables._courseNumbers[4], commonVariables._courseNumbers[5], commonVariables._courseNumbers[6], commonVariables._courseNumbers[7], commonVariables._courseNumbers[8]);
            refreshPlayerID(newPlayer);
            StartCoroutine(refreshPlayerIDdelay(newPlayer));
        }
    }
    
    /// <summary>
    /// The master reassigns slots with no target player, so this pass cannot disconnect anyone.
    /// </summary>
    public override void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        Debug.Log("#LEAVE ROOM PLAYER");
        closeAllSpectators();
        //---------------
        if(PhotonNetwork.isMasterClient)
        {
            _chatSys.sendSystemMessage("[ff003b]System: "+otherPlayer.NickName.Substring(2)+" LEFT[-]");
            refreshPlayerID(null);
            StartCoroutine(refreshPlayerIDdelay(null));
        }
    }
    
    /// <summary>
    /// Master only. Moves the CPU entries in slots 2–5 behind the human racers, keeping their
    /// order. For example, 3 humans and ['', '', '020', '', '130', ''] give ['', '', '', '020',
    /// '130', '']. With 3 humans and four CPUs, the last CPU is dropped. Humans here exclude both
    /// '#' and '0' nicknames.
    /// </summary>
    private void refreshCPUdata(bool sendRPC)
    {
        if (PhotonNetwork.isMasterClient)
        {
            //部員数取得
            int _playerNumber = 0;
            foreach (PhotonPlayer player in PhotonNetwork.playerList)
            {
                if (player.NickName.Substring(0,1) != "#" && player.NickName.Substring(0,1) != "0")
                {
                    _playerNumber++;
                }
            }
            //
            string[] _cpuLoopCache = new string[commonVariables._cpuUsing.Length];
            Array.Copy(commonVariables._cpuUsing,_cpuLoopCache,commonVariables._cpuUsing.Length);
            //
            int _workingPointer = 2;
            for (int i = 2; i < 6; i++)
            {
                // Slots held by humans, or left over once every cached entry is used, become
                // empty.
                if (i < _playerNumber || _workingPointer > 5)
                {
                    commonVariables._cpuUsing[i] = string.Empty;
                    continue;
                }
                //重複確認
                while (_workingPointer <= 5)
                {
                    if (_cpuLoopCache[_workingPointer] == string.Empty)
                    {
                        _workingPointer++;
                        continue;
                    }
                    break;
                }
                //代入
                if (_workingPointer <= 5)
                {
                    commonVariables._cpuUsing[i] = _cpuLoopCache[_workingPointer];
                }
                else
                {
                    commonVariables._cpuUsing[i] = string.Empty;
                    continue;
                }
                ++_workingPointer;
            }
            Debug.Log("#CPU REFRESHED : "+commonVariables._cpuUsing[0]+" | "+commonVariables._cpuUsing[1]+" | "+commonVariables._cpuUsing[2]+" | "+commonVariables._cpuUsing[3]+" | "+commonVariables._cpuUsing[4]+" | "+commonVariables._cpuUsing[5]);
            
            //
            if(sendRPC)
            {
                _photonview.RPC("inRoomDetailSyncAll",PhotonTargets.Others, commonVariables._cpuUsing[2], commonVariables._cpuUsing[3], commonVariables._cpuUsing[4], commonVariables._cpuUsing[5]);
            }
        }
    }
    
    /// <summary>
    /// Every 0.5 s while in a room: waits for room properties, copies 'max' and 'spe' into the
    /// fields that refreshPlayerID uses, writes the localized rule summary, mirrors reverse shift,
    /// derives the prize and module limit, and sets the spectator switch button.
    /// </summary>
    IEnumerator refreshRoomData()
    {
        yield return new WaitForSeconds(0.5f);
        while (PhotonNetwork.inRoom)
        {
            //
            ExitGames.Client.Photon.Hashtable _roomProps = PhotonNetwork.room.CustomProperties;
            while(_roomProps == null)
            {
                yield return new WaitForSeconds(0.5f);
                _roomProps = PhotonNetwork.room.CustomProperties;
            }
            //
            _maxRacingPlayerNumber = (int)_roomProps["max"];
            _usingSpactator = (bool)_roomProps["spe"];
            //
            _uiInRoomName.text = (string)_roomProps["name"];
            // Round 1 reads as a single race and 2 or more as a grand prix. Languages 0 and 1 take
            // the handicap and limit lines from ModLocalization, while 2–4 use fixed text.
            // 'mlimit' 3 and 2 each get their own line, and any other value takes the third.
            int _roundnum = (int)_roomProps["round"];
            //
            if(config._language == 0)
            {
                if(_roundnum == 1)
                {
                    _uiInRoomRaceInfo.text = "レース回数: ワンレース";
                }
                else if(_roundnum >= 2)
                {
                    _uiInRoomRaceInfo.text = "レース回数: グランプリ ( "+_roundnum+" )";
                }
                if((bool)_roomProps["rs"])
                {
                    _uiInRoomRaceInfo.text += "\nリバースシフト: あり";
                    commonVariables._useReverseshift = true;
                }
                else
                {
                    _uiInRoomRaceInfo.text += "\nリバースシフト: なし";
                    commonVariables._useReverseshift = false;
                }
                if((bool)_roomProps["hnd"])
                {
                    _uiInRoomRaceInfo.text += "\n"+ModLocalization.LocalizationEditor(3);
                }
                else
                {
                    _uiInRoomRaceInfo.text += "\n"+ModLocalization.LocalizationEditor(4);
                }
                if((int)_roomProps["mlimit"] == 3)
                {
                    _uiInRoomRaceInfo.text += "\n"+ModLocalization.LocalizationEditor(5);
                }
                else if((int)_roomProps["mlimit"] == 2)
                {
                    _uiInRoomRaceInfo.text += "\n"+ModLocalization.LocalizationEditor(6);
                }
                else
                {
                    _uiInRoomRaceInfo.text += "\n"+ModLocalization.LocalizationEditor(7);
                }
                _uiInRoomRaceInfo.text += "\n対戦プレイヤー数: "+(int)_roomProps["max"];
                if((bool)_roomProps["spe"])
                {
                    _spectatorNumber.text = _currentSpectatorNumber.ToString();
                }
                else
                {
                    _spectatorNumber.text = "観戦不可";
                }
            }
            else if(config._language == 1)
            {
                if(_roundnum == 1)
                {
                    _uiInRoomRaceInfo.text = "No. of Races: Single Race";
                }
                else if(_roundnum >= 2)
                {
                    _uiInRoomRaceInfo.text = "No. of Races: Grand Prix ( "+_roundnum+" )";
                }
                if((bool)_roomProps["rs"])
                {
                    _uiInRoomRaceInfo.text += "\nReverse Shift: Yes";
                    commonVariables._useReverseshift = true;
                }
                else
                {
                    _uiInRoomRaceInfo.text += "\nReverse Shift: No";
                    commonVariables._useReverseshift = false;
                }
                if((bool)_roomProps["hnd"])
                {
                    _uiInRoomRaceInfo.text += "\n"+ModLocalization.LocalizationEditor(3);
                }
                else
                {
                    _uiInRoomRaceInfo.text += "\n"+ModLocalization.LocalizationEditor(4);
                }
                if((int)_roomProps["mlimit"] == 3)
                {
                    _uiInRoomRaceInfo.text += "\n"+ModLocalization.LocalizationEditor(5);
                }
                else if((int)_roomProps["mlimit"] == 2)
                {
                    _uiInRoomRaceInfo.text += "\n"+ModLocalization.LocalizationEditor(6);
                }
                else
                {
                    _uiInRoomRaceInfo.text += "\n"+ModLocalization.LocalizationEditor(7);
                }
                _uiInRoomRaceInfo.text += "\nParticipant Limit: "+(int)_roomProps["max"];
                if((bool)_roomProps["spe"])
                {
                    _spectatorNumber.text = _currentSpectatorNumber.ToString();
                }
                else
                {
                    _spectatorNumber.text = "Disabled";
                }
            }
            else if(config._language == 2)
            {
                if(_roundnum == 1)
                {
                    _uiInRoomRaceInfo.text = "競賽回數: 單人比賽";
                }
                else if(_roundnum >= 2)
                {
                    _uiInRoomRaceInfo.text = "競賽回數: 格蘭披治大賽 ( "+_roundnum+" )";
                }
                if((bool)_roomProps["rs"])
                {
                    _uiInRoomRaceInfo.text += "\n轉置機甲: 有";
                    commonVariables._useReverseshift = true;
                }
                else
                {
                    _uiInRoomRaceInfo.text += "\n轉置機甲: 無";
                    commonVariables._useReverseshift = false;
                }
                if((bool)_roomProps["hnd"])
                {
                    _uiInRoomRaceInfo.text += "\n障礙: 有";
                }
                else
                {
                    _uiInRoomRaceInfo.text += "\n障礙: 無";
                }
                if((int)_roomProps["mlimit"] == 3)
                {
                    _uiInRoomRaceInfo.text += "\nModule Limit: High [W:68 - M:160]";
                }
                else if((int)_roomProps["mlimit"] == 2)
                {
                    _uiInRoomRaceInfo.text += "\nModule Limit: Unlimited";
                }
                else
                {
                    _uiInRoomRaceInfo.text += "\nModule Limit: Low [W:34 - M:80]";
                }
                _uiInRoomRaceInfo.text += "\n最多對戰玩家人數: "+(int)_roomProps["max"];
                if((bool)_roomProps["spe"])
                {
                    _spectatorNumber.text = _currentSpectatorNumber.ToString();
                }
                else
                {
                    _spectatorNumber.text = "禁止";
                }
            }
            else if(config._language == 3)
            {
                if(_roundnum == 1)
                {
                    _uiInRoomRaceInfo.text = "比赛编号: 单人比赛";
                }
                else if(_roundnum >= 2)
                {
                    _uiInRoomRaceInfo.text = "比赛编号: 格兰披治大赛 ( "+_roundnum+" )";
                }
                if((bool)_roomProps["rs"])
                {
                    _uiInRoomRaceInfo.text += "\n变更队伍: 有";
                    commonVariables._useReverseshift = true;
                }
                else
                {
                    _uiInRoomRaceInfo.text += "\n变更队伍: 无";
                    commonVariables._useReverseshift = false;
                }
                if((bool)_roomProps["hnd"])
                {
                    _uiInRoomRaceInfo.text += "\n障碍: 有";
                }
                else
                {
                    _uiInRoomRaceInfo.text += "\n障碍: 无";
                }
                if((int)_roomProps["mlimit"] == 3)
                {
                    _uiInRoomRaceInfo.text += "\nModule Limit: High";
                }
                else if((int)_roomProps["mlimit"] == 2)
                {
                    _uiInRoomRaceInfo.text += "\nModule Limit: Unlimited";
                }
                else
                {
                    _uiInRoomRaceInfo.text += "\nModule Limit: Low";
                }
                _uiInRoomRaceInfo.text += "\n最多对战玩家人数: "+(int)_roomProps["max"];
                if((bool)_roomProps["spe"])
                {
                    _spectatorNumber.text = _currentSpectatorNumber.ToString();
                }
                else
                {
                    _spectatorNumber.text = "禁止";
                }
            }
            else if(config._language == 4)
            {
                if(_roundnum == 1)
                {
                    _uiInRoomRaceInfo.text = "레이스 회수 설정: 원 레이스";
                }
                else if(_roundnum >= 2)
                {
                    _uiInRoomRaceInfo.text = "레이스 회수 설정: 그랑프리 ( "+_roundnum+" )";
                }
                if((bool)_roomProps["rs"])
                {
                    _uiInRoomRaceInfo.text += "\n리버스 시프트: 있음";
                    commonVariables._useReverseshift = true;
                }
                else
                {
                    _uiInRoomRaceInfo.text += "\n리버스 시프트: 없음";
                    commonVariables._useReverseshift = false;
                }
                if((bool)_roomProps["hnd"])
                {
                    _uiInRoomRaceInfo.text += "\n핸디캡: 있음";
                }
                else
                {
                    _uiInRoomRaceInfo.text += "\n핸디캡: 없음";
                }
                if((int)_roomProps["mlimit"] == 3)
                {
                    _uiInRoomRaceInfo.text += "\nModule Limit: High";
                }
                else if((int)_roomProps["mlimit"] == 2)
                {
                    _uiInRoomRaceInfo.text += "\nModule Limit: Unlimited";
                }
                else
                {
                    _uiInRoomRaceInfo.text += "\nModule Limit: Low";
                }
                _uiInRoomRaceInfo.text += "\nParticipant Limit: "+(int)_roomProps["max"];
                if((bool)_roomProps["spe"])
                {
                    _spectatorNumber.text = _currentSpectatorNumber.ToString();
                }
                else
                {
                    _spectatorNumber.text = "불가능";
                }
            }
            //
            _selectCrRacecount = _roundnum - 1;
            // The base prize is 1000 plus 50 times the average CPU level (plus 1000 when there are
            // no CPUs), times grade, rounds and 0.5. For example, CPU levels 20 and 30 give 1000 +
            // 50 × 50 / 2 = 2250, and grade 3 with 2 rounds gives 3 × 2250 × 2 × 0.5 = 6750,
            // paying 20250, 16875 and 13500 for places 1–3. Handicap only toggles _usingHnd.
            int _hndBaseMoney = 1000;
            int _hndCpuRating = 0;
            int _hndCpuCount = 0;
            foreach(string skill in commonVariables._cpuUsing)
            {
                if(skill != string.Empty)
                {
                    _hndCpuRating += int.Parse(skill.Substring(1,2));
                    _hndCpuCount++;
                }
            }
            if(_hndCpuRating == 0)
            {
                _hndCpuRating = 1000;
            }
            else
            {
                _hndCpuRating = Mathf.RoundToInt(_hndCpuRating*50f/_hndCpuCount);
            }
            int _hndPrize = _hndBaseMoney + _hndCpuRating;
            //
            if((bool)_roomProps["hnd"])
            {
                commonVariables._basePrize = Mathf.RoundToInt(playerParameter._currentGrade*_hndPrize*(int)_roomProps["round"]*0.5f);
                commonVariables._usingHnd = true;
            }
            else
            {
                commonVariables._basePrize = Mathf.RoundToInt(playerParameter._currentGrade*_hndPrize*(int)_roomProps["round"]*0.5f);
                commonVariables._usingHnd = false;
            }
            commonVariables._newModuleLimit = (int)_roomProps["mlimit"];
            //
            _uiInRoomPrize.text = "1st: $"+commonVariables._basePrize*3+" 2nd: $"+Mathf.RoundToInt(commonVariables._basePrize*2.5f)+" 3rd: $"+commonVariables._basePrize*2;
            //
            
            if(PhotonNetwork.isMasterClient || PhotonNetwork.player.NickName.Substring(0,1) == "#" || PhotonNetwork.player.NickName.Substring(0,1) == "0" || !((bool)_roomProps["spe"]))
            {
                // The switch-to-spectator button stays hidden for the master, for spectators, for
                // players without a slot, and when the room disallows spectators.
                _changeSpectatorBtn.SetActive(false);
            }
            else
            {
                _changeSpectatorBtn.SetActive(true);
            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Updates a single CPU slot; the master sends it when the detail panel closes.
    /// </summary>
    [PunRPC]
    public void inRoomDetailUpdate(int _num,string _value, PhotonMessageInfo info)
    {
        commonVariables._cpuUsing[_num] = _value;
    }
    /// <summary>
    /// Overwrites CPU slots 2–5 with the sender's values. Slots 0 and 1 are left untouched.
    /// </summary>
    [PunRPC]
    public void inRoomDetailSyncAll(string _v3,string _v4,string _v5,string _v6)
    {
        commonVariables._cpuUsing[2] = _v3;
        commonVariables._cpuUsing[3] = _v4;
        commonVariables._cpuUsing[4] = _v5;
        commonVariables._cpuUsing[5] = _v6;
    }
    /// <summary>
    /// Runs on every client to enter the race. It resets race and grand prix globals for six
    /// players, sets the race count from _selectCrRacecount, marks '#' nicknames as spectators, and
    /// loads the showroom through the loading scene.
    /// </summary>
    [PunRPC]
    public void shiftShowRoom(int num)
    {
        commonVariables._raceMode = 1;//バトルモード
        commonVariables._currentRacingPlayerNumbers = num;
        commonVariables._playerGpPoints = new int[6];
        commonVariables._raceCurrentProgress = 0;
        commonVariables._gpPlayerRanks = new int[3];
        commonVariables._otherPlayers = new GameObject[6];
        commonVariables._onlinePlayerBuildingData = new string [6,5];
        commonVariables._maxRaceCount = _selectCrRacecount+1;
        commonVariables._loadSceneName = "showroom";
        //
        if(PhotonNetwork.player.NickName.Substring(0,1) == "#")
        {
            commonVariables._spectatorMode = true;
        }
        else
        {
            commonVariables._spectatorMode = false;
        }
        //
        NetworkSync.StartSync();
        UnityEngine.SceneManagement.SceneManager.LoadScene("loading");
    }
    
    /// <summary>
    /// Target of the master's slot assignment. Each client sets its own nickname, which Photon then
    /// propagates to the others.
    /// </summary>
    [PunRPC]
    public void setPlayerName(string _name)
    {
        Debug.Log("Set Your Name: "+_name);
        PhotonNetwork.player.NickName = _name;
    }
    
    /// <summary>
    /// Overwrites all nine course entries with the sender's values.
    /// </summary>
    [PunRPC]
    public void inRoomCourseDataSync(int _c1,int _c2,int _c3,int _c4,int _c5,int _c6,int _c7,int _c8,int _c9)
    {
        commonVariables._courseNumbers[0] = _c1;
        commonVariables._courseNumbers[1] = _c2;
        commonVariables._courseNumbers[2] = _c3;
        commonVariables._courseNumbers[3] = _c4;
        commonVariables._courseNumbers[4] = _c5;
        commonVariables._courseNumbers[5] = _c6;
        commonVariables._courseNumbers[6] = _c7;
        commonVariables._courseNumbers[7] = _c8;
        commonVariables._courseNumbers[8] = _c9;
    }

    
    /// <summary>
    /// Repeats CPU packing and slot assignment over about 5 s. Nicknames change only after
    /// setPlayerName reaches each client and the change syncs back, so the immediate pass sees the
    /// old prefixes and the later passes see the new ones.
    /// </summary>
    IEnumerator refreshPlayerIDdelay(PhotonPlayer _player)
    {
        yield return new WaitForSeconds(0.5f);
        refreshCPUdata(true);
        yield return new WaitForSeconds(1.8f);
        refreshPlayerID(_player);
        yield return new WaitForSeconds(0.5f);
        refreshCPUdata(true);
        yield return new WaitForSeconds(1.8f);
        refreshPlayerID(_player);
        yield return new WaitForSeconds(0.5f);
        refreshCPUdata(true);
    }

    /// <summary>
    /// Master only. Gives each player without a slot the lowest free slot 1–6 while fewer than
    /// _maxRacingPlayerNumber hold one. The rest become spectators, or, with spectators off, the
    /// given player is disconnected. If the occupied slots have a gap, every slot holder is
    /// renumbered. The racer count is then written to 'num' for the room list.
    /// </summary>
    public void refreshPlayerID(PhotonPlayer _player)
    {
        if (PhotonNetwork.isMasterClient)
        {
            //すでに部屋にいるユーザー数
            int _playerNumber = 0;
            foreach (PhotonPlayer player in PhotonNetwork.playerList)
            {
                if (player.NickName.Substring(0,1) != "#" && player.NickName.Substring(0,1) != "0")
                {
                    _playerNumber++;
                }
            }
            //すでに部屋にいるユーザーのID一覧
            int _playerIDnumber = 0;
            bool[] _playerIDs = new bool[6];
            foreach (PhotonPlayer player in PhotonNetwork.playerList)
            {
                string _tmpstrPlayerID = player.NickName.Substring(0,1);
                if (_tmpstrPlayerID != "#" && _tmpstrPlayerID != "0")
                {
                    // Slot digit d marks index d - 1. This relies on the first nickname character
                    // being only '#', '0' or a digit 1–6.
                    _playerIDs[int.Parse(_tmpstrPlayerID)-1] = true;
                    _playerIDnumber++;
                }
            }
            
            //ID振りなおし条件
            bool _needIdReset = false;
            // The highest taken slot must not exceed the number of slot holders. For example,
            // slots 1 and 3 taken by 2 holders: 3 is above 2, so everyone is reassigned and gets
            // slots 1 and 2.
            for (int i = 5; i >= 0; i--)
            {
                if (_playerIDs[i] && _playerIDnumber < i+1)
                {
                    //全員一旦未設定状態にする
                    _needIdReset = true;
                    _playerNumber = 0;
                    _playerIDs = new bool[6];
                    Debug.Log("#All Reset IDs");
                    break;
                }
            }
            //
            for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
            {
                string _tmpstrPlayerID = PhotonNetwork.playerList[i].NickName.Substring(0,1);
                // After a reset, every non-spectator is reassigned; otherwise only players whose
                // prefix is '0'.
                if (_tmpstrPlayerID != "#" && (_tmpstrPlayerID == "0" || _needIdReset))
                {
                    if (_playerNumber < _maxRacingPlayerNumber)
                    {
                        for (int j = 0; j < 6; j++)
                        {
                            if (_playerIDs[j] == false)
                            {
                                Debug.Log("Set ID : "+(j + 1)+" to "+PhotonNetwork.playerList[i].NickName.Substring(2));
                                // Replaces only the first character with the slot digit, keeping
                                // the type character and the name.
                                _photonview.RPC("setPlayerName",PhotonNetwork.playerList[i],(j + 1)+PhotonNetwork.playerList[i].NickName.Substring(1));
                                _playerIDs[j] = true;
                                _playerNumber ++;
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (_usingSpactator)
                        {
                            Debug.Log("Set ID : # to "+PhotonNetwork.playerList[i].NickName.Substring(2));
                            _photonview.RPC("setPlayerName",PhotonNetwork.playerList[i],"#"+PhotonNetwork.playerList[i].NickName.Substring(1));
                        }
                        else
                        {
                            if (_player != null)
                            {
                                Debug.Log("定員オーバー　強制退室 : "+PhotonNetwork.playerList[i].NickName.Substring(2));
                                PhotonNetwork.CloseConnection(_player);
                            }
                        }
                    }
                }
            }

            //
            ExitGames.Client.Photon.Hashtable _roomProps = PhotonNetwork.room.CustomProperties;
            // 'num' is the racer count that the room list shows as ARTIST num/max.
            _roomProps["num"] = _playerNumber;
            PhotonNetwork.room.SetCustomProperties(_roomProps);
        }
    }

    /// <summary>
    /// Every 2 s updates the in-room course picture and name. When the second course is 0 it shows
    /// the first course; otherwise it cycles through the set courses and wraps past index 8 or at a
    /// 0. For example, courses 3 and 5 followed by 0 show 01, 02, then 01 again.
    /// </summary>
    IEnumerator refreshCourseData()
    {
        int _tmpi = 0;
        //
        while (true)
        {
            if (commonVariables._courseNumbers[1] == 0)
            {
                _uiInRoomCourseInfo.text = singleData._courseData[commonVariables._courseNumbers[0], 0];
                TrackVisualLoaderInRoom(commonVariables._courseNumbers[0]);
            }
            else
            {
                if (_tmpi > 8)
                {
                    _tmpi = 0;
                }
                else if (commonVariables._courseNumbers[_tmpi] == 0)
                {
                    _tmpi = 0;
                }
                _uiInRoomCourseInfo.text = "0" + (_tmpi + 1) + ": " + singleData._courseData[commonVariables._courseNumbers[_tmpi], 0];
                TrackVisualLoaderInRoom(commonVariables._courseNumbers[_tmpi]);
                _tmpi ++;
            }
            yield return new WaitForSeconds(2);
        }
    }

    //
    public void readyGame() 
    {
        // Toggles ready. Readying locks machine loading, runs the part checks and publishes the
        // main and sub codes in the player properties. The ready flag itself goes out with the
        // next Update poll, and unreadying only unlocks loading.
        _myReady= !_myReady;
        if (_myReady)
        {
            _uiMachineLoadBtn.isEnabled = false;
            if (!ModEngine._runningMod)
            {
                ModPartManagment.chkModPartsMain();
                ModPartManagment.chkModPartsSub();
            }
            chkJkr();
            _myProperties["pcm"] = playerParameter._partsCodeMain;
            _myProperties["wlm"] = playerParameter._wepLCodeMain;
            _myProperties["wrm"] = playerParameter._wepRCodeMain;
            _myProperties["crm"] = playerParameter._colorMain;
            _myProperties["pcs"] = playerParameter._partsCodeSub;
            _myProperties["wls"] = playerParameter._wepLCodeSub;
            _myProperties["wrs"] = playerParameter._wepRCodeSub;
            _myProperties["crs"] = playerParameter._colorSub;
            PhotonNetwork.player.SetCustomProperties(_myProperties);
        }
        else
        {
            _uiMachineLoadBtn.isEnabled = true;
        }
    }

    /// <summary>
    /// Checks the main and sub setups separately. The body code is read in 4-character steps and
    /// matches when a step starts with 'I' and the two characters four places later are '50'.
    /// Because of &amp;&amp;, that second read happens only after the letter matches. Only if the
    /// body has no match are both weapon codes scanned for 'E' and '08', each stopping when the
    /// remainder equals the fixed stop string.
    /// </summary>
    private void chkJkr()
    {
        //メインチェック
        bool _jkrFound = false;
        string _cashStr = playerParameter._partsCodeMain;
        int _loopCount = 0;
        while (_cashStr != string.Empty)
        {
            if (_cashStr.Substring(0, 1) == "I" && _cashStr.Substring(4, 2) == "50")
            {
                _jkrFound = true;
            }
            _cashStr = _cashStr.Substring(4);
            _loopCount++;
        }
        //時間切れまでに発見できなかった場合
        if (!_jkrFound)
        {
            bool _mhwFound = false;
            //左手
            _cashStr = playerParameter._wepLCodeMain;
            int _loopCount2 = 0;
            while (_cashStr != "EDAL")
            {
                if (_cashStr.Substring(0, 1) == "E" && _cashStr.Substring(4, 2) == "08")
                {
                    _mhwFound = true;
                }
                _cashStr = _cashStr.Substring(4);
                _loopCount2++;
            }
            //右手
            _cashStr = playerParameter._wepRCodeMain;
            int _loopCount3 = 0;
            while (_cashStr != "EDAL")
            {
                if (_cashStr.Substring(0, 1) == "E" && _cashStr.Substring(4, 2) == "08")
                {
                    _mhwFound = true;
                }
                _cashStr = _cashStr.Substring(4);
                _loopCount3++;
            }
            //PresetMに変更する
            if (_mhwFound)
            {
                // A weapon match replaces the body with column 4 and both weapons with column 3 of
                // the first row of presetN.
                playerParameter._partsCodeMain = presets.presetN[0, 4];
                playerParameter._wepLCodeMain = presets.presetN[0, 3];
                playerParameter._wepRCodeMain = presets.presetN[0, 3];
            }
            Debug.Log("jkrChkMain: " + _mhwFound);
        }
        //サブチェック
        _jkrFound = false;
        _cashStr = playerParameter._partsCodeSub;
        _loopCount = 0;
        while (_cashStr != string.Empty)
        {
            if (_cashStr.Substring(0, 1) == "I" && _cashStr.Substring(4, 2) == "50")
            {
                _jkrFound = true;
            }
            _cashStr = _cashStr.Substring(4);
            _loopCount++;
        }
        //時間切れまでに発見できなかった場合
        if (!_jkrFound)
        {
            bool _mhwFound = false;
            //左手
            _cashStr = playerParameter._wepLCodeSub;
            int _loopCount2 = 0;
            while (_cashStr != "EDAL")
            {
                if (_cashStr.Substring(0, 1) == "E" && _cashStr.Substring(4, 2) == "08")
                {
                    _mhwFound = true;
                }
                _cashStr = _cashStr.Substring(4);
                _loopCount2++;
            }
            //右手
            _cashStr = playerParameter._wepRCodeSub;
            int _loopCount3 = 0;
            while (_cashStr != "EDAL")
            {
                if (_cashStr.Substring(0, 1) == "E" && _cashStr.Substring(4, 2) == "08")
                {
                    _mhwFound = true;
                }
                _cashStr = _cashStr.Substring(4);
                _loopCount3++;
            }
            //PresetMに変更する
            if (_mhwFound)
            {
                playerParameter._partsCodeSub = presets.presetN[0, 4];
                playerParameter._wepLCodeSub = presets.presetN[0, 3];
                playerParameter._wepRCodeSub = presets.presetN[0, 3];
            }
            Debug.Log("jkrChkSub: " + _mhwFound);
        }
    }

    //
    public void player01()
    {
        // Slot 1 always opens a player panel. Slot 2 opens only when a player holds it. Slots 3–6
        // open the player panel when a racer holds the slot and the CPU panel otherwise.
        playerDetailSet(0);
    }
    public void player02()
    {
        if(_joinRacePlayerNumber >= 2)
        {
            playerDetailSet(1);
        }
    }
    public void player03()
    {
        if(_joinRacePlayerNumber >= 3)
        {
            playerDetailSet(2);
        }
        else
        {
            cpuDetailSet(2);
        }
    }
    public void player04()
    {
        if(_joinRacePlayerNumber >= 4)
        {
            playerDetailSet(3);
        }
        else
        {
            cpuDetailSet(3);
        }
    }
    public void player05()
    {
        if(_joinRacePlayerNumber >= 5)
        {
            playerDetailSet(4);
        }
        else
        {
            cpuDetailSet(4);
        }
    }
    public void player06()
    {
        if(_joinRacePlayerNumber >= 6)
        {
            playerDetailSet(5);
        }
        else
        {
            cpuDetailSet(5);
        }
    }
    /// <summary>
    /// Opens the player panel for any slot except this client's own; only the master sees the kick
    /// button. The ping shown comes from the target's published properties.
    /// </summary>
    public void playerDetailSet(int num)
    {
        if(PhotonNetwork.playerList[_joinRacePlayerID[num]] != PhotonNetwork.player)
        {
            _uiInRoomPcd.SetActive(true);
            _uiInRoomPcdPlayer.SetActive(true);
            _uiInRoomPcdCPU.SetActive(false);
            _allSpectators.SetActive(false);
            _uiInRoomPcdPlayerKickBtn.SetActive(PhotonNetwork.isMasterClient);
            PhotonPlayer _player = PhotonNetwork.playerList[_joinRacePlayerID[num]];
            ExitGames.Client.Photon.Hashtable _players = _player.CustomProperties;
            _uiInRoomPcdPlayerInfo.text = "NAME: "+_player.NickName.Substring(2)+"\nPING: "+(int)_players["ping"];
            _pcdCurrentShowNumber = num;
        }
    }
    /// <summary>
    /// Opens the CPU panel; only the master sees the edit buttons. Each call, including those after
    /// every edit below, sends this client's CPU slots 2–5 to all others.
    /// </summary>
    public void cpuDetailSet(int num)
    {
        _uiInRoomPcd.SetActive(true);
        _uiInRoomPcdPlayer.SetActive(false);
        _uiInRoomPcdCPU.SetActive(true);
        _allSpectators.SetActive(false);
        _uiInRoomPcdCpuBtns.SetActive(PhotonNetwork.isMasterClient);
        if(commonVariables._cpuUsing[num] == string.Empty)
        {
            _uiInRoomPcdCpuInfo.text = "NO CPU JOIN";
        }
        else
        {
            int _cputype = int.Parse(commonVariables._cpuUsing[num].Substring(0,1));
            int _cpulv = int.Parse(commonVariables._cpuUsing[num].Substring(1,2));
            string _cpustr = "NORMAL";
            if(_cputype == 1)
            {
                _cpustr = "SPEED";
            }
            else if(_cputype == 2)
            {
                _cpustr = "BATTLE";
            }
            else if(_cputype == 3)
            {
                _cpustr = "TECHNICAL";
            }
            _uiInRoomPcdCpuInfo.text = "CPU TYPE: "+_cpustr+"\nLEVEL: "+_cpulv;
        }
        _pcdCurrentShowNumber = num;
        _photonview.RPC("inRoomDetailSyncAll",PhotonTargets.Others, commonVariables._cpuUsing[2], commonVariables._cpuUsing[3], commonVariables._cpuUsing[4], commonVariables._cpuUsing[5]);
    }
    /// <summary>
    /// Disconnects the player that the last poll recorded for the open slot.
    /// </summary>
    public void playerKick()
    {
        PhotonNetwork.CloseConnection(PhotonNetwork.playerList[_joinRacePlayerID[_pcdCurrentShowNumber]]);
    }
    /// <summary>
    /// Steps the level by 2 and allows raising only from below 50, so levels starting at 20 stay
    /// within 10–50. The new code is the type digit plus the level, which drops any preset suffix;
    /// for example, '22003' becomes '222'. An empty slot becomes '020' without any RPC.
    /// </summary>
    public void cpuLvUp()
    {
        if(commonVariables._cpuUsing[_pcdCurrentShowNumber] != string.Empty)
        {
            int _cpulv = int.Parse(commonVariables._cpuUsing[_pcdCurrentShowNumber].Substring(1,2));
            if(_cpulv < 50)
            {
                _cpulv += 2;
                commonVariables._cpuUsing[_pcdCurrentShowNumber] = commonVariables._cpuUsing[_pcdCurrentShowNumber].Substring(0,1)+_cpulv;
                cpuDetailSet(_pcdCurrentShowNumber);
            }
        }
        else
        {
            commonVariables._cpuUsing[_pcdCurrentShowNumber] = "020";
            _uiInRoomPcdCpuInfo.text = "CPU TYPE: NORMAL\nLEVEL: 20";
        }
    }
    /// <summary>
    /// Lowers the level by 2 and allows it only from above 10, producing the same two-digit code
    /// format as cpuLvUp.
    /// </summary>
    public void cpuLvDown()
    {
        if(commonVariables._cpuUsing[_pcdCurrentShowNumber] != string.Empty)
        {
            int _cpulv = int.Parse(commonVariables._cpuUsing[_pcdCurrentShowNumber].Substring(1,2));
            if(_cpulv > 10)
            {
                _cpulv -= 2;
                commonVariables._cpuUsing[_pcdCurrentShowNumber] = commonVariables._cpuUsing[_pcdCurrentShowNumber].Substring(0,1)+_cpulv;
                cpuDetailSet(_pcdCurrentShowNumber);
            }
        }
        else
        {
            commonVariables._cpuUsing[_pcdCurrentShowNumber] = "020";
            _uiInRoomPcdCpuInfo.text = "CPU TYPE: NORMAL\nLEVEL: 20";
        }
    }
    /// <summary>
    /// Cycles the type 0 → 1 → 2 → 3 → 0 and keeps the two level digits.
    /// </summary>
    public void cpuTypeChange()
    {
        if(commonVariables._cpuUsing[_pcdCurrentShowNumber] != string.Empty)
        {
            int _cputype = int.Parse(commonVariables._cpuUsing[_pcdCurrentShowNumber].Substring(0,1));
            if(_cputype < 3)
            {
                _cputype ++;
            }
            else
            {
                _cputype = 0;
            }
            commonVariables._cpuUsing[_pcdCurrentShowNumber] = _cputype+commonVariables._cpuUsing[_pcdCurrentShowNumber].Substring(1,2);
            cpuDetailSet(_pcdCurrentShowNumber);
        }
        else
        {
            commonVariables._cpuUsing[_pcdCurrentShowNumber] = "020";
            _uiInRoomPcdCpuInfo.text = "CPU TYPE: NORMAL\nLEVEL: 20";
        }
    }
    /// <summary>
    /// Clears the slot locally; others learn of it when the master closes the panel.
    /// </summary>
    public void cpuDelete()
    {
        commonVariables._cpuUsing[_pcdCurrentShowNumber] = string.Empty;
        _uiInRoomPcdCpuInfo.text = "NO CPU JOIN";
    }
    /// <summary>
    /// Only the master's closing sends the open slot's CPU code to others.
    /// </summary>
    public void playerDetailClose()
    {
        if(PhotonNetwork.isMasterClient)
        {
            _photonview.RPC("inRoomDetailUpdate",PhotonTargets.Others,_pcdCurrentShowNumber,commonVariables._cpuUsing[_pcdCurrentShowNumber]);
        }
        _uiInRoomPcd.SetActive(false);
    }
    /// <summary>
    /// Lists the spectators found at the last poll, 42 units apart downward from y = 128, and gives
    /// each row its PhotonPlayer.
    /// </summary>
    public void viewAllSpectators()
    {
        _allSpectators.SetActive(true);
        _uiInRoomPcd.SetActive(true);
        _uiInRoomPcdCPU.SetActive(false);
        _uiInRoomPcdPlayer.SetActive(false);
        //
        for(int i=0;i<_currentSpectatorNumber;i++)
        {
            _spectatorRows[i] = Instantiate(Resources.Load("UI/SpectatorRow"),Vector3.zero,Quaternion.identity,_spectatorColumnRoot.transform) as GameObject;
            _spectatorRows[i].transform.localPosition = new Vector3(0,128-i*42,0);
             _spectatorRows[i].GetComponent<inRoomSpectatorDetail>()._player = _currentSpectators[i];
        }
    }
    /// <summary>
    /// Destroys every spectator row and hides both panels, so the list is rebuilt for the new
    /// membership.
    /// </summary>
    public void closeAllSpectators()
    {
        for(int i=0;i<_spectatorRows.Length;i++)
        {
            if(_spectatorRows[i] != null)
            {
                Destroy(_spectatorRows[i]);
                _spectatorRows[i] = null;
            }
        }
        _allSpectators.SetActive(false);
        _uiInRoomPcd.SetActive(false);
    }
    /// <summary>
    /// Marks this client as a spectator by its prefix and asks the master to renumber the slots,
    /// which fills the slot it freed.
    /// </summary>
    public void changeSpectator()
    {
        PhotonNetwork.player.NickName = "#"+PhotonNetwork.player.NickName.Substring(1);
        _photonview.RPC("idRefreshRequest",PhotonTargets.MasterClient);
    }
    //
    public void leaveRoom()
    {
        // Clears the local CPU and course choices and returns to the room list. OnLeftRoom
        // finishes the reset once Photon confirms.
        commonVariables._cpuUsing = new string[6] {string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty};
        commonVariables._courseNumbers = new int[9];
        PhotonNetwork.LeaveRoom();
        _createRoomLock = false;
        _uiInRoomTw.PlayReverse();
        _uiRoomlistTw.PlayReverse();
        _uiInRoomPcd.SetActive(false);
    }

    /// <summary>
    /// The lobby buttons come back only when no connection error is pending, because
    /// reconnectProcess re-enables them otherwise. It restarts the room-list coroutine that ended
    /// on joining, and resets ready and the nickname prefix to '0'.
    /// </summary>
    public override void OnLeftRoom()
    {
        _createRoomLock = false;
        _uiInRoomTw.PlayReverse();
        _uiRoomlistTw.PlayReverse();
        _uiInRoomPcd.SetActive(false);
        closeAllSpectators();
        Debug.Log("OnLeftRoom - ErrNumber : "+commonVariables._errNumber);
        if(commonVariables._errNumber == 0)
        {
            _uiCreateBtn.isEnabled = true;
            _uiMachineDesignBtn.isEnabled = true;
            _uiRegionBtn.isEnabled = true;
        }
        _chatSys.disconnectChat();
        StartCoroutine(refreshRoomlist());
        //
        Debug.Log("Init Player Basic Properties");
        ExitGames.Client.Photon.Hashtable _tmpcust = PhotonNetwork.player.CustomProperties;
        _tmpcust["ready"] = false;
        PhotonNetwork.player.SetCustomProperties(_tmpcust);
        PhotonNetwork.player.NickName = "0" + PhotonNetwork.player.NickName.Substring(1);
    }

    /// <summary>
    /// Leaves Photon and loads the machine builder through the loading scene.
    /// </summary>
    public void goMachineDesign() 
    {
        PhotonNetwork.Disconnect();
        commonVariables._loadSceneName = "machineBuilder";
        UnityEngine.SceneManagement.SceneManager.LoadScene("loading");
    }
    public void gotoMainmenu()
    { 
        //
        PhotonNetwork.Disconnect();
        //
        commonVariables._loadSceneName = "mainMenu";
        UnityEngine.SceneManagement.SceneManager.LoadScene("loading");
    }

    void OnFailedToConnectToPhoton()
    {
        Debug.Log("OnFailedToConnectToPhoton");
        connectionFailProcess();
    }

    void OnConnectionFail()
    {
        Debug.Log("OnConnectionFail");
        connectionFailProcess();
    }
    
    /// <summary>
    /// Only the first failure acts: it sets error 1, clears CPU and course choices, returns to the
    /// room list and disables the lobby buttons. Update then sees the error and starts
    /// reconnectProcess.
    /// </summary>
    void connectionFailProcess()
    {
        if(commonVariables._errNumber == 0)
        {
            commonVariables._errNumber = 1;
            commonVariables._cpuUsing = new string[6] {string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty};
            commonVariables._courseNumbers = new int[9];
            _createRoomLock = false;
            _uiInRoomTw.PlayReverse();
            _uiRoomlistTw.PlayReverse();
            _uiInRoomPcd.SetActive(false);

            _uiMachineLoadBtn.isEnabled = false;
            _uiCreateBtn.isEnabled = false;
            _uiMachineDesignBtn.isEnabled = false;
            _uiRegionBtn.isEnabled = false;
        }
    }

    /// <summary>
    /// For each CPU in slots 2–5, picks a random row of the preset table for its type and appends
    /// the row number as two digits after the first three characters. For example, type 2 '230'
    /// with row 7 becomes '23007'.
    /// </summary>
    private void rndCpuSelect()
    {
        for (int i = 2;i < 6;i++)
        {
            if (commonVariables._cpuUsing[i] != string.Empty)
            {
                //
                int _cputype = int.Parse(commonVariables._cpuUsing[i].Substring(0,1));
                string[,] _preset_string = presets.presetN;
                if (_cputype == 1)
                {
                    _preset_string = presets.presetS;
                }
                else if (_cputype == 2)
                {
                    _preset_string = presets.presetB;
                }
                else if (_cputype == 3)
                {
                    _preset_string = presets.presetT;
                }
                //
                int _rndempty = UnityEngine.Random.Range(0, _preset_string.GetLength(0));
                commonVariables._cpuUsing[i] = commonVariables._cpuUsing[i].Substring(0,3)+_rndempty.ToString("d2");
            }
        }
    }

    //----------------
    [PunRPC]
    public void idRefreshRequest()
    {
        // The master receives this from changeSpectator and runs the same immediate and delayed
        // slot refresh.
        refreshPlayerID(null);
        StartCoroutine(refreshPlayerIDdelay(null));
    }
    /// <summary>
    /// Resets this client's prefix to '0', meaning no slot, while keeping the type and name.
    /// </summary>
    [PunRPC]
    public void initName()
    {
        PhotonNetwork.player.NickName = "0"+PhotonNetwork.player.NickName.Substring(1);
    }
    
    /// <summary>
    /// Fills two help labels from ModLocalization entries 8 and 9, found by their scene paths.
    /// </summary>
    private void LocalizeLobby()
    {
        GameObject.Find("UI Root/main/inRoom/players/help").GetComponent<UILabel>().text = ModLocalization.LocalizationEditor(8);
        GameObject.Find("UI Root/main/roomList/FAQ").GetComponent<UILabel>().text = ModLocalization.LocalizationEditor(9);
    }
    
    public void csOver07()
    {
        TrackVisualLoader(7);
        //
        _csName.text = singleData._courseData[7,0];
        _csLaps.text = singleData._courseData[7,2]+" LAPS";
    }
    
    public void csSelect07()
    {
        commonVariables._courseNumbers[_csCurrentSelectPos] = 7;
        if (_csCurrentSelectPos < _selectCrRacecount)
        {
            _csCurrentSelectPos++;
        }
        //
        csRefCurrentSelected();
    }
    
    /// <summary>
    /// Set once the extra course button is wired, so its handlers are not added twice.
    /// </summary>
    private bool coursesCreated = false;
    /// <summary>
    /// Reuses the seventh course button for course 7. It adds csSelect07, swaps the hover handler
    /// from csOver02 to csOver07 and relabels the button. The button is shown only when the first
    /// mod track name starts with '0'.
    /// </summary>
    private void createModCourses()
    {
        if(!coursesCreated)
        {
            var _tmpBtn = GameObject.Find("UI Root/main/selectCourse/selectCourse/courseList").transform.GetChild(6).gameObject;
            EventDelegate.Add(_tmpBtn.GetComponent<UIButton>().onClick,csSelect07);
            EventDelegate.Remove(_tmpBtn.GetComponent<UIEventTrigger>().onHoverOver,csOver02);
            EventDelegate.Add(_tmpBtn.GetComponent<UIEventTrigger>().onHoverOver,csOver07);
            _tmpBtn.transform.GetChild(0).gameObject.GetComponent<UILabel>().text = "DISTRICT 72";
            //
            if(ModTrackManager._ModTrackNames[0].Substring(0,1) == "0")
            {
                _tmpBtn.active = true;
            }
            else
            {
                _tmpBtn.active = false;
            }
            coursesCreated = true;
        }
    }

    UIAtlas _vanillaAtlas;
    /// <summary>
    /// Courses 7 and above use the mod atlas and the others the vanilla atlas. Sprite names are
    /// 'c0' plus the number, so 3 gives 'c03_visual' and 'c03'.
    /// </summary>
    public void TrackVisualLoader(int num)
    {
        if(num >= 7)
        {
            _csPic01.atlas = ModPartManagment._ModAtlas;
            _csPic02.atlas = ModPartManagment._ModAtlas;
        }
        else
        {
            _csPic01.atlas = _vanillaAtlas;
            _csPic02.atlas = _vanillaAtlas;
        }
        _csPic01.spriteName = "c0"+num+"_visual";
        _csPic02.spriteName = "c0"+num;
    }
    
    /// <summary>
    /// Uses the same atlas choice and 'c0' naming as TrackVisualLoader for the single in-room
    /// picture.
    /// </summary>
    public void TrackVisualLoaderInRoom(int num)
    {
        if(num >= 7)
        {
            _uiInRoomCoursePic.atlas = ModPartManagment._ModAtlas;
        }
        else
        {
            _uiInRoomCoursePic.atlas = _vanillaAtlas;
        }
        _uiInRoomCoursePic.spriteName = "c0"+num;
    }
    
    //
    
    private void ChangeOnlineColors()
    {
        // Grades up to 10 map to index grade - 1 and higher grades to grade / 10 - 1, capped at 9;
        // so 7 gives 6, 45 gives 3 and 120 gives 9. On a parsed colour, materials 1 and 3 get the
        // library shader set for alpha blending at render queue 3000, with the colour at 80% and
        // alpha 0.5 plus matching emission.
        int _gradeColorNum;
        if(ModPlayerParameter._modGrade <= 10)
        {
            _gradeColorNum = ModPlayerParameter._modGrade - 1;
        }
        else
        {
            _gradeColorNum = ModPlayerParameter._modGrade/10 - 1;
        }
        //
        if(_gradeColorNum > 9)
        {
            _gradeColorNum = 9;
        }
        //
        Color thisColor;
        if(ColorUtility.TryParseHtmlString("#"+ModEngine._ModRankColors[_gradeColorNum], out thisColor))
        {
            Material[] _colorMaterial = GameObject.Find("BG/onlineBg").GetComponent<MeshRenderer>().materials;
            for(int i=1;i<4;i+=2)
            {
                Color32 _cBn_color = new Color(thisColor.r * 0.8f,thisColor.g * 0.8f,thisColor.b * 0.8f, 0.5f);
                _colorMaterial[i].shader = ModPartManagment._shaderLibrary[0];
                _colorMaterial[i].SetFloat("_Mode", 3f);
                _colorMaterial[i].SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
                _colorMaterial[i].SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
                _colorMaterial[i].SetInt("_ZWrite", 1);
                _colorMaterial[i].DisableKeyword("_ALPHATEST_ON");
                _colorMaterial[i].EnableKeyword("_ALPHABLEND_ON");
                _colorMaterial[i].DisableKeyword("_ALPHAPREMULTIPLY_ON");
                _colorMaterial[i].renderQueue = 3000;
                _colorMaterial[i].SetFloat("_Metallic", 0.7f);
                _colorMaterial[i].SetFloat("_Glossiness", 1f);
                _colorMaterial[i].SetFloat("_SpecularHighlights", 1f);
                _colorMaterial[i].SetFloat("_GlossyReflections", 1f);
                _colorMaterial[i].color = _cBn_color;
                _colorMaterial[i].EnableKeyword("_EMISSION");
                _colorMaterial[i].SetColor("_EmissionColor",new Color(thisColor.r * 0.8f,thisColor.g * 0.8f,thisColor.b * 0.8f)); 
            }
        }
    }
    
    /// <summary>
    /// Lead mode wins over staff mode. The result is the second nickname character, which Update
    /// turns into a coloured tag.
    /// </summary>
    private string assignPlayerType()
    {
        string type = "0";
        if(ModEngine._modLeadMode)
        {
            type = "1";
        }
        else if(ModEngine._modStaffMode)
        {
            type = "2";
        }
        return type;
    }
    
    //
    private string _debugLabelExtra;
}
