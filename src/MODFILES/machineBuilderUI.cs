/*
 * Runs the machine builder screen each frame. It turns debug fog keys into fog changes and
 * rebuilds a set of alert flags from playerParameter, _machineDesign and
 * commonVariables._currentPlace, where places up to 3 are machine editing and 4 and up are weapon
 * editing. It joins the raised flags into one localized alert label and turns the exit and lock
 * buttons on or off from them. It handles the keyboard toggles for help, UI hiding, status detail,
 * camera, light and debug panels. The public methods below are the targets for pose,
 * animation-condition and camera-setting buttons, and they share _runningPose,
 * _conditionChangeLock, _currentBgCol and _currentDofMode with Update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class machineBuilderUI : MonoBehaviour {
	/// <summary>
	/// Every _alertList flag used here is written again on each frame before the label loop reads
	/// it, so the label and button locks always reflect this frame's parameters rather than an
	/// earlier frame.
	/// </summary>
	private void Update (){
        //デバッグモードでフォグの増減を自由に変えられるように、モッドで機能を追加__20211218追記：ちゃんとモッド向けに抜き出した
        if (ModEngine._usingDebug){
            // Without Left Alt, = and - move the fog start by 10 units per press. With Left Alt
            // held, this first check still matches too, so Alt+= and Alt+- move the start and end
            // distances together.
            if(Input.GetKeyDown(KeyCode.Equals)){
                RenderSettings.fogStartDistance += 10;
            }else if(Input.GetKeyDown(KeyCode.Minus)){
                RenderSettings.fogStartDistance -= 10;
            }
            if(Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.Equals)){
                RenderSettings.fogEndDistance += 10;
            }else if(Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.Minus)){
                RenderSettings.fogEndDistance -= 10;
            }
        }
        if(_ssrrIsActive){
            // Keeps the reflection effect's off-screen field of view 20 above the camera's,
            // updated every frame so it follows camera FOV changes; for example, an FOV of 60
            // gives 80.
            _ssrr.OffScreenFOV = _mainCam.fieldOfView + 20;
        }
        HideHelpText();
		// Any nonzero collision count raises alert 0, which is not index 1, so it ends up in
		// buttonLock and blocks exiting.
		if (commonVariables._partsCollisionError > 0){
			_alertList[0] = true;
		}else{
			_alertList[0] = false;
		}
		// Weight check for machine places (3 and below). With max 5000, add 500, body 4000, body
		// add 300, left weapon 700 and right weapon 600, the total of 5600 exceeds the 5500 limit
		// and raises alert 1. Alert 1 is the only one that sets wepLock instead of buttonLock.
		if(playerParameter._maxWeight + playerParameter._addMaxWeight < (playerParameter._currentWeight + playerParameter._addCurrentWeight) + playerParameter._wWeightL + playerParameter._wWeightR && commonVariables._currentPlace <= 3){
			_alertList[1] = true;
		}else{
			_alertList[1] = false;
		}
		// Together with the next check, this requires exactly one emitter: zero emitters raises
		// alert 2 and two or more raises alert 3.
		if(_machineDesign._emitterNum == 0){
			_alertList[2] = true;
		}else{
			_alertList[2] = false;
		}
		if(_machineDesign._emitterNum >= 2){
			_alertList[3] = true;
		}else{
			_alertList[3] = false;
		}
		// Both sides are rounded before comparing, so a capacity of 100.4 against a usage of 100.3
		// gives 100 against 100 and no alert. _wepAlertLock suppresses this alert and alerts 7 and
		// 10.
		if(Mathf.Round(playerParameter._wCapacity + playerParameter._wAddCapacity) < Mathf.Round(playerParameter._wFireUsage + playerParameter._wAddFireUsage) && !_wepAlertLock){
			_alertList[4] = true;
		}else{
			_alertList[4] = false;
		}
		// The fire heat is divided by the cooling left after the passive heat. For example, heat
		// 60 with cooling 30 and passive heat 10 gives 3. If passive heat reaches or exceeds
		// cooling, the divisor is zero or negative, and the infinity, NaN and not-positive checks
		// raise alert 7.
		_currentCooling = (playerParameter._wFireHeat + playerParameter._wAddFireHeat) / ((playerParameter._wBaseCooling + playerParameter._wAddBaseCooling) - (playerParameter._wHeat + playerParameter._wAddHeat));
		if((float.IsInfinity(_currentCooling) || float.IsNaN(_currentCooling) || _currentCooling <= 0) && !_wepAlertLock){
            _alertList[7] = true;
		}else{
			_alertList[7] = false;
		}
		// Same shape as the cooling ratio: the fire usage is divided by the generation left after
		// the passive usage. Generation 40 and usage 40 make the divisor zero, and generation 30
		// and usage 40 make the result negative; either case raises alert 10.
		_currentRecharge = (playerParameter._wFireUsage + playerParameter._wAddFireUsage) / ((playerParameter._wGeneration + playerParameter._wAddGeneration) - (playerParameter._wUsage + playerParameter._wAddUsage));
		if((float.IsInfinity(_currentRecharge) || float.IsNaN(_currentRecharge) || _currentRecharge <= 0) && !_wepAlertLock){
            _alertList[10] = true;
		}else{
			_alertList[10] = false;
		}
        // Cleared every frame and set true only in the two over-limit branches below. The label
        // loop adds text 6 while it is true.
        _displayModuleLimitAlert = false;
		// In place 3, the thresholds are above 160 for the red prefix, above 80 for orange, and
		// white otherwise.
		if(commonVariables._currentPlace == 3){
            //20220903追記：モジュール数制限は廃止するが、キャラエディット中、あるいはACVサバイバー使用時の調整用に残す
            _currentlyModulesNumber.text = "\nMODULES [" + _moduleNumColor + _machineDesign._moduleNum + "[ffffff]]";
            if (_machineDesign._moduleNum > 160) {
                _alertList[6] = false;
                _displayModuleLimitAlert = true;
                _moduleNumColor = "[ff0000]NOML - ";
                // _moduleLimitAlertOnce makes the tween, label text, freeze and cancel sound
                // happen once. Nothing in this method sets it back to false.
                if (_moduleLimitAlertOnce == false) {
                    _moduleLimitAlertTw.PlayForward();
                    UnityEngine.GameObject.Find("UI Root/vanish/moduleLimitConfirm/confirm/text_machine").GetComponent<UILabel>().text = ModLocalization.LocalizationEditor(0);
                    _moduleLimitAlertTexts[0].SetActive(true);
                    _moduleLimitAlertTexts[1].SetActive(false);
                    commonVariables._fleezeBuilding = true;
                    canselSE();
                    _moduleLimitAlertOnce = true; //一応表示中も処理は続くので、メニューを閉じるまで再度処理を走らせないように
                }
            } else if (_machineDesign._moduleNum > 80) {
                _alertList[6] = false;
                _displayModuleLimitAlert = false;
                _moduleNumColor = "[ff9900]HIGHML - ";
            }else{
                _alertList[6] = false;
                _displayModuleLimitAlert = false;
                _moduleNumColor = "[ffffff]LOWML - ";
            }
            _machineName.text = _machineNameTmp;
            // H toggles help only when the main UI is visible and the name input is closed.
            // Building is frozen while help is open and unfrozen when it closes, and the freeze
            // state is chosen from the panel's state before the toggle.
            if (Input.GetKeyDown(KeyCode.H) && _vanishUI.activeInHierarchy && !_machineNameInput.activeInHierarchy)
            {
                if(!_helpPanel.activeInHierarchy)
                {
                    commonVariables._fleezeBuilding = true;
                }else{
                    commonVariables._fleezeBuilding = false;
                }
                //ヘルプ切り替え
                _helpPanel.SetActive(!_helpPanel.activeInHierarchy);
            }
        } else if (commonVariables._currentPlace >= 4) {
            //20220903追記：モデチェン台鋭意作成中作業
            _currentlyModulesNumber.text = "MODULES [" + _moduleNumColor + _machineDesign._moduleNum + "[ffffff]]";
            // In weapon places the module limits are lower: above 68 triggers the red one-shot
            // alert and above 34 shows orange. The alert uses localization entry 1 instead of 0.
            if (_machineDesign._moduleNum > 68) {
                _alertList[6] = false;
                _displayModuleLimitAlert = true;
                _moduleNumColor = "[ff0000]NOML - ";
                if (_moduleLimitAlertOnce == false) {
                    _moduleLimitAlertTw.PlayForward();
                    UnityEngine.GameObject.Find("UI Root/vanish/moduleLimitConfirm/confirm/text_machine").GetComponent<UILabel>().text = ModLocalization.LocalizationEditor(1);
                    _moduleLimitAlertTexts[0].SetActive(true);
                    _moduleLimitAlertTexts[1].SetActive(false);
                    commonVariables._fleezeBuilding = true;
                    canselSE();
                    _moduleLimitAlertOnce = true; //一応表示中も処理は続くので、メニューを閉じるまで再度処理を走らせないように
                }
            } else if (_machineDesign._moduleNum > 34) {
                _alertList[6] = false;
                _displayModuleLimitAlert = false;
                _moduleNumColor = "[ff9900]HIGHML - ";
            } else {
                _alertList[6] = false;
                _displayModuleLimitAlert = false;
                _moduleNumColor = "[ffffff]LOWML - ";
            }
            // Place 4 is labeled as the left weapon, and every place above 4 as the right weapon.
            if (commonVariables._currentPlace == 4) {
                _machineName.text = "L-WEAPON";
            } else {
                _machineName.text = "R-WEAPON";
            }
            //20220827追記：ヘルプ切り替え機能を追加
            if (Input.GetKeyDown(KeyCode.H) && _vanishUI.activeInHierarchy && !_wepNameInput.activeInHierarchy){
                if(!_helpPanel.activeInHierarchy){
                    commonVariables._fleezeBuilding = true;
                }else{
                    commonVariables._fleezeBuilding = false;
                }
                //ヘルプ切り替え
                _helpPanel.SetActive(!_helpPanel.activeInHierarchy);
            }
		} else {
            // Places below 3 keep the module alert off and skip the module counter entirely.
            _alertList[6] = false;
            _machineName.text = _machineNameTmp;
            if (Input.GetKeyDown(KeyCode.H) && _vanishUI.activeInHierarchy && !_machineNameInput.activeInHierarchy)
            {
                if(!_helpPanel.activeInHierarchy)
                {
                    commonVariables._fleezeBuilding = true;
                }else{
                    commonVariables._fleezeBuilding = false;
                }
                //ヘルプ切り替え
                _helpPanel.SetActive(!_helpPanel.activeInHierarchy);
            }
		}
        //基本アセンブル数警告
        if (!ModEngine._runningMod) {
            // Without a running mod, more than 3 assists raises alert 8, except in places 4 and 5.
            if (_machineDesign._assistNum > 3 && commonVariables._currentPlace != 4 && commonVariables._currentPlace != 5) {
                _alertList[8] = true;
            } else {
                _alertList[8] = false;
            }
        } else {
            //今回は20220821艦載限界を見てみる
            if (_machineDesign._assistNum > 5) {
                _alertList[8] = true;
            } else if (ModPlayerParameter._JKRmodCount > 0 && _machineDesign._assistDataJKR > _machineDesign._assistDataMax) {
                _alertList[8] = true;
            } else if (ModPlayerParameter._JKRmodCount <= 0 && _machineDesign._assistData > _machineDesign._assistDataMax) {
                _alertList[8] = true;
            } else {
                _alertList[8] = false;
            }
            // This runs after the checks above, so weapon places always end with alert 8 cleared
            // in mod mode.
            if (commonVariables._currentPlace == 4 || commonVariables._currentPlace == 5) {
                _alertList[8] = false;
            }
        }
        //モジュールキー使用数警告
        if (!ModEngine._runningMod && (_machineDesign._astUsingKeySlot[0] > 1 || _machineDesign._astUsingKeySlot[1] > 1 || _machineDesign._astUsingKeySlot[2] > 1)) {
            _alertList[9] = true;
            _displayModuleKeyAlert = false;
        } else {
            // Only a five-entry slot array is checked across all five slots; any other length
            // clears alert 9.
            if (_machineDesign._astUsingKeySlot.Length == 5) {
                if (_machineDesign._astUsingKeySlot[0] > 1 || _machineDesign._astUsingKeySlot[1] > 1 || _machineDesign._astUsingKeySlot[2] > 1 || _machineDesign._astUsingKeySlot[3] > 1 || _machineDesign._astUsingKeySlot[4] > 1) {
                    _alertList[9] = true;
                    _displayModuleKeyAlert = false;
                } else {
                    _alertList[9] = false;
                    _displayModuleKeyAlert = false;
                }
            } else {
                _alertList[9] = false;
                _displayModuleKeyAlert = false;
            }
        }
        // The reverse of alert 1: a total machine and weapon weight below 8000 in places up to 3
        // raises alert 11.
        if (8000 > (playerParameter._currentWeight + playerParameter._addCurrentWeight) + playerParameter._wWeightL + playerParameter._wWeightR && commonVariables._currentPlace <= 3){
			_alertList[11] = true;
		}else{
			_alertList[11] = false;
		}
        //武器重量超過警告
        if (playerParameter._wWeightR + playerParameter._wAddWeight > 4000 && commonVariables._currentPlace == 5) {
            _alertList[12] = true;
        } else if (playerParameter._wWeightL + playerParameter._wAddWeight > 4000 && commonVariables._currentPlace == 4) {
            _alertList[12] = true;
        } else {
            _alertList[12] = false;
        }
        //武器重量軽量警告
        if (playerParameter._wWeightR + playerParameter._wAddWeight < 500 && commonVariables._currentPlace == 5) {
            _alertList[13] = true;
        } else if (playerParameter._wWeightL + playerParameter._wAddWeight < 500 && commonVariables._currentPlace == 4) {
            _alertList[13] = true;
        } else {
            _alertList[13] = false;
        }
        //攻撃力・速度・重さが0警告
        float p1 = playerParameter._wAddPow + playerParameter._wPow;
        float s1 = playerParameter._wAddSpd + playerParameter._wSpd;
        float b1 = playerParameter._wAddBulletWeight + playerParameter._wBulletWeight;
        // In weapon places, a power, speed or bullet weight that sums to zero or less raises alert
        // 14.
        if ((p1 <= 0 || s1 <= 0 || b1 <= 0) && commonVariables._currentPlace >= 4) {
            _alertList[14] = true;
        } else {
            _alertList[14] = false;
        }
        //マルチ設定値不適正警告
        float maxhp = playerParameter._maxHealth + playerParameter._addMaxHealth;
        float maxen = playerParameter._maxEnergy + playerParameter._addMaxEnergy;
        float thr = playerParameter._thrust + playerParameter._addThrust;
        float bfo = playerParameter._boostForce + playerParameter._addBoostForce;
        float gen = playerParameter._defaultGenerator + playerParameter._addDefaultGenerator;
        float prc = playerParameter._processingSpeed + playerParameter._addProcessingSpeed;
        float cor = playerParameter._cornerring + playerParameter._addCornerring;
        float stb = playerParameter._sideBoostForce + playerParameter._addSideBoostForce;
        float loc = playerParameter._lockonRange + playerParameter._addLockonRange;
        // If any one of the nine summed machine stats is negative, alert 15 is raised, but only in
        // places below 4.
        if(maxhp < 0 || maxen < 0 || thr < 0 || gen < 0 || bfo < 0 || prc < 0 || cor < 0 || stb < 0 || loc < 0) {
            if(commonVariables._currentPlace < 4) {
                _alertList[15] = true;
            } else {
                _alertList[15] = false;
            }
        } else {
            _alertList[15] = false;
        }
        //充電不要警告
        if (playerParameter._wPow + playerParameter._wAddPow < 500 && commonVariables._currentPlace == 5) {
            _alertList[16] = true;
        } else if (playerParameter._wPow + playerParameter._wAddPow < 500 && commonVariables._currentPlace == 4) {
            _alertList[16] = true;
        } else {
            _alertList[16] = false;
        }
        // The three homing add counts are summed, so any two homing modifiers together, for
        // example one full and one half, raise alert 17.
        if(playerParameter._wAddHomingFull + playerParameter._wAddHomingHalf + playerParameter._wAddHomingSp >= 2) {
            _alertList[17] = true;
        } else {
            _alertList[17]=false;
        }

        //language//
        //この辺りはJKRには関与しないロジックだと思うのでModLocalization化はパス
        if (config._language == 0) {
			//日本語
			_alertTexts = _alertTextsJP;
		}else if (config._language == 1) {
			//English
			_alertTexts = _alertTextsEN;
		}else if (config._language == 2) {
			//繁体字
			_alertTexts = _alertTextsCT;
		}else if (config._language == 3) {
			//简体字
			_alertTexts = _alertTextsCS;
		}else if (config._language == 4) {
			//Korean
			_alertTexts = _alertTextsKR;
		}

		//alert
        //20220821/22追記：編集不能になるアラート出てしまった時用
		//ボタンロック変数　alert0-7が機体系、8が武器系のロック判定
		bool buttonLock = false;
		// wepLock is set only by alert 1 and buttonLock by any other raised alert. They lead to
		// different button states below.
		bool wepLock = false;
        string label = string.Empty;
		for(int i = 0; i<_alertList.Length; i++){
			// Each raised alert adds one line in index order. For alert 8, text 18 replaces text 8
			// whenever the assist data check from the mod branch is exceeded.
			if(_alertList[i]){
                //アセンブル警告に文字を入れるのでここだけ分岐する
                if (i == 8 && ((ModPlayerParameter._JKRmodCount > 0 && _machineDesign._assistDataJKR > _machineDesign._assistDataMax) || (ModPlayerParameter._JKRmodCount <= 0 && _machineDesign._assistData > _machineDesign._assistDataMax))) {
                    //気休めEdition
                    label += _alertTexts[18] + "\n";
                } else {
                    label += _alertTexts[i] + "\n";
                }
                if(i == 1){
					wepLock = true;
				}else{
					buttonLock = true;
				}
			}
            //20220609追記　モジュールキー数の警告のみ有効になってないので、ここ使って修正する…
            if(i == 9 && _displayModuleKeyAlert) {
                label += _alertTexts[9] + "\n";
            }
            //20220821応急修正
            if(i == 9 && _displayModuleLimitAlert) {
                label += _alertTexts[6] + "\n";
            }
		}
        //文章反映処理
		_alertLabel.text = label;
		//ナントモボタンを制限する。
		if((buttonLock || wepLock)&&!config._usingDebug){
			// A buttonLock disables both exit buttons. A wepLock alone leaves them enabled. In
			// both cases, every button in _alertLockBtns is disabled.
			if(buttonLock){
				_mDesignExitBtn.isEnabled = false;
                _wDesignExitBtn.isEnabled = false;
            }else{
				if(wepLock){
					_mDesignExitBtn.isEnabled = true;
					_wDesignExitBtn.isEnabled = true;
                }
            }
			for(int i = 0; i<_alertLockBtns.Length; i++){
				_alertLockBtns[i].isEnabled = false;
			}
		}else{
			// This branch is reached when no alert is raised or config._usingDebug is set, and it
			// re-enables every button.
			_mDesignExitBtn.isEnabled = true;
			_wDesignExitBtn.isEnabled = true;
			for(int i = 0; i<_alertLockBtns.Length; i++){
				_alertLockBtns[i].isEnabled = true;
			}
		}
        //status detail
        if (Input.GetKeyDown(KeyCode.Z) && !commonVariables._alwaysRepaintMode && !_isCurrentlyShowStatusDetail && !_helpPanel.activeInHierarchy && _vanishUI.activeInHierarchy) {
            // Z opens the status detail only when it is not already showing, help is closed, the
            // UI is visible and _alwaysRepaintMode is off.
            StartCoroutine(showStatusDetail(_showStatusDetail));
        }

        //判定非同期のバグを減らすためステータス変動後待機色変更
        string lightColErrorHandle = "Reached color update. Checking status!\n" +
            "LoadObj(F): " + _loadingObj.activeInHierarchy.ToString() + "\n" +
            "HelpPanel(F): " + _helpPanel.activeInHierarchy.ToString() + "\n" +
            "VanishUI(F): " + _vanishUI.activeInHierarchy.ToString() + "\n" +
            "LightSettings(T): " + _lightSettingsPanel.activeInHierarchy.ToString() + "\n" +
            "PauseLights(F): " + _pauseLightUpdate.ToString();
        // Light colors update only while the UI is hidden, the light settings panel is open,
        // nothing is loading, help is closed and updates are not paused. lightColErrorHandle
        // records these states for the mod debug label shown with the period key.
        if (!_loadingObj.activeInHierarchy && !_helpPanel.activeInHierarchy && !_vanishUI.activeInHierarchy && _lightSettingsPanel.activeInHierarchy && !_pauseLightUpdate) {
            lightColErrorHandle = lightColErrorHandle + "\n" + "Updating Colors!!!" + "\n";

            lightSettingUpdateColor();
        }
        // Tab flips the main UI and closes the condition, camera and light panels.
        if (!_loadingObj.activeInHierarchy && !_helpPanel.activeInHierarchy && Input.GetKeyDown(KeyCode.Tab))
        {
            _vanishUI.SetActive(!_vanishUI.activeInHierarchy);
            // The lower UI part follows the main UI's state after half a second.
            StartCoroutine("vanishUIunder");
            _currentConditionObj.SetActive(false);
            _cameraSettingPanel.SetActive(false);
            _lightSettingsPanel.SetActive(false);

            //poseDisplay
            if (commonVariables._currentPlace >= 3)
            {
                // In places 3 and up, showing the UI unfreezes building, stops the animator and
                // starts the "none" condition. Hiding the UI freezes building and restarts the
                // animator.
                if (_vanishUI.activeInHierarchy)
                {
                    commonVariables._fleezeBuilding = false;
                    _myAnim.speed = 0f;
                    animationCheckNone();
                }
                else
                {
                    commonVariables._fleezeBuilding = true;
                    _myAnim.speed = 1f;
                }
            }
        }
        if (config._language == 0)
        {
            // _underHelpNum must be a valid index into the array for the current language. Other
            // language values leave the label unchanged.
            _underHelpLabel.text = _underHelpTextJP[_underHelpNum];
        }
        else if (config._language == 1)
        {
            _underHelpLabel.text = _underHelpTextEN[_underHelpNum];
        }
        else if (config._language == 2)
        {
            _underHelpLabel.text = _underHelpTextCT[_underHelpNum];
        }
        else if (config._language == 3)
        {
            _underHelpLabel.text = _underHelpTextCS[_underHelpNum];
        }
        else if (config._language == 4)
        {
            _underHelpLabel.text = _underHelpTextKR[_underHelpNum];
        }
        // B, N and M work only while the UI is hidden and the place is 2 or higher.
        if (!_vanishUI.activeInHierarchy && commonVariables._currentPlace >= 2)
        {
            if (Input.GetKeyDown(KeyCode.B))
            {
                //SEは鳴らさない
                _currentConditionObj.SetActive(!_currentConditionObj.activeInHierarchy);
                // _firstRunAnimBtn makes AnimationButtonJKR run on the first B press only.
                if (_firstRunAnimBtn) {
                    AnimationButtonJKR();
                    _firstRunAnimBtn = false;
                }
            }
            if (Input.GetKeyDown(KeyCode.N))
            {
                _lightSettingsPanel.SetActive(false);
                _cameraSettingPanel.SetActive(!_cameraSettingPanel.activeInHierarchy);
                if (_firstRunGaragebtn) {
                    EditCameraSettings();
                    _firstRunGaragebtn = false;
                }
                // Opening the camera panel also runs the one-time light setup, so a later M press
                // skips it.
                if (_firstRunLightbtn) {
                    EditLightSettings();
                    _firstRunLightbtn = false;
                }
                camSettingsFloorHeight(); //念のため一回
            }
            if (Input.GetKeyDown(KeyCode.M))
            {
                _cameraSettingPanel.SetActive(false);
                _lightSettingsPanel.SetActive(!_lightSettingsPanel.activeInHierarchy);
                if (_firstRunLightbtn)
                {
                    EditLightSettings();
                    _firstRunLightbtn = false;
                }
                //カラーコードチェッカーも初期実行を試みる
                valueCheckerColUpdate();
            }
            // The camera panel is checked first, and N and M each close the other panel, so at
            // most one value checker updates per frame.
            if (_cameraSettingPanel.activeInHierarchy)
            {
                UpdateValueCheckerCam();
            }
            else if (_lightSettingsPanel.activeInHierarchy)
            {
                UpdateValueCheckerLight();
            }
        }


        // Place 2 with the UI hidden: F calls the exploder, and G emits 280, 280 and 220 particles
        // from the three effects.
        if (!_vanishUI.activeInHierarchy && commonVariables._currentPlace == 2)
        {
            if (Input.GetKeyDown(KeyCode.F))
            {
                _exploder.Explode(null);
            }
            if (Input.GetKeyDown(KeyCode.G))
            {
                _particleEffect01.Emit(280);
                _particleEffect02.Emit(280);
                _particleEffect03.Emit(220);
            }
        }
        else if (commonVariables._currentPlace >= 3) //改修
        {
            // _runningOnce makes poseSet(10, 0) start once on entering places 3 and up. It is set
            // back to true only when place 2 is reached with the UI visible, since place 2 with
            // the UI hidden takes the first branch.
            if (_runningOnce)
            {
                StartCoroutine(poseSet(10, 0));
            }
            _runningOnce = false;
        }
        else if (commonVariables._currentPlace == 2 && _runningOnce == false)
        {
            _runningOnce = true;
            _myAnim.speed = 1;
        }
        if(config._usingDebug){
            //RNPIB絡みで追加
            if(Input.GetKeyDown(KeyCode.PageDown)){
                // The CCISprite prefab is loaded from the core bundle and parented under UI Root.
                // PageUp and the period dump with _toggle set both use _spritethingy, so they need
                // this to have run first.
                AssetBundle bundle = ModPartManagment._coreBundle;
                GameObject prefab = bundle.LoadAsset<GameObject>("CCISprite"); //ハードコーディングだけど仕方ない
                _spritethingy = Instantiate(prefab, GameObject.Find("UI Root").transform);
            }
            if(Input.GetKeyDown(KeyCode.PageUp)){
                _spritethingy.transform.eulerAngles = new Vector3(_spritethingy.transform.rotation.x + 90f, _spritethingy.transform.rotation.y);
            }
            if(Input.GetKeyDown(KeyCode.Period)){
                // The period key toggles the debug panel and refills its text. With _toggle set,
                // it dumps the sprite, weight, boost and assist values from both playerParameter
                // and _status.
                _dbgPartsCode.SetActive(!_dbgPartsCode.activeInHierarchy);
                if(_toggle == true){
                    SpriteRenderer rend = _spritethingy.GetComponent<SpriteRenderer>();
                    _dbgPartsCodeLabel.text = string.Empty;
                    _dbgPartsCodeLabel.text = "DebugUISprite\n" +
                        "Name: " + _spritethingy.name + "\n" +
                        "SName: " + rend.sprite.name + "\n" +
                        "MatName: " + rend.material.name + "\n" +
                        "MatShader: " + rend.material.shader.name + "\n\n" +
                        "DATALOAD DEBUG\n" +
                        "PlayerParameter Dataload (Current/AddCurrent/WepL/WepR/Total): " + playerParameter._currentWeight + " / " + playerParameter._addCurrentWeight + " / " + playerParameter._wWeightL + " / " + playerParameter._wWeightR + " / " + (playerParameter._currentWeight + playerParameter._addCurrentWeight + playerParameter._wWeightL + playerParameter._wWeightR) + "\n" +
                        "PlayerParameter Boostforce (Current/AddCurrent/Total): " + playerParameter._boostForce + " / " + playerParameter._addBoostForce + " / " + (playerParameter._boostForce + playerParameter._addBoostForce) + "\n" +
                        "StatusManagment Dataload (Machine/WepL/WepR/Total): " + _status._currentWeight + " / " + _status._wepLweight + " / " + _status._wepRweight + " / " + (_status._currentWeight + _status._wepLweight + _status._wepRweight) + "\n" +
                        "StatusManagment BoostForce: " + _status._boostForce + "\n" +
                        "JKR Assists: " + ModPlayerParameter._JKRmodCount + "\n" +
                        "MachineDesign ALD (Current/Max/JKRMax): " + _machineDesign._assistData + " / " + _machineDesign._assistDataMax + " / " + _machineDesign._assistDataJKR + "\n" +
                        "StatusManager ALD (Current/Max/JKRMax): " + _status._astCost + " / " + _status._astMaxCost + " / " + _status._astCostJKR + "\n\n";
                    // Lists every component on the debug part except MeshRenderer, using
                    // reflection to print public field values. partsData components get their
                    // header line but no fields.
                    foreach (Component com in machineDesign._componentDebug.GetComponents(typeof(Component))) {
                        if(com.GetType() != typeof(MeshRenderer)) {
                            _dbgPartsCodeLabel.text += "name " + com.name + " type " + com.GetType() + " basetype " + com.GetType().BaseType + "\n";
                            foreach (System.Reflection.FieldInfo field in com.GetType().GetFields()) {
                                if (com.GetType() != typeof(partsData)) {
                                    var val = field.GetValue(com);
                                    _dbgPartsCodeLabel.text += "----- Field name " + field.Name + " val " + val + "\n";
                                }
                            }
                        }
                    }
                    _dbgPartsCodeLabel.text += "\nMATERIALS\n\n";
                    // Only the first MeshRenderer found in the debug part's children is read, and
                    // its Standard-shader-style properties are printed per material.
                    foreach (Material mat in machineDesign._componentDebug.GetComponentInChildren<MeshRenderer>().materials) {
                        _dbgPartsCodeLabel.text += "++ Material Name: " + mat.name + "\n";
                        _dbgPartsCodeLabel.text += "    Shader: " + mat.shader.name + "\n";
                        _dbgPartsCodeLabel.text += "    Color: " + mat.GetColor("_Color") + "\n";
                        _dbgPartsCodeLabel.text += "    Emission: " + mat.GetColor("_EmissionColor") + "\n";
                        _dbgPartsCodeLabel.text += "    Metallic: " + mat.GetFloat("_Metallic") + "\n";
                        _dbgPartsCodeLabel.text += "    Smoothness: " + mat.GetFloat("_Glossiness") + "\n";
                        _dbgPartsCodeLabel.text += "    Channel: " + mat.GetFloat("_SmoothnessTextureChannel") + "\n";
                        _dbgPartsCodeLabel.text += "    Highlights: " + mat.GetFloat("_SpecularHighlights") + "\n";
                        _dbgPartsCodeLabel.text += "    Reflections: " + mat.GetFloat("_GlossyReflections") + "\n";
                    }
                }else{
                    // Without _toggle and without a mod, the panel shows the current machine name,
                    // weapon codes, parts code and color as quoted lines and copies the same text
                    // into the input field.
                    if (!ModEngine._runningMod) {
                        //コード出力チェック
                        _dbgPartsCodeLabel.text =
                        "\"" + playerParameter._machineNameMain + "\"," + "\n" +
                        "\"58010651011\"," + "\n" +
                        "\"" + playerParameter._wepLCodeMain + "\"," + "\n" +
                        "\"" + playerParameter._wepRCodeMain + "\"," + "\n" +
                        "\"" + playerParameter._partsCodeMain + "\"," + "\n" +
                        "\"" + playerParameter._colorMain + "\"," + "\n" +
                        "\"0" + playerParameter._machineNameMain + "\"";
                        _dbgPartsCodeInput.value = _dbgPartsCodeLabel.text;
                    } else {
                        // With a mod running, the panel joins the garage debug text, the last
                        // color update text and this frame's light-update status.
                        _dbgPartsCodeLabel.text = ModGarageItems._GarageItemsDebug + _debugUpdateCol + lightColErrorHandle;
                    }
                }
            }
            // Comma flips which dump the next period press shows.
            if(Input.GetKeyDown(KeyCode.Comma)){
                _toggle = !_toggle;
            }
        }
	}//updateここまで
    /// <summary>
    /// These five pose buttons and their shared poseSet coroutine are ignored while another pose is
    /// in progress, since _runningPose is true for about 0.3 seconds.
    /// </summary>
    public void chkPoseReset(){
        if(!_runningPose){
            StartCoroutine(poseSet(0,0));
        }
    }
    public void chkPoseCruise(){
        if(!_runningPose){
            StartCoroutine(poseSet(2,0));
        }
    }
    public void chkPoseBst(){
        if(!_runningPose){
            StartCoroutine(poseSet(1,0));
        }
    }
    public void chkPoseApR(){
        if(!_runningPose){
            StartCoroutine(poseSet(6,0));
        }
    }
    public void chkPoseApL(){
        if(!_runningPose){
            StartCoroutine(poseSet(6,1));
        }
    }
    public void chkPose01(){
		setPoseInner(1,false);
    }
    public void chkPose02(){
		setPoseInner(2,false);
    }
    public void chkPose03(){
		setPoseInner(3,false);
    }
    public void chkPose04(){
		setPoseInner(4,false);
    }
    public void chkPose05(){
		setPoseInner(5,false);
    }
    public void chkPose06(){
		setPoseInner(6,false);
    }
    public void chkPose07(){
		setPoseInner(7,false);
    }
    public void chkPose08(){
		setPoseInner(8,false);
    }
    public void chkPose09(){
		setPoseInner(9,false);
    }
    public void chkPose10(){
		setPoseInner(10,false);
    }
    public void chkPose11(){
		setPoseInner(11,false);
    }
    public void chkPose12(){
		setPoseInner(12,false);//前回追加
    }
    public void chkPose13(){
		setPoseInner(13,false);//前回追加
    }
    public void chkPose14(){
		setPoseInner(14,false);//前回追加
    }
    /// <summary>
    /// Crossfades to _poses[layerNum][poseNum] on that layer and freezes the animator after 0.1
    /// seconds, so the pose holds partway through the 0.3 normalized transition. _runningPose is
    /// released after another 0.2 seconds.
    /// </summary>
    private IEnumerator poseSet(int layerNum, int poseNum){
        _runningPose = true;
        _myAnim.CrossFade(_poses[layerNum][poseNum],0.3f,layerNum, 0.01f);
        yield return new WaitForSeconds(0.1f);
        _myAnim.speed = 0f;
        yield return new WaitForSeconds(0.2f);
        _runningPose = false;
    }
    /// <summary>
    /// The half-second wait lets the lower UI change state after the main UI toggle.
    /// </summary>
    private IEnumerator vanishUIunder(){
        yield return new WaitForSeconds(0.5f);
        _vanishUIunder.SetActive(_vanishUI.activeInHierarchy);
    }
	/// <summary>
	/// The seven condition buttons set a _motionCondition index from 0 to 6, lock condition changes
	/// and start the crossfade coroutine.
	/// </summary>
	public void animationCheckNone(){
        _conditionChangeLock = true;
		_currentCondition = 0;
        StartCoroutine(setMovingCondition());
	}
	public void animationCheckBst(){
        _conditionChangeLock = true;
		_currentCondition = 1;
        StartCoroutine(setMovingCondition());
	}
	public void animationCheckReload(){
        _conditionChangeLock = true;
		_currentCondition = 2;
        StartCoroutine(setMovingCondition());
	}
	public void animationCheckAtk(){
        _conditionChangeLock = true;
		_currentCondition = 3;
        StartCoroutine(setMovingCondition());
	}
	public void animationCheckKamae(){
        _conditionChangeLock = true;
		_currentCondition = 4;
        StartCoroutine(setMovingCondition());
	}
	public void animationCheckOr(){
        _conditionChangeLock = true;
		_currentCondition = 5;
        StartCoroutine(setMovingCondition());
    }
    public void animationCheckBrk() { //念のため変に補正が乗ってないか調べるために追加しておこう
        _conditionChangeLock = true;
        _currentCondition = 6;
        StartCoroutine(setMovingCondition());
    }
	/// <summary>
	/// Waits 0.1 seconds, then calls CrossFade on layer 0 for odd i below the bound. All calls
	/// happen in the same frame, since the loop has no yield, and then the lock is released.
	/// </summary>
	private IEnumerator setMovingCondition(){
		yield return new WaitForSeconds(0.1f);
		for(int i = 1; i<_motionCondition[1].animTime; i=i+2){
			// Duration trace with animTime 6 and normalizedTime 0.5: for i = 1, it is 0.5 + (1/6 +
			// 3) × 1, about 3.67.
			_myAnim.CrossFade(_motionCondition[_currentCondition].motionName, (1.0f - _myAnim.GetCurrentAnimatorStateInfo(0).normalizedTime)+ ((1.0f / _motionCondition[_currentCondition].animTime + 3) * i),0, 0.0f);
		}
        _conditionChangeLock = false;
	}
	/// <summary>
	/// Cycles the background preset and applies it to the pedestal materials, floors, camera,
	/// reflection probe and fog.
	/// </summary>
	public void camSettingBgCol(){
        _currentBgCol++;
        // Wraps after the last entry; with four colors the index goes 3 → 4 → 0.
        if(_currentBgCol > _bgColors.Length - 1){
            _currentBgCol = 0;
        }
        Color setCol = Color.black;
        Color setCol2 = Color.black;
        Color setColMain = Color.black;
        Color setColAlert = new Color(0, 0, 0, 0);
        _camSettingBgLabel.text = _bgNames[_currentBgCol];
        //6/25 ( ﾟдﾟ) < わしは・・なんでforeachにしなかったんや・・
        ColorUtility.TryParseHtmlString(_daizaColors01[_currentBgCol], out setCol);
        ColorUtility.TryParseHtmlString(_daizaColors02[_currentBgCol], out setCol2);
        ColorUtility.TryParseHtmlString(_bgColors[_currentBgCol], out setColMain);
        _daizaMat.color = setCol;
        _daizaMat2.color = setCol2;
        // Floor materials may be absent, so each is null-checked. The sub floor gets its color
        // through emission, scaled by 1.3.
        if(_floorMatMain != null) {
            _floorMatMain.color = setCol;
        }
        if(_floorMatSub != null) {
            _floorMatSub.SetColor("_EmissionColor", setCol2 * 1.3f);
        }
        _garageItems.UpdateFloorMaterials();
        _mainCam.backgroundColor = setColMain;
        _garageItems._modProbe.backgroundColor = setColMain; //反射剤にも通す
        // Fog takes the camera background color just set, which makes distant geometry blend into
        // the background.
        RenderSettings.fogColor = _mainCam.backgroundColor; //フォグも通す
    }
	/// <summary>
	/// Cycles depth of field through modes 0 to 3: off, then blur radii of 8, 20 and 30.
	/// </summary>
	public void camSettingDofMode(){
        _currentDofMode++;
        if(_currentDofMode > 3){
            _currentDofMode = 0;
        }
        string[] dofArrays = new string[4];
        string[] dof_en = new string[] {"None", "Low", "Mid", "High"};
        string[] dof_zh_cht = new string[] {"無", "低", "中", "高"};
        string[] dof_zh_chs = new string[] {"无", "低", "中", "高"};
        string[] dof_kr = new string[] {"없음", "낮음", "중간", "높음"};
        // Languages 0 and 1, and any other value, use the English labels.
        if(config._language == 2) {
            dofArrays = dof_zh_cht;
        }else if(config._language == 3) {
            dofArrays = dof_zh_chs;
        }else if(config._language == 4) {
            dofArrays = dof_kr;
        }else {
            dofArrays = dof_en;
        }

        if(_currentDofMode == 0){
            _camSettingDofModeLabel.text = dofArrays[0];
            _dof.enabled = false;
        }else if(_currentDofMode == 1){
            _camSettingDofModeLabel.text = dofArrays[1];
            _dof.enabled = true;
            _dof.focus.farBlurRadius = 8;
            _dof.focus.nearBlurRadius = 8;
        }else if(_currentDofMode == 2){
            _camSettingDofModeLabel.text = dofArrays[2];
            // Modes 2 and 3 do not enable _dof themselves; stepping to them from mode 1 leaves it
            // enabled from that step.
            _dof.focus.farBlurRadius = 20;
            _dof.focus.nearBlurRadius = 20;
        }else if(_currentDofMode == 3){
            _camSettingDofModeLabel.text = dofArrays[3];
            _dof.focus.farBlurRadius = 30;
            _dof.focus.nearBlurRadius = 30;
        }
    }
	/// <summary>
	/// Maps the slider value onto a focus plane of 0.3 + value × 10.5, so 0 gives 0.3 m and 1 gives
	/// 10.8 m. The result is shown to one decimal in the value checker.
	/// </summary>
	public void camSettingDofDist(){
        _dof.focus.focusPlane = 0.3f +_camDofDistSlider.value * 10.5f;
        _valueCheckerVar = "DOF Distance: " + _dof.focus.focusPlane.ToString("F1") + "m";
    }
}
