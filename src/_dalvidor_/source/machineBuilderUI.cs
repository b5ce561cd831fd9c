/*
 * Builds the weapon status panel of the machine builder from static playerParameter values, and
 * handles renaming, switching between main and sub machine, pose selection, sound cues and extra
 * camera and garage controls cloned at runtime. refreshRightUnderStatusAssembleWep computes a
 * baseline and a projection that adds the _wAdd* values for each stat. It writes some deltas back
 * into playerParameter so later stats in the same pass can use them, ranks each projection with
 * getStatusRank and then staggers label fades through moveBarsWep. Pose methods rewrite the tail
 * of the parts code. CycleDaiza relies on the _garageItems that FindDaiza assigns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class machineBuilderUI : MonoBehaviour
{
	/// <summary>
	/// Fills labels 0 to 20 in a fixed order, and the order carries data. _wAddPow is written
	/// before fire usage and fire heat read it, and _wAddSpd and _wAddBulletWeight are written
	/// before the impact stat reads them. Each label follows the pattern name, rank tag, projected
	/// value, color tag, then the delta in parentheses. [00ccff] marks a favorable change and
	/// [ff0000] an unfavorable one, so the comparison flips for stats where lower is better.
	/// </summary>
	public void refreshRightUnderStatusAssembleWep()
	{
        // Values 0 to 4 each select one localized name array. Any other value leaves
        // _weaponStatusName as it was.
        if (config._language == 0)
        {
            this._weaponStatusName = this._weaponStatusNameJP;
        }
        else if (config._language == 1)
        {
            this._weaponStatusName = this._weaponStatusNameEN;
        }
        else if (config._language == 2)
        {
            this._weaponStatusName = this._weaponStatusNameCT;
        }
        else if (config._language == 3)
        {
            this._weaponStatusName = this._weaponStatusNameCS;
        }
        else if (config._language == 4)
        {
            this._weaponStatusName = this._weaponStatusNameKR;
        }
        string text = string.Empty;
		string text2 = string.Empty;
		// Weight is a lower-is-better stat, so a zero or negative added weight gets the favorable
		// tag.
		if (playerParameter._wAddWeight <= 0f)
		{
			text2 = "[00ccff]";
		}
		else
		{
			text2 = "[ff0000]";
		}
		// When _currentPlace is 4, the weight shown comes from _wWeightL; any other place uses
		// _wWeightR. The rank is inverted across 540 to 3950, so a total of 1000 lands in A
		// because 1000 is at most 540 + 682.
		if (commonVariables._currentPlace == 4)
		{
			text = this.getStatusRank(playerParameter._wWeightL + playerParameter._wAddWeight, 540f, 3950f, true);
			this._weaponStatusLabels[0].text = string.Concat(new object[]
			{
				this._weaponStatusName[0],
				text,
				playerParameter._wWeightL + playerParameter._wAddWeight,
				text2,
				" ( ",
				playerParameter._wAddWeight,
				" )"
			});
		}
		else
		{
			text = this.getStatusRank(playerParameter._wWeightR + playerParameter._wAddWeight, 540f, 3950f, true);
			this._weaponStatusLabels[0].text = string.Concat(new object[]
			{
				this._weaponStatusName[0],
				text,
				playerParameter._wWeightR + playerParameter._wAddWeight,
				text2,
				" ( ",
				playerParameter._wAddWeight,
				" )"
			});
		}
		if (playerParameter._wAddShield >= 0f)
		{
			text2 = "[00ccff]";
		}
		else
		{
			text2 = "[ff0000]";
		}
		text = this.getStatusRank(playerParameter._wShield + playerParameter._wAddShield, 0f, 4000f, false);
		this._weaponStatusLabels[1].text = string.Concat(new object[]
		{
			this._weaponStatusName[1],
			text,
			playerParameter._wShield + playerParameter._wAddShield,
			text2,
			" ( ",
			playerParameter._wAddShield,
			" )"
		});
		// Power is base times (coefficient + 1). For example, base 100 with coefficient 0.5 gives
		// 150. Adding 20 to the base and 0.1 to the coefficient gives 120 × 1.6 = 192, and the
		// rounded delta 42 is stored in _wAddPow.
		float num = playerParameter._wBasePow * (playerParameter._wPowCoe + 1f);
		UnityEngine.Debug.Log(playerParameter._wBasePow + "_" + playerParameter._wPowCoe);
		float num2 = (playerParameter._wBasePow + playerParameter._wAddBasePow) * (playerParameter._wPowCoe + playerParameter._wAddPowCoe + 1f);
		playerParameter._wAddPow = Mathf.Round(num2 - num);
		if (num2 - num >= 0f)
		{
			text2 = "[00ccff]";
		}
		else
		{
			text2 = "[ff0000]";
		}
		string text3 = this.getStatusRank(num2, 850f, 14000f, false);
		this._weaponStatusLabels[2].text = this._weaponStatusName[2] + text3 + num2.ToString("f0") + text2 + " ( " + (num2 - num).ToString("f0") + " )";
		// Speed uses the same base-times-(coefficient + 1) form. For _wType 2, a negative result
		// is floored to 0.1 before the delta is taken.
		num = playerParameter._wBaseSpd * (playerParameter._wSpdCoe + 1f);
		num2 = (playerParameter._wBaseSpd + playerParameter._wAddBaseSpd) * (playerParameter._wSpdCoe + playerParameter._wAddSpdCoe + 1f);
		if (playerParameter._wType == 2 && num < 0f)
		{
			num = 0.1f;
		}
		if (playerParameter._wType == 2 && num2 < 0f)
		{
			num2 = 0.1f;
		}
		playerParameter._wAddSpd = num2 - num;
		if (num2 - num >= 0f)
		{
			text2 = "[00ccff]";
		}
		else
		{
			text2 = "[ff0000]";
		}
		text3 = this.getStatusRank(num2, 200f, 550f, false);
		this._weaponStatusLabels[3].text = this._weaponStatusName[3] + text3 + num2.ToString("f0") + text2 + " ( " + (num2 - num).ToString("f0") + " )";
		// The added fire usage is a tenth of the power delta, so it depends on _wAddPow from the
		// step above.
		playerParameter._wAddFireUsage = playerParameter._wAddPow * 0.1f;
		// The recharge time is fire usage divided by net generation (generation minus usage). For
		// example, 150 / (500 − 200) = 0.5s. If generation equals usage, float division gives
		// Infinity, or NaN when usage is also zero.
		num = playerParameter._wFireUsage / (playerParameter._wGeneration - playerParameter._wUsage);
		num2 = (playerParameter._wFireUsage + playerParameter._wAddFireUsage) / (playerParameter._wGeneration + playerParameter._wAddGeneration - (playerParameter._wUsage + playerParameter._wAddUsage));
		// Positive results below 0.1 are raised to 0.1. Zero and negative results are left alone
		// so the "none" branch can catch them.
		if (num < 0.1f && num > 0f)
		{
			num = 0.1f;
		}
		if (num2 < 0.1f && num2 > 0f)
		{
			num2 = 0.1f;
		}
		UnityEngine.Debug.Log(string.Concat(new object[]
		{
			"CHARGE\nfUsage#",
			playerParameter._wFireUsage,
			" afUsage#",
			playerParameter._wAddFireUsage,
			" \nGen#",
			playerParameter._wGeneration,
			" aGen#",
			playerParameter._wAddGeneration,
			" \nUsage#",
			playerParameter._wUsage,
			" aUsage#",
			playerParameter._wAddUsage
		}));
		playerParameter._wAddRecharge = num2 - num;
		// Shorter recharge is better, so the rank is inverted across 0.3 to 8 in steps of 1.54,
		// and a non-positive delta gets the favorable tag.
		text3 = this.getStatusRank(num2, 0.3f, 8f, true);
		// A zero or negative time shows "none". This happens when fire usage is zero or net
		// generation is negative.
		if (num2 <= 0f)
		{
			this._weaponStatusLabels[4].text = this._weaponStatusName[4] + "none";
		}
		else
		{
			if (num2 - num <= 0f)
			{
				text2 = "[00ccff]";
			}
			else
			{
				text2 = "[ff0000]";
			}
			this._weaponStatusLabels[4].text = this._weaponStatusName[4] + text3 + num2.ToString("f2") + "s" + text2 + " ( " + (num2 - num).ToString("f2") + "s )";
		}
		// The added fire heat scales the power delta by the heat coefficient. Cooling time is then
		// fire heat divided by cooling minus heat, with the same 0.1 floor and "none" rule as
		// recharge.
		playerParameter._wAddFireHeat = playerParameter._wAddPow * playerParameter._wHeatCoe;
		num = playerParameter._wFireHeat / (playerParameter._wBaseCooling - playerParameter._wHeat);
		num2 = (playerParameter._wFireHeat + playerParameter._wAddFireHeat) / (playerParameter._wBaseCooling + playerParameter._wAddBaseCooling - (playerParameter._wHeat + playerParameter._wAddHeat));
		if (num < 0.1f && num > 0f)
		{
			num = 0.1f;
		}
		if (num2 < 0.1f && num2 > 0f)
		{
			num2 = 0.1f;
		}
		playerParameter._wAddCooling = num2 - num;
		text3 = this.getStatusRank(num2, 0.3f, 8f, true);
		if (num2 <= 0f)
		{
			this._weaponStatusLabels[5].text = this._weaponStatusName[5] + "none";
		}
		else
		{
			if (num2 - num <= 0f)
			{
				text2 = "[00ccff]";
			}
			else
			{
				text2 = "[ff0000]";
			}
			this._weaponStatusLabels[5].text = this._weaponStatusName[5] + text3 + num2.ToString("f2") + "s" + text2 + " ( " + (num2 - num).ToString("f2") + "s )";
		}
		UnityEngine.Debug.Log(string.Concat(new object[]
		{
			"COOL\nfHeat#",
			playerParameter._wFireHeat,
			" afHeat#",
			playerParameter._wAddFireHeat,
			" \nBcol#",
			playerParameter._wBaseCooling,
			" aBcol#",
			playerParameter._wAddBaseCooling,
			" \nHeat#",
			playerParameter._wHeat,
			" aHeat#",
			playerParameter._wAddHeat
		}));
		if (playerParameter._wAddCapacity >= 0f)
		{
			text2 = "[00ccff]";
		}
		else
		{
			text2 = "[ff0000]";
		}
		text3 = this.getStatusRank(playerParameter._wCapacity + playerParameter._wAddCapacity, 100f, 800f, false);
		this._weaponStatusLabels[6].text = string.Concat(new object[]
		{
			this._weaponStatusName[6],
			text3,
			playerParameter._wCapacity + playerParameter._wAddCapacity,
			text2,
			" ( ",
			playerParameter._wAddCapacity,
			" )"
		});
		// The weapon type picks a column of _weaponStatusSp: type 1 uses column 2, type 2 uses
		// column 1, and any other type uses column 0. The row is the language index.
		if (playerParameter._wType == 1)
		{
			this._weaponStatusLabels[7].text = this._weaponStatusName[7] + this._weaponStatusSp[config._language, 2];
		}
		else if (playerParameter._wType == 2)
		{
			this._weaponStatusLabels[7].text = this._weaponStatusName[7] + this._weaponStatusSp[config._language, 1];
		}
		else
		{
			this._weaponStatusLabels[7].text = this._weaponStatusName[7] + this._weaponStatusSp[config._language, 0];
		}
		// Homing flags are checked from the strongest down (special, full, half), so the first
		// flag at 1 or more wins. With no flag set, column 6 is used.
		if (playerParameter._wAddHomingSp >= 1)
		{
			this._weaponStatusLabels[8].text = this._weaponStatusName[8] + this._weaponStatusSp[config._language, 7];
		}
		else if (playerParameter._wAddHomingFull >= 1)
		{
			this._weaponStatusLabels[8].text = this._weaponStatusName[8] + this._weaponStatusSp[config._language, 5];
		}
		else if (playerParameter._wAddHomingHalf >= 1)
		{
			this._weaponStatusLabels[8].text = this._weaponStatusName[8] + this._weaponStatusSp[config._language, 4];
		}
		else
		{
			this._weaponStatusLabels[8].text = this._weaponStatusName[8] + this._weaponStatusSp[config._language, 6];
		}
		// Time is additive, base plus coefficient, not multiplied. It ranks normally across 2 to 6
		// seconds.
		num = playerParameter._wBaseTime + playerParameter._wTimeCoe;
		num2 = playerParameter._wBaseTime + playerParameter._wAddBaseTime + (playerParameter._wTimeCoe + playerParameter._wAddTimeCoe);
		if (num2 - num >= 0f)
		{
			text2 = "[00ccff]";
		}
		else
		{
			text2 = "[ff0000]";
		}
		text3 = this.getStatusRank(num2, 2f, 6f, false);
		this._weaponStatusLabels[9].text = this._weaponStatusName[9] + text3 + num2.ToString("f2") + "s" + text2 + " ( " + (num2 - num).ToString("f2") + "s )";
		// Bullet size scales with the power coefficient. The label shows the projected size and
		// its difference from the baseline at two decimals.
		num = playerParameter._wBaseBulletSize * (playerParameter._wPowCoe * 0.5f + 1f);
		num2 = (playerParameter._wBaseBulletSize + playerParameter._wAddBaseBulletSize) * ((playerParameter._wPowCoe + playerParameter._wAddPowCoe) * 0.3f + 1f);
		if (num2 - num >= 0f)
		{
			text2 = "[00ccff]";
		}
		else
		{
			text2 = "[ff0000]";
		}

		text3 = this.getStatusRank(num2, 0.8f, 3.5f, false);
		this._weaponStatusLabels[10].text = this._weaponStatusName[10] + text3 + num2.ToString("f2") + text2 + " ( " + (num2 - num).ToString("f2") + " )";
		// The bullet weight delta is stored in _wAddBulletWeight so the impact step below can add
		// it.
		num = playerParameter._wBaseBulletWeight * (playerParameter._wWeightCoe + 1f);
		num2 = (playerParameter._wBaseBulletWeight + playerParameter._wAddBaseBulletWeight) * (playerParameter._wWeightCoe + playerParameter._wAddWeightCoe + 1f);
		playerParameter._wAddBulletWeight = num2 - num;
		if (num2 - num >= 0f)
		{
			text2 = "[00ccff]";
		}
		else
		{
			text2 = "[ff0000]";
		}
		text3 = this.getStatusRank(num2, 6f, 40f, false);
		this._weaponStatusLabels[11].text = this._weaponStatusName[11] + text3 + num2.ToString("f2") + text2 + " ( " + (num2 - num).ToString("f2") + " )";
		// Impact is speed times bullet weight. The baseline uses the stored _wSpd and
		// _wBulletWeight, and the projection adds the deltas computed earlier in this method.
		num = playerParameter._wSpd * playerParameter._wBulletWeight;
		num2 = (playerParameter._wSpd + playerParameter._wAddSpd) * (playerParameter._wBulletWeight + playerParameter._wAddBulletWeight);
		if (num2 - num >= 0f)
		{
			text2 = "[00ccff]";
		}
		else
		{
			text2 = "[ff0000]";
		}
		text3 = this.getStatusRank(num2, 1200f, 5000f, false);
		this._weaponStatusLabels[12].text = this._weaponStatusName[12] + text3 + num2.ToString("f0") + text2 + " ( " + (num2 - num).ToString("f0") + " )";
		// Labels 13 to 16 show raw totals with no rank tag. Generation and cooling favor
		// increases, while usage and heat favor decreases.
		if (playerParameter._wAddGeneration >= 0f)
		{
			text2 = "[00ccff]";
		}
		else
		{
			text2 = "[ff0000]";
		}
		this._weaponStatusLabels[13].text = string.Concat(new object[]
		{
			this._weaponStatusName[13],
			playerParameter._wGeneration + playerParameter._wAddGeneration,
			text2,
			" ( ",
			playerParameter._wAddGeneration,
			" )"
		});
		if (playerParameter._wAddBaseCooling >= 0f)
		{
			text2 = "[00ccff]";
		}
		else
		{
			text2 = "[ff0000]";
		}
		this._weaponStatusLabels[14].text = string.Concat(new object[]
		{
			this._weaponStatusName[14],
			playerParameter._wBaseCooling + playerParameter._wAddBaseCooling,
			text2,
			" ( ",
			playerParameter._wAddBaseCooling,
			" )"
		});
		if (playerParameter._wAddUsage <= 0f)
		{
			text2 = "[00ccff]";
		}
		else
		{
			text2 = "[ff0000]";
		}
		this._weaponStatusLabels[15].text = string.Concat(new object[]
		{
			this._weaponStatusName[15],
			playerParameter._wUsage + playerParameter._wAddUsage,
			text2,
			" ( ",
			playerParameter._wAddUsage,
			" )"
		});
		if (playerParameter._wAddHeat <= 0f)
		{
			text2 = "[00ccff]";
		}
		else
		{
			text2 = "[ff0000]";
		}
		this._weaponStatusLabels[16].text = string.Concat(new object[]
		{
			this._weaponStatusName[16],
			playerParameter._wHeat + playerParameter._wAddHeat,
			text2,
			" ( ",
			playerParameter._wAddHeat,
			" )"
		});
		if (playerParameter._wAddFireUsage <= 0f)
		{
			text2 = "[00ccff]";
		}
		else
		{
			text2 = "[ff0000]";
		}
		this._weaponStatusLabels[17].text = this._weaponStatusName[17] + (playerParameter._wFireUsage + playerParameter._wAddFireUsage).ToString("f0") + text2 + " ( " + playerParameter._wAddFireUsage.ToString("f0") + " )";
		if (playerParameter._wAddFireHeat <= 0f)
		{
			text2 = "[00ccff]";
		}
		else
		{
			text2 = "[ff0000]";
		}
		this._weaponStatusLabels[18].text = this._weaponStatusName[18] + (playerParameter._wFireHeat + playerParameter._wAddFireHeat).ToString("f0") + text2 + " ( " + playerParameter._wAddFireHeat.ToString("f0") + " )";
		// These are recomputed without the 0.1 floor applied to the displayed values and are kept
		// on the instance for the next two stats.
		this._currentRecharge = (playerParameter._wFireUsage + playerParameter._wAddFireUsage) / (playerParameter._wGeneration + playerParameter._wAddGeneration - (playerParameter._wUsage + playerParameter._wAddUsage));
		this._currentCooling = (playerParameter._wFireHeat + playerParameter._wAddFireHeat) / (playerParameter._wBaseCooling + playerParameter._wAddBaseCooling - (playerParameter._wHeat + playerParameter._wAddHeat));
		// Divides power by the longer of the two cycle times, so the slower of cooling and
		// recharge limits the result. For example, 192 / max(0.8, 0.5) = 240.
		num = playerParameter._wPow / Mathf.Max(playerParameter._wCooling, playerParameter._wRecharge);
		num2 = (playerParameter._wPow + playerParameter._wAddPow) / Mathf.Max(this._currentCooling, this._currentRecharge);
		if (num2 - num >= 0f)
		{
			text2 = "[00ccff]";
		}
		else
		{
			text2 = "[ff0000]";
		}
		text3 = this.getStatusRank(num2, 500f, 3000f, false);
		this._weaponStatusLabels[19].text = this._weaponStatusName[19] + text3 + num2.ToString("f0") + text2 + " ( " + (num2 - num).ToString("f0") + " )";
		// Same ratio, but using only the cooling time.
		num = playerParameter._wPow / playerParameter._wCooling;
		num2 = (playerParameter._wPow + playerParameter._wAddPow) / this._currentCooling;
		if (num2 - num >= 0f)
		{
			text2 = "[00ccff]";
		}
		else
		{
			text2 = "[ff0000]";
		}
		text3 = this.getStatusRank(num2, 500f, 3000f, false);
		this._weaponStatusLabels[20].text = this._weaponStatusName[20] + text3 + num2.ToString("f0") + text2 + " ( " + (num2 - num).ToString("f0") + " )";
		// Starting by string requires the name to match the coroutine method on this component
		// exactly.
		base.StartCoroutine("moveBarsWep");
	}

	/// <summary>
	/// Clears every additive weapon stat so a later refresh compares against the unmodified weapon.
	/// The homing flags are instead seeded from the current _wHomingType, so the weapon's own
	/// homing still shows when no part adds one.
	/// </summary>
	private void initAddValuesWep()
	{
		playerParameter._wAddBaseCooling = 0f;
		playerParameter._wAddBaseTime = 0f;
		playerParameter._wAddBulletImpact = 0f;
		playerParameter._wAddBulletSize = 0f;
		playerParameter._wAddBulletWeight = 0f;
		playerParameter._wAddCapacity = 0f;
		playerParameter._wAddCooling = 0f;
		playerParameter._wAddFireHeat = 0f;
		playerParameter._wAddFireUsage = 0f;
		playerParameter._wAddGeneration = 0f;
		playerParameter._wAddHeat = 0f;
		playerParameter._wAddPowCoe = 0f;
		playerParameter._wAddRecharge = 0f;
		playerParameter._wAddShield = 0f;
		playerParameter._wAddSpdCoe = 0f;
		playerParameter._wAddTimeCoe = 0f;
		playerParameter._wAddUsage = 0f;
		playerParameter._wAddWeight = 0f;
		playerParameter._wAddWeightCoe = 0f;
		playerParameter._wAddPow = 0f;
		playerParameter._wAddBasePow = 0f;
		playerParameter._wAddSpd = 0f;
		playerParameter._wAddTime = 0f;
		playerParameter._wAddBaseBulletSize = 0f;
		playerParameter._wAddBaseSpd = 0f;
		playerParameter._wAddBaseBulletWeight = 0f;
		// Type 1 sets the half flag, type 2 sets the full flag and type 3 sets the special flag.
		// Any other type clears all three flags.
		if (playerParameter._wHomingType == 1)
		{
			playerParameter._wAddHomingHalf = 1;
			playerParameter._wAddHomingFull = 0;
			playerParameter._wAddHomingSp = 0;
		}
		else if (playerParameter._wHomingType == 2)
		{
			playerParameter._wAddHomingHalf = 0;
			playerParameter._wAddHomingFull = 1;
			playerParameter._wAddHomingSp = 0;
		}
		else if (playerParameter._wHomingType == 3)
		{
			playerParameter._wAddHomingHalf = 0;
			playerParameter._wAddHomingFull = 0;
			playerParameter._wAddHomingSp = 1;
		}
		else
		{
			playerParameter._wAddHomingHalf = 0;
			playerParameter._wAddHomingFull = 0;
			playerParameter._wAddHomingSp = 0;
		}
	}

	/// <summary>
	/// Starts showStatusDetail once per label, spaced 0.05s apart. The label it fades is chosen by
	/// _currentCondition inside showStatusDetail, not by the loop index.
	/// </summary>
	private IEnumerator moveBarsWep()
	{
		for (int i = 0; i < this._weaponStatusLabels.Length; i++)
		{
			base.StartCoroutine(this.showStatusDetail(true));
			yield return new WaitForSeconds(0.05f);
		}
		yield break;
	}

	/// <summary>
	/// Splits the span between _minVal and _maxVal into five equal steps and returns a colored NGUI
	/// letter tag ending in "[-] " plus a space. For example, for 850 to 14000 the step is 2630. A
	/// value of 9000 passes the check against 14000 − 5260 = 8740, so it gets B. Values beyond the
	/// far end of the range keep the default F.
	/// </summary>
	private string getStatusRank(float _val, float _minVal, float _maxVal, bool _inv)
	{
		string result = "[ff0033][F][-] ";
		float num = (_maxVal - _minVal) / 5f;
		if (!_inv)
		{
			if (_val >= _maxVal)
			{
				result = "[00ccff][S][-] ";
			}
			else if (_val >= _maxVal - num * 1f)
			{
				result = "[00ccff][A][-] ";
			}
			else if (_val >= _maxVal - num * 2f)
			{
				result = "[33ff00][B][-] ";
			}
			else if (_val >= _maxVal - num * 3f)
			{
				result = "[33ff00][C][-] ";
			}
			else if (_val >= _maxVal - num * 4f)
			{
				result = "[33ff00][D][-] ";
			}
			else if (_val >= _maxVal - num * 5f)
			{
				result = "[ff0033][E][-] ";
			}
		}
		else if (_val <= _minVal)
		{
			result = "[00ccff][S][-] ";
		}
		else if (_val <= _minVal + num * 1f)
		{
			result = "[00ccff][A][-] ";
		}
		else if (_val <= _minVal + num * 2f)
		{
			result = "[33ff00][B][-] ";
		}
		else if (_val <= _minVal + num * 3f)
		{
			result = "[33ff00][C][-] ";
		}
		else if (_val <= _minVal + num * 4f)
		{
			result = "[33ff00][D][-] ";
		}
		else if (_val <= _minVal + num * 5f)
		{
			result = "[ff0033][E][-] ";
		}
		return result;
	}

	/// <summary>
	/// A true argument resets the label's alpha tween to 0 and plays it forward. A false argument
	/// sets the alpha to 1 and plays the tween in reverse. The 0.2s wait ends the coroutine and
	/// delays nothing else.
	/// </summary>
	private IEnumerator showStatusDetail(bool sw)
	{
		if (sw)
		{
			this._weaponStatusLabels[this._currentCondition].GetComponent<TweenAlpha>().value = 0f;
			this._weaponStatusLabels[this._currentCondition].GetComponent<TweenAlpha>().PlayForward();
			yield return new WaitForSeconds(0.2f);
		}
		else
		{
			this._weaponStatusLabels[this._currentCondition].GetComponent<TweenAlpha>().value = 1f;
			this._weaponStatusLabels[this._currentCondition].GetComponent<TweenAlpha>().PlayReverse();
		}
		yield break;
	}

	/// <summary>
	/// Opens the name input prefilled with the main or sub machine name, chosen by
	/// _asmCurrentBuildingIsMain.
	/// </summary>
	public void showRenameBox()
	{
		this._machineNameInput.SetActive(true);
		if (commonVariables._asmCurrentBuildingIsMain)
		{
			this._machineNameInputLabel.text = playerParameter._machineNameMain;
			this._machineNameInputSc.value = playerParameter._machineNameMain;
		}
		else
		{
			this._machineNameInputLabel.text = playerParameter._machineNameSub;
			this._machineNameInputSc.value = playerParameter._machineNameSub;
		}
	}

	/// <summary>
	/// Commits the label text, not the input's value, to whichever machine is being built, and
	/// mirrors it into _machineNameTmp.
	/// </summary>
	public void submitNewName()
	{
		if (commonVariables._asmCurrentBuildingIsMain)
		{
			playerParameter._machineNameMain = this._machineNameInputLabel.text;
			this._machineNameTmp = playerParameter._machineNameMain;
		}
		else
		{
			playerParameter._machineNameSub = this._machineNameInputLabel.text;
			this._machineNameTmp = playerParameter._machineNameSub;
		}
		this._machineNameInput.SetActive(false);
		SoundManager.Instance.PlaySE(0);
	}

	public void refreshMachineName()
	{
		if (commonVariables._asmCurrentBuildingIsMain)
		{
			this._machineNameTmp = playerParameter._machineNameMain;
		}
		else
		{
			this._machineNameTmp = playerParameter._machineNameSub;
		}
	}

	public void showRenameBoxWep()
	{
		// An empty weapon name is replaced with "new weapon" before the box opens, so the input
		// never starts blank.
		if (playerParameter._wName == string.Empty)
		{
			playerParameter._wName = "new weapon";
		}
		this._wepNameInput.SetActive(true);
		this._wepNameInputLabel.text = playerParameter._wName;
		this._wepNameInputSc.value = playerParameter._wName;
	}

	public void submitNewNameWep()
	{
		playerParameter._wName = this._wepNameInputLabel.text;
		this._wepNameInput.SetActive(false);
		// After the name is stored, _machineDesign.svCurrently is called so it runs with the new
		// name already in playerParameter.
		this._machineDesign.svCurrently();
		SoundManager.Instance.PlaySE(0);
	}

	public void svExit()
	{
		// From place 4 and beyond the parts menu tween plays forward; otherwise the main menu
		// tween reverses. Either way, building is unfrozen.
		if (commonVariables._currentPlace >= 4)
		{
			this._partsMenuTw.PlayForward();
		}
		else
		{
			this._mainMenu.PlayReverse();
		}
		commonVariables._fleezeBuilding = false;
	}

	public void switchMainSub()
	{
		base.StartCoroutine(this.switchMainSubMachine());
	}

	/// <summary>
	/// Flips _asmCurrentBuildingIsMain before calling svCurrently, so that call sees the flag for
	/// the target machine. Switching to sub loads config._lastMachineSlot and switching to main
	/// loads slot 1. The scene name is then set and the "loading" scene is opened after short
	/// waits.
	/// </summary>
	private IEnumerator switchMainSubProcess()
	{
		commonVariables._isSaving = true;
		this._machineDesign._skipMachineSetAtFinishLoading = false;
		if (commonVariables._asmCurrentBuildingIsMain)
		{
			commonVariables._asmCurrentBuildingIsMain = false;
			this._machineDesign.svCurrently();
			yield return new WaitForSeconds(0.1f);
			playerParameter._currentLoadedMachineSlot = config._lastMachineSlot;
			commonVariables._loadSceneName = "machineDesign";
			yield return new WaitForSeconds(0.2f);
			UnityEngine.SceneManagement.SceneManager.LoadScene("loading");
		}
		else
		{
			commonVariables._asmCurrentBuildingIsMain = true;
			this._machineDesign.svCurrently();
			yield return new WaitForSeconds(0.1f);
			playerParameter._currentLoadedMachineSlot = 1;
			commonVariables._loadSceneName = "machineDesign";
			yield return new WaitForSeconds(0.2f);
			UnityEngine.SceneManagement.SceneManager.LoadScene("loading");
		}
		yield break;
	}

	/// <summary>
	/// The last two characters of the parts code hold the pose number, so "…07" gives pose 7. An
	/// "AL" suffix falls back to pose 1. int.Parse throws a FormatException on any other
	/// non-numeric suffix.
	/// </summary>
	public void getCurrentPose()
	{
		string partsCode = this._machineDesign._buildMachine._partsCode;
		string text = partsCode.Substring(partsCode.Length - 2);
		if (text != "AL")
		{
			// Passing false stops setPoseInner from saving, so the pose number is assigned
			// explicitly on the next line.
			this.setPoseInner(int.Parse(text), false);
			this._machinePoseNum = int.Parse(text);
		}
		else
		{
			this.setPoseInner(1, false);
			this._machinePoseNum = 1;
		}
	}

	/// <summary>
	/// Each setPoseNN is a parameterless callback that applies and records one fixed pose number.
	/// </summary>
	public void setPose01()
	{
		this.setPoseInner(1, true);
	}

	public void setPose02()
	{
		this.setPoseInner(2, true);
	}

	public void setPose03()
	{
		this.setPoseInner(3, true);
	}

	public void setPose04()
	{
		this.setPoseInner(4, true);
	}

	public void setPose05()
	{
		this.setPoseInner(5, true);
	}

	public void setPose06()
	{
		this.setPoseInner(6, true);
	}

	public void setPose07()
	{
		this.setPoseInner(7, true);
	}

	public void setPose08()
	{
		this.setPoseInner(8, true);
	}

	public void setPose09()
	{
		this.setPoseInner(9, true);
	}

	public void setPose10()
	{
		this.setPoseInner(10, true);
	}

	public void setPose11()
	{
		this.setPoseInner(11, true);
	}

	public void setPose12()
	{
		this.setPoseInner(12, true);
	}

	public void setPose13()
	{
		this.setPoseInner(13, true);
	}

	public void setPose14()
	{
		this.setPoseInner(14, true);
	}

	/// <summary>
	/// Ignored while a pose coroutine is already running, so a rapid second click neither changes
	/// _machinePoseNum nor starts an overlapping poseSet.
	/// </summary>
	private void setPoseInner(int _spn, bool _isSave)
	{
		if (!this._runningPose)
		{
			if (_isSave)
			{
				this._machinePoseNum = _spn;
			}
			base.StartCoroutine(this.poseSet(7, _spn));
		}
	}

	/// <summary>
	/// Writes the pose as two digits into the parts code. "ABC05" with pose 7 becomes "ABC07". A
	/// code ending in "EDAL" instead gets "01" plus the pose appended, so "xEDAL" with pose 3
	/// becomes "xEDAL0103". The result goes to the main or sub slot and to the built machine.
	/// </summary>
	public void savePose()
	{
		string text = this._machinePoseNum.ToString("d2");
		string partsCode = this._machineDesign._buildMachine._partsCode;
		if (partsCode.Substring(partsCode.Length - 4) != "EDAL")
		{
			partsCode = partsCode.Substring(0, partsCode.Length - 2) + text;
		}
		else
		{
			partsCode = partsCode + "01" + text;
		}
		if (commonVariables._asmCurrentBuildingIsMain)
		{
			playerParameter._partsCodeMain = partsCode;
		}
		else
		{
			playerParameter._partsCodeSub = partsCode;
		}
		this._machineDesign._buildMachine._partsCode = partsCode;
		if (!this._runningPose)
		{
			base.StartCoroutine(this.poseSet(0, 0));
		}
	}

	/// <summary>
	/// Hides the module limit alert, unfreezes building and plays the select cue.
	/// </summary>
	public void closeModuleLimitAlert()
	{
		this._moduleLimitAlertTw.PlayReverse();
		commonVariables._fleezeBuilding = false;
		this.selectSE();
	}

	/// <summary>
	/// Saves the last player machine before leaving, since the scene load discards this UI.
	/// </summary>
	public void moveMainmenu()
	{
		playerParameter.saveLastPlayerMachine();
		commonVariables._loadSceneName = "mainMenu";
		UnityEngine.SceneManagement.SceneManager.LoadScene("loading");
	}

	public void selectSE()
	{
		// Sound cue indices: select plays 3, decide plays 0, cancel plays 2 and large decide plays
		// 1.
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

	/// <summary>
	/// Looks up scene objects by hierarchy path and instantiates the garage items prefab from the
	/// core asset bundle. GameObject.Find returns null for a missing path, which makes the Animator
	/// lookup throw. The daiza's Animator is destroyed so it no longer drives that object.
	/// </summary>
	public void FindDaiza()
	{
		this._reflectionProbe = GameObject.Find("lights/Reflection Probe");
		this._garageItemsObj = Instantiate(ModPartManagment._coreBundle.LoadAsset<GameObject>("GarageItems"));
		this._garageItems = this._garageItemsObj.GetComponent<ModGarageItems>();
		this._daizaObject = GameObject.Find("daiza");
		UnityEngine.Object.Destroy(this._daizaObject.GetComponentInChildren<Animator>());
		this._ambientLights = GameObject.Find("lights/Directional light");
	}

	/// <summary>
	/// Cycles from 0 up to _itemNames.Length inclusive, so there are Length + 1 states. With 3
	/// names the sequence is 1, 2, 3, 0. Each label is the text returned by CycleGarageItems.
	/// </summary>
	public void CycleDaiza()
	{
		this._daizaState++;
		if (_daizaState > _garageItems._itemNames.Length)
			_daizaState = 0;
		this._daizaUILabel.text = _garageItems.CycleGarageItems(_daizaState);
	}

	/// <summary>
	/// Hides the help label only while a save is in progress; otherwise this call does nothing.
	/// </summary>
	public void HideHelpText()
	{
		if (commonVariables._isSaving)
			this._underHelpLabel.gameObject.SetActive(false);
	}

	/// <summary>
	/// Clones btn_ssrr as a template for the garage, floor and skybox buttons and wires their click
	/// callbacks. It then restacks the existing controls and adds two sliders cloned from
	/// btn_bloom. Because positions are read from objects this method also moves, the statement
	/// order fixes the layout.
	/// </summary>
	public void EditCameraSettings()
	{
		GameObject referPos1 = GameObject.Find("UI Root/currentCamSetting/Container/btn_bloom");
		GameObject pov = GameObject.Find("UI Root/currentCamSetting/Container/btn_ssrr");
		// Lifts the template to bloom's row before bloom is moved, so the clones below are offset
		// from that row by 45 and 90.
		pov.transform.localPosition = new Vector3(pov.transform.localPosition.x, referPos1.transform.localPosition.y);
		// Garage button
		this._daizaButtonObj = Instantiate(pov, GameObject.Find("UI Root/currentCamSetting/Container").transform);
		_daizaButtonObj.transform.localPosition = new Vector3(_daizaButtonObj.transform.localPosition.x,_daizaButtonObj.transform.localPosition.y - 45f,_daizaButtonObj.transform.localPosition.z);
        _daizaButtonObj.name = "btn_garage";
        this._daizaUILabel = _daizaButtonObj.transform.Find("Label").GetComponentInChildren<UILabel>();
		this._daizaUILabel.text = "Rings";
		this._daizaTitle = _daizaButtonObj.transform.Find("title").GetComponentInChildren<UILabel>();
		this._daizaTitle.text = "Garage";
		this._daizaButton = _daizaButtonObj.GetComponent<UIButton>();
		EventDelegate.Set(this._daizaButton.onClick, new EventDelegate.Callback(CycleDaiza));
		this._floorButtonObj = Instantiate(pov, GameObject.Find("UI Root/currentCamSetting/Container").transform);
		_floorButtonObj.transform.localPosition = new Vector3(_floorButtonObj.transform.localPosition.x, _floorButtonObj.transform.localPosition.y - 90f, _floorButtonObj.transform.localPosition.z);
		_floorButtonObj.name = "btn_floor";
		this._floorUILabel = _floorButtonObj.transform.Find("Label").GetComponentInChildren<UILabel>();
		this._floorUILabel.text = "Hex";
		this._floorTitle = _floorButtonObj.transform.Find("title").GetComponentInChildren<UILabel>();
		this._floorTitle.text = "Floor";
		this._floorButton = _floorButtonObj.GetComponent<UIButton>();
		EventDelegate.Set(this._floorButton.onClick, new EventDelegate.Callback(CycleFloor));
		// SKYBOX SETTINGS
		GameObject referPos2 = GameObject.Find("UI Root/currentCamSetting/Container/btn_dof");
		// The skybox button takes btn_dof's position before btn_dof is pushed down 62 below.
		Transform skyboxPos = referPos2.transform;
		this._skyboxButtonObj = Instantiate(pov, GameObject.Find("UI Root/currentCamSetting/Container").transform);
		_skyboxButtonObj.transform.localPosition = skyboxPos.localPosition;
		_skyboxButtonObj.name = "btn_skybox";
		this._skyboxUILabel = _skyboxButtonObj.transform.Find("Label").GetComponentInChildren<UILabel>();
		this._skyboxUILabel.text = "Original";
		this._skyboxTitle = _skyboxButtonObj.transform.Find("title").GetComponentInChildren<UILabel>();
		this._skyboxTitle.text = "Skybox";
		this._skyboxButton = _skyboxButtonObj.GetComponent<UIButton>();
		EventDelegate.Set(this._skyboxButton.onClick, new EventDelegate.Callback(CycleSkybox));
		// GENERAL GARAGE STUFF
		referPos2.transform.localPosition = new Vector3(referPos2.transform.localPosition.x, referPos2.transform.localPosition.y - 62f);
		GameObject DOF2 = GameObject.Find("UI Root/currentCamSetting/Container/btn_dof_vol");
		DOF2.transform.localPosition = new Vector3(DOF2.transform.localPosition.x, DOF2.transform.localPosition.y - 62f);
		GameObject gLight1 = GameObject.Find("UI Root/currentCamSetting/Container/btn_light");
		gLight1.SetActive(false);
		GameObject referPos = GameObject.Find("UI Root/currentCamSetting/Container/btn_agl");
		// btn_agl moves up 10, and the next controls stack beneath it at 40-unit intervals. The
		// light button is hidden so it takes no slot.
		referPos.transform.localPosition = new Vector3(referPos.transform.localPosition.x, referPos.transform.localPosition.y + 10f);
		GameObject pov2 = GameObject.Find("UI Root/currentCamSetting/Container/btn_pov");
		pov2.transform.localPosition = new Vector3(referPos.transform.localPosition.x, referPos.transform.localPosition.y - 40f);
		GameObject brightness = GameObject.Find("UI Root/currentCamSetting/Container/btn_brightness");
		brightness.transform.localPosition = new Vector3(referPos.transform.localPosition.x, referPos.transform.localPosition.y - 80f);
		GameObject contrast = GameObject.Find("UI Root/currentCamSetting/Container/btn_contrast");
		contrast.transform.localPosition = new Vector3(referPos.transform.localPosition.x, referPos.transform.localPosition.y - 120f);
		GameObject bloom = GameObject.Find("UI Root/currentCamSetting/Container/btn_bloom");
		bloom.transform.localPosition = new Vector3(referPos.transform.localPosition.x, referPos.transform.localPosition.y - 160f);
		GameObject skyboxRot = Instantiate(GameObject.Find("UI Root/currentCamSetting/Container/btn_bloom"), GameObject.Find("UI Root/currentCamSetting/Container").transform);
		skyboxRot.transform.localPosition = new Vector3(referPos.transform.localPosition.x, referPos.transform.localPosition.y - 200f);
		skyboxRot.name = "btn_skyRotation";
		// The UILocalize on the clone is removed so it cannot replace the hardcoded label text.
		UnityEngine.Object.Destroy(skyboxRot.GetComponentInChildren<UILocalize>());
		skyboxRot.GetComponentInChildren<UILabel>().text = "Sky Rotation";
		this._skyRotation = skyboxRot.GetComponentInChildren<UISlider>();
		this._skyRotation.value = 0f;
		EventDelegate.Set(this._skyRotation.onChange, new EventDelegate.Callback(camSettingsSkyboxRotation));
		GameObject floorHeight = Instantiate(GameObject.Find("UI Root/currentCamSetting/Container/btn_bloom"),GameObject.Find("UI Root/currentCamSetting/Container").transform);
		floorHeight.transform.localPosition = new Vector3(pov.transform.localPosition.x - 360f,pov.transform.localPosition.y - 135f);
		floorHeight.name = "btn_floorHeight";
		UnityEngine.Object.Destroy(floorHeight.GetComponentInChildren<UILocalize>());
		floorHeight.GetComponentInChildren<UILabel>().text = "Floor Height";
		this._floorHeight = floorHeight.GetComponentInChildren<UISlider>();
		// The floor height slider starts at the midpoint of its 0 to 1 range, while the sky
		// rotation slider starts at 0.
		_floorHeight.value = 0.5f;
		EventDelegate.Set(this._floorHeight.onChange, new EventDelegate.Callback(camSettingsFloorHeight));
		// The camera value checker is created, then its text is cleared so no stale value shows.
		this.createValueCheckerCam();
		this._valueCheckerVar = string.Empty;
		this._valueCheckerLabelCam.text = string.Empty;
	}

	/// <summary>
	/// Locks condition changes, forces _currentCondition to 7 and starts setMovingCondition.
	/// </summary>
	public void animationCheckJkr()
	{
		this._conditionChangeLock = true;
		this._currentCondition = 7;
		base.StartCoroutine(this.setMovingCondition());
	}
}
