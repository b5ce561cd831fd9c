/*
 * Drives one hand-held weapon of a machine, with one instance per hand chosen by _isLeft. Each
 * frame, Update recharges _currentEnergy and cools _currentHeat. It then decides whether a shot is
 * allowed, advances the aiming timer (_standbyTimer) and snipe mode, and calls fireBullet once
 * aiming reaches 1. A shot from the local player or a CPU owner is sent to other clients by RPC,
 * and those clients rebuild the bullet through fireBulletSync. Weapon type 2 runs a blade sequence
 * through _bladeProcess (0 idle, 1 held, 2 released), which FixedUpdate steers and brakes.
 * setParam must run first, through startSetParam, to derive power, speed, per-shot costs and the
 * bullet resource name from the base and bonus fields.
 */
using UnityEngine;
using System.Collections;

public class weaponSystem : MonoBehaviour {

	// インスペクタからセットする必要あり
	public bool _isMine; //プレイヤーであるかどうか
	public bool _isLeft; //左手？右手？
	public machineStatus _machineStatus; //マシンのステータス
	public Rigidbody _myRigid; //マシンのリジッドボディ

	public machineBuildingData _buildData; //マシンの情報
	public GameObject _scopeCam;


	// 武器データ
	public int _wepCooling; //冷却性能
	public int _wepGeneration; //発電性能
	public float _wepCapacity; //帯電性能 ※backendから来ているので自動設定は不要

	// 武器データ（パーセント系）
	public float _wepFireHeat; //武装熱量消費
	public float _wepFireEnergy; //武装エネルギー消費
	public float _wepBulletTime; //弾持続時間

	// 武器データ（最初の値）
	public float _wepPowBase;
	public float _wepSpdBase;
	public float _wepSizeBase;
	public float _wepBulletWeightBase;
	public float _wepTimeBase;

	// 武器データ（ボーナス値）
	public float _wepAddPow;
	public float _wepAddSpd;
	public float _wepAddWeight;
	public float _wepAddTime;
	public float _wepHeatCoe;
	public float _wepUsage;
	public float _wepHeat;
	public float _wepShield;
	public float _wepWeight; //重さ

	/// <summary>
	/// When set, holding the attack button while commonVariables._jkrState is 0 does not ready the
	/// weapon. It moves _jkrState to 1 if _preOverride is set, and stops the machine.
	/// </summary>
	public bool _isJkr; //necrovm 専用キックボタン拡張
	public int _wepType; //武器の種類
	public bool _wepLockonable; //ロックオンするかどうか判定
	public bool _wepHomingable;
	public string _wepBulletName; //弾のモデルのリソース名を参照
	public int _wepSpBullet; //特殊弾（1でボム）

	public bool _usingSnipeMode; //スナイプモード有効化フラグ
	public bool _usingSnipeScope; //スコープ関係
	/// <summary>
	/// Update refills this toward _wepCapacity and fireBullet subtracts _wepFireEnergy per shot;
	/// _currentHeat below works the same way, but in reverse.
	/// </summary>
	public float _currentEnergy; //現在の残りエネルギー
	public float _currentHeat; //現在のクールダウン

	// 通信変数
	private bool _enabledFire; //発射可能かどうか
	public bool _requetFire; //一瞬だけ射撃したいの立てる用（テクシェーダ系統）
	/// <summary>
	/// Aiming progress from 0 to 1. Firing needs at least 1, and the value is copied to
	/// _machineStatus._standbyTimerL/R for other players.
	/// </summary>
	private float _standbyTimer; //構えステートまでのタイマー
	/// <summary>
	/// Counts seconds spent at full aim; after 3 seconds it clears _wepReady.
	/// </summary>
	private float _standbyTimer2; //構えが解除されるまでの時間

	// 判定変数
	private bool _wepReady; //構えアニメーションを解除するためのタイマー
	private float _fireAnimTimer; //アニメーションのタイマー用
	/// <summary>
	/// 0 means idle. 1 is set by firing a type 2 weapon, while the button may still be held. 2 is
	/// the charge and recovery phase, which returns to 0 after its timer passes 3.
	/// </summary>
	private int _bladeProcess; //信長用のシークエンス制御
	private float _bladeTimer; //信長用のシークエンス用タイマー
	private bool _bladeHomingOnce; //信長ホーミング用フラグ
	/// <summary>
	/// Holds the machine's layer while fireBullet has moved it to layer 29; it is restored when
	/// phase 2 ends.
	/// </summary>
	private int _layerTemp; //信長使用中に退避するレイヤー
	private GameObject _bladeBullet; //信長ブレードの実体
	private bool _bladeAddForceOnce; //信長ブレーキ開始用フラグ
	/// <summary>
	/// Only the photon owner computes a non-zero value. Elsewhere it stays 0, so no dash impulse is
	/// applied and the default brake factor is 1.
	/// </summary>
	private float _bladeAtkAccel; //信長突進の加速量
	private bool _startBladeBrake; //信長突進後のブレーキ
	private float _bladeBrakeTimer; //ブレーキ用タイマー
	private float _snipeModeTimer; //スナイプ中のタイマー
	private bool _isSnipeMode; //スナイプモード中か
	/// <summary>
	/// Set when snipe mode is left with the boost key; reuseSnipe clears it 2 seconds later, and
	/// re-entry is blocked until then.
	/// </summary>
	private bool _snipeModeReuse; //スナイプ再使用待ち

	public photonSender _sender;
	public battleSoundsController _sound;
	public bool _lastShotContainedVirus; //直前の射撃でエラーが発生したか

	// 追加データ
	public Transform[] _mouse = new Transform[3]; //弾道回転他
	public int[] _wepPow = new int[3]; //攻撃力
	public float[] _wepLifetime = new float[3]; //射程距離
	public float[] _wepSpd = new float[3]; //弾速
	public float[] _wepSize = new float[3]; //弾の大きさ
	public float[] _wepBulletWeight = new float[3]; //弾にかかる慣性係数

	/// <summary>
	/// Three characters, each '0' or '1', for the _errBst, _errDam and _errOr rolls of the last
	/// shot, in that order. fireBullet rewrites them before the fire RPC sends the code.
	/// </summary>
	private string _errCode = "000"; //通信用のエラーコード
	/// <summary>
	/// Synchronized hold state of the blade button. The owner writes it during phase 1 and
	/// non-owners read it instead of input.
	/// </summary>
	public bool _bladeChkKey = true; //信長ブレードのボタン状態（通信用）

	void Start () {
		_standbyTimer = 0;
		_wepReady = false;
	}

	/// <summary>
	/// Order matters: recharge and cooling, fire permission, aiming, firing, then the gauge update,
	/// all gated by race status 2 or 3, _currentPlace 1 and no pause. The blade sequence at the end
	/// runs outside those gates.
	/// </summary>
	void Update () {
		// ゲームが開始しているか
		if(commonVariables._cv_raceStatus == 2 || commonVariables._cv_raceStatus == 3) {
			if(commonVariables._currentPlace == 1) {
				// ポーズ中か
				if(!commonVariables._isPause) {
					// 信長ブレード射撃中はエネルギー・クールダウンタイマーを止める
					if(_bladeProcess == 0) {
						// Example: with _wepGeneration 50 and a 0.02 s frame, energy rises by 1,
						// or by 2 while _enabledOverride is on. Charging and cooling pause while
						// this hand's blade sequence runs.
						if(!_machineStatus._enabledOverride) {
							_currentEnergy += Time.deltaTime * _wepGeneration; //帯電
						}else{
							_currentEnergy += Time.deltaTime * _wepGeneration * 2; //帯電
						}
						if(_currentEnergy > _wepCapacity) _currentEnergy = _wepCapacity; //上限カット
						//クールダウン
						if(!_machineStatus._enabledOverride) {
							_currentHeat -= Time.deltaTime * _wepCooling;
						}else{
							_currentHeat -= Time.deltaTime * _wepCooling * 2;
						}
						if(_currentHeat < 0) _currentHeat = 0; //下限カット
					}

					// 発射準備
					if(_currentHeat <= 0 && _currentEnergy >= _wepFireEnergy) { //もしクールダウンが完了していて、帯電していたら発射許可
						if(_machineStatus._enabledOverride || _machineStatus._currentHealth > 0) { //必殺技中か生きていれば発射
							_enabledFire = true; //発射許可
							
							if(_isLeft) {
								_machineStatus._animReloadL = false;
							}else{
								_machineStatus._animReloadR = false;
							}
						}else{
							_enabledFire = false;

							if(_isLeft) {
								_machineStatus._animReloadL = true;
							}else{
								_machineStatus._animReloadR = true;
							}
						}
					}else{
						_enabledFire = false;
						
						if(_isLeft) {
							_machineStatus._animReloadL = true;
						}else{
							_machineStatus._animReloadR = true;
						}
					}

					// 「持ち」操作 (自機)
					if(_bladeProcess == 0 && _machineStatus._isBldAtk == 0) {
						// Aiming is skipped while any blade attack is running (_isBldAtk
						// non-zero). The local player reads buttons; the else branch serves CPU or
						// remote instances, which react only to _requetFire.
						if(_isMine) {
							if(_isLeft) {
								// 武器共通処理
								if(!_isJkr) {
									// Holding the button or a pending _requetFire readies the
									// weapon unless this hand is locked. _wepReady is never
									// cleared on release; only the 3-second rule or snipe handling
									// below clears it.
									if((cInput.GetButton("Latk") || _requetFire) && !_machineStatus._lockLwep) {
										_wepReady = true;
										// スナイプモードの時
										if(_usingSnipeMode && !_isSnipeMode && !_snipeModeReuse) {
											_isSnipeMode = true;
											_machineStatus._lockRwep = true;
											_machineStatus._isLeftSnipe = true;
											_machineStatus._isSnipeMode = true;
										}
									}
								}else if(commonVariables._jkrState == 0) {
									// While _jkrState is 0, this hand only starts state 1, zeroing
									// velocity, if _preOverride is set. Once the state is
									// non-zero, the button readies the weapon normally.
									if(commonVariables._preOverride && commonVariables._jkrState == 0 && cInput.GetButton("Latk") && !_machineStatus._lockLwep) {
										commonVariables._jkrState = 1;
										_machineStatus._jkrEnabled = true;
										_myRigid.velocity = Vector3.zero;
									}
								}else if(cInput.GetButton("Latk") && !_machineStatus._lockLwep) {
									// 武器共通処理
									_wepReady = true;
								}
								// 他プレイヤー向け
								_machineStatus._standbyTimerL = _standbyTimer;
							}else{
								// 武器共通処理
								if(!_isJkr) {
									// The right hand also accepts mouse button 1.
									if((cInput.GetButton("Ratk") || _requetFire || Input.GetMouseButton(1)) && !_machineStatus._lockRwep) {
										_wepReady = true;
										// スナイプモードの時
										if(_usingSnipeMode && !_isSnipeMode && !_snipeModeReuse) {
											_isSnipeMode = true;
											_machineStatus._lockLwep = true;
											_machineStatus._isLeftSnipe = false;
											_machineStatus._isSnipeMode = true;
										}
									}
								}else if(commonVariables._jkrState == 0) {
									if(commonVariables._preOverride && commonVariables._jkrState == 0 && cInput.GetButton("Ratk") && !_machineStatus._lockRwep) {
										commonVariables._jkrState = 1;
										_machineStatus._jkrEnabled = true;
										_myRigid.velocity = Vector3.zero;
									}
								}else if(cInput.GetButton("Ratk") && !_machineStatus._lockRwep) {
									// 武器共通処理
									_wepReady = true;
								}
								// 他プレイヤー向け
								_machineStatus._standbyTimerR = _standbyTimer;
							}

							// 構えを解除
							if(_usingSnipeMode && !_isSnipeMode) {
								// A snipe weapon outside snipe mode cannot aim, and its progress
								// is held at or below 0.6. It only reaches 1 through the snipe
								// timer.
								_wepReady = false;
								if(_standbyTimer > 0.6f) {
									_standbyTimer = 0.6f;
								}
							}

							if(_wepReady) {
								// Rising at 2 per second, aiming goes from 0 to 1 in 0.5 s.
								_standbyTimer += Time.deltaTime*2; //構えていると増加
								if(_isLeft) {
									_machineStatus._animKamaeL = true;
								}else{
									_machineStatus._animKamaeR = true;
								}
								if(_standbyTimer > 1.0f) { //最大値で停止
									_standbyTimer = 1f;
									
									// At full aim this counts toward 3 seconds and then clears
									// _wepReady. If the button is still held, the next frame sets
									// it again, so in practice this ends aiming only after
									// release.
									_standbyTimer2 += Time.deltaTime;
									if(_standbyTimer2 >= 3f) { //3秒スカ判定が起こると片方の構えが強制解除される
										_standbyTimer2 = 0f;
										_wepReady = false;
									}
								}
							}else{
								// Decaying at 0.2 per second, progress falls from 1 to 0 in 5 s.
								// The aiming pose is dropped only at 0, so a shot can follow
								// without re-aiming for a while after release.
								_standbyTimer -= Time.deltaTime * 0.2f; //だんだん減る（長押しで発動後クールダウンができるように）
								if(_standbyTimer <= 0) { //最小値で停止	
									_standbyTimer = 0;
									if(_isLeft) {
										_machineStatus._animKamaeL = false;
									}else{
										_machineStatus._animKamaeR = false;
									}
								}
							}

							// 旋回を始めたら構えを解除
							if(_machineStatus._isTurnStart && _machineStatus._isBldAtk == 0) {
								// Starting a turn while no blade attack runs drops aiming to 0, so
								// firing again needs another 0.5 s of aiming.
								_standbyTimer = 0.0f; //タイマーをリセット
							}

							// スナイプモードの開始
							if(_usingSnipeMode) {
								// 死んでいたらスナイプ中断
								if(_machineStatus._currentHealth <= 0 && !_machineStatus._enabledOverride) {
									// Dying without override cancels snipe mode, unlocks both
									// hands and turns off the scope view. Fog and the view flag
									// are restored with it.
									_isSnipeMode = false; // スナイプモードの状態を戻す
									_snipeModeTimer = 0; //スナイプ中のタイマーをゼロに戻す
									_machineStatus._isSnipeMode = false;
									_machineStatus._lockLwep = false;
									_machineStatus._lockRwep = false;
									_standbyTimer = 0; //構えプロセスをゼロに
									// 射程が長い武器をスコープ視点に変更してる場合 => 有効化していたらスコープモードを無効化し、主観カメラに切り替える
									if(_usingSnipeScope) {
										// スコープのモードのカメラを抑止
										_scopeCam.SetActive(false);
										// 霧を再有効化
										RenderSettings.fog = true;
										// カメラ視点の変更通知
										commonVariables._changeScopeView = false;
									}
								}

								// 潜在的にスナイプモードになっていたら
								if(_isSnipeMode) {
									// Snipe timeline: up to 1.5 s, aiming is held at 0. Between
									// 1.5 and 2 s the scope camera is enabled for the local
									// player, and fog is turned off. After 2 s, aiming is forced
									// to 1 and the timer is clamped at 2.
									_snipeModeTimer += Time.deltaTime;
									if(_snipeModeTimer > 2.0f) {
										_standbyTimer = 1.0f; //構えプロセスを最大値に
										
										_snipeModeTimer = 2.0f;
									}else if(_snipeModeTimer > 1.5) {
										// 射程が長い武器の場合、有効化していればスコープモードを有効化し、カメラを二人称から切り替える
										if(_usingSnipeScope && _isMine) {
											// スコープのモードのカメラを呼び出し
											_scopeCam.SetActive(true);
											// 霧を消して視界を戻す
											RenderSettings.fog = false;
											// カメラ視点の変更通知
											commonVariables._changeScopeView = true;
										}
									}else{
										//元の姿勢はそのまま強制で構え始める
										_standbyTimer = 0;
									}

									// スナイプモードの終了
									if(cInput.GetKeyDown("boost")) {
										// Leaving snipe mode with the boost key is allowed only
										// after the full 2 seconds. It starts the 2-second
										// re-entry delay, but the hand locks stay on until the
										// countdown below ends.
										if(_isMine && _usingSnipeMode && _isSnipeMode && _snipeModeTimer >= 2.0f) { //ステートマシン内でやると動作が安定しないみたい
											_isSnipeMode = false; // スナイプモードの状態を戻す
											_standbyTimer = 0; //構えプロセスをゼロに
											_machineStatus._isSnipeMode = false;
											_snipeModeReuse = true;
											StartCoroutine("reuseSnipe");
											// 射程が長い武器をスコープ視点に変更してる場合 => 有効化していたらスコープモードを無効化し、主観カメラに切り替える
											if(_usingSnipeScope) {
												// スコープのモードのカメラを抑止
												_scopeCam.SetActive(false);
												// 霧を再有効化
												RenderSettings.fog = true;
												// カメラ視点の変更通知
												commonVariables._changeScopeView = false;
											}
										}
									}

									// スナイプスコープの動作用
									if(_usingSnipeScope) {
										// The scope camera copies the player model's inner
										// rotation every frame while sniping.
										_scopeCam.transform.rotation = _machineStatus._myAnim._playerModelInner.transform.rotation;
									}
								}else if(_snipeModeTimer > 0) {
									// After snipe mode ends, the timer counts down at 1 per
									// second. Both hands unlock only when it drops below 0, which
									// is 2 s after an exit at the clamped value of 2.
									_snipeModeTimer -= Time.deltaTime;
									if(_snipeModeTimer < 0) {
										_snipeModeTimer = 0;
										_machineStatus._lockLwep = false;
										_machineStatus._lockRwep = false;
									}
								}
							}
						}else{
							//発射モード処理
							if(_isLeft) {
								// 武器共通処理
								if(_requetFire && !_machineStatus._lockLwep) {
									// Only _requetFire drives this path. Snipe entry here has no
									// re-entry delay check.
									_wepReady = true;
									if(_usingSnipeMode && !_isSnipeMode) {
										_isSnipeMode = true;
										_machineStatus._lockRwep = true;
										_machineStatus._isLeftSnipe = true;
										_machineStatus._isSnipeMode = true;
									}
								}

								// 他プレイヤー向け
								if(_machineStatus._photonview.isMine) {
									// _standbyTimerL/R are written here only by the photon owner
									// of the machine.
									_machineStatus._standbyTimerL = _standbyTimer;
								}
							}else{
								// 武器共通処理
								if(_requetFire && !_machineStatus._lockRwep) {
									_wepReady = true;
									if(_usingSnipeMode && !_isSnipeMode) {
										_isSnipeMode = true;
										_machineStatus._lockLwep = true;
										_machineStatus._isLeftSnipe = false;
										_machineStatus._isSnipeMode = true;
									}
								}

								// 他プレイヤー向け
								if(_machineStatus._photonview.isMine) {
									_machineStatus._standbyTimerR = _standbyTimer;
								}
							}

							if(_isLeft) {
								// This path sets the aiming pose every frame and never clears it.
								_machineStatus._animKamaeL = true;
							}else{
								_machineStatus._animKamaeR = true;
							}

							// 構えを解除
							if(_usingSnipeMode && !_isSnipeMode) {
								_wepReady = false;
								if(_standbyTimer > 0.6f) {
									_standbyTimer = 0.6f;
								}
							}

							// 構えるプロセス
							if(_wepReady) {
								// Same rates as the local path: full aim in 0.5 s, 3-second
								// release and 0.2 per second decay.
								_standbyTimer += Time.deltaTime*2; //構えていると増加
								if(_standbyTimer > 1f) { //最大値で停止
									_standbyTimer = 1;
									
									_standbyTimer2 += Time.deltaTime;
									if(_standbyTimer2 >= 3f) { //3秒スカ判定が起こると片方の構えが強制解除される
										_standbyTimer2 = 0f;
										_wepReady = false;
									}
								}
							}else if(_standbyTimer > 0) {
								_standbyTimer -= Time.deltaTime * 0.2f; //だんだん減る（長押しで発動後クールダウンができるように）
								if(_standbyTimer <= 0) { //最小値で停止	
									_standbyTimer = 0;
								}
							}

							// 旋回を始めたら構えを解除
							if(_machineStatus._isTurnStart && _machineStatus._isBldAtk == 0) {
								_standbyTimer = 0.0f; //タイマーをリセット
							}

							// スナイプモードの場合
							if(_usingSnipeMode) {
								// 死んでいたらスナイプ中断
								if(_machineStatus._currentHealth <= 0 && !_machineStatus._enabledOverride) {
									_isSnipeMode = false; // スナイプモードの状態を戻す
									_snipeModeTimer = 0; //スナイプ中のタイマーをゼロに戻す
									_machineStatus._isSnipeMode = false;
									_machineStatus._lockLwep = false;
									_machineStatus._lockRwep = false;
									_standbyTimer = 0; //構えプロセスをゼロに
								}

								// 潜在的にスナイプモードになっていたら
								if(_isSnipeMode) {
									// There is no scope step here: aiming is held at 0 until the
									// snipe timer passes 2, then forced to 1.
									_snipeModeTimer += Time.deltaTime;
									if(_snipeModeTimer > 2.0f) {
										_standbyTimer = 1.0f; //構えプロセスを最大値に
										
										_snipeModeTimer = 2.0f;
									}else{
										//元の姿勢はそのまま強制で構え始める
										_standbyTimer = 0;
									}

									// スナイプモードの終了
									if(!_requetFire) {
										// A remote or CPU snipe ends when _requetFire drops after
										// 2 seconds. The hand locks are released by the countdown
										// below.
										if(_usingSnipeMode && _isSnipeMode && _snipeModeTimer >= 2.0f) { //ステートマシン内でやると動作が安定しないみたい
											_isSnipeMode = false; // スナイプモードの状態を戻す
											_standbyTimer = 0; //構えプロセスをゼロに
											_machineStatus._isSnipeMode = false;
										}
									}
								}else if(_snipeModeTimer > 0) {
									_snipeModeTimer -= Time.deltaTime;
									if(_snipeModeTimer < 0) {
										_snipeModeTimer = 0;
										_machineStatus._lockLwep = false;
										_machineStatus._lockRwep = false;
									}
								}
							}
						}
					}

					// 発射処理 （自機の場合）
					bool _firedNow = false; //このフレームで射撃したか
					// && binds tighter than ||, so a non-snipe weapon may fire at any time. A
					// snipe weapon fires only while in snipe mode with its timer at 2.
					if(_isMine) {
						// スナイプモードの場合、一度メジャーを引き抜かないと発射しない
						if(!_usingSnipeMode || _snipeModeTimer >= 2.0f && _isSnipeMode) { //チェックを入れてる理由はスナイプモードとスコープモードが同時発動しないように
							if(_isLeft) {
								if(cInput.GetButton("Latk") || _requetFire) { //スナイプ解除後は即撃てない/スナイプ構えは撃てない
									// A shot needs permission from the energy and heat check, full
									// aim and an unlocked hand. A melee weapon (type 2) fires the
									// blade and enters phase 1 through fireBullet.
									if(_enabledFire && _standbyTimer >= 1f && !_machineStatus._lockLwep) {
										// 実弾の生成
										fireBullet(false);
										_firedNow = true;

										// 射撃の通信(local)
										if(!PhotonNetwork.offlineMode) {
											// The RPC is sent after fireBullet, so _errCode
											// carries this shot's error rolls. The leading false
											// matches the _isCPU argument used here.
											string ltn = string.Empty;
											if(_machineStatus._lockTarget != null) ltn = _machineStatus._lockTarget.name;
											_sender._pv.RPC("fireWepL", PhotonTargets.Others, false, _myRigid.velocity, ltn, _errCode);
										}

										//射撃アニメーション
										_machineStatus._animFireL = true;
										_fireAnimTimer = 0;

										//射撃するとフォースフィードバック発動(近接以外)
										if(_wepType != 2) {
											// The check comes before the add, so the value can
											// pass 0.8 once. For example, 0.7 plus 3000 × 0.0001
											// gives 1.0.
											if(forcefeedbackManage._powOneshot < 0.8f) {
												forcefeedbackManage._powOneshot += _wepPow[0] * 0.0001f;
											}

											_sound._wepLeft.Play(); //射撃音
											_sender._pv.RPC("sendSe",PhotonTargets.Others, 3, true);
										}else{
											if(forcefeedbackManage._powOneshot < 0.8f) {
												forcefeedbackManage._powOneshot += 0.25f;
											}
										}
									}
								}
								// アニメーション
								if(!_firedNow && _wepType != 2) {
									// The fire pose is dropped after 0.5 s without a shot. Type 2
									// skips this step because the blade sequence resets the fire
									// flags itself.
									_fireAnimTimer += Time.deltaTime;
									if(_fireAnimTimer > 0.5f) {
										_machineStatus._animFireL = false;
									}
								}
							}else{
								if(cInput.GetButton("Ratk") || _requetFire) {
									if(_enabledFire && _standbyTimer >= 1f && !_machineStatus._lockRwep) {
										// 実弾の生成
										fireBullet(false);
										_firedNow = true;

										// 射撃の通信(local)
										if(!PhotonNetwork.offlineMode) {
											string rtn = string.Empty;
											if(_machineStatus._lockTarget != null) rtn = _machineStatus._lockTarget.name;
											_sender._pv.RPC("fireWepR", PhotonTargets.Others, false, _myRigid.velocity, rtn, _errCode);
										}

										//射撃アニメーション
										_machineStatus._animFireR = true;
										_fireAnimTimer = 0;

										//射撃するとフォースフィードバック発動(近接以外)
										if(_wepType != 2) {
											if(forcefeedbackManage._powOneshot < 0.8f) {
												forcefeedbackManage._powOneshot += _wepPow[0] * 0.0001f;
											}

											_sound._wepRight.Play(); //射撃音
											_sender._pv.RPC("sendSe",PhotonTargets.Others, 3, false);
										}else{
											if(forcefeedbackManage._powOneshot < 0.8f) {
												forcefeedbackManage._powOneshot += 0.25f;
											}
										}
									}
								}
								// アニメーション
								if(!_firedNow && _wepType != 2) {
									_fireAnimTimer += Time.deltaTime;
									if(_fireAnimTimer > 0.5f) {
										_machineStatus._animFireR = false;
									}
								}
							}
						}
					}else{
						// 通信モードの場合
						if(_isLeft) {
							// 通信モードの場合
							if(_requetFire && _enabledFire && _standbyTimer >= 1f && !_machineStatus._lockLwep) {
								// Life or override is checked again, because _enabledFire may
								// still be set from this frame's permission step.
								if(_machineStatus._currentHealth > 0 || _machineStatus._enabledOverride) {
									fireBullet(true);
									_firedNow = true;

									// 射撃の通信(network)
									if(!PhotonNetwork.offlineMode) {
										string ltn = string.Empty;
										if(_machineStatus._lockTarget != null) ltn = _machineStatus._lockTarget.name;
										// The leading true matches the _isCPU argument that
										// fireBullet received on this path.
										_sender._pv.RPC("fireWepL", PhotonTargets.Others, true, _myRigid.velocity, ltn, _errCode);
									}

									// こちらは直接行う
									_machineStatus._animFireL = true;
									_fireAnimTimer = 0;

									if(_wepType != 2) {
										_sound._wepLeft.Play(); //射撃音
										// Only the photon owner broadcasts the sound, so each
										// client hears it once.
										if(_sender._pv.isMine) _sender._pv.RPC("sendSe",PhotonTargets.Others, 3, true);
									}
								}
							}
							// アニメーション
							if(!_firedNow && _wepType != 2) {
								_fireAnimTimer += Time.deltaTime;
								if(_fireAnimTimer > 0.5f) {
									_machineStatus._animFireL = false;
								}
							}
						}else{
							// 通信モードの場合
							if(_requetFire && _enabledFire && _standbyTimer >= 1f && !_machineStatus._lockRwep) {
								if(_machineStatus._currentHealth > 0 || _machineStatus._enabledOverride) {
									fireBullet(true);
									_firedNow = true;

									// 射撃の通信(network)
									if(!PhotonNetwork.offlineMode) {
										string rtn = string.Empty;
										if(_machineStatus._lockTarget != null) rtn = _machineStatus._lockTarget.name;
										_sender._pv.RPC("fireWepR", PhotonTargets.Others, true, _myRigid.velocity, rtn, _errCode);
									}

									// こちらは直接行う
									_machineStatus._animFireR = true;
									_fireAnimTimer = 0;

									if(_wepType != 2) {
										_sound._wepRight.Play(); //射撃音
										if(_sender._pv.isMine) _sender._pv.RPC("sendSe",PhotonTargets.Others, 3, false);
									}
								}
							}
							// アニメーション
							if(!_firedNow && _wepType != 2) {
								_fireAnimTimer += Time.deltaTime;
								if(_fireAnimTimer > 0.5f) {
									_machineStatus._animFireR = false;
								}
							}
						}
					}
					// ゲージを更新
					if(_isMine) {
						// Ratios for the HUD. For example, _currentHeat 300 with _wepFireHeat 600
						// gives 0.5, and energy 500 of a capacity of 1000 gives 0.5.
						float _heat = _currentHeat / _wepFireHeat;
						float _energy = _currentEnergy / _wepCapacity;

						if(_isLeft) {
							// Slot 0 holds the left hand and slot 1 the right.
							commonVariables._wepCoolingVal[0] = _heat;
							commonVariables._wepEnergyVal[0] = _energy;
						}else{
							commonVariables._wepCoolingVal[1] = _heat;
							commonVariables._wepEnergyVal[1] = _energy;
						}
					}
				}
			}
		}

		// 信長ブレードの場合（生成した後の処理）
		if(_bladeProcess == 1) {
			// Phase 1 runs even outside the race and pause gates. It pins aiming at 1 and keeps
			// the animator's bld value at 1.
			_bladeTimer += Time.deltaTime;
			_standbyTimer = 1;
			_machineStatus._myAnim.myAnim.SetInteger("bld",1);

			// ボタンを押し続けているか（CPUは目標との距離で判定）
			bool _holdBlade = false;
			// The local player holds with the attack button. An owning CPU, or any instance in
			// offline mode, holds while its lock target is at least 20 away. Other copies default
			// to held until the synchronized key overrides them.
			if(_isMine) {
				if(_isLeft) {
					_holdBlade = cInput.GetButton("Latk");
				}else{
					_holdBlade = cInput.GetButton("Ratk");
				}
			}else if(_sender._pv.isMine || PhotonNetwork.offlineMode) {
				if(_machineStatus._lockTargetRange >= 20f) {
					_holdBlade = true;
				}
			}else{
				_holdBlade = true;
			}

			// 通信時は所有者のボタン状態を共有する
			if(!PhotonNetwork.offlineMode && _sender._pv.isMine) {
				// Online, the owner publishes its hold state and everyone else uses the received
				// _bladeChkKey, so all clients end phase 1 together.
				_bladeChkKey = _holdBlade;
			}else if(!PhotonNetwork.offlineMode && !_sender._pv.isMine) {
				_holdBlade = _bladeChkKey;
			}

			// 突進の加速量
			_bladeAtkAccel = 0;
			// Dash speed is derived from blade speed and the machine's maximum speed through
			// ModStatusCalc, on the owner only.
			if(_sender._pv.isMine) {
				_bladeAtkAccel = ModStatusCalc.MaxSpeedBladeAccelCalc(_wepSpd[0], ModStatusCalc.MaxSpeedCalc(_machineStatus._calcCruise, _machineStatus._calcBoost, 0f));
			}

			// 射程距離を過ぎたら消えて、最初の状態に引き戻す
			if(_bladeTimer > _wepLifetime[0] - 1f) { //信長ブレード
				// The blade ends on its own once held for its lifetime minus 1 second; a lifetime
				// of 4 ends it after 3 s. This path leaves _bladeBullet alive.
				_bladeTimer = 0;
				_bladeProcess = 2;
				_machineStatus._myAnim.myAnim.SetInteger("bld",2);

				if(_isLeft) {
					_sound._wepLeft.Play();
					if(_sender._pv.isMine) {
						_sender._pv.RPC("sendSe",PhotonTargets.Others, 3, true);
					}
				}else{
					_sound._wepRight.Play();
					if(_sender._pv.isMine) {
						_sender._pv.RPC("sendSe",PhotonTargets.Others, 3, false);
					}
				}

				// 突進
				_myRigid.AddRelativeForce(Vector3.forward * _bladeAtkAccel * _myRigid.mass, ForceMode.Impulse);
				// The impulse above is accel × mass in ForceMode.Impulse, so velocity changes by
				// exactly _bladeAtkAccel along local forward. The camera zoom is forced only for
				// the local player with blade speed over 30.
				if(_wepSpd[0] > 30f && _isMine) {
					cameraActionControl._forceCameraZoom = true;
				}
			}else if(_bladeTimer > 0.5f && !_holdBlade && !_usingSnipeMode) { 
				// Releasing the button after 0.5 s ends phase 1 early, though never for snipe
				// weapons. The blade object is destroyed 1 s later and its reference cleared.
				_bladeTimer = 0;
				_bladeProcess = 2;
				_machineStatus._myAnim.myAnim.SetInteger("bld",2);

				if(_isLeft) {
					_sound._wepLeft.Play();
					if(_sender._pv.isMine) {
						_sender._pv.RPC("sendSe",PhotonTargets.Others, 3, true);
					}
				}else{
					_sound._wepRight.Play();
					if(_sender._pv.isMine) {
						_sender._pv.RPC("sendSe",PhotonTargets.Others, 3, false);
					}
				}

				// ブレードの実体を消す
				Destroy(_bladeBullet, 1f);
				_bladeBullet = null;

				// 突進
				_myRigid.AddRelativeForce(Vector3.forward * _bladeAtkAccel * _myRigid.mass, ForceMode.Impulse);
				if(_wepSpd[0] > 30f && _isMine) {
					cameraActionControl._forceCameraZoom = true;
				}
			}
		}else if(_bladeProcess == 2) {
			// ボムの場合は衝撃波を生成
			if(_bladeTimer == 0 && _wepSpBullet == 1) {
				// The timer was just reset to 0 when entering phase 2, so the bomb shockwave
				// spawns on the first phase 2 frame. Example: weight 2 and speed 50 give power
				// 300; size 1.5 gives radius 15.
				nonHitBombSystem _shockWave = (Instantiate(Resources.Load("models/bullets/grenade_bomb_blade"), _machineStatus.gameObject.transform.position, _machineStatus.gameObject.transform.rotation, _machineStatus.gameObject.transform) as GameObject).GetComponent<nonHitBombSystem>();
				_shockWave._ignore = _machineStatus.gameObject;
				_shockWave._pow = _wepBulletWeight[0] * _wepSpd[0] * 3f;
				Debug.Log("#Blade shock wave: " + _shockWave._pow);
				_shockWave._radius = _wepSize[0] * 10f;
				_shockWave._owner = _sender._pv.owner;
			}

			// Phase 2 advances at 1.5 times real time. The animator holds bld 2 for about 0.33 s,
			// the brake is armed after that, bld goes to 0 after about 1.33 s, and the sequence
			// ends at 2 s.
			_bladeTimer += Time.deltaTime * 1.5f;
			if(_bladeTimer > 3f) {
				// Ending the sequence unlocks both hands, clears _isBldAtk and returns the machine
				// to its saved layer, so aiming can run again.
				_bladeTimer = 0;
				_bladeProcess = 0;
				
				// 打ち止め用フラグをまとめてオフに
				_machineStatus._lockLwep = false;
				_machineStatus._lockRwep = false;
				_machineStatus._isBldAtk = 0;

				// 退避していたレイヤーを戻す
				_machineStatus.gameObject.layer = _layerTemp;
			}else if(_bladeTimer > 2f) {
				_machineStatus._myAnim.myAnim.SetInteger("bld",0);

				// 射撃終了モーションで手の位置も元に戻す
				_machineStatus._animFireR = false;
				_machineStatus._animFireL = false;
			}else if(_bladeTimer <= 0.5f) {
				_standbyTimer = 1;
				_machineStatus._myAnim.myAnim.SetInteger("bld",2);
				// This flag is cleared during the first 0.5 of the timer, so the brake below is
				// armed exactly once per dash.
				_bladeAddForceOnce = false;
			}else{
				_machineStatus._myAnim.myAnim.SetInteger("bld",2);

				// 突進後のブレーキを開始
				if(!_bladeAddForceOnce) {
					_startBladeBrake = true;
					_bladeAddForceOnce = true;
				}
				if(_isMine) {
					cameraActionControl._forceCameraZoom = false;
				}
			}
		}else{
			// The other hand's blade is running. This hand's aim decays at 2 per second, from 1 to
			// 0 in 0.5 s, and is still published for other players.
			if(_machineStatus._isBldAtk > 0) {
				_standbyTimer -= Time.deltaTime * 2; //だんだん減る（長押しで発動後クールダウンができるように）
				if(_standbyTimer < 0) { //最小値で停止	
					_standbyTimer = 0;
				}

				// 他プレイヤー向け
				if(_isLeft) {
					_machineStatus._standbyTimerL = _standbyTimer;
				}else{
					_machineStatus._standbyTimerR = _standbyTimer;
				}
			}
		}
	}

	// 更新（固定）
	void FixedUpdate () {
		// 信長使用中の着弾処理
		if(_isMine) {
			// While a blade sequence runs, the whole machine (transform.root) is turned 90% of the
			// way toward the target each physics step. The player version needs a fully progressed
			// lock.
			if(_bladeProcess > 0) {
				if(_wepHomingable || _wepLockonable) {
					if(	commonVariables._lockTarget!=null && commonVariables._lockProgress >= 1) {
						if(_wepLockonable) {
							// A lock-on blade steers only while the target is more than 10 away.
							// Once within 10, _bladeHomingOnce latches and steering stops until
							// the sequence returns to 0.
							if(Vector3.Distance(transform.position, commonVariables._lockTarget.transform.position) > 10f && !_bladeHomingOnce) {
								transform.root.rotation = Quaternion.Lerp(transform.root.rotation,Quaternion.LookRotation(commonVariables._lockTarget.transform.position-transform.root.position,transform.root.up),0.9f);
							}else{
								_bladeHomingOnce = true;
							}
						}else if(_wepHomingable) {
							// A homing blade keeps steering for as long as the lock holds.
							transform.root.rotation = Quaternion.Lerp(transform.root.rotation,Quaternion.LookRotation(commonVariables._lockTarget.transform.position-transform.root.position,transform.root.up),0.9f);
						}
					}
				}
			}else{
				_bladeHomingOnce = false;
			}
			// CPUの場合
		}else{
			if(_bladeProcess > 0) {
				if(_machineStatus._lockTarget != null) {
					// CPU and remote instances steer toward their own lock target without checking
					// lock progress.
					if(Vector3.Distance(transform.position, _machineStatus._lockTarget.transform.position) > 10f && !_bladeHomingOnce) {
						transform.root.rotation = Quaternion.Lerp(transform.root.rotation,Quaternion.LookRotation(_machineStatus._lockTarget.transform.position-transform.root.position,transform.root.up),0.9f);
					}else{
						_bladeHomingOnce = true;
					}
				}
			}else{
				_bladeHomingOnce = false;
			}
		}

		// 信長突進後のブレーキ
		if(_startBladeBrake) {
			// Braking is applied from 0.4 s to 1.5 s after it is armed, then the timer resets.
			_bladeBrakeTimer += Time.deltaTime;
			if(_bladeBrakeTimer >= 1.5f) {
				_startBladeBrake = false;
				_bladeBrakeTimer = 0;
			}else if(_bladeBrakeTimer >= 0.4f) {
				float _brakeCoe = 0.00012f;
				if(!ModEngine._runningMod) {
					// Example: _bladeAtkAccel 1000 gives a factor of 1 − 0.12 = 0.88 on each
					// physics step in the window. A larger dash brakes harder, and a non-owner's
					// accel of 0 gives 1, so no braking.
					_myRigid.velocity *= 1f - _bladeAtkAccel * _brakeCoe;
				}else{
					// With a mod running, the per-step factor comes from ModStatusCalc, based on
					// the machine's maximum speed.
					float _brake = ModStatusCalc.BladeBrakeCalc(ModStatusCalc.MaxSpeedCalc(_machineStatus._calcCruise, _machineStatus._calcBoost, 0f));
					_myRigid.velocity *= _brake;
				}
			}
		}
	}

	// 各値を間隔を開けて更新。
	public void startSetParam() {
		// The coroutine is started by name and spreads its work over a few frames.
		StartCoroutine("setParam");
	}

	// 武器のパラメータをセットする（主にパーセント値の反映）
	IEnumerator setParam() {
		// 各数値を機体データ計算を行う
		_wepPow[0] = Mathf.RoundToInt(_wepPowBase*(_wepAddPow+1));	
		// Cooling and generation are reduced in place, so each further run subtracts the penalty
		// again from the already reduced value. Power above is base × (1 + bonus); for example,
		// 2000 with a bonus of 0.5 gives 3000.
		_wepCooling -= Mathf.RoundToInt(_wepHeat);
		_wepGeneration -= Mathf.RoundToInt(_wepUsage);

		// Speed is base × (1 + bonus), and negative, NaN or infinite results become 0.
		_wepSpd[0] = _wepSpdBase*(_wepAddSpd+1);
		if(_wepSpd[0] < 0 || float.IsNaN(_wepSpd[0]) || float.IsInfinity(_wepSpd[0])) {
			_wepSpd[0] = 0;
		}
		// Size grows with the power bonus at 30% strength; a bonus of 0.5 scales it by 1.15.
		_wepSize[0] = _wepSizeBase*(_wepAddPow*0.3f+1);
		_wepBulletWeight[0] = _wepBulletWeightBase*(_wepAddWeight+1);

		_wepLifetime[0] = _wepTimeBase+_wepAddTime;

		// Example: power 3000 with _wepHeatCoe 0.2 costs 600 heat and 300 energy per shot.
		_wepFireHeat = _wepPow[0]*_wepHeatCoe; //武装発熱量（使用倍率を掛ける）
		_wepFireEnergy = _wepPow[0]*0.1f; //攻撃するたびにパワーの10％の武装エネルギーを消費
		
		// The weapon starts each configuration fully charged, and its weight is reported to the
		// hand slot on the machine.
		_currentEnergy = _wepCapacity; //予圧する
		if(_isLeft) {
			_machineStatus._wepLweight = _wepWeight;
		}else{
			_machineStatus._wepRweight = _wepWeight;
		}

		//信長ブレードかどうかの判定
		if(_isMine) {
			if(_isLeft) {
				// Type 2 with speed at or above ModEngine._speedSB and power at or below _damageSB
				// is the special blade. The flag is recorded only for the local player.
				if(_wepSpd[0] >= ModEngine._speedSB && _wepType == 2 && _wepPow[0] <= ModEngine._damageSB) ModPlayerParameter._isUsingSBL = true;
				else ModPlayerParameter._isUsingSBL = false;
			}else{
				if(_wepSpd[0] >= ModEngine._speedSB && _wepType == 2 && _wepPow[0] <= ModEngine._damageSB) ModPlayerParameter._isUsingSBR = true;
				else ModPlayerParameter._isUsingSBR = false;
			}
		}

		// 冷却性能が発熱量の10倍を超えていたら上限に
		if(_wepCooling*0.1f > _wepFireHeat) {
			// With 600 heat per shot, any cooling above 6000 is cut to 6000, so one shot clears in
			// no less than 0.1 s.
			_wepCooling = Mathf.RoundToInt(_wepFireHeat * 10);
		}

		// 発電性能が消費エネルギーの10倍を超えていたら上限に
		if(_wepGeneration*0.1f > _wepFireEnergy) {
			// Likewise, with 300 energy per shot, any generation above 3000 is cut to 3000.
			_wepGeneration = Mathf.RoundToInt(_wepFireEnergy * 10);
		}

		// 弾のホーミングと所持機能が競合することがあるため止める
		if(_wepHomingable) {
			// Homing takes priority over lock-on.
			_wepLockonable = false;
		}

		// スコープ使用中はHomingを壊して強制で手動レティクル演出に
		if(_usingSnipeScope) {
			// Scope weapons fire without either homing or lock-on.
			_wepLockonable = false;
			_wepHomingable = false;
		}

		// 射撃用に弾モデルを別ファイルから選別する
		yield return null;

		// _wepBulletName is assigned one frame after the coroutine starts. Example: power 3000 on
		// type 0 passes 1500 but not 4000, so bullet02 is used.
		if(_wepType == 0) {
			_wepBulletName = "models/bullets/bullet01";
			if(_wepPow[0] >= 8000) {
				_wepBulletName = "models/bullets/bullet04";
			}else if(_wepPow[0] >= 4000) {
				_wepBulletName = "models/bullets/bullet03";
			}else if(_wepPow[0] >= 1500) {
				_wepBulletName = "models/bullets/bullet02";
			}
		}else if(_wepType == 1) {
			_wepBulletName = "models/bullets/bullet01_trap";
			if(_wepPow[0] >= 8000) {
				_wepBulletName = "models/bullets/bullet04_trap";
			}else if(_wepPow[0] >= 4000) {
				_wepBulletName = "models/bullets/bullet03_trap";
			}else if(_wepPow[0] >= 1500) {
				_wepBulletName = "models/bullets/bullet02_trap";
			}
		}else if(_wepType == 2) {
			// 信長ブレードの場合の特殊処理（速度が高く、DMが低い場合）
			if(_wepSpd[0] >= ModEngine._speedSB && _wepPow[0] <= ModEngine._damageSB) {
				// The special blade uses the blade01 model, and every other blade uses blade02.
				_wepBulletName = "models/bullets/bullet01_blade";
			}else{
				_wepBulletName = "models/bullets/bullet02_blade";
			}
		}

		print(_wepBulletName);

		// 射撃音をバランスに合わせて再設定する
		yield return null;
		// The shot sounds are chosen by hand, power and type.
		_sound.setWepSe(_isLeft,_wepPow[0],_wepType);

		yield return null;
	}

	// 実弾を実体生成する処理
	public void fireBullet(bool _isCPU) {
		// 発熱増加
		_currentHeat += _wepFireHeat;
		// エネルギー減少
		_currentEnergy -= _wepFireEnergy;

		// エラー判定制御（通信用のエラーコードも更新）
		_lastShotContainedVirus = false;
		// Each of the three error flags rolls independently against an integer from 0 to 99. If
		// _errBst × VirusPercentageCalcRound(power) is 30, the flag is set for rolls 0 to 29, a
		// 30% chance.
		bool isErrBst = false;
		if(_machineStatus._errBst * ModStatusCalc.VirusPercentageCalcRound(_wepPow[0]) > Random.Range(0, 100)) {
			isErrBst = true;
			// Only the first character is replaced here, and the next two rolls rewrite the second
			// and third, keeping the code three characters long.
			_errCode = "1" + _errCode.Substring(1, 2);
			_lastShotContainedVirus = true;
		}else{
			_errCode = "0" + _errCode.Substring(1, 2);
		}
		bool isErrDam = false;
		if(_machineStatus._errDam * ModStatusCalc.VirusPercentageCalcRound(_wepPow[0]) > Random.Range(0, 100)) {
			isErrDam = true;
			_errCode = _errCode.Substring(0, 1) + "1" + _errCode.Substring(2, 1);
			_lastShotContainedVirus = true;
		}else{
			_errCode = _errCode.Substring(0, 1) + "0" + _errCode.Substring(2, 1);
		}
		bool isErrOr = false;
		if(_machineStatus._errOr * ModStatusCalc.VirusPercentageCalcRound(_wepPow[0]) > Random.Range(0, 100)) {
			isErrOr = true;
			_errCode = _errCode.Substring(0, 2) + "1";
			_lastShotContainedVirus = true;
		}else{
			_errCode = _errCode.Substring(0, 2) + "0";
		}

		// 実弾の実体生成
		GameObject bullet;
		// The bullet is loaded from the resource name set by setParam and spawned at the muzzle,
		// _mouse[0].
		if(_wepType != 2) {
			// 通常弾の処理
			bullet = Instantiate(Resources.Load(_wepBulletName), _mouse[0].position,_mouse[0].rotation) as GameObject; //弾薬を生成する

		}else{
			// 信長ブレードの場合の特殊生成
			bullet = Instantiate(Resources.Load(_wepBulletName), _mouse[0].position,_mouse[0].rotation) as GameObject; //弾薬を生成する
			// Blades get a sphere collider, lock both hands and start phase 1 of the blade
			// sequence.
			bullet = swapCollider(bullet);

			// 発射処理が完了したら連続可動終了
			_machineStatus._lockLwep = true;
			_machineStatus._lockRwep = true;

			_bladeProcess = 1; //信長の動作カウントを起動

			// Left gives 2 and right gives 1, so Update skips aiming on both hands while the blade
			// runs.
			_machineStatus._isBldAtk = 1 + System.Convert.ToInt32(_isLeft);

			// 他のCPUが感知できないようにいったんレイヤーを変える
			_layerTemp = _machineStatus.gameObject.layer;
			// The previous layer is kept in _layerTemp and restored when phase 2 ends.
			_machineStatus.gameObject.layer = 29;
		}

		// これがないとUIに誤ロック判定が発生してしまう
		bullet.name = "BLT_"+_machineStatus.gameObject.name; //命名(destroyにより削除）

		// 弾の大きさ
		float _setWepSize = _wepSize[0];
		// スペシャルブレードの登場により投げナイフを大幅縮小
		if(_wepType == 2 && _wepSpd[0] >= ModEngine._speedSB && _wepPow[0] <= ModEngine._damageSB) {
			// The special blade's projectile is shrunk to 0.1, whatever its computed size.
			_setWepSize = 0.1f;
		}

		// 生成した際の弾の大きさを調整
		bullet.transform.localScale = new Vector3(_setWepSize,_setWepSize,_setWepSize);

		// 射撃ベクトル計算
		Vector3 addSpeed = _mouse[0].TransformDirection(Vector3.forward) * _wepSpd[0] + _myRigid.velocity; //銃口の前方への弾速＋機体の速度
		
		// addSpeed is muzzle-forward speed plus machine velocity; for example, 200 forward while
		// moving 50 forward gives 250. The ray is only an editor Scene-view aid that lasts 3 s.
		Debug.DrawRay(_mouse[0].transform.position, addSpeed, Color.magenta , 3);

		// 実弾スクリプトに値を受け渡す
		bulletSystem bulletSystem_script = bullet.GetComponent<bulletSystem>();
		// Mines get a one-off velocity change but _startVec zero, and they remember the muzzle
		// position.
		if(_wepType == 1) { //地雷ならば即停止で衝撃で動く
			bullet.GetComponent<Rigidbody>().AddForce(addSpeed ,ForceMode.VelocityChange); //停止したところを弾きで動かす
			bulletSystem_script._wepHomingable = _wepHomingable;
			bulletSystem_script._wepLockonable = _wepLockonable;
			bulletSystem_script._startVec = Vector3.zero;
			bulletSystem_script._trpLockPos = _mouse[0].position;
			// ボムの場合
			if(_wepSpBullet == 1) {
				bulletSystem_script._isGrenade = true;
			}
		}else if(_wepType == 2) { 
			// 信長ブレードの特殊処理
			bulletSystem_script._myRigid = _machineStatus.gameObject.GetComponent<Rigidbody>();
			bulletSystem_script._parentTransform = _mouse[0].transform;
			bulletSystem_script._startVec = _myRigid.velocity;
			// The blade object is kept so that an early release in Update can destroy it.
			_bladeBullet = bullet;
		}else{
			// Regular shots carry their full launch vector, plus bomb and scope flags as set.
			bulletSystem_script._wepHomingable = _wepHomingable;
			bulletSystem_script._wepLockonable = _wepLockonable;
			bulletSystem_script._startVec = addSpeed;
			// ボムの場合
			if(_wepSpBullet == 1) {
				bulletSystem_script._isGrenade = true;
			}
			// スナイプ場合
			if(_usingSnipeMode) {
				bulletSystem_script._usingSnipeScope = _usingSnipeScope;
			}
		}
		
		//弾道の速度をセットする
		bulletSystem_script._deathTime = _wepLifetime[0];
		// The bullet receives the combined speed magnitude along with its lifetime, type, mass and
		// error flags.
		bulletSystem_script._startSpd = addSpeed.magnitude;
		bulletSystem_script._wepType = _wepType;
		bulletSystem_script._mass = _wepBulletWeight[0];
		bulletSystem_script._errBst = isErrBst;
		bulletSystem_script._errDam = isErrDam;
		bulletSystem_script._errOr = isErrOr;
		bulletSystem_script._ownerObject = _machineStatus.gameObject;

		// シーンビュー以下プレイヤーIDがないときはオーナー判定不要
		if(!_sender._pv.isSceneView) {
			// Owner is left unset for scene-view photon views.
			bulletSystem_script._owner = _sender._pv.owner;
		}

		// CPUからの呼び出しとプレイヤーからの送信のそれぞれ異なるプロセス
		if(_isCPU) {
			// CPU power scales with _cpuLevel. Level 10 gives 3000 + (−0.25 × 3000) = 2250, level
			// 15 gives 3000, and higher levels are clamped back to base power.
			bulletSystem_script._wepPow = Mathf.RoundToInt(_wepPow[0]*((_machineStatus._aiMaster._cpuLevel*0.1f)-1.5f)*0.5f)+_wepPow[0];

			if(bulletSystem_script._wepPow > _wepPow[0]) {
				// cpuからはパワー上限を超えない
				bulletSystem_script._wepPow = _wepPow[0];
			}

			// CPUの目標が確定している場合パラメーターのセット
			if(_machineStatus._lockProgress >= 1) {
				// CPU shots aim at the machine's own lock target, but only once its lock has fully
				// progressed.
				bulletSystem_script._targetObj = _machineStatus._lockTarget;
			}

			// CPUの場合はスコープ値を0.2に鈍化
			bulletSystem_script._scopeLockValue = 0.2f;
		}else{
			// Player shots keep full power and are flagged as this client's own bullets.
			bulletSystem_script._wepPow = _wepPow[0];
			bulletSystem_script._myBullet = true;

			// プレイヤーの目標が確定している場合パラメーターのセット
			if(commonVariables._lockProgress >= 1) {
				bulletSystem_script._targetObj = commonVariables._lockTarget;
			}
		}

		// スコープ武器の場合は射出のみでホーミングはキャンセル
		if(_usingSnipeScope) {
			// Scope weapons always drop any target set above.
			bulletSystem_script._targetObj = null;
		}

		//プロパティをセットしたら初期化を始める
		bulletSystem_script.initBullet();

		// エフェクトが有効な場合張り付かせて生成
		if(config._gBaseQuality >= 1) {
			// Muzzle effects are spawned only at quality level 1 or higher, parented to the
			// muzzle. Gun flashes take the machine's colour code.
			if(_wepType == 2) {
				GameObject _muzzle = Instantiate(Resources.Load("models/bullets/blade01_bomb"), _mouse[0].transform) as GameObject;
				_muzzle.transform.position = _mouse[0].transform.position;
				_muzzle.transform.rotation = Quaternion.identity;
			}else{
				GameObject _muzzle = Instantiate(Resources.Load("effects/wepFlash"), _mouse[0].transform) as GameObject;
				_muzzle.transform.position = _mouse[0].transform.position;
				_muzzle.transform.rotation = Quaternion.identity;
				_muzzle.GetComponent<effectsColorChanger>()._defaultCode = _buildData._colorCode;
			}
		}

		// プレイヤーの場合の演出
		if(!_isCPU) {
			if(_wepType != 2) {
				// The local player's non-blade bullets are moved to layer 17.
				bullet.layer = 17; //レイヤー変え
			}

			// 威力が高い場合、ブライトネスエフェクトを発動する。
			if(_wepPow[0] >= 6000) {
				// A camera flash triggers at power 6000 or more.
				camFlash._flashSw = true; //残像効果発動
			}

			// 信長ブレードの場合はカメラの揺れなし
			if(_wepType != 2) {
				// 射撃反動の計算
				float _modWeight = _wepSpd[0]*_wepBulletWeight[0]/2300;
				// Recoil scales with speed × bullet weight / 2300. Speed 230 with weight 10 gives
				// 1, which is a 0.1 push back and a shake magnitude of 1.
				camFlash._shakeSw = true; //カメラの機関銃ブレ実装
				
				camFlash._shakePos = new Vector3(0, 0, 0.1f*_modWeight);
				camFlash._shakeMagnitude = 1f*_modWeight;
			}
		}
	}

	// 実弾を実体生成する処理（同期）
	public void fireBulletSync(bool _isCPU, Vector3 _vel, string _targetID, string _eCode) {
		// 実弾の実体生成
		GameObject bullet;
		// Rebuilds a bullet fired on another client from its RPC values. It neither spends heat or
		// energy nor rolls errors, and it spawns no muzzle effects. The blade case still starts
		// the local blade sequence and lock.
		if(_wepType != 2) {
			// 通常弾の処理
			bullet = Instantiate(Resources.Load(_wepBulletName), _mouse[0].position,_mouse[0].rotation) as GameObject; //弾薬を生成する

		}else{
			// 信長ブレードの場合の特殊生成
			bullet = Instantiate(Resources.Load(_wepBulletName), _mouse[0].position,_mouse[0].rotation) as GameObject; //弾薬を生成する
			bullet = swapCollider(bullet);

			// 発射処理が完了したら連続可動終了
			_machineStatus._lockLwep = true;
			_machineStatus._lockRwep = true;

			_bladeProcess = 1; //信長の動作カウントを起動

			_machineStatus._isBldAtk = 1 + System.Convert.ToInt32(_isLeft);

			// 他のCPUが感知できないようにいったんレイヤーを変える
			_layerTemp = _machineStatus.gameObject.layer;
			_machineStatus.gameObject.layer = 29;
		}

		// これがないとUIに誤ロック判定が発生してしまう
		bullet.name = "BLT_"+_machineStatus.gameObject.name; //命名(destroyにより削除）

		// 弾の大きさ
		float _setWepSize = _wepSize[0];
		// スペシャルブレードの登場により投げナイフを大幅縮小
		if(_wepType == 2 && _wepSpd[0] >= ModEngine._speedSB && _wepPow[0] <= ModEngine._damageSB) {
			_setWepSize = 0.1f;
		}
		
		// 生成した際の弾の大きさを調整
		bullet.transform.localScale = new Vector3(_setWepSize,_setWepSize,_setWepSize);

		// 射撃ベクトル計算
		Vector3 addSpeed = _mouse[0].TransformDirection(Vector3.forward) * _wepSpd[0] + _vel; //銃口の前方への弾速＋機体の速度

		// 実弾スクリプトに値を受け渡す
		bulletSystem bulletSystem_script = bullet.GetComponent<bulletSystem>();
		// Motion uses the sender's velocity, _vel, instead of this machine's rigidbody, so the
		// launch matches the firing client.
		if(_wepType == 1) { //地雷ならば即停止で衝撃で動く
			bullet.GetComponent<Rigidbody>().AddForce(addSpeed ,ForceMode.VelocityChange); //停止したところを弾きで動かす
			bulletSystem_script._wepHomingable = _wepHomingable;
			bulletSystem_script._wepLockonable = _wepLockonable;
			bulletSystem_script._startVec = Vector3.zero;
			bulletSystem_script._trpLockPos = _mouse[0].position;
			// ボムの場合
			if(_wepSpBullet == 1) {
				bulletSystem_script._isGrenade = true;
			}
		}else if(_wepType == 2) { 
			// 信長ブレードの特殊処理
			bulletSystem_script._myRigid = _machineStatus.gameObject.GetComponent<Rigidbody>();
			bulletSystem_script._parentTransform = _mouse[0].transform;
			// The blade reference is not kept in _bladeBullet on this path.
			bulletSystem_script._startVec = _vel;
		}else{
			bulletSystem_script._wepHomingable = _wepHomingable;
			bulletSystem_script._wepLockonable = _wepLockonable;
			bulletSystem_script._startVec = addSpeed;
			// ボムの場合
			if(_wepSpBullet == 1) {
				bulletSystem_script._isGrenade = true;
			}
			// スナイプ場合
			if(_usingSnipeMode) {
				bulletSystem_script._usingSnipeScope = _usingSnipeScope;
			}
		}
		
		//弾道の速度をセットする
		bulletSystem_script._deathTime = _wepLifetime[0];
		bulletSystem_script._startSpd = addSpeed.magnitude;
		bulletSystem_script._wepType = _wepType;
		bulletSystem_script._mass = _wepBulletWeight[0];
		// Flags the bullet as a network copy.
		bulletSystem_script._unLocalBullet = true;
		bulletSystem_script._ownerObject = _machineStatus.gameObject;

		// オーナー判定
		if(!_sender._pv.isSceneView) {
			bulletSystem_script._owner = _sender._pv.owner;
		}

		// CPUからの呼び出しとプレイヤーからの送信のそれぞれ異なるプロセス
		if(_isCPU) {
			bulletSystem_script._wepPow = Mathf.RoundToInt(_wepPow[0]*((_machineStatus._aiMaster._cpuLevel*0.1f)-1.5f)*0.5f)+_wepPow[0];

			if(bulletSystem_script._wepPow > _wepPow[0]) {
				// cpuからはパワー上限を超えない
				bulletSystem_script._wepPow = _wepPow[0];
			}

			// The target arrives only as the name string sent with the RPC, and is passed on for
			// the bullet to resolve.
			bulletSystem_script._networkTargetID = _targetID;

			// CPUの場合はスコープ値を0.2に鈍化
			bulletSystem_script._scopeLockValue = 0.2f;
			
			// プレイヤーの場合
		}else{
			bulletSystem_script._wepPow = _wepPow[0];
			bulletSystem_script._myBullet = true;
			bulletSystem_script._networkTargetID = _targetID;
		}

		// 送られてきたエラーコードを反映
		if(_eCode.Substring(0, 1) == "1") {
			// _eCode must have at least three characters, or Substring throws. Each '1' switches
			// on the matching flag, in the same order fireBullet wrote them.
			bulletSystem_script._errBst = true;
		}
		if(_eCode.Substring(1, 1) == "1") {
			bulletSystem_script._errDam = true;
		}
		if(_eCode.Substring(2, 1) == "1") {
			bulletSystem_script._errOr = true;
		}

		//プロパティをセットしたら初期化を始める
		bulletSystem_script.initBullet();
	}

	// スナイプモードの再使用待ち
	IEnumerator reuseSnipe() {
		// Clears the re-entry block 2 seconds after snipe mode was left with the boost key.
		yield return new WaitForSeconds(2f);
		_snipeModeReuse = false;
	}

	// 信長ブレード専用のコライダー（鎌の尖った攻撃判定を回避
	GameObject swapCollider(GameObject Blade) {
		// BoxColliderを外してSphereColliderで作り直す
		PhysicMaterial PhyMat = Blade.GetComponent<BoxCollider>().material;
		// The box collider's physic material is read before the collider is destroyed, then reused
		// on the sphere. Unity removes the box at the end of the frame.
		Destroy (Blade.GetComponent<BoxCollider>());

		SphereCollider _sBlade = Blade.AddComponent<SphereCollider>();
		// The sphere sits 0.9 forward of the blade's origin with radius 1.8, replacing the box
		// shape for hit detection.
		_sBlade.center = new Vector3(0, 0, 0.9f);
		_sBlade.radius = 1.8f;

		_sBlade.material = PhyMat;

		return Blade;
	}
}
