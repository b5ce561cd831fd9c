/*
 * Runs the in-race HUD: each frame it reads static race state from commonVariables,
 * playerParameter and ModPlayerParameter and mirrors it into labels, sprites and tweens. Update is
 * a state machine on commonVariables._cv_raceStatus. In status 1 a timed pre-start sequence driven
 * by _raceStartUIstate reveals the HUD, then the startSignController coroutine counts in and sets
 * status 2. From status 2 on, the speed, energy, health and gauge bars, reload and error
 * indicators, name tags and banners are refreshed each frame. Status 3 counts down to status 4,
 * which builds the result screen once, pays out prize and rating, and ranks grand-prix points.
 * Public methods serve the pause menu and scene changes. When ModEngine._runningMod is set,
 * CreateShiftTimer clones extra shift bars at run time, and Speedometer and RRShiftUI keep them
 * updated through the shared _flag, _flag2 and _lastFrameGear fields.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using UnityEngine.UI;
using KiiCorp.Cloud.Storage;
using System.Collections.Generic;

/// <summary>
/// Serialized fields are wired to widgets in the scene. Most state it shows or changes lives in
/// static fields of other classes, so this component mostly sequences and mirrors that shared state
/// rather than owning it.
/// </summary>
public class racingUI : MonoBehaviour {

	/// <summary>
	/// Top HUD object: the "ui" key toggles it, and jkrStartUI blinks it and then forces it back
	/// on.
	/// </summary>
	public GameObject _root;
	/// <summary>
	/// Holds the widgets shared by both layouts. It is switched on when the start sequence reveals
	/// the HUD for non-spectators, and off again while results load at status 4.
	/// </summary>
	public GameObject _uiCommonRoot;
	
	/// <summary>
	/// Speed label; Speedometer writes the rounded velocity here, plus a gear or SB tag when
	/// ModEngine._runningMod is set.
	/// </summary>
	public UILabel _uiSpd;
	/// <summary>
	/// Two-line rank and lap text. Its changes are watched by the _uiPoslapState pulse logic in
	/// Update.
	/// </summary>
	public UILabel _uiPoslap;
	/// <summary>
	/// Online it lists player names and AI entries. Offline in race mode 0 it shows the five-entry
	/// lap-time log built by refreshTimeLog.
	/// </summary>
	public UILabel _uiPlayers;
	
	public GameObject _uiReloadL;
	public UISprite _uiReloadHeatL;
	public UISprite _uiReloadEnergyL;
		
	public GameObject _uiReloadR;
	public UISprite _uiReloadHeatR;
	public UISprite _uiReloadEnergyR;
	
	public GameObject _uiHit;
	public GameObject _uiDam;
	
	/// <summary>
	/// Counts up while the hit indicator is shown and resets to 0 after 2 s. An exact 0 is what
	/// marks the first frame, when the hit voice plays.
	/// </summary>
	private float _uiHitTimer = 0f;
	/// <summary>
	/// Same 2-second timer for the damage indicator, with no voice attached.
	/// </summary>
	private float _uiDamTimer = 0f;
	
	/// <summary>
	/// Seconds spent in pulse state 1; once it reaches 1 the pulse ends.
	/// </summary>
	private float _uiPoslapTimer = 0f;
	
	/// <summary>
	/// Rank/lap pulse state. 0 watches the text for changes, 1 runs the alpha tween for one second,
	/// and 2 stops the tween, restores alpha and returns to 0.
	/// </summary>
	private int _uiPoslapState = 0;
	/// <summary>
	/// Last rank/lap text seen. Comparing against it is how a change is detected.
	/// </summary>
	private string _uiPoslapLog = "";
	
	public GameObject _uiSpdObj;
	public GameObject _uiErrBst;
	public GameObject _uiErrOr;
	public GameObject _uiErrDam;
	public GameObject _uiSelfDrive;
	
	public UISprite _uiErrBstPrg;
	public UISprite _uiErrOrPrg;
	public UISprite _uiErrDamPrg;
	public UISprite _uiSelfDrivePrg;
	public UISprite _rsRing;
	
	public GameObject _uiPoslapLeft;
	
	public GameObject _overrideStart;
	public GameObject _jkrStart;
	public GameObject _jkrRedMask;
	
	/// <summary>
	/// Layout used when config._uiType is not 1. With layout 02 active, SwapUI also shows it during
	/// scope view.
	/// </summary>
	public GameObject _rootUI01;
	
	public UILabel _ui01EnergyPer;
	public UISprite _ui01EnergyBarLeft;
	public UISprite _ui01EnergyBarRight;
	public UILabel _ui01HealthPer;
	public UISprite _ui01HealthBarLeft;
	public UISprite _ui01HealthBarRight;
	public UILabel _ui01OrPer;
	public UISprite _ui01OrBarLeft;
	public UISprite _ui01OrBarRight;
	public UILabel _ui01Assist;
	public UIWidget _ui01OrContainer;
	
	public TweenAlpha _ui01OrAlpha;
	public TweenAlpha _uiPoslapTween;
	
	/// <summary>
	/// Layout used when config._uiType is 1. Its bars fill in the opposite direction from layout
	/// 01, so every right/left fill assignment below is mirrored for it.
	/// </summary>
	public GameObject _rootUI02;
	
	public UILabel _ui02EnergyPer;
	public UISprite _ui02EnergyBarLeft;
	public UISprite _ui02EnergyBarRight;
	public UILabel _ui02HealthPer;
	public UISprite _ui02HealthBarLeft;
	public UISprite _ui02HealthBarRight;
	public UILabel _ui02OrPer;
	public UISprite _ui02OrBarLeft;
	public UISprite _ui02OrBarRight;
	public UILabel _ui02Assist;
	public UIWidget _ui02OrContainer;
	
	public TweenAlpha _ui02OrAlpha;
	
	/// <summary>
	/// These tag arrays share slot indices with commonVariables._otherPlayers. The tag loop touches
	/// slots 0–5, so each array needs at least six entries.
	/// </summary>
	public Transform[] _playerNameTag;
	public UILabel[] _playerNameLabel;
	public UISprite[] _playerNameLockon;
	private bool _playerNameTagOnce = false;
	public GameObject[] _playerNameMoreInfo;
	
	public Transform _breakableTag;
	public UILabel _breakableLabel;
	public UISprite _breakableLockon;
	public GameObject _breakableMoreInfo;
	private bool _breakOnce = false;
	
	/// <summary>
	/// Five most recent lap times, newest at index 0, shifted by refreshTimeLog.
	/// </summary>
	private float[] _lapTimeLog = new float[5];
	/// <summary>
	/// Last lap number seen, so a lap change is logged only once. It starts at 1, so the first
	/// logged change is the move to lap 2.
	/// </summary>
	private int _lapLog = 1;
	
	public GameObject _stLoadingObj;
	private bool _stOnce = false;
	/// <summary>
	/// Shared by start states 0 and 1 and reset to 0 at each transition, so every threshold is
	/// measured from the start of its own state.
	/// </summary>
	private float _stTimer = 0f;
	
	public GameObject _stSignObj;
	public TweenAlpha _stSignTween;
	public TweenAlpha _stObj01;
	public TweenAlpha _stObj02;
	public TweenAlpha _stObj03;
	public UISprite _stCircle;
	
	public TweenAlpha _mesTw;
	public UILabel _mesLabel;
	
	/// <summary>
	/// Static so other code can request a banner. Setting 1–4 (plus _mesTargetName for 1) makes
	/// showMessage display it, after which the coroutine sets it back to 0.
	/// </summary>
	public static int _mesNumber = 0;
	private bool _mesRunning = false;
	public static string _mesTargetName = "";
	
	public UILabel _info2label;
	/// <summary>
	/// Seconds spent in status 3, compared against the end-of-race limit.
	/// </summary>
	private float _endTimer = 0f;
	
	public GameObject _resultUI;
	public UILabel _resultRankLabel;
	public UILabel _resultExpLabel;
	public GameObject _loadingObj;
	public GameObject _raceEndBtn;
	public GameObject _raceAgainBtn;
	public GameObject _raceEndWaitText;
	
	public GameObject _resultCam;
	/// <summary>
	/// Set when the result screen is built. It stops that block from running twice and also stops
	/// the per-frame HUD refresh.
	/// </summary>
	private bool _resultMenuProcessOnce;
	
	public GameObject _poseMenuObj;
	private bool _isPose = false;
	
	public GameObject _poseMenuGamepad;
	public GameObject _poseMenuKeyboard; 
	
	public GameObject _gpScoreObj;
	public UILabel[] _gpPlayerScore;
	public UILabel[] _gpPlayerName;
	
	private float _currentLapTime;
	
	private bool _uiloadSndOnce = false;
	
	/// <summary>
	/// Makes the low-energy voice play once per dip. It clears when the energy ratio rises above
	/// 0.1 again.
	/// </summary>
	private bool _enAlertVoiceOnce;
	
	/// <summary>
	/// Keeps jkrStartUI from being started more than once while _jkrState stays 1. It is cleared
	/// once the state reaches 2.
	/// </summary>
	private bool _jkrOnce = false;
	
	public UILabel _tipsText;

	public racingSystem _racingSystem;

	/// <summary>
	/// Runs before Start, so offline play has spectator mode cleared before Start and Update read
	/// it.
	/// </summary>
	void Awake( )
	{
		if( PhotonNetwork.offlineMode ) {

			commonVariables._spectatorMode = false;
		}
	}
	
	/// <summary>
	/// Static fields keep their values across scene loads, so the static message request and gear
	/// gauge range are reset here along with the instance flags.
	/// </summary>
	void Start () {
	
		_flag = 0.0f;
		_flag2 = 0.0f;
		_lastFrameGear = 0;
        
		_playerNameTagOnce = false;
		_breakOnce = false;
		_uiPoslapState = 0;
		
		_stOnce = false;
		// Clears any banner request left from a previous race before showMessage starts polling.
		_mesNumber = 0;
		
		commonVariables._gearGaugeRange = 0;
		
		if(!commonVariables._spectatorMode)
			Cursor.visible = false;
		
        // Published for shiftPhotoMode, which hides this first child. The object must have at
        // least one child.
        commonVariables._racingUI_gameobject = this.transform.GetChild(0).gameObject;
		
		// With ModEngine._runningMod set, both assist labels are made tall enough for five lines
		// and get placeholder A4/A5 rows, matching the five-slot loops in RevASTUI1 and RevASTUI2.
		if(ModEngine._runningMod) {
		
			this._ui01Assist.height = 174;
			this._ui02Assist.height = 174;
			
			this._ui01Assist.maxLineCount = 5;
			this._ui02Assist.maxLineCount = 5;
			
			this._ui01Assist.text += "\n[ A4 ] none\n[ A5 ] none";
			this._ui02Assist.text += "\n[ A4 ] none\n[ A5 ] none";
		}
		
		setPlayerNameList();
		
		StartCoroutine(tipsLoad());
		
	}

	/// <summary>
	/// Fills the player list once at start. Online, each nickname not beginning with "#" is shown
	/// from its third character on, then one "AI PLAYER" line is added per non-empty entry among
	/// six CPU slots. Offline, the list is cleared and, in race mode 0, replaced with the lap-time
	/// log. A nickname shorter than two characters makes Substring throw.
	/// </summary>
	private void setPlayerNameList( ) {
	
		if( !PhotonNetwork.offlineMode ) {
		
			for( int i = 0; i < PhotonNetwork.playerList.Length; i++) {
				
				if( PhotonNetwork.playerList[i].NickName.Substring(0, 1) != "#" ) {

					this._uiPlayers.text += PhotonNetwork.playerList[i].NickName.Substring(2) + "\n";
				}
			}
			
			for( int i = 0; i < 6; i++ ) {
			
				if(commonVariables._cpuUsing[i] != string.Empty) {
				
					this._uiPlayers.text += "AI PLAYER\n";
				}
			}
			
		} else {
		
			this._uiPlayers.text = string.Empty;
			
			if( commonVariables._raceMode == 0 ) {
			
				// At this point _currentLapTime is still 0, so the log shifts in a 0 and shows
				// five "0.00 s" rows until the first lap completes.
				refreshTimeLog( );
			}
		}

		// The opening voice line plays in every mode.
		SoundManager.Instance.PlayVoice(config._voiceType , 1);
		
	}

	
	/// <summary>
	/// Status 1 drives the start sequence. Status 2 and above refreshes the HUD unless the player
	/// is spectating or results are built, then handles banners, the end countdown, results and the
	/// HUD toggle. Offline pausing is checked every frame, whatever the status.
	/// </summary>
	void Update () {
	
		// Start sub-states: 0 waits 2.5 s, 1 plays a timed reveal, 2 launches startSignController
		// and moves to 3, and the coroutine later sets 4.
		if( commonVariables._cv_raceStatus == 1 ) {
		
			if( commonVariables._raceStartUIstate == 0 ) {
			
				_stTimer += Time.deltaTime;
				
				// At 60 fps this wait is about 150 frames. _stTimer is zeroed so state 1 measures
				// its own thresholds from 0.
				if( _stTimer > 2.5f ) {
				
					_stTimer = 0.0f;
					commonVariables._raceStartUIstate = 1;
				}

			} else if( commonVariables._raceStartUIstate == 1 ) {
			
				// Runs on the first frame of state 1 only. Players get their chosen layout and its
				// shift bars; spectators get the specterPlayer scene added instead.
				if( !_stOnce ) {
					
					_stOnce = true;
					
					if( !commonVariables._spectatorMode) {
						
						this._uiCommonRoot.SetActive( true );
						
						if( config._uiType == 1 ) {
						
							this._rootUI02.SetActive( true );
                            // CreateShiftTimer(true) builds the bars inside layout 02; false
                            // builds them inside layout 01.
                            CreateShiftTimer(true);
							// Zeroes layout 01's fade-in tweens so that, when SwapUI later shows
							// it during scope view, it appears at full alpha at once.
							InitializeLargeUI( );
							
						} else {
						
							this._rootUI01.SetActive( true );
                            CreateShiftTimer(false);
						}
						
					} else {
					
						UnityEngine.SceneManagement.SceneManager.LoadScene( "specterPlayer", UnityEngine.SceneManagement.LoadSceneMode.Additive);
                        
					}
					
					this._stLoadingObj.SetActive( false );
					
				}
				
				// Thresholds are tested from highest down, so each frame runs only one branch.
				// From 1.5 to 2.5 s the widgets are shown and pulsed, from 2.5 to 3.0 s the load
				// sound plays once, from 3.0 to 4.7 s the reload gauges hide, and past 4.7 s
				// everything resets and state 2 begins.
				_stTimer += Time.deltaTime;
				
				if( _stTimer > 4.7f ) {
				
					SoundManager.Instance.PlaySE( 9 );
					
					camFlash._noiseSw = true;
					
					if( !commonVariables._spectatorMode ) {
					
						camFlash._grayOff = true;
						
						_uiDam.SetActive( false );
						_uiHit.SetActive( false );
						
						_uiErrBst.SetActive( false );
						_uiErrDam.SetActive( false );
						_uiErrOr.SetActive( false );
						
						// When _JKRmodCount is positive, the self-drive widget keeps the red
						// AssistOffline display instead of being hidden.
						if( ModPlayerParameter._JKRmodCount > 0 ) {
						
							AssistOffline( );
							
						} else {
						
							_uiSelfDrive.SetActive( false );
						}

						_stTimer = 0.0f;
						
						// Mode 3 has no rank and mode 0 has no lap count, so each shows "-/-" in
						// place of the missing value.
						if( commonVariables._raceMode == 3 ) {
						
							_uiPoslap.text = "-/-\n" + commonVariables._currentLap + "/" + commonVariables._maxLap;
							
						} else if( commonVariables._raceMode == 0 ) {
						
							_uiPoslap.text = commonVariables._currentRank + "/" + commonVariables._currentRacingPlayerNumbers + "\n-/-";
							
						} else if( commonVariables._raceMode >= 1 ) {
						
							_uiPoslap.text = commonVariables._currentRank + "/" + commonVariables._currentRacingPlayerNumbers + "\n" + commonVariables._currentLap + "/" + commonVariables._maxLap;	
						}
						
						// ui-01
						
						_ui01EnergyPer.text = "0%";
						// Layout 01 fills from the right: 0% is right 0 and left 1.
						_ui01EnergyBarRight.fillAmount = 0.0f;
						_ui01EnergyBarLeft.fillAmount = 1.0f;
						
						_ui01HealthPer.text = playerParameter._maxHealth.ToString( );
						
						// ui-02
						
						_ui02EnergyPer.text = "0%";
						// Layout 02 is mirrored: 0% is right 1 and left 0.
						_ui02EnergyBarRight.fillAmount = 1.0f;
						_ui02EnergyBarLeft.fillAmount = 0.0f;
						
						_ui02HealthPer.text = playerParameter._maxHealth.ToString( );
						
						// or
						
						_ui01OrPer.text = "0%";
						_ui01OrBarRight.fillAmount = 0.0f;
						_ui01OrBarLeft.fillAmount = 1.0f;
						
						_ui02OrPer.text = "0%";
						_ui02OrBarRight.fillAmount = 1.0f;
						_ui02OrBarLeft.fillAmount = 0.0f;
						
						// Shift bars start in their empty position, and the assist list uses the
						// five-slot format.
						if (ModEngine._runningMod) {
						
							_UIShiftRightBarRB.fillAmount = 1f;
							_UIShiftRightBarLB.fillAmount = 0f;
							_UIShiftLeftBarRB.fillAmount = 0f;
							_UIShiftLeftBarLB.fillAmount = 1f;
							
							RevASTUI1( );
							
						} else {
						
							VanillaASTUI1( );
						}
						
						
					}
					
					// State 2 is checked in the next frame's Update, which launches the start-sign
					// coroutine.
					commonVariables._raceStartUIstate = 2;
					
				} else if( _stTimer > 3.0f ) {
				
					this._uiReloadL.SetActive( false );
					this._uiReloadR.SetActive( false );
					
				} else if( _stTimer > 2.5f ) {
				
					// The flag keeps the sound to one play, even though this branch runs on every
					// frame between 2.5 and 3.0 s.
					if( !commonVariables._spectatorMode && !_uiloadSndOnce) {
					
						_uiloadSndOnce = true;
						SoundManager.Instance.PlaySE( 11 );
					}
					
				} else if( _stTimer > 1.5f ) {
				
					if( !commonVariables._spectatorMode) {
					
						this._uiReloadL.SetActive( true );
						this._uiReloadR.SetActive( true );
					
						_uiDam.SetActive( true );
						_uiHit.SetActive( true );
						
						_uiErrBst.SetActive( true );
						_uiErrDam.SetActive( true );
						_uiErrOr.SetActive( true );
						
						_uiSelfDrive.SetActive( true );

						if (ModEngine._runningMod) {
						
							_UIShiftRightBarObj.SetActive(true);
							_UIShiftLeftBarObj.SetActive(true);
						}
						
						// |sin(2·(t−1.5))| makes the gauges pulse. At t=1.5 the value is 0, at
						// about t=2.285 it peaks at 1, and by t=2.5 it is |sin 2| ≈ 0.91.
						float tmpVal = Mathf.Abs( Mathf.Sin((_stTimer - 1.5f) * 2f) );
						
						_uiReloadEnergyL.fillAmount = tmpVal;
						_uiReloadHeatL.fillAmount = tmpVal;
						
						_uiReloadEnergyR.fillAmount = tmpVal;
						_uiReloadHeatR.fillAmount = tmpVal;
					}
				}

			} else if( commonVariables._raceStartUIstate == 2 ) {
				
				// The coroutine is started by name. Moving straight to state 3 stops it from being
				// started again on later frames.
				StartCoroutine( "startSignController" );

				buildMachine._statusCalcLock = true;

				commonVariables._raceStartUIstate = 3;
			}
			
			
		} else if( commonVariables._cv_raceStatus >= 2 ) {
		
			// Status 2 is racing, 3 is finishing and 4 is ended. Per-frame HUD work stops for
			// spectators and once the result screen exists.
			if( !commonVariables._spectatorMode && !this._resultMenuProcessOnce ) {
				
				Speedometer( );
				
				// Every mode except 3 uses the rank/lap pulse. Mode 3 shows only laps and the
				// time-attack clock.
				if( commonVariables._raceMode != 3 ) {
				
					if( _uiPoslapState == 0 ) {
						
						_uiPoslap.text = commonVariables._currentRank + "/" + commonVariables._currentRacingPlayerNumbers + "\n" + commonVariables._currentLap + "/" + commonVariables._maxLap; 
						
						if( commonVariables._raceMode == 0 ) {
						
							_uiPoslap.text = commonVariables._currentRank + "/" + commonVariables._currentRacingPlayerNumbers + "\n-/-";
							
							// The lap clock runs only at status 2. When _currentLap changes to a
							// positive value different from _lapLog, the finished lap is pushed
							// into the log and the clock restarts from 0.
							if( commonVariables._cv_raceStatus == 2 ) {
							
								_currentLapTime += Time.deltaTime;
							
								_info2label.text = _currentLapTime.ToString( "f2" );
							
								if( commonVariables._currentLap != _lapLog && commonVariables._currentLap > 0 ) {
								
									_lapLog = commonVariables._currentLap;
								
									refreshTimeLog( );
								}
							}
						}
						
						// Any change to the text, such as rank 3/6 becoming 2/6, plays sound 10
						// and starts the one-second pulse. In mode 0 the text holds only rank, so
						// lap changes do not pulse.
						if( _uiPoslapLog != _uiPoslap.text ) {
						
							_uiPoslapLog = _uiPoslap.text;
							
							_uiPoslapState = 1;
							
							SoundManager.Instance.PlaySE( 10 );
						}
						
					} else if( _uiPoslapState == 1 ) {
						
						// The tween stays enabled until a full second has passed. State 2 then
						// cleans up on the following frame.
						_uiPoslapTimer += Time.deltaTime;
						
						_uiPoslapTween.enabled = true;
						
						if( _uiPoslapTimer >= 1f ) {
						
							_uiPoslapState = 2;
						}
						
					} else {
						
						// Disabling the tween alone leaves alpha wherever it stopped, so it is
						// restored to 1 before watching again.
						_uiPoslapTween.enabled = false;
						
						_uiPoslapTween.gameObject.GetComponent<UIWidget>( ).alpha = 1f;
						
						_uiPoslapState = 0;
						
						_uiPoslapTimer = 0f;
					}
					
				} else {
				
					// The time-attack clock shows commonVariables._tatkTime, which is updated
					// outside this class.
					_uiPoslap.text = "-/-\n" + commonVariables._currentLap + "/" + commonVariables._maxLap; 
					
					if( commonVariables._cv_raceStatus == 2 ) {
						
						_info2label.text = commonVariables._tatkTime.ToString( "f2" );
					}
				}
				
				if( ModEngine._runningMod ) {
		
					RevASTUI2( );
					
				} else {
				
					VanillaASTUI2( );
					
				}
				
				// Energy ratio example: 45 of 60 gives 0.75, shown as 75%. Only the percentage
				// text is capped at 100; the fill values are not clamped.
				float inputValue = playerParameter._currentEnergy / playerParameter._maxEnergy;
					
				int percentValue = Mathf.FloorToInt( inputValue * 100 );
				
				if( percentValue > 100 ) {

					percentValue = 100;
				}
				
				_ui01EnergyPer.text = percentValue + "%";
				_ui01EnergyBarRight.fillAmount = inputValue;
				_ui01EnergyBarLeft.fillAmount = 1.0f - inputValue;
				
				_ui02EnergyPer.text = percentValue + "%";
				_ui02EnergyBarRight.fillAmount = 1.0f - inputValue;
				_ui02EnergyBarLeft.fillAmount = inputValue;
				
				// At or below 10% (6 of 60 counts), the text and the shrinking bar turn red.
				// Layout 02's shrinking bar is the left one, because its fills are mirrored.
				if( inputValue <= 0.1f ) {
					
					_ui01EnergyPer.color = Color.red;
					_ui01EnergyBarRight.color = Color.red;
					
					_ui02EnergyPer.color = Color.red;
					_ui02EnergyBarLeft.color = Color.red;
					
					// The voice plays once per dip. Rising above 10% clears the flag, so a later
					// dip plays it again.
					if(!_enAlertVoiceOnce) {
					
						_enAlertVoiceOnce = true;
						SoundManager.Instance.PlayVoice(config._voiceType , 3);
					}
					
				} else {
					
					_ui01EnergyPer.color = Color.white;
					_ui01EnergyBarRight.color = Color.white;
					
					_ui02EnergyPer.color = Color.white;
					_ui02EnergyBarLeft.color = Color.white;
					
					_enAlertVoiceOnce = false;
				}

                //Makes sure that UI changes even if Zoom before start
				SwapUI( );

                //RRGS-Specific shift UI
                RRShiftUI( );

				// Both health values are cast to float so the ratio is fractional. The label shows
				// raw health, not a percentage. At or below 0.15 (150 of 1000) the text and bar
				// turn red.
				float hpLerpVal = (float)playerParameter._currentHealth / (float)playerParameter._maxHealth;
				
				int hpPercent = Mathf.FloorToInt( hpLerpVal * 100 ); 
				
				_ui01HealthPer.text = playerParameter._currentHealth.ToString();
				_ui01HealthBarRight.fillAmount = hpLerpVal;
				_ui01HealthBarLeft.fillAmount = 1.0f - hpLerpVal;
				
				_ui02HealthPer.text = playerParameter._currentHealth.ToString();
				_ui02HealthBarRight.fillAmount = hpLerpVal;
				_ui02HealthBarLeft.fillAmount = 1.0f - hpLerpVal;
				
				if( hpLerpVal <= 0.15f ) {
					
					_ui01HealthPer.color = Color.red;
					_ui01HealthBarRight.color = Color.red;
					
					_ui02HealthPer.color = Color.red;
					_ui02HealthBarRight.color = Color.red;
					
				} else {
					
					_ui01HealthPer.color = Color.white;
					_ui01HealthBarRight.color = Color.white;
					
					_ui02HealthPer.color = Color.white;
					_ui02HealthBarRight.color = Color.white;
				}
				
				/////////////////////////////////////////////////////////////////
				
				float ovVal = playerParameter._currentOrGage / 100;
				
				// The gauge is treated as out of 100. As with energy, only the percentage text is
				// capped at 100.
				int ovPercent = Mathf.FloorToInt( ovVal * 100 );

				if( ovPercent > 100 ) {

					ovPercent = 100;
				}

				_ui01OrPer.text = ovPercent + "%";
				_ui01OrBarRight.fillAmount = ovVal;
				_ui01OrBarLeft.fillAmount = 1.0f - ovVal;
				
				_ui02OrPer.text = ovPercent + "%";
				_ui02OrBarRight.fillAmount = 1.0f - ovVal;
				_ui02OrBarLeft.fillAmount = ovVal;
				
				// A full gauge or an active override keeps the gauge blinking. Otherwise the tween
				// stops and the container alpha is reset so it doesn't stay dimmed mid-fade.
				if( playerParameter._currentOrGage >= 100f || commonVariables._enabledOverride ) {
				
					_ui01OrAlpha.enabled = true;
					_ui02OrAlpha.enabled = true;
					
				} else {
				
					_ui01OrAlpha.enabled = false;
					_ui02OrAlpha.enabled = false;
					
					_ui01OrContainer.alpha = 1f;
					_ui02OrContainer.alpha = 1f;
				}
				
				// The override start prompt shows during pre-override, but not once status reaches
				// 4.
				if( commonVariables._preOverride && commonVariables._cv_raceStatus != 4 ) {

					this._overrideStart.SetActive( true );
					
				} else {
				
					this._overrideStart.SetActive( false );
				}
				
				// State 1 starts jkrStartUI once, and that coroutine moves the state to 2. State 2
				// shows the red mask and re-arms _jkrOnce so a later return to state 1 can replay
				// the intro. Any other state hides the mask.
				if( commonVariables._jkrState == 1 ){
				
					if( !_jkrOnce ){
					
						_jkrOnce = true;
						StartCoroutine( jkrStartUI( ) );
					} 
					
				} else if ( commonVariables._jkrState == 2 ){
					
					_jkrOnce = false;
					this._jkrRedMask.SetActive( true );
					
				} else {
				
					this._jkrRedMask.SetActive( false );
				}
				
				// ロケランリロード
				if( commonVariables._wepCoolingVal[0] <= 0.0f && commonVariables._wepEnergyVal[0] >= 1f ) {
				
					// Weapon slot 0's gauge hides only when it is fully cooled (heat 0) and fully
					// charged (energy 1). Otherwise both 0–1 values are shown directly as fills.
					this._uiReloadL.SetActive( false );
					
				} else {
				
					this._uiReloadEnergyL.fillAmount = commonVariables._wepEnergyVal[0];
					this._uiReloadHeatL.fillAmount = commonVariables._wepCoolingVal[0];
					
					this._uiReloadL.SetActive( true );
				}

				// ミサイルリロード
				if( commonVariables._wepCoolingVal[1] <= 0.0f && commonVariables._wepEnergyVal[1] >= 1f ) {
				
					// Weapon slot 1 follows the same rule.
					this._uiReloadR.SetActive( false );
					
				} else {
				
					this._uiReloadEnergyR.fillAmount = commonVariables._wepEnergyVal[1];
					this._uiReloadHeatR.fillAmount = commonVariables._wepCoolingVal[1];
					
					this._uiReloadR.SetActive( true );
				}
				
				// 自動操縦
				
				if( ModPlayerParameter._JKRmodCount > 0 ) {
				
					// Priority order: the JKR display wins over self-driving, self-driving over
					// zoom, and if none apply the widget is hidden.
					AssistOffline( );
					
				} else if( commonVariables._astAutoDriveRemaining > 0.0f ) {
				
					this._uiSelfDrive.SetActive( true );
					this._uiSelfDrive.GetComponent<TweenAlpha>( ).enabled = true;
					
					this._uiSelfDrive.GetComponentInChildren<UISprite>( ).color = Color.cyan;
					this._uiSelfDrive.GetComponentInChildren<UILabel>( ).color = Color.cyan;
					
					this._uiSelfDrive.GetComponentInChildren<UILabel>( ).text = "SELF-DRIVING";
					
					this._uiSelfDrivePrg.color = Color.cyan;
					
					// Remaining self-drive time is shown against 12 s: 12 s is full and 6 s is
					// half.
					this._uiSelfDrivePrg.fillAmount = (commonVariables._astAutoDriveRemaining / 12f);
					
				} else if( ModPlayerParameter._isZoomed ) {
				
					// Zoom shows a steady magenta display, so its tween is stopped and alpha is
					// pinned at 1.
					this._uiSelfDrive.SetActive( true );
					this._uiSelfDrive.GetComponent<TweenAlpha>( ).enabled = false;
					
					this._uiSelfDrive.GetComponent<UIWidget>( ).alpha = 1f;
					
					this._uiSelfDrive.GetComponentInChildren<UISprite>( ).color = Color.magenta;
					this._uiSelfDrive.GetComponentInChildren<UILabel>( ).color = Color.magenta;
					
					this._uiSelfDrive.GetComponentInChildren<UILabel>( ).text = "ZOOM: x20";
					
					this._uiSelfDrivePrg.color = Color.magenta;
					
					this._uiSelfDrivePrg.fillAmount = 1.0f;
					
				} else {
					
					if( ModPlayerParameter._JKRmodCount <= 0 )
						this._uiSelfDrive.SetActive( false );
				}
				
				// 走行速度系過負荷
				if( commonVariables._systemErrorAmounts[1] > 0.0f ) {
				
					// Each error indicator shows only while its amount is above 0, with the amount
					// itself as the fill. Indices 1, 2 and 0 drive the damage, gauge and boost
					// indicators in that order.
					this._uiErrDam.SetActive( true );
					this._uiErrDamPrg.fillAmount = commonVariables._systemErrorAmounts[1];
					
				} else {
				
					this._uiErrDam.SetActive( false );
				}
				
				// 出力系高温状態
				if( commonVariables._systemErrorAmounts[2] > 0.0f ) {
				
					this._uiErrOr.SetActive( true );
					this._uiErrOrPrg.fillAmount = commonVariables._systemErrorAmounts[2];
					
				} else {
				
					this._uiErrOr.SetActive( false );
				}
				
				// 加圧系過負荷
				if( commonVariables._systemErrorAmounts[0] > 0.0f ) {
				
					this._uiErrBst.SetActive( true );
					this._uiErrBstPrg.fillAmount = commonVariables._systemErrorAmounts[0];
					
				} else {
				
					this._uiErrBst.SetActive( false );
				}

				// This class drains the shared progress value: deltaTime/1.5 per frame takes it
				// from 1 to 0 in 1.5 s. Once it reaches 0 it stops being updated, with the ring
				// last drawn at 0.
				if( commonVariables._rsProgress > 0.0f ) {
				
					commonVariables._rsProgress -= Time.deltaTime / 1.5f;
				
					if( commonVariables._rsProgress < 0.0f ) { commonVariables._rsProgress = 0.0f; }

					this._rsRing.fillAmount = commonVariables._rsProgress;
				}
				
				// Name and breakable tags are drawn only while racing or finishing, not at status
				// 4.
				if( commonVariables._cv_raceStatus == 2 || commonVariables._cv_raceStatus == 3 ) {
				
					// find playernames 
					
					for( int i = 0; i < 6; i++ ) {
					
						// Empty slots and scope view hide the tag. Its lock-on and info state is
						// left as it was until the next visible frame.
						if( commonVariables._otherPlayers[i] == null || commonVariables._changeScopeView ) {
						
							this._playerNameTag[i].gameObject.SetActive( false );
							continue;
						}
						
						// WorldToScreenPoint returns pixels, with z as the distance in front of
						// the camera. Scaling by 1920/width and 1080/height maps to a 1920×1080
						// frame. On a 1280×720 screen the ratio is 1.5, so pixel (640,360) becomes
						// (960,540).
						Vector3 namePos = Camera.main.WorldToScreenPoint( commonVariables._otherPlayers[i].transform.position );
						
						float nameXratio = 1920f / Screen.width;
						float nameYratio = 1080f / Screen.height;
						
						float nameX = namePos.x * nameXratio;
						float nameY = namePos.y * nameYratio;
						
						namePos = new Vector3( nameX, nameY, namePos.z );

						// Points behind the camera (negative z), closer than 20 units, or beyond
						// lock-on range plus 10 are not tagged.
						if( namePos.z > 20f && namePos.z < playerParameter._lockonRange + 10f ) {
						
							if( playerParameter._currentHealth > 0 || commonVariables._enabledOverride ) {
							
								if( !PhotonNetwork.offlineMode ) {
								
									// Online names drop their first two characters and offline
									// names their first one. A shorter name makes Substring throw.
									this._playerNameLabel[i].text = commonVariables._otherPlayers[i].name.Substring(2);
									
								} else {
								
									this._playerNameLabel[i].text = commonVariables._otherPlayers[i].name.Substring(1);
								}
								
								this._playerNameTag[i].gameObject.SetActive( true );
								
								// Subtracting half the scaled screen size (960 and 540) moves the
								// origin to the centre. The (960,540) example therefore lands at
								// local (0,0).
								this._playerNameTag[i].localPosition = new Vector3( namePos.x - Screen.width * nameXratio / 2f, namePos.y - Screen.height * nameYratio / 2f, 0f);
								
								// The lock-on ring fills with lock progress. At 1 it turns red and
								// shows extra info if commonVariables._showPlayerMoreInfo is set.
								if( commonVariables._lockTarget == commonVariables._otherPlayers[i] ) {
								
									this._playerNameLockon[i].gameObject.SetActive( true );
									this._playerNameLockon[i].fillAmount = commonVariables._lockProgress;
									
									if( commonVariables._lockProgress >= 1f ) {
									
										this._playerNameLockon[i].color = Color.red;
										
										if( commonVariables._showPlayerMoreInfo ) {
										
											this._playerNameMoreInfo[i].SetActive( true );
										}
										
									} else if( commonVariables._lockProgress < 1f ){
									
										this._playerNameLockon[i].color = Color.white;
										
										this._playerNameMoreInfo[i].SetActive( false );
									}
											
								} else {
											
									this._playerNameLockon[i].gameObject.SetActive( false );
									this._playerNameLockon[i].fillAmount = 0f;
									this._playerNameMoreInfo[i].SetActive( false );
								}
								
								// Skips the hide-and-reset code below, which is reached only when
								// the tag should not be shown.
								continue;
							}
						}
						
						// Reached for targets out of range, or when health is 0 without override.
						this._playerNameTag[i].gameObject.SetActive( false );
						this._playerNameLockon[i].fillAmount = 0f;
						this._playerNameMoreInfo[i].SetActive( false );
					} // for

					// find breakables
					
					if( commonVariables._lockTarget == null || commonVariables._lockTarget.tag != "breakable" ) {
					
						// Only the current lock target can get the breakable tag, and only when
						// its tag is "breakable".
						_breakableTag.gameObject.SetActive( false );
						
					} else {
					
						// Uses the same 1920×1080 projection and range test as the player tags.
						Vector3 breakPos = Camera.main.WorldToScreenPoint( commonVariables._lockTarget.transform.position );
						
						float breakXratio = 1920f / Screen.width;
						float breakYratio = 1080f / Screen.height;
						
						float breakX = breakPos.x * breakXratio;
						float breakY = breakPos.y * breakYratio;
						
						breakPos = new Vector3( breakX, breakY, breakPos.z );

						if( breakPos.z > 20f && breakPos.z < playerParameter._lockonRange + 10f
						&& ( playerParameter._currentHealth > 0 || commonVariables._enabledOverride ) ) {
							
							if( !PhotonNetwork.offlineMode ) {
							
								this._breakableLabel.text = commonVariables._lockTarget.name.Substring(2);
								
							} else {
							
								this._breakableLabel.text = commonVariables._lockTarget.name.Substring(1);
							}
							
							this._breakableTag.gameObject.SetActive( true );
							
							this._breakableTag.localPosition = new Vector3( breakPos.x - Screen.width * breakXratio / 2f, breakPos.y - Screen.height * breakYratio / 2f, 0f);
							
							if( commonVariables._lockTarget.tag == "breakable" ) {
							
								this._breakableLockon.gameObject.SetActive( true );
								this._breakableLockon.fillAmount = commonVariables._lockProgress;
								
								if( commonVariables._lockProgress >= 1f ) {
								
									this._breakableLockon.color = Color.red;
									
									if( commonVariables._showPlayerMoreInfo ) {
									
										this._breakableMoreInfo.SetActive( true );
									}
									
								} else if( commonVariables._lockProgress < 1f ){
								
									this._breakableLockon.color = Color.white;
									
									this._breakableMoreInfo.SetActive( false );
								}
										
							} else {
								Debug.Log("#pt 01");
								this._breakableTag.gameObject.SetActive( false );
								this._breakableLockon.fillAmount = 0f;
								this._breakableMoreInfo.SetActive( false );
							}
							
						} else {
						
							Debug.Log("#pt 02");
							this._breakableTag.gameObject.SetActive( false );
							this._breakableLockon.fillAmount = 0f;
							this._breakableMoreInfo.SetActive( false );
						}
						
					}
					
					
				} // if

				// Random.Range with integers excludes the upper bound, so voice 7 or 8 plays. It
				// plays only on the first frame, while the timer is still exactly 0.
				if( commonVariables._uiHit ) {
					
					if( _uiHitTimer == 0.0f ) SoundManager.Instance.PlayVoice(config._voiceType , Random.Range( 7, 9 ) );	
					
					_uiHitTimer += Time.deltaTime;
					
					this._uiHit.SetActive( true );
					
					if( _uiHitTimer > 2.0f ) {
					
						_uiHitTimer = 0.0f;
						this._uiHit.SetActive( false );
						commonVariables._uiHit = false;
					}
				}

				// The damage flag is cleared here after 2 s, so it is re-raised for each new hit.
				if( commonVariables._uiDam ) {
					
					_uiDamTimer += Time.deltaTime;
					
					this._uiDam.SetActive( true );
					
					if( _uiDamTimer > 2.0f ) {
					
						_uiDamTimer = 0.0f;
						this._uiDam.SetActive( false );
						commonVariables._uiDam = false;
					}
				}
				
				// Breaking down (health 0 outside any override) hides both layouts, the speed
				// readout and the shift labels once. Recovering restores only the configured
				// layout and the speed readout.
				if( playerParameter._currentHealth <= 0 && !_breakOnce 
				&& !commonVariables._enabledOverride && !commonVariables._preOverride ) {
				
					_breakOnce = true;
					
					this._rootUI01.SetActive( false );
					this._rootUI02.SetActive( false );
					
					this._uiSpdObj.SetActive( false );
					
					this._UIShiftLabelLeftObj.SetActive( false );
					this._UIShiftLabelRightObj.SetActive( false );
					
				} else if( playerParameter._currentHealth > 0 && _breakOnce ) {
				
					_breakOnce = false;
					if( config._uiType == 1 ) {
					
						this._rootUI02.SetActive( true );
						
					} else {
					
						this._rootUI01.SetActive( true );
					}
					
					this._uiSpdObj.SetActive( true );
				}

			} // spectator check #1
			
			// Started once and runs for spectators too. If the coroutine ends at status 3,
			// _mesRunning stays true, so it is not started again.
			if( !_mesRunning) {
				
				_mesRunning = true;
				StartCoroutine( "showMessage" );
			}
			
			// End countdown: 15 s, or 5 s offline when the local player has reached the goal.
			if( commonVariables._cv_raceStatus == 3 ) {
			
				float maxTime = 15f;
				
				if( PhotonNetwork.offlineMode ) {
				
					if( commonVariables._goalMe ) {
					
						maxTime = 5f;
					}
				}
			
				_endTimer += Time.deltaTime;
				
				// Rounded to tenths. With a 15 s limit and _endTimer 3.46, 115.4 rounds to 115,
				// which is shown as 11.5.
				float leftTimer = Mathf.RoundToInt( (maxTime - _endTimer ) * 10 ) * 0.1f;
				
				if( leftTimer < 0 ) { leftTimer = 0; }
				
				// Language indices 0–4 each have a message; any other value leaves the label
				// unchanged.
				if( config._language == 0 ) {
					_info2label.text = "レース終了まで：残り " + leftTimer.ToString( "f1" ) + " s";
				} else if( config._language == 1 ) {
					_info2label.text = "Race ending in " + leftTimer.ToString( "f1" ) + " sec";
				} else if( config._language == 2 ) {
					_info2label.text = "競賽剩餘時間：" + leftTimer.ToString( "f1" ) + " s";
				} else if( config._language == 3 ) {
					_info2label.text = "剩余比赛时间：" + leftTimer.ToString( "f1" ) + " s";
				} else if( config._language == 4 ) {
					_info2label.text = "남은 레이스 시간: " + leftTimer.ToString( "f1" ) + " s";
				} //

				// Reaching the limit moves to status 4, which handles loading and results.
				if( _endTimer >= maxTime ) {
				
					commonVariables._cv_raceStatus = 4;
					
					_info2label.text = string.Empty;
				}
				
				
			} else if( commonVariables._cv_raceStatus == 4 ) {
		
				// Vibration is stopped on every status-4 frame.
				forcefeedbackManage.stopVibration( );
				
				// While commonVariables._completeWpLoad is false, the loading screen shows and all
				// HUD parts stay hidden. Results are built on the first frame after it turns true.
				if( !commonVariables._completeWpLoad ) {
					
					this._loadingObj.SetActive( true );
					
					this._rootUI01.SetActive( false );
					this._rootUI02.SetActive( false );

					this._uiCommonRoot.SetActive( false );
					
					this._UIShiftLabelLeftObj.SetActive( false );
					this._UIShiftLabelRightObj.SetActive( false );

					// Hides the first name tag's parent, which hides every tag placed under that
					// parent.
					this._playerNameTag[0].gameObject.transform.parent.gameObject.SetActive( false );
					
				} else if( !this._resultMenuProcessOnce ) {

					// Set first, so this block runs once, and so the per-frame refresh stops
					// before the layouts are destroyed below.
					this._resultMenuProcessOnce = true;

					if( commonVariables._raceMode == 3 ) {
					
						// In mode 3 the rank is printed as stored. 999999 or more shows an error,
						// and in trial mode rank 6 counts as failing to rank.
						if( commonVariables._currentRank >= 999999 ) {

							this._resultRankLabel.text = "Rank: Error (" + commonVariables._tatkTime.ToString( "f2" ) + "s)";
							
						} else {
						
							if( !config._trialMode ) {
								
								this._resultRankLabel.text = "Rank: " + commonVariables._currentRank + " (" + commonVariables._tatkTime.ToString( "f2" ) + "s)";
								
							} else {
							
								if( commonVariables._currentRank == 6 ) {
								
									this._resultRankLabel.text = "FAILED TO RANK";
									
								} else {
								
									this._resultRankLabel.text = "Rank: " + commonVariables._currentRank + " (" + commonVariables._tatkTime.ToString( "f2" ) + "s)";
								}
							}

						}
						
					} else {
					
						// Other modes store rank counting from 0: 0, 1 and 2 are the podium, and
						// anything else fails to rank.
						if( commonVariables._currentRank == 0 ) {
						
							this._resultRankLabel.text = "YOUR RECORD - 1st";
							
						} else if( commonVariables._currentRank == 1 ) {
						
							this._resultRankLabel.text = "YOUR RECORD - 2nd";
							
						} else if( commonVariables._currentRank == 2 ) {
						
							this._resultRankLabel.text = "YOUR RECORD - 3rd";
							
						} else {
						
							this._resultRankLabel.text = "YOUR RECORD - FAILED TO RANK";
						}
					}
					
					// Online, the end and retry buttons are replaced with a waiting text.
					if( !PhotonNetwork.offlineMode ) {
					
						_raceEndBtn.SetActive( false );
						_raceAgainBtn.SetActive( false );
						
						_raceEndWaitText.SetActive( true );
					}

					// Only single races (_maxRaceCount 1) pay prize money and adjust rating.
					if( commonVariables._maxRaceCount == 1 ) {
					
						// 賞金とエクスペリエンス獲得
						
						if( !commonVariables._spectatorMode ) {
					
							// With base prize 1000: mode 3 gives 1000 × grade. Other modes give
							// 3000 for rank 0, 2500 for rank 1, 2000 for rank 2 and 500 otherwise.
							// Halving uses integer division, so 501 becomes 250.
							int prizeVal = commonVariables._basePrize;

							if( commonVariables._raceMode == 3 ) {
							
								prizeVal = commonVariables._basePrize * playerParameter._currentGrade;
								
							} else {
							
								if( commonVariables._currentRank == 2 ) {
							
									prizeVal = Mathf.RoundToInt( prizeVal * 2f );
									
								} else if( commonVariables._currentRank == 1 ) {
								
									prizeVal = Mathf.RoundToInt( prizeVal * 2.5f);
									
								} else if( commonVariables._currentRank == 0 ) {
								
									prizeVal = prizeVal * 3;
									
								} else {

									prizeVal = prizeVal / 2;
								}
								
							}
					
							this._resultExpLabel.text = "Capital: +" + prizeVal;
						
							playerParameter._currentMoney += prizeVal;

							if( !PhotonNetwork.offlineMode ) {
								
								// Only nicknames not starting with "#" are counted as players.
								int playernumber = 0;
								
								foreach( PhotonPlayer player in PhotonNetwork.playerList ){
							
									if( player.NickName.Substring( 0, 1 ) != "#" ) {
									
										playernumber++;
									}
								}
							
								if( commonVariables._maxRaceCount == 1 ) {
								
									// Integer division: with 6 players, rank 0 gains 30, rank 3
									// gains 0, rank 4 loses 10 and rank 5 loses 20. The floor caps
									// any loss at 20.
									int ratingPlus = ( playernumber / 2 - commonVariables._currentRank ) * 10;
									
									if( ratingPlus < -20 ) ratingPlus = -20;
									
									playerParameter._currentRating += ratingPlus;
								}
							
							}
							
							// Money and rating changes are saved here, for non-spectators only.
							playerParameter.savePlayerData( );

						} else {
						
							this._resultExpLabel.text = string.Empty;
							
							this._resultRankLabel.text = "Spectator Mode";
						}
						
						// タイム保存
						if( commonVariables._raceMode == 2 ) {
						
							// Modes 2, 4 and 5 store the rank counting from 1 under the key
							// "Lv_Num". Level 3, course 2 and rank 0 store 1 under "3_2". Mode 2
							// uses playerParameter, and modes 4 and 5 use ModPlayerParameter with
							// 1 and 2.
							Debug.Log( "#save single race result " + commonVariables._singleSelectLv + "_" + commonVariables._singleSelectNum + " rank: " + ( commonVariables._currentRank + 1 ) ); 
							playerParameter.saveSingleData(false , commonVariables._singleSelectLv  + "_" + commonVariables._singleSelectNum, commonVariables._currentRank + 1);
							
						} else if( commonVariables._raceMode == 4 ) {
						
							Debug.Log( "#save single race result " + commonVariables._singleSelectLv + "_" + commonVariables._singleSelectNum + " rank: " + ( commonVariables._currentRank + 1 ) ); 
							ModPlayerParameter.saveSingleData(1 , commonVariables._singleSelectLv  + "_" + commonVariables._singleSelectNum, commonVariables._currentRank + 1);
							
						} else if( commonVariables._raceMode == 5 ) {
						
							Debug.Log( "#save single race result " + commonVariables._singleSelectLv + "_" + commonVariables._singleSelectNum + " rank: " + ( commonVariables._currentRank + 1 ) ); 
							ModPlayerParameter.saveSingleData(2 , commonVariables._singleSelectLv  + "_" + commonVariables._singleSelectNum, commonVariables._currentRank + 1);
							
						}
						
						
					} else {
					
						this._resultExpLabel.text = string.Empty;
					}

					// The top three are picked by three passes over _playerGpPoints, each skipping
					// slots already placed. On a tie, a later slot replaces the leader only when
					// the leader is the local player. With points [10,8,10] and slot 0 as the
					// local player, slot 2 takes first, slot 0 second and slot 1 third.
					if( commonVariables._maxRaceCount > 1 ) {
					
						this._gpScoreObj.SetActive( true );
						
						// -10 is the starting bar, so a slot with -10 or fewer points is never
						// picked. 99 marks a position that stays unfilled.
						int topPt = -10;
						int[] topRankNumbers = new int[]{99,99,99};
						
						for( int i = 0; i < 6; i++ ) {
							
							if( commonVariables._otherPlayers[i] != null ) {
								
								int grandPt = commonVariables._playerGpPoints[i];
								
								if( topPt < grandPt ) {
											
									if( !PhotonNetwork.offlineMode ) {
											
										this._gpPlayerName[0].text = commonVariables._otherPlayers[i].name.Substring(2);
											
									} else {
											
										this._gpPlayerName[0].text = commonVariables._otherPlayers[i].name.Substring(1);
									}
									
									this._gpPlayerScore[0].text = grandPt + "pts";
									
									topRankNumbers[0] = i;
									topPt = grandPt;
											
								} else if( topPt == grandPt ) {
											
									// On a tie only the name label and index move; the score label
									// already shows the same points.
									if( topRankNumbers[0] != 99 ) {
											
										if( commonVariables._myPlayer == commonVariables._otherPlayers[topRankNumbers[0]] ) {
									
											if( !PhotonNetwork.offlineMode ) {
											
												this._gpPlayerName[0].text = commonVariables._otherPlayers[i].name.Substring(2);
											
											} else {
											
												this._gpPlayerName[0].text = commonVariables._otherPlayers[i].name.Substring(1);
											}
										
											topRankNumbers[0] = i;
										}
										
									}
								}

							} // if 
							
						} // for i
						
						// Reset so the second pass finds the highest score among the remaining
						// slots.
						topPt = -10;
						
						for( int i = 0; i < 6; i++ ) {
							
							if( commonVariables._otherPlayers[i] != null ) {
								
								int grandPt = commonVariables._playerGpPoints[i];
								
								if( topRankNumbers[0] != i ) {
								
									if( topPt < grandPt ) {
												
										if( !PhotonNetwork.offlineMode ) {
												
											this._gpPlayerName[1].text = commonVariables._otherPlayers[i].name.Substring(2);
												
										} else {
												
											this._gpPlayerName[1].text = commonVariables._otherPlayers[i].name.Substring(1);
										}
										
										this._gpPlayerScore[1].text = grandPt + "pts";
										
										topRankNumbers[1] = i;
										topPt = grandPt;
												
									} else if( topPt == grandPt ) {
												
										if( topRankNumbers[1] != 99 ) {
												
											if( commonVariables._myPlayer == commonVariables._otherPlayers[topRankNumbers[1]] ) {
										
												if( !PhotonNetwork.offlineMode ) {
												
													this._gpPlayerName[1].text = commonVariables._otherPlayers[i].name.Substring(2);
												
												} else {
												
													this._gpPlayerName[1].text = commonVariables._otherPlayers[i].name.Substring(1);
												}
											
												topRankNumbers[1] = i;
											}
											
										}
									}
									
								}

							} // if 
							
						} // for i

						topPt = -10;
						
						for( int i = 0; i < 6; i++ ) {
							
							if( commonVariables._otherPlayers[i] != null ) {
								
								int grandPt = commonVariables._playerGpPoints[i];
								
								// Third place is filled only when at least three players raced;
								// otherwise its index stays 99.
								if( topRankNumbers[0] != i && topRankNumbers[1] != i && commonVariables._currentRacingPlayerNumbers >= 3 ) {
								
									if( topPt < grandPt ) {
												
										if( !PhotonNetwork.offlineMode ) {
												
											this._gpPlayerName[2].text = commonVariables._otherPlayers[i].name.Substring(2);
												
										} else {
												
											this._gpPlayerName[2].text = commonVariables._otherPlayers[i].name.Substring(1);
										}
										
										this._gpPlayerScore[2].text = grandPt + "pts";
										
										topRankNumbers[2] = i;
										topPt = grandPt;
												
									} else if( topPt == grandPt ) {
												
										if( topRankNumbers[2] != 99 ) {
												
											if( commonVariables._myPlayer == commonVariables._otherPlayers[topRankNumbers[2]] ) {
										
												if( !PhotonNetwork.offlineMode ) {
												
													this._gpPlayerName[2].text = commonVariables._otherPlayers[i].name.Substring(2);
												
												} else {
												
													this._gpPlayerName[2].text = commonVariables._otherPlayers[i].name.Substring(1);
												}
											
												topRankNumbers[2] = i;
											}
											
										}
									}
									
								}

							} // if 
							
						} // for i
						
						// The three picked slot indices are published to commonVariables, with 99
						// for an empty position.
						commonVariables._gpPlayerRanks[0] = topRankNumbers[0];
						commonVariables._gpPlayerRanks[1] = topRankNumbers[1];
						commonVariables._gpPlayerRanks[2] = topRankNumbers[2];
						
						// Every unplaced slot fills labels from index 3 up, in slot order. With
						// six slots that reaches index 5, so both label arrays need six entries.
						int tmpNumber = 3;
						
						for( int i = 0; i < 6; i++ ) {
							
							if( commonVariables._otherPlayers[i] != null ) {
							
								if( topRankNumbers[0] != i && topRankNumbers[1] != i && topRankNumbers[2] != i) {
								
									if( !PhotonNetwork.offlineMode ) {
												
											this._gpPlayerName[tmpNumber].text = commonVariables._otherPlayers[i].name.Substring(2);
												
									} else {
												
										this._gpPlayerName[tmpNumber].text = commonVariables._otherPlayers[i].name.Substring(1);
									}
										
									this._gpPlayerScore[tmpNumber].text = commonVariables._playerGpPoints[i] + "pts";
									
									tmpNumber ++;
									
								}
							}
						}
					}

					// Both layout roots are destroyed here. _resultMenuProcessOnce, already set,
					// keeps the per-frame code from touching them afterwards.
					this._resultUI.SetActive( true );
					this._loadingObj.SetActive( false );
					
					GameObject.Destroy( this._rootUI01 );
					GameObject.Destroy( this._rootUI02 );
					
					this._resultCam.SetActive( true );
					Cursor.visible = true;
				}
			}
			
			// The HUD toggle works only from status 2 on and is ignored in photo mode.
			if( cInput.GetKeyDown( "ui" ) && !commonVariables._isPhotoMode ) {
			
				this._root.SetActive( !this._root.activeInHierarchy );
			}

		}
		
		// pose menu
		if( !commonVariables._isOnline ) {
		
			// Pausing is offline only. It opens on Escape or the "pause" button once the race
			// status is above 0, and only when not already paused.
			if( Input.GetKeyDown( KeyCode.Escape ) || cInput.GetButtonDown( "pause" )) {
			
				if( !_isPose && commonVariables._cv_raceStatus > 0 ) {
				
					_isPose = true;
					this._poseMenuObj.SetActive( true );
					Cursor.visible = true;
					
					// At status 4 the time scale is left unchanged. WaitForSecondsRealtime
					// coroutines keep running while paused, but jkrStartUI's WaitForSeconds steps
					// stop.
					if( commonVariables._cv_raceStatus != 4)
						Time.timeScale = 0f;
					forcefeedbackManage.stopVibration( );
					
					commonVariables._isPause = true;
				}
				
			}
		
		}
		
	}
	
	/// <summary>
	/// Real-time schedule after launch: 2.5 s shows the sign, +0.2 s plays sound 12, +1.0 s runs
	/// the first tweens and sets UI state 4, and +1.2 s (4.9 s in total) starts the race at status
	/// 2. After another 1.2 s the sign fades, and 0.5 s later it hides and releases
	/// startSignPosition.
	/// </summary>
	IEnumerator startSignController( ) {
	
		// Realtime waits keep the countdown moving even if the time scale has been changed.
		yield return new WaitForSecondsRealtime( 2.5f );
		
		_stSignObj.SetActive( true );
		
		StartCoroutine("startSignPosition");
		
		yield return new WaitForSecondsRealtime( 0.2f );
		
		SoundManager.Instance.PlaySE( 12 );
		
		yield return new WaitForSecondsRealtime( 1f );
		
		_stObj01.PlayForward();
		_stObj02.PlayForward();
		
		commonVariables._raceStartUIstate = 4;
		
		yield return new WaitForSecondsRealtime( 1.2f );
		
		_stObj02.PlayReverse();
		_stObj03.PlayForward();
		
		SoundManager.Instance.PlaySE( 6 );
		SoundManager.Instance.PlayVoice(config._voiceType , 2);
		
		// The HUD refresh switches from start mode to race mode on the next Update.
		commonVariables._cv_raceStatus = 2;
		
		// Only the master client sends the RPC, so startRacingTime is called once per room, on
		// every client.
		if( !PhotonNetwork.offlineMode && PhotonNetwork.isMasterClient ) {
		
			_racingSystem._photonView.RPC( "startRacingTime", PhotonTargets.All );
		}
		
		yield return new WaitForSecondsRealtime( 1.2f );
		
		_stSignTween.PlayReverse( );
		
		yield return new WaitForSecondsRealtime( 0.5f );
		
		_stSignObj.SetActive( false );
		
		// Ends the startSignPosition loop.
		_startflag = true;
	}

	/// <summary>
	/// Polls _mesNumber every frame. For each banner it sets the text by language, plays sound 7,
	/// shows it for 3 s, then fades it over 1 s before clearing the request. Once status is 3, the
	/// coroutine ends after its next banner.
	/// </summary>
	IEnumerator showMessage( ) {
	
		while( true ) {

			// 0 means no banner is requested. Only values 1–4 set text; any other value replays
			// the last text.
			if( _mesNumber != 0 ) {
				
				if( _mesNumber == 1 ) {
				
					if( config._language == 0 ) {
						_mesLabel.text = _mesTargetName + " がブレイク！";
					} else if( config._language == 1 ) {
						_mesLabel.text = _mesTargetName + " has broken down!";
					} else if( config._language == 2 ) {
						_mesLabel.text = _mesTargetName + " 已經故障！";
					} else if( config._language == 3 ) {
						_mesLabel.text = _mesTargetName + " 发生故障！";
					} else if( config._language == 4 ) {
						_mesLabel.text = _mesTargetName + " 이 브레이크 당했습니다！";
					} //
					
				} else if( _mesNumber == 2 ) {
				
					if( config._language == 0 ) {
						_mesLabel.text = "先頭がゴールしました！";
					} else if( config._language == 1 ) {
						_mesLabel.text = "Leading unit has reached the goal!";
					} else if( config._language == 2 ) {
						_mesLabel.text = "第一名機器人已抵達終點！";
					} else if( config._language == 3 ) {
						_mesLabel.text = "第一名机甲已经抵达终点！";
					} else if( config._language == 4 ) {
						_mesLabel.text = "선두 주자가 목표 지점에 도달하였습니다！";
					} //
					
				} else if( _mesNumber == 3 ) {
				
					if( config._language == 0 ) {
						_mesLabel.text = "ファイナルラップ";
					} else if( config._language == 1 ) {
						_mesLabel.text = "Final Lap";
					} else if( config._language == 2 ) {
						_mesLabel.text = "最後一圈";
					} else if( config._language == 3 ) {
						_mesLabel.text = "最后一圈";
					} else if( config._language == 4 ) {
						_mesLabel.text = "파이널 랩";
					} //
					
				} else if( _mesNumber == 4 ) {
				
					if( config._language == 0 ) {
						_mesLabel.text = "ゴールしました！";
					} else if( config._language == 1 ) {
						_mesLabel.text = "You've reached the goal!";
					} else if( config._language == 2 ) {
						_mesLabel.text = "你已抵達終點了！";
					} else if( config._language == 3 ) {
						_mesLabel.text = "你已经抵达终点！";
					} else if( config._language == 4 ) {
						_mesLabel.text = "목표 지점에 도달하였습니다！";
					} //
				}
				
				SoundManager.Instance.PlaySE( 7 );
				
				_mesTw.PlayForward( );
				
				yield return new WaitForSecondsRealtime( 3f );
				
				_mesTw.PlayReverse( );
				yield return new WaitForSecondsRealtime( 1f );
				
				// Cleared only after the fade, so the banner has fully left before another can
				// start.
				_mesNumber = 0;
				
				if( commonVariables._cv_raceStatus == 3 ) {
				
					yield break;
				}
				
			}//
			
			yield return null;
		}
	
	}
	
	IEnumerator reserved( ) {
		
		yield return null;
	}
	
	/// <summary>
	/// Builds the speed text as the rounded velocity plus, when ModEngine._runningMod is set, a
	/// bracketed tag. The tag shows the gear number counting from 1 and an arrow, or "SB" when
	/// either SB side is in use. Bracketed six-digit hex codes set the colour, and [-] reverts it.
	/// </summary>
	void Speedometer( ) {
		
		string space = string.Empty;
		string aft = string.Empty;
		
		if (ModEngine._runningMod) {
			if (!ModPlayerParameter._isUsingSBL && !ModPlayerParameter._isUsingSBR) {
				// Arrow choice: red v while dropping a gear. At or above the current gear's speed
				// it is blue ^ while boosting or in override (blue - at max gear), otherwise white
				// -.
				if (ModPlayerParameter._isDroppingGear) {
					
					_gearTime = 0f;
					space = " [ff0000]v";
		        }
		        else if (commonVariables._currentVelocity >= ModEngine.GearSpd[ModPlayerParameter._currentGear])
		        {
					if(commonVariables._isBoosting || commonVariables._enabledOverride) {	
	    		       _gearTime += Time.deltaTime;
						if (_lastFrameGear != ModPlayerParameter._currentGear) {
							_gearTime = 0f;
						}
					
						if( ModPlayerParameter._currentGear == ModPlayerParameter._maxGear ) {
						
				        space = " [4287f5]-";
						} else {
							space = " [4287f5]^";
						}
					} else {
						_gearTime = 0f;
						space = " [ffffff]-";
					}
		        }
		        else
		        {
					_gearTime = 0f;
					space = " [ffffff]-";
		        }
		
				// A downshift since last frame (e.g. gear 3 to 2) holds the red v for 0.3 s,
				// overriding the choice above.
				if( _lastFrameGear > ModPlayerParameter._currentGear ) {
				
					_flag = 0.3f;
				}
				
				if( _flag > 0 ) {
				
					space = " [ff0000]v";
					_flag -= Time.deltaTime;
					
					if( _flag < 0 ) { _flag = 0; }
				}

				// An upshift with manual shifting active shows the speed bonus for 0.5 s.
				// RRShiftUI runs later in the same Update and skips its own right-label text while
				// _flag2 is above 0.
				if( _lastFrameGear < ModPlayerParameter._currentGear && ModPlayerParameter._ManualModCount > 0 ) {
				
					_flag2 = 0.5f;
				}
				
				// The bonus is green when it equals the gear's RRManualMultiplier, blue when zero
				// or positive, and red when negative, formatted to two decimals.
				if( _flag2 > 0 ) {

					if (ModPlayerParameter._manualSpeedBonus == ModEngine.RRManualMultiplier[ModPlayerParameter._currentGear]) {
						_UIShiftRightPercentage.text = "[-][[00ff00]" + "+" + string.Format("{0:F2}", ModPlayerParameter._manualSpeedBonus) + "[-]]";

					}

					else if (ModPlayerParameter._manualSpeedBonus >= 0) {
						_UIShiftRightPercentage.text = "[-][[4287f5]" + "+" + string.Format("{0:F2}", ModPlayerParameter._manualSpeedBonus) + "[-]]";
					}

					else {
						_UIShiftRightPercentage.text = "[-][[ff0000]" + string.Format("{0:F2}", ModPlayerParameter._manualSpeedBonus) + "[-]]";
					}

					_flag2 -= Time.deltaTime;
					
					if( _flag2 < 0 ) { _flag2 = 0; }
				} 
				// Gear index 2 is shown as "3". Example output: "187 [3 ^]", with colour codes
				// around the gear.
				aft = " [[00ff00] " + ( ModPlayerParameter._currentGear + 1 ) +  space + " [ffffff]]";
			}
			else if (ModPlayerParameter._isUsingSBL || ModPlayerParameter._isUsingSBR) {
				aft = " [[4287f5] SB [ffffff]]";
			}
	        _uiSpd.fontSize = 50;
			_lastFrameGear = ModPlayerParameter._currentGear;
		}
		// Runs in every mode; without ModEngine._runningMod, aft stays empty and only the number
		// is shown.
		string sp = "" + Mathf.RoundToInt(commonVariables._currentVelocity);
        _uiSpd.text = sp + aft;
	}
	
	/// <summary>
	/// Offline only. It resets race state and picks the next scene: the main menu after a single
	/// race, gpResult after the last grand-prix race, otherwise "raceC0" plus the next course
	/// number. _courseNumbers[1] = 4 gives "raceC04".
	/// </summary>
	public void exitRace( ) {
		
		if( !commonVariables._isOnline ) {
		
			commonVariables.initVarAfterRace( );
			
			if( commonVariables._maxRaceCount == 1 ) {
				
				commonVariables._loadSceneName = "mainMenu";
				commonVariables._currentPlace = 0;
				
			} else {
				
				// The grand prix is over when the progress counter has reached the race count;
				// otherwise the counter indexes the next course.
				if( commonVariables._maxRaceCount == commonVariables._raceCurrentProgress ) {
				
					commonVariables._loadSceneName = "gpResult";
					
				} else {
					
					// The chosen scene name goes into _loadSceneName, and then the "loading" scene
					// is loaded.
					commonVariables._currentCourseNumber = commonVariables._courseNumbers[commonVariables._raceCurrentProgress];
					
					commonVariables._loadSceneName = "raceC0" + commonVariables._currentCourseNumber;
				}
			}
			
			Cursor.visible = true;

			playerParameter.saveAcvData( );
			
			Debug.Log( commonVariables._loadSceneName );
			UnityEngine.SceneManagement.SceneManager.LoadScene( "loading" );
			
		}
		
		SoundManager.Instance.PlaySE( 3 );
	}
	
	/// <summary>
	/// Resumes from pause. The cursor stays visible at status 4 so the result screen can still be
	/// used.
	/// </summary>
	public void poseContinue( ) {
		if( commonVariables._cv_raceStatus != 4 ) {
			Cursor.visible = false;
		}
		
		_isPose = false;
		commonVariables._isPause = false;
		
		this._poseMenuObj.SetActive( false );
		
		// Restored to 1 whatever the status; the pause may have left it at 1 if it happened at
		// status 4.
		Time.timeScale = 1f;
		
		SoundManager.Instance.PlaySE( 3 );
	}
	
	/// <summary>
	/// Restarts the current scene through the loading scene, after resetting the pause and race
	/// state.
	/// </summary>
	public void poseRetry( ) {
	
		_isPose = false;
		commonVariables._isPause = false;
		
		this._poseMenuObj.SetActive( false );
		
		Time.timeScale = 1f;
		
		// When retrying a finished grand-prix race, the progress counter is stepped back and this
		// race's points are removed from each slot's total, so the replay doesn't count twice.
		if( commonVariables._maxRaceCount != 1  && commonVariables._cv_raceStatus == 4) {
		
			commonVariables._raceCurrentProgress -= 1;
			
			for( int i = 0; i < 6; i++ ) {
			
				commonVariables._playerGpPoints[i] -= commonVariables._gpPointsTmp[i];
			}
		}
		
		commonVariables.initRetry( );
		commonVariables.initVarBeforeRace( );

		playerParameter.saveAcvData( );
		
		// The active scene's name becomes the load target, so the same course reloads.
		// ModTrackManager._forceReloadTrigger is set before the load.
		commonVariables._loadSceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
		ModTrackManager._forceReloadTrigger = true;
		UnityEngine.SceneManagement.SceneManager.LoadScene( "loading" );
		
		SoundManager.Instance.PlaySE( 3 );
	}
	
	/// <summary>
	/// Leaves the race: mode 0 goes to the machine builder, every other mode to the main menu.
	/// </summary>
	public void poseExitrace( ) {
	
		_isPose = false;
		commonVariables._isPause = false;
		
		this._poseMenuObj.SetActive( false );
		
		Time.timeScale = 1f;
		
		if( commonVariables._raceMode == 0 ) {
		
			commonVariables._loadSceneName = "machineBuilder";
			
		} else {
		
			commonVariables._loadSceneName = "mainMenu";
			
		}
		

		// Data is saved before initVarAfterRace clears the race state.
		playerParameter.saveAcvData( );
		
		commonVariables.initVarAfterRace( );
		commonVariables._currentPlace = 0;
		
		UnityEngine.SceneManagement.SceneManager.LoadScene( "loading" );
		
		SoundManager.Instance.PlaySE( 2 );
	}
	
	/// <summary>
	/// Shows the gamepad control panel in the pause menu and hides the keyboard one.
	/// </summary>
	public void poseShowGamepad( ) {
	
		this._poseMenuGamepad.SetActive( true );
		this._poseMenuKeyboard.SetActive( false );
		
		SoundManager.Instance.PlaySE( 0 );
	}
	
	/// <summary>
	/// Shows the keyboard control panel and hides the gamepad one.
	/// </summary>
	public void poseShowKeyboard( ) {
	
		this._poseMenuGamepad.SetActive( false );
		this._poseMenuKeyboard.SetActive( true );
		
		SoundManager.Instance.PlaySE( 0 );
	}
	
	/// <summary>
	/// Adds the key-assignment scene on top of the race.
	/// </summary>
	public void showKeyAssign( ) {
		
		SoundManager.Instance.PlaySE( 0 );
		
		// Checking isLoaded keeps a second copy from being added.
		if( !UnityEngine.SceneManagement.SceneManager.GetSceneByName( "keyAssign" ).isLoaded ) {
		
			UnityEngine.SceneManagement.SceneManager.LoadScene( "keyAssign", UnityEngine.SceneManagement.LoadSceneMode.Additive );
		}
	}
	
	/// <summary>
	/// Enters photo mode by adding the specterPlayer scene and hiding the HUD's first child.
	/// </summary>
	public void shiftPhotoMode( ) {
		
		SoundManager.Instance.PlaySE( 0 );
		
		if( !UnityEngine.SceneManagement.SceneManager.GetSceneByName( "specterPlayer" ).isLoaded ) {
		
			UnityEngine.SceneManagement.SceneManager.LoadScene( "specterPlayer", UnityEngine.SceneManagement.LoadSceneMode.Additive );
		
			// commonVariables._racingUI_gameobject was set in Start. The photo-mode flag also
			// blocks the "ui" toggle in Update.
			commonVariables._racingUI_gameobject.SetActive( false );
			commonVariables._isPhotoMode = true;
		}
	}

	/// <summary>
	/// Clones the selected layout's Energy and Health widgets into the same parent as the right and
	/// left shift bars, then moves and scales their parts by layout-specific offsets. smallui true
	/// targets UI02, false targets UI01.
	/// </summary>
	private void CreateShiftTimer(bool smallui) {	
		if(ModEngine._runningMod) {
			// & binds tighter than ||, so this reads (!_shiftMade & smallui) || (!_shiftMadeLarge
			// && !smallui): each layout gets its bars once.
			if( !_shiftMade & smallui || !_shiftMadeLarge && !smallui) {	
			float extraX = 0f;
			float ySpawnBar;
			float xSpawnRight;
			float xSpawnPerSpeed;
			float ySpawnPer;
			float xSpawnLabel;
			float widthSpawn;
			float heightSpawn;
			float fontsizeSpawn;
			string RUItype;
			string lText;
			string rText;
			
			string ifLBarRB;
			string ifRBarLB;
			
			// UI02 offsets: left bars move x −60 and right bars x +60, both y −20. Labels move x
			// −200 on the left and +200 on the right, y −60, and shrink by 0.2. UI01 offsets: left
			// bars x +250, right bars x −250, y +35, width −0.5, height −0.6. Labels move x +100
			// on the left and −105 on the right.
			if(smallui) {
				ySpawnBar = -20f;
				xSpawnRight = -60f;
				xSpawnPerSpeed = -xSpawnRight;
				ySpawnPer = -60f;
				xSpawnLabel = -200f;
				fontsizeSpawn = -0.2f;
				heightSpawn = 0f;
				widthSpawn = 0f;
				
				RUItype = "UI02";
				lText = "Container/health";
				rText = "Container/energy";
			
				ifLBarRB = "Container/barRight";
				ifRBarLB = "Container/barLeft";
				
				// GameObject.Find needs this exact hierarchy path, or it returns null and the next
				// line throws. The shift guard makes this downward shift happen once.
				GameObject temp = GameObject.Find ("racingUI/Container/Common/reloadL");
				temp.transform.localPosition = new Vector3 (temp.transform.localPosition.x, temp.transform.localPosition.y - 15f);
				
				GameObject temp2 = GameObject.Find ("racingUI/Container/Common/reloadR");
				temp2.transform.localPosition = new Vector3 (temp2.transform.localPosition.x, temp2.transform.localPosition.y - 15f);
				
			} else {
				ySpawnBar = 35f;
				xSpawnRight = 250f;
				xSpawnPerSpeed = -xSpawnRight;
				ySpawnPer = -0f;
				xSpawnLabel = 100f;
				fontsizeSpawn =  0f;
				heightSpawn = -0.6f;
				widthSpawn = -0.5f;
				
				RUItype = "UI01";
				lText = "Label";
				rText = "Label";
			
				ifLBarRB = "Container/barRight";
				ifRBarLB = "Container/barLeft";
			}

			// Instantiate with a parent places the copy under the same layout, keeping its local
			// transform.
			_UIShiftRightBarObj = Instantiate(GameObject.Find("racingUI/Container/" + RUItype + "/Energy"),GameObject.Find("racingUI/Container/" + RUItype).transform);
			_UIShiftRightBarObj.name = "RightBarObj";
			
			// In UI02 the right bar's percentage label is the cloned "energy" label and the left
			// one the "health" label. In UI01 both use "Label".
			_UIShiftRightBarRB = _UIShiftRightBarObj.transform.Find( ifLBarRB ).GetComponentInChildren<UISprite> ();
			_UIShiftRightBarLB = _UIShiftRightBarObj.transform.Find( ifRBarLB ).GetComponentInChildren<UISprite> ();
			_UIShiftRightPercentage = _UIShiftRightBarObj.transform.Find( rText ).GetComponentInChildren<UILabel> ();
			
			_UIShiftLeftBarObj = Instantiate(GameObject.Find("racingUI/Container/" + RUItype + "/Health"),GameObject.Find("racingUI/Container/" + RUItype).transform);			
			_UIShiftLeftBarObj.name = "LeftBarObj";
			
			_UIShiftLeftBarRB = _UIShiftLeftBarObj.transform.Find( ifLBarRB ).GetComponentInChildren<UISprite> ();
			_UIShiftLeftBarLB = _UIShiftLeftBarObj.transform.Find( ifRBarLB ).GetComponentInChildren<UISprite> ();
			_UIShiftLeftPercentage = _UIShiftLeftBarObj.transform.Find( lText ).GetComponentInChildren<UILabel> ();
			
			// UI01 clears the copied text and swaps the two right-bar references. Later writes to
			// _UIShiftRightBarRB then go to the sprite found under barLeft.
			if(!smallui) {
				_UIShiftRightBarObj.transform.Find( "Container/energy" ).GetComponentInChildren<UILabel> ().text = "";
				_UIShiftLeftBarObj.transform.Find( "Container/health" ).GetComponentInChildren<UILabel> ().text = "";
				UISprite tempSp = _UIShiftRightBarRB;
				_UIShiftRightBarRB = _UIShiftRightBarLB;
				_UIShiftRightBarLB = tempSp;
				extraX = -5f;
			}			
			
			_UIShiftLeftBarRB.transform.localPosition = new Vector3 (_UIShiftLeftBarRB.transform.localPosition.x + xSpawnRight, _UIShiftLeftBarRB.transform.localPosition.y + ySpawnBar);
			_UIShiftLeftBarRB.transform.localScale = new Vector3 (_UIShiftLeftBarRB.transform.localScale.x + widthSpawn, _UIShiftLeftBarRB.transform.localScale.y + heightSpawn);
			
			_UIShiftLeftBarLB.transform.localPosition = new Vector3 (_UIShiftLeftBarLB.transform.localPosition.x + xSpawnRight, _UIShiftLeftBarLB.transform.localPosition.y + ySpawnBar);
			_UIShiftLeftBarLB.transform.localScale = new Vector3 (_UIShiftLeftBarLB.transform.localScale.x + widthSpawn, _UIShiftLeftBarLB.transform.localScale.y + heightSpawn);
			
			_UIShiftLeftPercentage.transform.localPosition = new Vector3 (_UIShiftLeftPercentage.transform.localPosition.x + xSpawnLabel, _UIShiftLeftPercentage.transform.localPosition.y + ySpawnPer);
			_UIShiftLeftPercentage.transform.localScale = new Vector3 (_UIShiftLeftPercentage.transform.localScale.x + fontsizeSpawn, _UIShiftLeftPercentage.transform.localScale.y + fontsizeSpawn);
			
			_UIShiftRightBarRB.transform.localPosition = new Vector3 (_UIShiftRightBarRB.transform.localPosition.x + xSpawnPerSpeed, _UIShiftRightBarRB.transform.localPosition.y + ySpawnBar);
			_UIShiftRightBarRB.transform.localScale = new Vector3 (_UIShiftRightBarRB.transform.localScale.x + widthSpawn, _UIShiftRightBarRB.transform.localScale.y + heightSpawn);
			
			_UIShiftRightBarLB.transform.localPosition = new Vector3 (_UIShiftRightBarLB.transform.localPosition.x + xSpawnPerSpeed, _UIShiftRightBarLB.transform.localPosition.y + ySpawnBar);
			
			// extraX, -5 for UI01 and 0 for UI02, nudges only the right label.
			_UIShiftRightPercentage.transform.localPosition = new Vector3 (_UIShiftRightPercentage.transform.localPosition.x - xSpawnLabel + extraX, _UIShiftRightPercentage.transform.localPosition.y + ySpawnPer);
			_UIShiftRightBarLB.transform.localScale = new Vector3 (_UIShiftRightBarLB.transform.localScale.x + widthSpawn, _UIShiftRightBarLB.transform.localScale.y + heightSpawn);
			_UIShiftRightPercentage.transform.localScale = new Vector3 (_UIShiftRightPercentage.transform.localScale.x + fontsizeSpawn, _UIShiftRightPercentage.transform.localScale.y + fontsizeSpawn);
	
			// Opening label text by mode: SB, manual (_ManualModCount above 0) or automatic.
			if(ModPlayerParameter._isUsingSBL || ModPlayerParameter._isUsingSBR) {
				
				_UIShiftLeftPercentage.text = "";
				_UIShiftRightPercentage.text = "[-][[ff0000]RRGS-SB[-]]";
			} else if (ModPlayerParameter._ManualModCount > 0 ) {
				_UIShiftLeftPercentage.text = "[00ff00]SYS READY";
				_UIShiftRightPercentage.text = "[-][[00ff00]RRGS-M[-]]";
			} else {
				_UIShiftLeftPercentage.text = "[4287f5]SYS READY";
				_UIShiftRightPercentage.text = "[-][[4287f5]RRGS-A[-]]";
			}
			// Records which layout already has bars, so CreateShiftTimer can be called again
			// safely.
			if(smallui) {
				_shiftMade = true;
			} else {
				_shiftMadeLarge = true;
			}
			} // _shiftmade
		} // mods active	
	} //createshifttimer

	/// <summary>
	/// Red, blinking, full display for the assist widget. The text depends on _jkrState: 1 shows
	/// running, 2 online, and anything else offline.
	/// </summary>
	private void AssistOffline( ){

		this._uiSelfDrive.SetActive( true );
		this._uiSelfDrive.GetComponent<TweenAlpha>( ).enabled = true;
		
		this._uiSelfDrive.GetComponentInChildren<UISprite>( ).color = Color.red;
		this._uiSelfDrive.GetComponentInChildren<UILabel>( ).color = Color.red;
		
		this._uiSelfDrivePrg.fillAmount = 1.0f;
		this._uiSelfDrivePrg.color = Color.red;
		
		this._uiSelfDrive.GetComponentInChildren<UILabel>( ).text = "ASSIST SYSTEM OFFLINE";
			
		if(commonVariables._jkrState == 1){
			
		this._uiSelfDrive.GetComponentInChildren<UILabel>( ).text = "RUNNING...";
			
		} else if(commonVariables._jkrState == 2){
			
		this._uiSelfDrive.GetComponentInChildren<UILabel>( ).text = "JKR ONLINE";
			
		}
	}

	/// <summary>
	/// Gear seen on the previous Speedometer call, used to spot up- and downshifts.
	/// </summary>
	int _lastFrameGear = 0;
	/// <summary>
	/// Seconds left on the red downshift arrow, set to 0.3 on a downshift.
	/// </summary>
	float _flag = 0;
	/// <summary>
	/// Separate once-flags for UI02 and UI01 shift bars.
	/// </summary>
	bool _shiftMade = false;
	bool _shiftMadeLarge = false;
	/// <summary>
	/// Seconds left on the manual-shift bonus display. While it is above 0, RRShiftUI leaves the
	/// right label alone.
	/// </summary>
	float _flag2 = 0;
	float _gearTime = 0;
	/// <summary>
	/// The bar, percentage and sprite fields are assigned by CreateShiftTimer. The label objects
	/// are switched off on breakdown and at status 4.
	/// </summary>
	public GameObject _UIShiftLeftBarObj;
	public GameObject _UIShiftLabelLeftObj;
	public UILabel _UIShiftLeftLabel;
	public UISprite _UIShiftLeftBarRB;
	public UISprite _UIShiftLeftBarLB;
	public UILabel _UIShiftLeftPercentage;
	public GameObject _UIShiftRightBarObj;
	public GameObject _UIShiftLabelRightObj;
	public UILabel _UIShiftRightLabel;
	public UISprite _UIShiftRightBarRB;
	public UISprite _UIShiftRightBarLB;
	public UILabel _UIShiftRightPercentage;
	
	/// <summary>
	/// Set when startSignController ends; startSignPosition stops reapplying positions once it is
	/// true.
	/// </summary>
	bool _startflag = false;

	/// <summary>
	/// Refreshes the shift bars each frame when ModEngine._runningMod is set. SB and automatic
	/// modes show fixed states. Manual mode below max gear scales both bars by _manualShiftTimer /
	/// _manualTiming and colours them by how close the timer is to full. Max gear shows yellow full
	/// bars.
	/// </summary>
	private void RRShiftUI() {

		if (ModEngine._runningMod) {

			// SB mode returns early, so no later branch can overwrite its fixed bars.
			if (ModPlayerParameter._isUsingSBL ||ModPlayerParameter._isUsingSBR) {
				_UIShiftRightBarRB.fillAmount = 1f;
				_UIShiftRightBarLB.fillAmount = 0f;
				_UIShiftLeftBarRB.fillAmount = 0f;
				_UIShiftLeftBarLB.fillAmount = 1f;
				_UIShiftRightPercentage.text = "[-][[ff0000]RRGS-SB[-]]";
				_UIShiftLeftPercentage.text = "";
				return;
			} // SB

			// Automatic shifting shows white bars at the fixed automatic position and the RRGS-A
			// tag.
			if (ModPlayerParameter._ManualModCount <= 0) {
				_UIShiftRightBarLB.color = Color.white;
				_UIShiftLeftBarRB.color = Color.white;				
				_UIShiftRightBarRB.fillAmount = 0f;
				_UIShiftRightBarLB.fillAmount = 1f;
				_UIShiftLeftBarRB.fillAmount = 1f;
				_UIShiftLeftBarLB.fillAmount = 0f;
				_UIShiftRightPercentage.text = "[-][[4287f5]RRGS-A[-]]";
				_UIShiftLeftPercentage.text = "";

				return;
			} //A

			else {
				
				// With _manualTiming 2, a timer of 1 gives ratio 0.5, so all four fills are 0.5.
				if (ModPlayerParameter._currentGear < ModPlayerParameter._maxGear) {
					string bracketColor = "[-]";
					
					// The bracket colour is tested in its own order: at full timing green, at half
					// or more blue, at exactly 0 default, below half red.
					if (ModPlayerParameter._manualShiftTimer == ModEngine._manualTiming) {
						bracketColor = "[00ff00]";
					} 
					else if (ModPlayerParameter._manualShiftTimer >= (ModEngine._manualTiming / 2f)){
						bracketColor = "[4287f5]";
					}
					else if (ModPlayerParameter._manualShiftTimer == 0 ){
						bracketColor = "[-]";
					}
					else if (ModPlayerParameter._manualShiftTimer < (ModEngine._manualTiming / 2f)){
						bracketColor = "[ff0000]";
					}



					_UIShiftLeftPercentage.text = "[" + bracketColor + "" +  string.Format("{0:F2}", ModPlayerParameter._manualShiftTimer) + "[-]]";
					_UIShiftLeftPercentage.color = Color.white;
					// The ratio fills the left bar's RB sprite and the right bar's LB sprite;
					// their partners get 1 minus the ratio.
					float shiftBarChangeMat = (ModPlayerParameter._manualShiftTimer / ModEngine._manualTiming);

					_UIShiftRightBarRB.fillAmount = (1f - shiftBarChangeMat);
					_UIShiftRightBarLB.fillAmount = shiftBarChangeMat;
					_UIShiftLeftBarRB.fillAmount = shiftBarChangeMat;
					_UIShiftLeftBarLB.fillAmount = (1f -shiftBarChangeMat);

					// Bar colour bands, with timing 2: below 1 is red (including 0), exactly 2 is
					// green, and 1 to under 2 is light blue. The red band also turns the timer
					// text red.
					if (ModPlayerParameter._manualShiftTimer < (ModEngine._manualTiming / 2f)) {
						_UIShiftRightBarLB.color = Color.white;
						_UIShiftLeftBarRB.color = Color.white;
						_UIShiftLeftPercentage.color = Color.white;
						// Skipped while _flag2 is active, so the bonus set by Speedometer stays
						// visible.
						if (_flag2 == 0) {
							_UIShiftRightPercentage.text = "[-][[00ff00]RRGS-M[-]]";
						}
					} else if (ModPlayerParameter._manualShiftTimer == ModEngine._manualTiming) {
						_UIShiftRightBarLB.color = Color.green;
						_UIShiftLeftBarRB.color = Color.green;
						_UIShiftLeftPercentage.color = Color.white;
						if (_flag2 == 0) {
							_UIShiftRightPercentage.text = "[-][[00ff00]RRGS-M[-]]";
						}
					} else if (ModPlayerParameter._manualShiftTimer >= (ModEngine._manualTiming / 2f)) {
						// This colour has the same RGB values as the [4287f5] tag used in the
						// label text.
						Color32 lightblue = new Color32( 66, 135, 245, 255 );
						_UIShiftRightBarLB.color = lightblue;
						_UIShiftLeftBarRB.color = lightblue;
						_UIShiftLeftPercentage.color = Color.white;
						if (_flag2 == 0) {
							_UIShiftRightPercentage.text = "[-][[00ff00]RRGS-M[-]]";
						}
					} else{ //red SYS NOT READY
						_UIShiftRightBarLB.color = Color.red;
						_UIShiftLeftBarRB.color = Color.red;
						_UIShiftLeftPercentage.color = Color.red;
						if (_flag2 == 0) {
							_UIShiftRightPercentage.text = "[ff0000][[00ff00]RRGS-M[ff0000]]";
						}

					}



				} else if (ModPlayerParameter._currentGear == ModPlayerParameter._maxGear) {
					// At max gear the timer text is replaced by a yellow MAX and both bars are
					// shown full in yellow.
					if (_flag2 == 0 ) {
						_UIShiftRightPercentage.text = "[-][[00ff00]RRGS-M[-]]";
					}
					_UIShiftLeftPercentage.color = Color.white;
					_UIShiftLeftPercentage.text = "[-][[ffff00]MAX[-]]";
					_UIShiftRightBarLB.fillAmount = 1f;
					_UIShiftRightBarRB.fillAmount = 0f;
					_UIShiftRightBarLB.color = Color.yellow;
					_UIShiftLeftBarRB.fillAmount = 1f;
					_UIShiftLeftBarLB.fillAmount = 0f;
					_UIShiftLeftBarRB.color = Color.yellow;
				}

			} //manual and less than max gear
		} // if RRGS

	}

	/// <summary>
	/// With ModEngine._runningMod set, it stores the sign 50 units lower and the three start
	/// objects where they are now, then reapplies those positions every frame until _startflag is
	/// set.
	/// </summary>
	IEnumerator startSignPosition( ) {
	
		if( ModEngine._runningMod ) {
		
			// These two-argument vectors have z set to 0, so the reapplied positions also flatten
			// z.
			Vector3 signPos =new Vector3(
	            _stSignObj.transform.localPosition.x,
	            _stSignObj.transform.localPosition.y - 50f
		        );
		        
		    Vector3 obj1Pos =new Vector3(
	            _stObj01.transform.localPosition.x,
	            _stObj01.transform.localPosition.y
	        );
	        
	     	Vector3 obj2Pos =new Vector3(
	            _stObj02.transform.localPosition.x,
	            _stObj02.transform.localPosition.y
	        );
	        
	        Vector3 obj3Pos =new Vector3(
	            _stObj03.transform.localPosition.x,
	            _stObj03.transform.localPosition.y
	        );
	        
		    // Reapplying every frame overrides anything else moving these objects until the
		    // countdown finishes.
		    while( !_startflag ) {
			        
		    	_stObj01.transform.localPosition = obj1Pos;
		    	_stObj02.transform.localPosition = obj2Pos;
		        _stObj03.transform.localPosition = obj3Pos;
		    	_stSignObj.transform.localPosition = signPos;
		        yield return null;
			}

		}
	}

	/////////////////////////////////////////////
	//	ユーティリティーメソッド系

	void refreshTimeLog( ) {
	
		// 1,2,3,4,5,I

		for( int i = 3; i >= 0; i-- ) {
		
			// Shifts entries 0–3 up by one and drops the oldest at index 4. Counting downward
			// moves each value before its slot is overwritten.
			_lapTimeLog[i+1] = _lapTimeLog[i];
		}
		
		// Example: [30.1, 31.0, 0, 0, 0] with a new lap of 29.5 becomes [29.5, 30.1, 31.0, 0, 0].
		_lapTimeLog[0] = _currentLapTime;

		_currentLapTime = 0f;
		
		string tmpText = "";
		
		// Printed newest first, as "#1: 29.50 s" through "#5".
		for( int i = 1; i <= 5; i++ ) {
		
			tmpText += "#" + i + ": " + _lapTimeLog[i-1].ToString( "f2" ) + " s\n";
		}

		this._uiPlayers.text = tmpText;
		
	}
	
	/// <summary>
	/// Builds the three-line assist list (A1–A3) shown when the race starts. An empty name shows
	/// "none".
	/// </summary>
	private void VanillaASTUI1() {
		string s = string.Empty;
		for( int i = 0; i < 3; i++ ) {
		
			if( commonVariables._astNames[i] == string.Empty ) {
				s += "[ A" + (i+1) + " ] none";
			} else {
				s += "[ A" + (i+1) + " ] " + commonVariables._astNames[i] + " " + commonVariables._astRemanings[i] + "/" + commonVariables._astRemanings[i];
			}
			
			// No newline after the last slot, so the label holds exactly three lines.
			if( i != 2 ) {
				s += "\n";
			}
		}

		_ui01Assist.text = s;
		_ui02Assist.text = s;
	}
	
	/// <summary>
	/// Per-frame three-slot list. A null name shows "none", and any reload value other than 100
	/// adds a percentage: name X with 2 of 3 at 40 reads "[ A1 ] X 2/3 - Reloading 40%".
	/// </summary>
	private void VanillaASTUI2() {
		string s = string.Empty;
		for( int i = 0; i < 3; i++ ) {

			if( commonVariables._astNames[i] == null ) {
				s += "[ A" + (i+1) + " ] none";
			} else if( commonVariables._astReloading[i] != 100 ) {
				s += "[ A" + (i+1) + " ] " + commonVariables._astNames[i] + " " + commonVariables._astRemanings[i] + "/" + commonVariables._astMaxNum[i] + " - Reloading " + commonVariables._astReloading[i] + "%";
			}else {
				s += "[ A" + (i+1) + " ] " + commonVariables._astNames[i] + " " + commonVariables._astRemanings[i] + "/" + commonVariables._astMaxNum[i];
			}
			
			if( i != 2 ) {
				s += "\n";
			}
		}

		_ui01Assist.text = s;
		_ui02Assist.text = s;
	}
	
	/// <summary>
	/// Five-slot list shown at race start. Slots with _astMaxNum 99 show only the name. While
	/// _JKRmodCount is positive, the whole list is replaced by ModLocalization._astSysOffline in
	/// red.
	/// </summary>
	private void RevASTUI1() {
		string s = string.Empty;
		if( ModPlayerParameter._JKRmodCount <= 0 ) {
			
			_ui01Assist.color = Color.white;
			_ui02Assist.color = Color.white;
			
			// Every slot line, including the last, ends with a newline, matching the five-line
			// label height set in Start.
			for( int i = 0; i < 5; i++ ) {
			
				if( commonVariables._astNames[i] == string.Empty ) {
				
					s += "[ A" + (i+1) + " ] none";
					
				} else 	if( commonVariables._astMaxNum[i] == 99 ) {
						
					s += "[ A" + (i+1) + " ] " + commonVariables._astNames[i];
						
				} else {
					
					s += "[ A" + (i+1) + " ] " + commonVariables._astNames[i] + " " + commonVariables._astRemanings[i] + "/" + commonVariables._astRemanings[i];
						
				}

				s += "\n";
			}

		} else {
			
			// The offline text also turns both labels red; the normal branch sets them back to
			// white.
			s = ModLocalization._astSysOffline;
			_ui01Assist.color = Color.red;
			_ui02Assist.color = Color.red;
		}
		
		_ui01Assist.text = s;
		_ui02Assist.text = s;
	}
	
	/// <summary>
	/// Per-frame five-slot list. A reload value other than 100 adds a red RLD marker and the
	/// percentage; a null name shows "none".
	/// </summary>
	private void RevASTUI2() {
		string s = string.Empty;
		if( ModPlayerParameter._JKRmodCount <= 0 ) {
			
			_ui01Assist.color = Color.white;
			_ui02Assist.color = Color.white;
			
			for( int i = 0; i < 5; i++ ) {
				
				if( commonVariables._astNames[i] == null ) {
					
					s += "[ A" + (i+1) + " ] none";
			
				}  else 	if( commonVariables._astMaxNum[i] == 99 ) {
						
					s += "[ A" + (i+1) + " ] " + commonVariables._astNames[i];
						
				} else if( commonVariables._astReloading[i] != 100 ) {
				
					s += "[ A" + (i+1) + " ] " + commonVariables._astNames[i] + " " + commonVariables._astRemanings[i] + "/" + commonVariables._astMaxNum[i] + " - [ff0000]RLD[ffffff] " + commonVariables._astReloading[i] + "%";
					
				}else {
					
					s += "[ A" + (i+1) + " ] " + commonVariables._astNames[i] + " " + commonVariables._astRemanings[i] + "/" + commonVariables._astMaxNum[i];
					
				}
				s += "\n";
			}

		} else {
			
			s = ModLocalization._astSysOffline;
			
			_ui01Assist.color = Color.red;
			_ui02Assist.color = Color.red;
		}
		
		_ui01Assist.text = s;
		_ui02Assist.text = s;
	}
	
	/// <summary>
	/// Zeroes the fade-in tweens on UI01's root and its first two children: start alpha 1, no
	/// delay, no duration. UI01 then shows at once when SwapUI enables it. The root needs at least
	/// two children, each with a TweenAlpha.
	/// </summary>
	private void InitializeLargeUI( ) {
	
		_rootUI01.GetComponent<TweenAlpha>( ).from = 1f;
		_rootUI01.GetComponent<TweenAlpha>( ).delay = 0f;
		_rootUI01.GetComponent<TweenAlpha>( ).duration = 0f;
		
		_rootUI01.transform.GetChild(0).GetComponent<TweenAlpha>( ).from = 1f;
		_rootUI01.transform.GetChild(0).GetComponent<TweenAlpha>( ).delay = 0f;
		_rootUI01.transform.GetChild(0).GetComponent<TweenAlpha>( ).duration = 0f;
		
		_rootUI01.transform.GetChild(1).GetComponent<TweenAlpha>( ).from = 1f;
		_rootUI01.transform.GetChild(1).GetComponent<TweenAlpha>( ).delay = 0f;
		_rootUI01.transform.GetChild(1).GetComponent<TweenAlpha>( ).duration = 0f;
	}

	/// <summary>
	/// Only layout type 1 switches layouts: scope view shows UI01 in place of UI02, and leaving it
	/// brings UI02 back. Called every frame.
	/// </summary>
	private void SwapUI( ) {
	
		if( commonVariables._changeScopeView ) {
		
			if( config._uiType == 1 ) {
			
				this._rootUI02.SetActive( false );
				this._rootUI01.SetActive( true );
			}
			
		} else {
		
			if( config._uiType == 1 ) {
			
				this._rootUI01.SetActive( false );
				this._rootUI02.SetActive( true );
			}
		}
	}
	
	/// <summary>
	/// JKR intro: flashes the HUD, shows the start banner with sound 14, moves _jkrState to 2
	/// (which Update reads to show the red mask), and hides the banner 3 s later.
	/// </summary>
	IEnumerator jkrStartUI( ) {
	
		SoundManager.Instance.PlaySE( 9 );
		
		this._overrideStart.SetActive( false );
		
		// Two toggles 0.2 s apart leave _root as it started; the next line then forces it on in
		// any case.
		for( int i = 0; i < 2; i++ ) {
		
			this._root.SetActive( !this._root.activeInHierarchy );
			
			yield return new WaitForSeconds( 0.2f );
		}
		
		// The waits below use scaled time, so pausing stops the intro.
		this._root.SetActive( true );
		
		yield return new WaitForSeconds( 0.5f );
		
		this._jkrStart.SetActive( true );
		SoundManager.Instance.PlaySE( 14 );
		
		// Moving to 2 lets Update show the red mask and re-arm _jkrOnce.
		commonVariables._jkrState = 2;
		
		yield return new WaitForSeconds( 3f );
		
		this._jkrStart.SetActive( false );
	}
	
	/// <summary>
	/// Shows one loading tip, then keeps running while the start loading object is active.
	/// </summary>
	IEnumerator tipsLoad( ) {
	
		this._tipsText.text = loadingScenes.getTips( );
		
		// Checked every 5 s. Once ModTrackManager._beginMachineInstantiation is set, holding
		// Return, or pressing Return or joystick button 0 on that exact frame, swaps in a new tip.
		while( this._stLoadingObj.activeInHierarchy ) {
			
			yield return new WaitForSeconds( 5f );
			
			// GetKeyDown is true only on the frame of the press, so after the wait a held Return
			// is what usually triggers the swap.
			if( ModTrackManager._beginMachineInstantiation ) {
			
				if( Input.GetKey ( KeyCode.Return) || Input.GetKeyDown( KeyCode.Return ) || Input.GetKeyDown( KeyCode.Joystick1Button0 ) ) {
				
					this._tipsText.text = loadingScenes.getTips( );
				}
			}
		}
	}

}
