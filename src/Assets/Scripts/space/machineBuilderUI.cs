/*
 * Handles the machine builder screen. Camera-setting controls cycle light presets, turn slider
 * values into camera tilt, field of view, brightness, contrast and bloom, and step through
 * screen-space reflection presets. Help popups show localized text, and mode switches toggle the
 * machine and weapon part menus. The status panel is recomputed from playerParameter totals.
 * Slider handlers apply the effect and also write a readable line into _valueCheckerVar.
 * camSettingReset depends on each cycling method incrementing before wrapping, and
 * refreshRightUnderStatus writes its derived stats back into playerParameter before starting
 * moveBars.
 */
using UnityEngine;

public partial class machineBuilderUI : MonoBehaviour
{
	public void camSettingLightPos()
	{
		// The index is incremented before the bounds check, so any value at or past the last index
		// wraps to 0. camSettingReset uses 99 to land on the first preset, and _lightRot and
		// _lightRI are indexed by the same position as _lightPos.
		this._currentLightPos++;
		if (this._currentLightPos > this._lightPos.Length - 1)
		{
			this._currentLightPos = 0;
		}
		this._mainLight.transform.localPosition = this._lightPos[this._currentLightPos];
		this._mainLight.transform.localEulerAngles = this._lightRot[this._currentLightPos];
		// Each row of _lightRI holds the light range in column 0 and its intensity in column 1.
		this._mainLight.range = this._lightRI[this._currentLightPos, 0];
		this._mainLight.intensity = this._lightRI[this._currentLightPos, 1];
		this._camSettingLightLabel.text = "Pos " + (this._currentLightPos + 1);
		// The second label is optional, and lightSettingUpdatePos runs only when that label
		// exists.
		if (this._lightSettingLightLabel != null)
		{
			this._lightSettingLightLabel.text = "Pos " + (this._currentLightPos + 1);
			this.lightSettingUpdatePos();
		}
	}

	public void camSettingCameraAngle()
	{
		// Slider 0..1 maps to a roll of -180..180 degrees around a fixed 8-degree pitch, so 0.5
		// (the reset value) gives no tilt and 0.75 gives 90.
		Camera.main.transform.localRotation = Quaternion.Euler(8f, 0f, (this._camAngleSlider.value - 0.5f) * 360f);
		this._valueCheckerVar = "Camera Tilt: " + ((this._camAngleSlider.value - 0.5f) * 360f).ToString("F1") + "°";
	}

	public void camSettingPov()
	{
		// This reports the old FOV, and both branches below always overwrite it with the new
		// value.
		this._valueCheckerVar = "Camera FOV: " + Camera.main.fieldOfView.ToString("F1") + "°";
		// The mapping is piecewise around the 21.6-degree midpoint: 75 degrees per slider unit
		// above it and 25 below. Slider 1 gives 59.1, 0 gives 9.1 and 0.5 gives 21.6.
		if (this._camPovSlider.value >= 0.5f)
		{
			Camera.main.fieldOfView = 21.6f + (this._camPovSlider.value - 0.5f) * 75f;
			this._valueCheckerVar = "Camera FOV: " + Camera.main.fieldOfView.ToString("F1") + "°";
		}
		else
		{
			Camera.main.fieldOfView = 21.6f + (this._camPovSlider.value - 0.5f) * 25f;
			this._valueCheckerVar = "Camera FOV: " + Camera.main.fieldOfView.ToString("F1") + "°";
		}
	}

	public void camSettingsBrightness()
	{
		// The grading settings are read into a local, changed and assigned back to
		// _grading.colorGrading. Slider 0..1 maps to a value of 0..4, so the reset value 0.25
		// gives 1.
		UnityStandardAssets.CinematicEffects.TonemappingColorGrading.ColorGradingSettings colorGrading = this._grading.colorGrading;
		colorGrading.basics.value = this._camBrightness.value * 4f;
		this._grading.colorGrading = colorGrading;
		this._valueCheckerVar = "Brightness: " + (this._camBrightness.value * 4f).ToString("F1");
	}

	public void camSettingsContrast()
	{
		UnityStandardAssets.CinematicEffects.TonemappingColorGrading.ColorGradingSettings colorGrading = this._grading.colorGrading;
		// Slider 0..1 maps to a contrast of 0..2, so the reset value 0.5 gives 1.
		colorGrading.basics.contrast = this._camContrast.value * 2f;
		this._grading.colorGrading = colorGrading;
		this._valueCheckerVar = "Contrast: " + (this._camContrast.value * 2f).ToString("F1");
	}

	public void camSettingsBloom()
	{
		string text = "Bloom: ";
		// Slider 0..1 maps to an intensity of 0..4, so the reset value 0.35 gives 1.4. Only an
		// intensity of exactly 0 disables the bloom component and shows OFF.
		this._bloom.OverallIntensity = this._camBloom.value * 4f;
		this._valueCheckerVar = text + this._bloom.OverallIntensity.ToString("F1");
		if (this._bloom.OverallIntensity == 0f)
		{
			this._valueCheckerVar = text + "OFF";
			this._bloom.enabled = false;
		}
		else
		{
			this._bloom.enabled = true;
		}
	}

	public void camSettingsSSRR()
	{
		// Without a running mod this is a plain on/off toggle. With ModEngine._runningMod it
		// cycles through five modes: 0 OFF, 1 Vanilla, 2 Low, 3 Medium, 4 High, then back to 0.
		if (!ModEngine._runningMod)
		{
			if (this._ssrrIsActive)
			{
				this._ssrrIsActive = false;
				this._camSettingSsrrLabel.text = "OFF";
			}
			else
			{
				this._ssrrIsActive = true;
				this._camSettingSsrrLabel.text = "ON";
			}
		}
		else
		{
			this._ssrrMode++;
			if (this._ssrrMode > 4)
			{
				this._ssrrMode = 0;
			}
			if (this._ssrrMode == 1)
			{
				this._ssrrIsActive = true;
				this._camSettingSsrrLabel.text = "Vanilla";
				this._ssrr.qualitySize = 2048;
				this._ssrr.GlobalStepCount = 32;
				this._ssrr.GlobalStepSize = 6f;
				this._ssrr.Bias = 0.15f;
				this._ssrr.DistanceFade = 16f;
				this._ssrr.OffScreenFOV = 32f;
				this._ssrr.OffScreenCutoff = 0f;
				this._ssrr.ToksvigPower = 0.1f;
				this._ssrr.ContactBlurPower = 1f;
			}
			else if (this._ssrrMode == 2)
			{
				this._ssrrIsActive = true;
				this._camSettingSsrrLabel.text = "Low";
				this._ssrr.qualitySize = 2048;
				this._ssrr.GlobalStepCount = 100;
				this._ssrr.GlobalStepSize = 15f;
				this._ssrr.Bias = 0.1f;
				this._ssrr.DistanceFade = 100f;
				this._ssrr.OffScreenFOV = 70f;
				this._ssrr.OffScreenCutoff = 0f;
				this._ssrr.ToksvigPower = 1f;
				this._ssrr.ContactBlurPower = 1f;
			}
			else if (this._ssrrMode == 3)
			{
				this._ssrrIsActive = true;
				this._camSettingSsrrLabel.text = "Medium";
				this._ssrr.qualitySize = 2048;
				this._ssrr.GlobalStepCount = 200;
				this._ssrr.GlobalStepSize = 7.5f;
				this._ssrr.Bias = 0.1f;
				this._ssrr.DistanceFade = 200f;
				this._ssrr.OffScreenFOV = 70f;
				this._ssrr.OffScreenCutoff = 0f;
				this._ssrr.ToksvigPower = 0.5f;
				this._ssrr.ContactBlurPower = 1f;
			}
			else if (this._ssrrMode == 4)
			{
				this._ssrrIsActive = true;
				this._camSettingSsrrLabel.text = "High";
				this._ssrr.qualitySize = 2048;
				this._ssrr.GlobalStepCount = 300;
				this._ssrr.GlobalStepSize = 5f;
				this._ssrr.Bias = 0.1f;
				this._ssrr.DistanceFade = 300f;
				this._ssrr.OffScreenFOV = 70f;
				this._ssrr.OffScreenCutoff = 0f;
				this._ssrr.ToksvigPower = 0.25f;
				this._ssrr.ContactBlurPower = 1f;
			}
			else
			{
				this._ssrrIsActive = false;
				this._camSettingSsrrLabel.text = "OFF";
			}
		}
		// In both paths, the component's enabled state follows the flag set above.
		this._ssrr.enabled = this._ssrrIsActive;
	}

	public void camSettingReset()
	{
		// Setting 99 makes the next increment wrap the light preset to index 0.
		this._currentLightPos = 99;
		this.camSettingLightPos();
		this._currentDofMode = 99;
		this.camSettingDofMode();
		this._currentBgCol = 99;
		this.camSettingBgCol();
		// Both SSRR paths end OFF here. Without a mod the flag is forced true so the toggle turns
		// it off, and with a mod 99 becomes 100, which wraps to mode 0.
		this._ssrrIsActive = true;
		this._ssrrMode = 99;
		this.camSettingsSSRR();
		// Slider values are set first, then their handlers are called so the camera, grading and
		// bloom pick up the defaults. _skyRotation and _floorHeight get no handler call here.
		this._camPovSlider.value = 0.5f;
		this._camAngleSlider.value = 0.5f;
		this._camDofDistSlider.value = 0f;
		this._camBrightness.value = 0.25f;
		this._camContrast.value = 0.5f;
		this._camBloom.value = 0.35f;
		this._skyRotation.value = 0f;
		this._floorHeight.value = 0.5f;
		this.camSettingDofDist();
		this.camSettingCameraAngle();
		this.camSettingPov();
		this.camSettingsBrightness();
		this.camSettingsContrast();
		this.camSettingsBloom();
	}

	public void camSettingClose()
	{
		this._cameraSettingPanel.SetActive(false);
	}

	public void hideHelpBox()
	{
		this._helpBox.SetActive(false);
	}

	public void showHelpBox01()
	{
		// Language codes 0 to 4 pick the text, and any other code leaves the previous label text
		// in place.
		if (config._language == 0)
		{
			this._helpLabel.text = "機体の設計を行います。";
		}
		else if (config._language == 1)
		{
			this._helpLabel.text = "Design your unit.";
		}
		else if (config._language == 2)
		{
			this._helpLabel.text = "設計你的機器人。";
		}
		else if (config._language == 3)
		{
			this._helpLabel.text = "设计你的机甲。";
		}
		else if (config._language == 4)
		{
			this._helpLabel.text = "탑승할 기체를 설계합니다.";
		}
		// The help boxes are placed at y 404, 344, 284, 224, 164, 104 and 44, stepping down 60 per
		// button.
		this._helpBox.transform.localPosition = new Vector3(300f, 404f, 0f);
		this._helpBox.SetActive(true);
		SoundManager.Instance.PlaySE(3);
	}

	public void showHelpBox02()
	{
		if (config._language == 0)
		{
			this._helpLabel.text = "カラーリングを変更します。";
		}
		else if (config._language == 1)
		{
			this._helpLabel.text = "Change coloring.";
		}
		else if (config._language == 2)
		{
			this._helpLabel.text = "變更顏色。";
		}
		else if (config._language == 3)
		{
			this._helpLabel.text = "变更着色。";
		}
		else if (config._language == 4)
		{
			this._helpLabel.text = "컬러링을 변경합니다.";
		}
		this._helpBox.transform.localPosition = new Vector3(300f, 344f, 0f);
		this._helpBox.SetActive(true);
		SoundManager.Instance.PlaySE(3);
	}

	public void showHelpBox03()
	{
		if (config._language == 0)
		{
			this._helpLabel.text = "機体名を変更します。";
		}
		else if (config._language == 1)
		{
			this._helpLabel.text = "Change unit name.";
		}
		else if (config._language == 2)
		{
			this._helpLabel.text = "變更機器人名稱。";
		}
		else if (config._language == 3)
		{
			this._helpLabel.text = "变更机甲名称。";
		}
		else if (config._language == 4)
		{
			this._helpLabel.text = "기체 이름을 변경합니다.";
		}
		this._helpBox.transform.localPosition = new Vector3(300f, 284f, 0f);
		this._helpBox.SetActive(true);
		SoundManager.Instance.PlaySE(3);
	}

	public void showHelpBox04()
	{
		if (config._language == 0)
		{
			this._helpLabel.text = "レース終了時のポーズを指定します。";
		}
		else if (config._language == 1)
		{
			this._helpLabel.text = "Set a pose for race completion.";
		}
		else if (config._language == 2)
		{
			this._helpLabel.text = "賽道完成時指定姿勢 (來擺個超酷的POST吧！ )";
		}
		else if (config._language == 3)
		{
			this._helpLabel.text = "赛道完成时指定姿势 (来摆个超酷的POST吧！ )";
		}
		else if (config._language == 4)
		{
			this._helpLabel.text = "레이스 종료시의 포즈를 선택합니다.";
		}
		this._helpBox.transform.localPosition = new Vector3(300f, 224f, 0f);
		this._helpBox.SetActive(true);
		SoundManager.Instance.PlaySE(3);
	}

	public void showHelpBox05()
	{
		if (config._language == 0)
		{
			this._helpLabel.text = "条件を指定してテストプレイを行います。";
		}
		else if (config._language == 1)
		{
			this._helpLabel.text = "Select conditions and try out test play.";
		}
		else if (config._language == 2)
		{
			this._helpLabel.text = "選擇條件並進行測試。";
		}
		else if (config._language == 3)
		{
			this._helpLabel.text = "选择条件并进行测试。";
		}
		else if (config._language == 4)
		{
			this._helpLabel.text = "조건을 지정하여 테스트 플레이를 실행합니다.";
		}
		this._helpBox.transform.localPosition = new Vector3(300f, 164f, 0f);
		this._helpBox.SetActive(true);
		SoundManager.Instance.PlaySE(3);
	}

	public void showHelpBox06()
	{
		if (config._language == 0)
		{
			this._helpLabel.text = "メイン/サブ機体を切り替えます。";
		}
		else if (config._language == 1)
		{
			this._helpLabel.text = "Alternate between main and sub units.";
		}
		else if (config._language == 2)
		{
			this._helpLabel.text = "在主要與次要機器人中進行切換。";
		}
		else if (config._language == 3)
		{
			this._helpLabel.text = "在主副机甲之间交替。";
		}
		else if (config._language == 4)
		{
			this._helpLabel.text = "메인/서브 기체를 교환합니다.";
		}
		this._helpBox.transform.localPosition = new Vector3(300f, 104f, 0f);
		this._helpBox.SetActive(true);
		SoundManager.Instance.PlaySE(3);
	}

	public void showHelpBox07()
	{
		if (config._language == 0)
		{
			this._helpLabel.text = "機体データの保存や読み込みを行います。";
		}
		else if (config._language == 1)
		{
			this._helpLabel.text = "Save or load unit data.";
		}
		else if (config._language == 2)
		{
			this._helpLabel.text = "儲存並載入機器人資料。";
		}
		else if (config._language == 3)
		{
			this._helpLabel.text = "保存和加载机甲数据。";
		}
		else if (config._language == 4)
		{
			this._helpLabel.text = "기체 데이터를 세이브, 로드 합니다.";
		}
		this._helpBox.transform.localPosition = new Vector3(300f, 44f, 0f);
		this._helpBox.SetActive(true);
		SoundManager.Instance.PlaySE(3);
	}

	public void showHelpBox08()
	{
		if (config._language == 0)
		{
			this._helpLabel.text = "機体・武器カスタマイズのチュートリアルを行います。";
		}
		else if (config._language == 1)
		{
			this._helpLabel.text = string.Empty;
		}
		else if (config._language == 2)
		{
			this._helpLabel.text = string.Empty;
		}
		else if (config._language == 3)
		{
			this._helpLabel.text = string.Empty;
		}
		else if (config._language == 4)
		{
			this._helpLabel.text = string.Empty;
		}
		this._helpBox.transform.localPosition = new Vector3(300f, 24f, 0f);
		this._helpBox.SetActive(true);
		SoundManager.Instance.PlaySE(3);
	}

	public void showPaint()
	{
		// All three tweens play forward to reveal the paint UI. exitPaint reverses the same three
		// and clears _alwaysRepaintMode.
		this._paintMenu.PlayForward();
		this._mainMenu.PlayForward();
		this._selectColorPanel.PlayForward();
		commonVariables._alwaysRepaintMode = true;
		base.StartCoroutine(this.showStatusDetail(true));
	}

	public void exitPaint()
	{
		this._mainMenu.PlayReverse();
		this._paintMenu.PlayReverse();
		this._selectColorPanel.PlayReverse();
		commonVariables._alwaysRepaintMode = false;
	}

	public void currentlyMachineDesign()
	{
		// Machine design sets place code 3, left weapon design 4, right weapon design 5 and
		// backMain 2. The two weapon handlers differ only in that code.
		commonVariables._currentPlace = 3;
		this.animationCheckNone();
		machineBuilderUI._underHelpNum = 3;
		this._partsMenuMachine.SetActive(true);
		this.BuildMachineButtons();
		this._partsMenuWep.SetActive(false);
		this._machineStatus.SetActive(true);
		this._weaponStatus.SetActive(false);
		this._moduleLimitAlertOnce = false;
	}

	public void currentlyWeaponDesignL()
	{
		commonVariables._currentPlace = 4;
		this.animationCheckNone();
		machineBuilderUI._underHelpNum = 3;
		this._partsMenuMachine.SetActive(false);
		this._partsMenuWep.SetActive(true);
		this.BuildWepButtons();
		this._machineStatus.SetActive(false);
		this._weaponStatus.SetActive(true);
		this._machineDesign.initBuildWeapon();
		// Entering a weapon design clears _wepAlertLock, and currentlyBase sets it again.
		this._wepAlertLock = false;
		this._moduleLimitAlertOnce = false;
	}

	public void currentlyWeaponDesignR()
	{
		commonVariables._currentPlace = 5;
		this.animationCheckNone();
		machineBuilderUI._underHelpNum = 3;
		this._partsMenuMachine.SetActive(false);
		this._partsMenuWep.SetActive(true);
		this.BuildWepButtons();
		this._machineStatus.SetActive(false);
		this._weaponStatus.SetActive(true);
		this._machineDesign.initBuildWeapon();
		this._wepAlertLock = false;
		this._moduleLimitAlertOnce = false;
	}

	public void currentlyBase()
	{
		machineBuilderUI._underHelpNum = 0;
		this._machineStatus.SetActive(true);
		this._weaponStatus.SetActive(false);
		this._wepAlertLock = true;
		this.initAddValuesWep();
	}

	public void backMain()
	{
		commonVariables._currentPlace = 2;
		commonVariables._fleezeBuilding = false;
	}

	public void refreshRightUnderStatus()
	{
		this.initAddValues();
		// Language codes 0 to 4 choose the label-prefix array, and any other code keeps the
		// previous one.
		if (config._language == 0)
		{
			this._machineStatusName = this._machineStatusNameJP;
		}
		else if (config._language == 1)
		{
			this._machineStatusName = this._machineStatusNameEN;
		}
		else if (config._language == 2)
		{
			this._machineStatusName = this._machineStatusNameCT;
		}
		else if (config._language == 3)
		{
			this._machineStatusName = this._machineStatusNameCS;
		}
		else if (config._language == 4)
		{
			this._machineStatusName = this._machineStatusNameKR;
		}
		string arg = string.Empty;
		// num is the total weight: body plus both weapons. num2 falls as weight nears _maxWeight;
		// at full load it is 1, whose log10 is 0 in the recharge formula.
		float num = playerParameter._currentWeight + playerParameter._wWeightL + playerParameter._wWeightR;
		float num2 = 2f - num / playerParameter._maxWeight;
		// getStatusRank takes a low and a high bound. Its last flag is true for weight, the two
		// consumption values and the two time values.
		arg = this.getStatusRank(playerParameter._maxHealth, 6000f, 40000f, false);
		this._machineStatusLabels[0].text = this._machineStatusName[0] + arg + playerParameter._maxHealth;
		string text = string.Empty;
		// Weight is tinted red from 20000 and orange from 15000. The "[-]" in the label closes the
		// tint.
		if (num >= 20000f)
		{
			text = "[ff0000]";
		}
		else if (num >= 15000f)
		{
			text = "[ffbb00]";
		}
		arg = this.getStatusRank(num, 8500f, 20000f, true);
		this._machineStatusLabels[1].text = string.Concat(new object[]
		{
			this._machineStatusName[1],
			arg,
			text,
			num,
			" / ",
			playerParameter._maxWeight,
			"[-]"
		});
		// Top speed is a log curve with a floor of 10 and two soft caps. For thrust 10000 and
		// weight 10000: 3000/20000*1200 = 180, log10 is about 2.255, times 250 rounds to 564. The
		// first cap gives 372, and the second gives 311.
		float num3 = (float)Mathf.RoundToInt(Mathf.Log10(playerParameter._thrust * 0.3f / (num * 2f) * 1200f) * 250f);
		if (num3 < 10f)
		{
			num3 = 10f;
		}
		if (num3 > 180f)
		{
			num3 = 180f + (num3 - 180f) * 0.5f;
		}
		if (num3 > 250f)
		{
			num3 = 250f + (num3 - 250f) * 0.5f;
		}
		// This and the other derived stats below are stored into playerParameter, not only
		// displayed.
		playerParameter._maxSpeed = num3;
		arg = this.getStatusRank(num3, 50f, 240f, false);
		this._machineStatusLabels[2].text = this._machineStatusName[2] + arg + num3.ToString("f1");
		// Only the first log term is rounded, and the weight-based terms are added unrounded. The
		// result is floored at 20, and anything over 120 is halved.
		num3 = (float)Mathf.RoundToInt(Mathf.Log10(playerParameter._thrust * 90f / num) * 200f / num * 9000f) + Mathf.Log10(num) * 7f - num * 0.0007f;
		if (num3 < 20f)
		{
			num3 = 20f;
		}
		if (num3 > 120f)
		{
			num3 = 120f + (num3 - 120f) * 0.5f;
		}
		playerParameter._acceleration = num3;
		arg = this.getStatusRank(num3, 30f, 180f, false);
		this._machineStatusLabels[3].text = this._machineStatusName[3] + arg + num3.ToString("f1");
		// Rounding x*215 and then dividing by 100 keeps two decimals. A negative result is clamped
		// to 0.
		num3 = (float)Mathf.RoundToInt(Mathf.Log10(playerParameter._corneringForce * 0.1f / (num * 2f) * 1200f) * 215f) / 100f;
		if (num3 < 0f)
		{
			num3 = 0f;
		}
		playerParameter._cornerring = num3;
		arg = this.getStatusRank(num3, 0.5f, 1.7f, false);
		this._machineStatusLabels[4].text = this._machineStatusName[4] + arg + num3;
		arg = this.getStatusRank(playerParameter._maxEnergy, 200f, 800f, false);
		this._machineStatusLabels[5].text = this._machineStatusName[5] + arg + playerParameter._maxEnergy;
		// This value is not rounded. At full load with generator 19 both logs are 0, giving 0;
		// generator 190 at full load gives 145. Anything over 150 is halved, and the floor is 0.
		num3 = Mathf.Log10(num2) * 300f + Mathf.Log10(playerParameter._defaultGenerator / 19f) * 145f;
		if (num3 > 150f)
		{
			num3 = 150f + (num3 - 150f) * 0.5f;
		}
		if (num3 < 0f)
		{
			num3 = 0f;
		}
		playerParameter._energyRecharge = num3;
		arg = this.getStatusRank(num3, 30f, 175f, false);
		this._machineStatusLabels[6].text = this._machineStatusName[6] + arg + num3.ToString("f2");
		// The result is floored at 0, and anything over 200 keeps only 70% of the excess.
		num3 = (float)Mathf.RoundToInt((Mathf.Log10(playerParameter._boostForce * 0.15f) - 1.4f) * 280f - num * 0.0027f);
		if (num3 < 0f)
		{
			num3 = 0f;
		}
		if (num3 > 200f)
		{
			num3 = 200f + (num3 - 200f) * 0.7f;
		}
		playerParameter._boostAccel = num3;
		arg = this.getStatusRank(num3, 60f, 200f, false);
		this._machineStatusLabels[7].text = this._machineStatusName[7] + arg + num3;
		// Boost consumption is linear: boost force 1000 gives 290 + 35 = 325.
		num3 = (float)Mathf.RoundToInt(playerParameter._boostForce * 0.29f) + 35f;
		playerParameter._boostConsume = num3;
		arg = this.getStatusRank(num3, 70f, 520f, true);
		this._machineStatusLabels[8].text = this._machineStatusName[8] + arg + num3;
		this._machineStatusLabels[9].text = this._machineStatusName[9] + playerParameter._wWeightL.ToString("f0") + "(L) " + playerParameter._wWeightR.ToString("f0") + "(R)";
		// The rank uses the uncapped lock range, while the label shows at most
		// config._maxLockrange. playerParameter._lockonRange itself is left unchanged.
		arg = this.getStatusRank(playerParameter._lockonRange, 150f, 800f, false);
		if (playerParameter._lockonRange > config._maxLockrange)
		{
			this._machineStatusLabels[10].text = this._machineStatusName[10] + arg + config._maxLockrange;
		}
		else
		{
			this._machineStatusLabels[10].text = this._machineStatusName[10] + arg + playerParameter._lockonRange;
		}
		// Time in seconds is 100 divided by processing speed, so 50 gives 2.00s. Lower is better,
		// hence the true flag.
		num3 = 100f / playerParameter._processingSpeed;
		arg = this.getStatusRank(num3, 0.5f, 2f, true);
		this._machineStatusLabels[11].text = this._machineStatusName[11] + arg + num3.ToString("f2") + "s";
		// Side-boost acceleration is floored at 0 and has no soft cap.
		num3 = (float)Mathf.RoundToInt(Mathf.Log10(playerParameter._sideBoostForce * 0.1f / (num * 3f) * 1500f) * 750f);
		if (num3 < 0f)
		{
			num3 = 0f;
		}
		playerParameter._sideBoostAccel = num3;
		arg = this.getStatusRank(num3, 10f, 300f, false);
		this._machineStatusLabels[12].text = this._machineStatusName[12] + arg + num3;
		num3 = (float)Mathf.RoundToInt(playerParameter._sideBoostForce * 0.1f);
		playerParameter._sideBoostConsume = num3;
		arg = this.getStatusRank(num3, 35f, 140f, true);
		this._machineStatusLabels[13].text = this._machineStatusName[13] + arg + num3;
		// 750 divided by processing speed gives seconds, so 50 gives 15.0s.
		num3 = 750f / playerParameter._processingSpeed;
		arg = this.getStatusRank(num3, 3.5f, 14f, true);
		this._machineStatusLabels[14].text = this._machineStatusName[14] + arg + num3.ToString("f1") + "s";
		num3 = playerParameter._absorbEnergy * 1f;
		this._machineStatusLabels[15].text = this._machineStatusName[15] + num3.ToString("f0") + "%";
		// Labels 16 to 20 show the raw force and generator totals with no rank prefix.
		this._machineStatusLabels[16].text = this._machineStatusName[16] + playerParameter._thrust;
		this._machineStatusLabels[17].text = this._machineStatusName[17] + playerParameter._corneringForce;
		this._machineStatusLabels[18].text = this._machineStatusName[18] + playerParameter._boostForce;
		this._machineStatusLabels[19].text = this._machineStatusName[19] + playerParameter._sideBoostForce;
		this._machineStatusLabels[20].text = this._machineStatusName[20] + playerParameter._defaultGenerator;
		// moveBars is started by name only after every label and stored stat above has been
		// updated.
		base.StartCoroutine("moveBars");
	}
}
