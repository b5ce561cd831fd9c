/*
 * Fills the machine builder's status panel with NGUI label text, and for the JKR feature adds an
 * extra button cloned from the brake button. Both refresh methods read raw values from
 * playerParameter and turn thrust, weight, forces and generator output into log-scaled ratings.
 * They clamp those ratings, soften them above set thresholds and write them back into
 * playerParameter, then build colored labels with a rank prefix from getStatusRank. The assemble
 * variant repeats each formula with the _add values folded in and shows the difference in
 * parentheses. Each refresh ends by starting moveBarsModded, which refreshes every label and
 * restarts every bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class machineBuilderUI : MonoBehaviour
{
    /// <summary>
    /// Does nothing unless JKRunlocked is set. The new button is a copy of btn_brk parented to the
    /// same container, so it starts with the brake button's look, label and children.
    /// </summary>
    public void AnimationButtonJKR()
    {
        if (JKRunlocked)
        {
            // Instantiate copies the whole brake button hierarchy, which is why the Label and
            // "enabled (5)" children can be looked up on the copy below.
            GameObject obj = (GameObject)Instantiate(GameObject.Find("UI Root/currentCondition/Container/btn_brk"), GameObject.Find("UI Root/currentCondition/Container").transform);
            // Shifts the copy 152 units along the local x axis from the brake button, leaving y
            // and z as they are.
            obj.transform.localPosition = new Vector3(obj.transform.localPosition.x + 152, obj.transform.localPosition.y, obj.transform.localPosition.z);
            obj.name = "btn_jkr";
            // The UILocalize component is removed before the text is set, so localization cannot
            // replace the fixed "JKR" text on the copy.
            Destroy(obj.transform.Find("Label").GetComponentInChildren<UILocalize>());
            obj.transform.Find("Label").GetComponentInChildren<UILabel>().text = "JKR";
            obj.transform.Find("Label").GetComponentInChildren<UILabel>().color = Color.red;
            var clickDelegates = obj.GetComponent<UIButton>().onClick;
            // EventDelegate.Set replaces the onClick list copied from the brake button, so the
            // clone calls animationCheckJkr instead of the brake handler.
            EventDelegate.Set(clickDelegates, new EventDelegate.Callback(animationCheckJkr));
            // Keeps the copy's "enabled (5)" child in _JKRAnimEnabledMarker so the JKR on-state
            // marker can be reached later.
            _JKRAnimEnabledMarker = obj.transform.Find("enabled (5)").gameObject;
        }
    }

    /// <summary>
    /// Rebuilds every status label from the current playerParameter values without the _add deltas,
    /// storing derived ratings back into playerParameter as it goes. Label slots and
    /// _machineStatusName entries do not share indices (label 3 uses name 2, label 7 uses name 6),
    /// so keep each pair together when editing.
    /// </summary>
    public void refreshRightUnderStatusModded()
    {
        // initAddValues runs before any value is read.
        initAddValues();

        // Language 0 selects the Japanese name table; any other value uses the English one.
        if (config._language == 0)
        {
            _machineStatusName = _machineStatusNameJP;
        }
        else
        {
            _machineStatusName = _machineStatusNameEN;
        }

        var returnStatus = string.Empty;
        // Total weight includes both weapon weights; this sum feeds every weight-based formula
        // below.
        var currentWeight = playerParameter._currentWeight + playerParameter._wWeightL + playerParameter._wWeightR;
        // speedStatus is used only by the recharge formula; when total weight equals _maxWeight it
        // is exactly 1, whose log10 is 0.
        var speedStatus = 2f - (currentWeight / playerParameter._maxWeight);

        // The last getStatusRank argument is true only for the weight, consumption and time rows
        // in this method.
        returnStatus = getStatusRank(playerParameter._maxHealth, 6000, 40000, false);
        _machineStatusLabels[0].text = _machineStatusName[0] + returnStatus + playerParameter._maxHealth;

        string weightcolor = string.Empty;
        // Weight at 20000 or more is tinted red, 15000 to 19999 orange, and lower weights keep the
        // default color; the trailing "[-]" ends the tint.
        if (currentWeight >= 20000)
        {
            weightcolor = "[ff0000]";
        }
        else if (currentWeight >= 15000)
        {
            weightcolor = "[ffbb00]";
        }

        returnStatus = getStatusRank(currentWeight, 8500, 20000, true);
        _machineStatusLabels[1].text = _machineStatusName[1] + returnStatus + weightcolor + currentWeight + " / " + playerParameter._maxWeight + "[-]";

        // Max speed grows with the log of thrust per weight. Example: thrust 20000 and weight
        // 10000 give 6000/20000*1200 = 360, log10 about 2.556, times 250 rounds to 639.
        float tempStatusValue = Mathf.RoundToInt(Mathf.Log10(playerParameter._thrust * 0.3f / (currentWeight * 2f) * 1200f) * 250f);
        // The floor of 10 keeps very heavy or underpowered builds from showing a tiny or negative
        // speed.
        if (tempStatusValue < 10f)
        {
            tempStatusValue = 10f;
        }

        // Two softening steps halve the part above 180 and then the part above 250. Continuing the
        // example, 639 becomes 180 + 459*0.5 = 409.5, then 250 + 159.5*0.5 = 329.75.
        if (tempStatusValue > 180)
        {
            tempStatusValue = 180 + (tempStatusValue - 180) * 0.5f;
        }

        if (tempStatusValue > 250)
        {
            tempStatusValue = 250 + (tempStatusValue - 250) * 0.5f;
        }

        // The softened value is stored as _maxSpeed, so refreshing the panel also changes the
        // stored rating.
        playerParameter._maxSpeed = tempStatusValue;
        returnStatus = getStatusRank(tempStatusValue, 50, 240, false);
        _machineStatusLabels[3].text = _machineStatusName[2] + returnStatus + (tempStatusValue).ToString("f1");

        // Only the first term is rounded; the weight log and weight penalty keep their fractions.
        // Example: thrust 20000 and weight 10000 give log10(180)*200/10000*9000 rounding to 406,
        // plus 28, minus 7, for 427, which the softening below turns into 120 + 307*0.5 = 273.5.
        tempStatusValue = Mathf.RoundToInt(Mathf.Log10(playerParameter._thrust * 90 / currentWeight) * 200 / currentWeight * 9000) + (Mathf.Log10(currentWeight) * 7) - (currentWeight * 0.0007f);

        // Acceleration has a floor of 20 and halves everything above 120.
        if (tempStatusValue < 20f)
        {
            tempStatusValue = 20f;
        }

        if (tempStatusValue > 120)
        {
            tempStatusValue = 120 + (tempStatusValue - 120) * 0.5f;
        }

        playerParameter._acceleration = tempStatusValue;
        returnStatus = getStatusRank(tempStatusValue, 30, 180, false);
        _machineStatusLabels[4].text = _machineStatusName[3] + returnStatus + (tempStatusValue).ToString("f1");

        // Rounding the ×215 log and dividing by 100 leaves two decimals. Example: cornering force
        // 10000 and weight 10000 give 60 inside the log, and 1.778*215 rounds to 382, shown as
        // 3.82.
        tempStatusValue = Mathf.RoundToInt(Mathf.Log10(playerParameter._corneringForce * 0.1f / (currentWeight * 2f) * 1200f) * 215f) / 100f;
        // Cornering has only a lower bound; no softening applies above a threshold.
        if (tempStatusValue < 0)
        {
            tempStatusValue = 0;
        }

        playerParameter._cornerring = tempStatusValue;
        returnStatus = getStatusRank(tempStatusValue, 0.5f, 1.7f, false);
        _machineStatusLabels[5].text = _machineStatusName[4] + returnStatus + (tempStatusValue).ToString();

        returnStatus = getStatusRank(playerParameter._maxEnergy, 200, 800, false);
        // Recharge adds a weight term and a generator term; a generator of 19 contributes 0 and
        // one of 190 contributes 145. With weight equal to max weight and a generator of 190 the
        // result is 145, under the 150 softening point.
        tempStatusValue = Mathf.Log10(speedStatus) * 300f + Mathf.Log10(playerParameter._defaultGenerator / 19.0f) * 145f;

        // The excess over 150 is halved, and any negative result is raised to 0.
        if (tempStatusValue > 150)
        {
            tempStatusValue = 150 + (tempStatusValue - 150) * 0.5f;
        }

        if (tempStatusValue < 0)
        {
            tempStatusValue = 0;
        }

        playerParameter._energyRecharge = tempStatusValue;
        returnStatus = getStatusRank(tempStatusValue, 30, 175, false);
        _machineStatusLabels[7].text = _machineStatusName[6] + returnStatus + (tempStatusValue).ToString("f2");

        // Boost acceleration is the log of boost force shifted down by 1.4 and scaled by 280,
        // minus 0.0027 per weight unit. Example: boost force 2000 and weight 10000 give (2.477 -
        // 1.4)*280 - 27, rounding to 275, which the rule below turns into 200 + 75*0.7 = 252.5.
        tempStatusValue = Mathf.RoundToInt(((Mathf.Log10(playerParameter._boostForce * 0.15f)) - 1.4f) * 280f - (currentWeight * 0.0027f));

        if (tempStatusValue < 0)
        {
            tempStatusValue = 0;
        }

        // Boost acceleration keeps 70 percent of the excess above 200, a softer cut than the
        // halving used for the other rows.
        if (tempStatusValue > 200)
        {
            tempStatusValue = 200 + (tempStatusValue - 200) * 0.7f;
        }

        playerParameter._boostAccel = tempStatusValue;
        returnStatus = getStatusRank(tempStatusValue, 60, 200, false);
        _machineStatusLabels[8].text = _machineStatusName[7] + returnStatus + tempStatusValue;

        // Consumption is linear in boost force: 2000 gives 580 + 35 = 615.
        tempStatusValue = Mathf.RoundToInt(playerParameter._boostForce * 0.29f) + 35;

        playerParameter._boostConsume = tempStatusValue;
        returnStatus = getStatusRank(tempStatusValue, 70, 520, true);
        // The consumption row shows the consumption followed by the raw boost force it came from.
        _machineStatusLabels[9].text = ModLocalization.LocalizationEditor(36) + returnStatus + tempStatusValue + " / " + playerParameter._boostForce;

        // Weapon weights are shown without decimals, left then right.
        _machineStatusLabels[11].text = _machineStatusName[9] + playerParameter._wWeightL.ToString("f0") + "(L) " + playerParameter._wWeightR.ToString("f0") + "(R)";

        // Lockon range
        returnStatus = getStatusRank(playerParameter._lockonRange, 150, 800, false);
        // Only the displayed value is capped at config._maxLockrange; playerParameter._lockonRange
        // itself is left as is.
        if (playerParameter._lockonRange > config._maxLockrange)
        {
            _machineStatusLabels[12].text = _machineStatusName[10] + returnStatus + config._maxLockrange;
        }
        else
        {
            _machineStatusLabels[12].text = _machineStatusName[10] + returnStatus + playerParameter._lockonRange;
        }

        // Lock time is inversely proportional to processing speed: a speed of 100 gives 1.00s.
        tempStatusValue = 100.0f / playerParameter._processingSpeed;
        returnStatus = getStatusRank(tempStatusValue, 0.5f, 2.0f, true);
        _machineStatusLabels[13].text = _machineStatusName[11] + returnStatus + tempStatusValue.ToString("f2") + "s";

        // Side boost acceleration uses three times the weight and a ×750 scale. Example: side
        // boost force 3000 and weight 10000 give 300/30000*1500 = 15, log10 about 1.176, times 750
        // rounds to 882.
        tempStatusValue = Mathf.RoundToInt(Mathf.Log10(playerParameter._sideBoostForce * 0.1f / (currentWeight * 3f) * 1500f) * 750f);

        if (tempStatusValue < 0)
        {
            tempStatusValue = 0;
        }

        playerParameter._sideBoostAccel = tempStatusValue;
        returnStatus = getStatusRank(tempStatusValue, 10, 300, false);
        _machineStatusLabels[14].text = _machineStatusName[12] + returnStatus + tempStatusValue;

        // Side boost consumption is one tenth of the side boost force, rounded: 3000 gives 300.
        tempStatusValue = Mathf.RoundToInt(playerParameter._sideBoostForce * 0.1f);
        returnStatus = getStatusRank(tempStatusValue, 35, 140, true);
        playerParameter._sideBoostConsume = tempStatusValue;
        _machineStatusLabels[15].text = ModLocalization.LocalizationEditor(37) + returnStatus + tempStatusValue + " / " + playerParameter._sideBoostForce;

        //Weapon refresh rate
        tempStatusValue = 750.0f / playerParameter._processingSpeed;
        // Weapon refresh follows the same inverse rule with 750: a processing speed of 100 gives
        // 7.5s.
        returnStatus = getStatusRank(tempStatusValue, 3.5f, 14, true);
        _machineStatusLabels[17].text = _machineStatusName[14] + returnStatus + tempStatusValue.ToString("f1") + "s";

        // The thrust and cornering force rows show the raw inputs with no rank.
        _machineStatusLabels[18].text = _machineStatusName[16] + playerParameter._thrust.ToString(); ;
        _machineStatusLabels[19].text = _machineStatusName[17] + playerParameter._corneringForce.ToString(); ;
        _machineStatusLabels[10].text = AssistSystemLabel();
        _machineStatusLabels[16].text = SpecialSystemLabel();
        _machineStatusLabels[20].text = _machineStatusName[20] + playerParameter._defaultGenerator.ToString();
        // Speed Distribute
        _machineStatusLabels[2].text = ModStatusCalc.SpeedStatusDisplay();

        // The energy row appends ModStatusCalc._BoostTimeLabel and _RefillTime as they stand when
        // this line runs.
        returnStatus = getStatusRank(playerParameter._maxEnergy, 200, 800, false);
        _machineStatusLabels[6].text = _machineStatusName[5] + returnStatus + playerParameter._maxEnergy + " [" + ModStatusCalc._BoostTimeLabel + " / " + ModStatusCalc._RefillTime + "]";

        // Unity runs a started coroutine up to its first yield at once, and moveBarsModded reaches
        // none before yield break, so all label and bar updates finish inside this call.
        StartCoroutine("moveBarsModded");
    }

    /// <summary>
    /// Shows the same rows as refreshRightUnderStatusModded, but computes each value twice, from
    /// the base inputs and from the inputs plus their _add parts. Each label shows the combined
    /// value with the difference in parentheses. Cyan marks a favorable difference and red an
    /// unfavorable one: a rise for most rows, a drop for consumption and time rows. Unlike the
    /// plain refresh, it does not call initAddValues first.
    /// </summary>
    public void refreshRightUnderStatusAssembleModded()
    {
        if (config._language == 0)
        {
            _machineStatusName = _machineStatusNameJP;
        }
        else
        {
            _machineStatusName = _machineStatusNameEN;
        }

        var returnStatus = string.Empty;
        var addColor = string.Empty;
        var currentWeight = playerParameter._currentWeight + playerParameter._wWeightL + playerParameter._wWeightR;
        var speedStatus = 2f - (currentWeight / playerParameter._maxWeight);
        // speedStatusAA repeats the speedStatus ratio with added weight and added max weight, for
        // the combined recharge value.
        var speedStatusAA = 2f - ((currentWeight + playerParameter._addCurrentWeight) / (playerParameter._maxWeight + playerParameter._addMaxWeight));

        returnStatus = getStatusRank((playerParameter._maxHealth + playerParameter._addMaxHealth), 6000, 40000, false);
        // A zero difference counts as favorable and is shown in cyan.
        if (playerParameter._addMaxHealth >= 0)
        {
            addColor = "[00ccff]";
        }
        else
        {
            addColor = "[ff0000]";
        }
        _machineStatusLabels[0].text = _machineStatusName[0] + returnStatus + (playerParameter._maxHealth + playerParameter._addMaxHealth) + addColor + " ( " + playerParameter._addMaxHealth + " )";

        addColor = string.Empty;
        // The weight tint thresholds apply to the combined weight; the parentheses here show base
        // weight and base max weight rather than a difference.
        if ((currentWeight + playerParameter._addCurrentWeight) >= 20000)
        {
            addColor = "[ff0000]";
        }
        else if ((currentWeight + playerParameter._addCurrentWeight) >= 15000)
        {
            addColor = "[ffbb00]";
        }

        returnStatus = getStatusRank((currentWeight + playerParameter._addCurrentWeight), 8500, 20000, true);
        _machineStatusLabels[1].text = _machineStatusName[1] + returnStatus + addColor + (currentWeight + playerParameter._addCurrentWeight) + " / " + (playerParameter._maxWeight + playerParameter._addMaxWeight) + " ( " + currentWeight + " / " + playerParameter._maxWeight + " )";

        // Max Speed
        float tempStatusValue = Mathf.RoundToInt(Mathf.Log10(playerParameter._thrust * 0.3f / (currentWeight * 2f) * 1200f) * 250f);
        // The combined max speed passes through the same floor and softening steps as the base
        // value, in its own branches, so the two numbers stay comparable.
        float tempAddStatusValue = Mathf.RoundToInt(Mathf.Log10((playerParameter._thrust + playerParameter._addThrust) * 0.3f / ((currentWeight + playerParameter._addCurrentWeight) * 2f) * 1200f) * 250f);
        if (tempStatusValue < 10f)
        {
            tempStatusValue = 10f;
        }

        if (tempAddStatusValue < 10f)
        {
            tempAddStatusValue = 10f;
        }

        if (tempStatusValue > 180)
        {
            tempStatusValue = 180 + (tempStatusValue - 180) * 0.5f;
        }

        if (tempStatusValue > 250)
        {
            tempStatusValue = 250 + (tempStatusValue - 250) * 0.5f;
        }

        if (tempAddStatusValue > 180)
        {
            tempAddStatusValue = 180 + (tempAddStatusValue - 180) * 0.5f;
        }

        if (tempAddStatusValue > 250)
        {
            tempAddStatusValue = 250 + (tempAddStatusValue - 250) * 0.5f;
        }

        playerParameter._maxSpeed = tempStatusValue;
        // _addMaxSpeed is the difference of softened values, not raw ones, so base plus
        // _addMaxSpeed equals the combined speed shown on the label.
        playerParameter._addMaxSpeed = tempAddStatusValue - tempStatusValue;

        returnStatus = getStatusRank(tempAddStatusValue, 50, 240, false);
        if ((playerParameter._addMaxSpeed) >= 0)
        {
            addColor = "[00ccff]";
        }
        else
        {
            addColor = "[ff0000]";
        }

        _machineStatusLabels[3].text = _machineStatusName[2] + returnStatus + (playerParameter._maxSpeed + playerParameter._addMaxSpeed).ToString("f1") + addColor + " ( " + (playerParameter._addMaxSpeed).ToString("f1") + " )";

        // Acceleration
        tempStatusValue = Mathf.RoundToInt(Mathf.Log10(playerParameter._thrust * 90 / currentWeight) * 200 / currentWeight * 9000) + (Mathf.Log10(currentWeight) * 7) - (currentWeight * 0.0007f);
        // Combined weight replaces base weight in every term of the acceleration formula,
        // including the log and the penalty.
        tempAddStatusValue = Mathf.RoundToInt(Mathf.Log10((playerParameter._thrust + playerParameter._addThrust) * 90 / (currentWeight + playerParameter._addCurrentWeight)) * 200 / (currentWeight + playerParameter._addCurrentWeight) * 9000) + (Mathf.Log10(currentWeight + playerParameter._addCurrentWeight) * 7) - ((currentWeight + playerParameter._addCurrentWeight) * 0.0007f);
        if (tempStatusValue < 20f)
        {
            tempStatusValue = 20f;
        }

        if (tempStatusValue > 120)
        {
            tempStatusValue = 120 + (tempStatusValue - 120) * 0.5f;
        }

        if (tempAddStatusValue < 20f)
        {
            tempAddStatusValue = 20f;
        }

        if (tempAddStatusValue > 120)
        {
            tempAddStatusValue = 120 + (tempAddStatusValue - 120) * 0.5f;
        }

        playerParameter._acceleration = tempStatusValue;
        playerParameter._addAcceleration = tempAddStatusValue - tempStatusValue;

        returnStatus = getStatusRank(tempAddStatusValue, 30, 180, false);
        // The sign test uses clamped values; if both sides sit at the floor of 20, the difference
        // is 0 and shows cyan.
        if ((tempAddStatusValue - tempStatusValue) >= 0)
        {
            addColor = "[00ccff]";
        }
        else
        {
            addColor = "[ff0000]";
        }

        _machineStatusLabels[4].text = _machineStatusName[3] + returnStatus + (tempAddStatusValue).ToString("f1") + addColor + " ( " + (tempAddStatusValue - tempStatusValue).ToString("f1") + " )";

        // Cornering
        tempStatusValue = Mathf.RoundToInt(Mathf.Log10(playerParameter._corneringForce * 0.1f / (currentWeight * 2f) * 1200f) * 215f) / 100f;
        // The combined cornering uses _addCorneringForce and added weight, with the same ×215
        // rounding to two decimals.
        tempAddStatusValue = Mathf.RoundToInt(Mathf.Log10((playerParameter._corneringForce + playerParameter._addCorneringForce) * 0.1f / ((currentWeight + playerParameter._addCurrentWeight) * 2f) * 1200f) * 215f) / 100f;
        if (tempStatusValue < 0)
        {
            tempStatusValue = 0;
        }

        if (tempAddStatusValue < 0)
        {
            tempAddStatusValue = 0;
        }

        playerParameter._cornerring = tempStatusValue;
        // The difference is rounded to two decimals again before storing, so subtracting two
        // two-decimal floats does not add stray digits to the label.
        playerParameter._addCornerring = Mathf.RoundToInt((tempAddStatusValue - tempStatusValue) * 100) / 100f;
        returnStatus = getStatusRank(tempAddStatusValue, 0.5f, 1.7f, false);
        if ((tempAddStatusValue - tempStatusValue) >= 0)
        {
            addColor = "[00ccff]";
        }
        else
        {
            addColor = "[ff0000]";
        }

        _machineStatusLabels[5].text = _machineStatusName[4] + returnStatus + tempAddStatusValue + addColor + " ( " + playerParameter._addCornerring + " )";

        // Recharge rate
        tempStatusValue = Mathf.Log10(speedStatus) * 300f + Mathf.Log10(playerParameter._defaultGenerator / 19.0f) * 145f;
        // The combined recharge uses speedStatusAA and the generator plus _addDefaultGenerator.
        tempAddStatusValue = Mathf.Log10(speedStatusAA) * 300f + Mathf.Log10((playerParameter._defaultGenerator + playerParameter._addDefaultGenerator) / 19.0f) * 145f;
        if (tempStatusValue > 150)
        {
            tempStatusValue = 150 + (tempStatusValue - 150) * 0.5f;
        }

        if (tempStatusValue < 0)
        {
            tempStatusValue = 0;
        }

        if (tempAddStatusValue > 150)
        {
            tempAddStatusValue = 150 + (tempAddStatusValue - 150) * 0.5f;
        }

        if (tempAddStatusValue < 0)
        {
            tempAddStatusValue = 0;
        }

        playerParameter._energyRecharge = tempStatusValue;
        playerParameter._addEnergyRecharge = tempAddStatusValue - tempStatusValue;

        returnStatus = getStatusRank(tempAddStatusValue, 30, 175, false);
        if ((tempAddStatusValue - tempStatusValue) >= 0)
        {
            addColor = "[00ccff]";
        }
        else
        {
            addColor = "[ff0000]";
        }

        _machineStatusLabels[7].text = _machineStatusName[6] + returnStatus + (tempAddStatusValue).ToString("f2") + addColor + " ( " + (tempAddStatusValue - tempStatusValue).ToString("f2") + " )";

        // Boost ACCEL
        tempStatusValue = Mathf.RoundToInt(((Mathf.Log10(playerParameter._boostForce * 0.15f)) - 1.4f) * 280f - (currentWeight * 0.0027f));
        // Combined boost acceleration; each side gets the 0.7 softening above 200 on its own.
        tempAddStatusValue = Mathf.RoundToInt(((Mathf.Log10((playerParameter._boostForce + playerParameter._addBoostForce) * 0.15f)) - 1.4f) * 280f - ((currentWeight + playerParameter._addCurrentWeight) * 0.0027f));
        if (tempStatusValue < 0)
        {
            tempStatusValue = 0;
        }

        if (tempStatusValue > 200)
        {
            tempStatusValue = 200 + (tempStatusValue - 200) * 0.7f;
        }

        if (tempAddStatusValue < 0)
        {
            tempAddStatusValue = 0;
        }

        if (tempAddStatusValue > 200)
        {
            tempAddStatusValue = 200 + (tempAddStatusValue - 200) * 0.7f;
        }

        playerParameter._boostAccel = tempStatusValue;
        playerParameter._addBoostAccel = tempAddStatusValue - tempStatusValue;
        returnStatus = getStatusRank(tempAddStatusValue, 60, 200, false);
        if ((tempAddStatusValue - tempStatusValue) >= 0)
        {
            addColor = "[00ccff]";
        }
        else
        {
            addColor = "[ff0000]";
        }

        _machineStatusLabels[8].text = _machineStatusName[7] + returnStatus + (tempAddStatusValue) + addColor + " ( " + (tempAddStatusValue - tempStatusValue) + " )";

        // Boost Consume
        tempStatusValue = Mathf.RoundToInt((playerParameter._boostForce) * 0.29f) + 35;
        // For consumption a drop is favorable, so the test below is reversed: a zero or negative
        // difference is cyan.
        tempAddStatusValue = Mathf.RoundToInt((playerParameter._boostForce + playerParameter._addBoostForce) * 0.29f) + 35;
        playerParameter._boostConsume = tempStatusValue;
        playerParameter._addBoostConsume = tempAddStatusValue - tempStatusValue;
        returnStatus = getStatusRank(tempAddStatusValue, 70, 520, true);
        var signColor = string.Empty;
        if ((tempAddStatusValue - tempStatusValue) <= 0)
        {
            addColor = "[00ccff]";
        }
        else
        {
            addColor = "[ff0000]";
        }

        // signColor tints the boost force difference separately, cyan when the added force is zero
        // or more.
        if (playerParameter._addBoostForce >= 0)
        {
            signColor = "[00ccff]";
        }
        else
        {
            signColor = "[ff0000]";
        }

        // The parentheses hold two differences, consumption then boost force, each closed with
        // "[-]" so the two tints stay apart.
        _machineStatusLabels[9].text = ModLocalization.LocalizationEditor(36) + returnStatus + (tempAddStatusValue).ToString("f0") + " / " + (playerParameter._boostForce + playerParameter._addBoostForce) + " ( " + addColor + (tempAddStatusValue - tempStatusValue).ToString("f0") + "[-] / " + signColor + playerParameter._addBoostForce + " [-])";

        // Assist system
        _machineStatusLabels[10].text = AssistSystemLabel();

        _machineStatusLabels[11].text = _machineStatusName[9] + playerParameter._wWeightL.ToString("f0") + "(L) " + playerParameter._wWeightR.ToString("f0") + "(R)";

        // Rank and cap both use the combined range, but the parentheses always show the raw
        // _addLockonRange, even when the displayed value is held at config._maxLockrange.
        returnStatus = getStatusRank(playerParameter._lockonRange + playerParameter._addLockonRange, 150, 800, false);
        if ((playerParameter._addLockonRange) >= 0)
        {
            addColor = "[00ccff]";
        }
        else
        {
            addColor = "[ff0000]";
        }

        if (playerParameter._lockonRange + playerParameter._addLockonRange > config._maxLockrange)
        {
            _machineStatusLabels[12].text = _machineStatusName[10] + returnStatus + config._maxLockrange + addColor + " ( " + playerParameter._addLockonRange + " )";
        }
        else
        {
            _machineStatusLabels[12].text = _machineStatusName[10] + returnStatus + (playerParameter._lockonRange + playerParameter._addLockonRange) + addColor + " ( " + playerParameter._addLockonRange + " )";
        }

        tempStatusValue = 100.0f / playerParameter._processingSpeed;
        // Added processing speed lowers the lock time, so a negative time difference is favorable.
        // Example: 100 base and 25 added give 1.00s against 0.80s, a difference of -0.20s shown in
        // cyan.
        tempAddStatusValue = 100.0f / (playerParameter._addProcessingSpeed + playerParameter._processingSpeed);
        if ((tempAddStatusValue - tempStatusValue) <= 0)
        {
            addColor = "[00ccff]";
        }
        else
        {
            addColor = "[ff0000]";
        }

        returnStatus = getStatusRank(tempAddStatusValue, 0.5f, 2.0f, true);
        var tempValue = (tempAddStatusValue - tempStatusValue);
        _machineStatusLabels[13].text = _machineStatusName[11] + returnStatus + tempAddStatusValue.ToString("f2") + "s" + addColor + " ( " + tempValue.ToString("f2") + "s )";

        // Cornering Boost ACCEL
        tempStatusValue = Mathf.RoundToInt(Mathf.Log10(playerParameter._sideBoostForce * 0.1f / (currentWeight * 3f) * 1500f) * 750f);
        // Combined side boost acceleration uses both added force and added weight.
        tempAddStatusValue = Mathf.RoundToInt(Mathf.Log10((playerParameter._sideBoostForce + playerParameter._addSideBoostForce) * 0.1f / ((currentWeight + playerParameter._addCurrentWeight) * 3f) * 1500f) * 750f);
        if (tempStatusValue < 0)
        {
            tempStatusValue = 0;
        }

        if (tempAddStatusValue < 0)
        {
            tempAddStatusValue = 0;
        }

        playerParameter._sideBoostAccel = tempStatusValue;
        playerParameter._addSideBoostAccel = tempAddStatusValue - tempStatusValue;
        returnStatus = getStatusRank(tempAddStatusValue, 10, 300, false);
        if ((tempAddStatusValue - tempStatusValue) >= 0)
        {
            addColor = "[00ccff]";
        }
        else
        {
            addColor = "[ff0000]";
        }

        _machineStatusLabels[14].text = _machineStatusName[12] + returnStatus + (tempAddStatusValue) + addColor + " ( " + (tempAddStatusValue - tempStatusValue) + " )";

        // Cornering Boost Consume
        tempStatusValue = Mathf.RoundToInt((playerParameter._sideBoostForce) * 0.1f);
        // The same tenth-of-force rule is applied to the combined side boost force.
        tempAddStatusValue = Mathf.RoundToInt((playerParameter._sideBoostForce + playerParameter._addSideBoostForce) * 0.1f);
        playerParameter._sideBoostConsume = tempStatusValue;
        playerParameter._addSideBoostConsume = tempAddStatusValue - tempStatusValue;
        returnStatus = getStatusRank(tempAddStatusValue, 35, 140, true);
        // Lower consumption is favorable, so zero or negative is cyan; signColor again tints the
        // added side boost force on its own.
        if ((tempAddStatusValue - tempStatusValue) <= 0)
        {
            addColor = "[00ccff]";
        }
        else
        {
            addColor = "[ff0000]";
        }

        if (playerParameter._addSideBoostForce >= 0)
        {
            signColor = "[00ccff]";
        }
        else
        {
            signColor = "[ff0000]";
        }

        _machineStatusLabels[15].text = ModLocalization.LocalizationEditor(37) + returnStatus + (tempAddStatusValue) + " / " + (playerParameter._sideBoostForce + playerParameter._addSideBoostForce) + " ( " + addColor + (tempAddStatusValue - tempStatusValue) + "[-] / " + signColor + playerParameter._addSideBoostForce + "[-] )";

        // Special system
        _machineStatusLabels[16].text = SpecialSystemLabel();

        // Weapon refresh rate
        tempStatusValue = 750.0f / playerParameter._processingSpeed;
        // Example: a base speed of 100 with 25 added gives 7.5s against 6.0s, a difference of
        // -1.5s.
        tempAddStatusValue = 750.0f / (playerParameter._addProcessingSpeed + playerParameter._processingSpeed);
        returnStatus = getStatusRank(tempAddStatusValue, 3.5f, 14, true);
        if ((tempAddStatusValue - tempStatusValue) <= 0)
        {
            addColor = "[00ccff]";
        }
        else
        {
            addColor = "[ff0000]";
        }

        tempValue = (tempAddStatusValue - tempStatusValue);
        _machineStatusLabels[17].text = _machineStatusName[14] + returnStatus + tempAddStatusValue.ToString("f1") + "s" + addColor + " ( " + tempValue.ToString("f1") + "s )";

        // Thrust
        if (playerParameter._addThrust >= 0)
        {
            addColor = "[00ccff]";
        }
        else
        {
            addColor = "[ff0000]";
        }

        // The thrust, cornering force and generator rows show raw sums with the added part in
        // parentheses and no rank.
        _machineStatusLabels[18].text = _machineStatusName[16] + (playerParameter._thrust + playerParameter._addThrust) + addColor + " ( " + playerParameter._addThrust + " )";

        // Cornering Force
        if (playerParameter._addCorneringForce >= 0)
        {
            addColor = "[00ccff]";
        }
        else
        {
            addColor = "[ff0000]";
        }

        _machineStatusLabels[19].text = _machineStatusName[17] + (playerParameter._corneringForce + playerParameter._addCorneringForce) + addColor + " ( " + playerParameter._addCorneringForce + " )";

        // Generator
        if (playerParameter._addDefaultGenerator >= 0)
        {
            addColor = "[00ccff]";
        }
        else
        {
            addColor = "[ff0000]";
        }

        _machineStatusLabels[20].text = _machineStatusName[20] + (playerParameter._defaultGenerator + playerParameter._addDefaultGenerator) + addColor + " ( " + playerParameter._addDefaultGenerator + " )";

        // Speed Distribute
        _machineStatusLabels[2].text = ModStatusCalc.SpeedStatusDisplay();

        // Energy Tank capacity
        returnStatus = getStatusRank(playerParameter._maxEnergy + playerParameter._addMaxEnergy, 200, 800, false);
        if ((playerParameter._addMaxEnergy) >= 0)
        {
            addColor = "[00ccff]";
        }
        else
        {
            addColor = "[ff0000]";
        }

        // The energy row combines the summed capacity, boost time and refill from ModStatusCalc,
        // and the capacity difference.
        _machineStatusLabels[6].text = _machineStatusName[5] + returnStatus + (playerParameter._maxEnergy + playerParameter._addMaxEnergy) + " [" + ModStatusCalc._BoostTimeLabel + " / " + ModStatusCalc._RefillTime + "]" + addColor + " ( " + playerParameter._addMaxEnergy + " )";

        // As in the plain refresh, the coroutine completes within this call.
        StartCoroutine("moveBarsModded");
    }

    /// <summary>
    /// Has each label recompute its text with UpdateNGUIText. Bars are then activated in one pass
    /// and started in a second, so every bar's object is already active when its start runs.
    /// </summary>
    private IEnumerator moveBarsModded()
    {
        for (var i = 0; i < _machineStatusLabels.Length; i++)
        {
            _machineStatusLabels[i].UpdateNGUIText();
        }
        BarScaling._Hp.barScaling.gameObject.SetActive(true);
        BarScaling._Weight.barScaling.gameObject.SetActive(true);
        BarScaling._EN.barScaling.gameObject.SetActive(true);
        BarScaling._MaxSpeed.barScaling.gameObject.SetActive(true);
        BarScaling._Acceleration.barScaling.gameObject.SetActive(true);
        BarScaling._CorneringForce.barScaling.gameObject.SetActive(true);
        BarScaling._RechargeRate.barScaling.gameObject.SetActive(true);
        BarScaling._Boost.barScaling.gameObject.SetActive(true);
        BarScaling._BoostConsume.barScaling.gameObject.SetActive(true);
        BarScaling._LockonRange.barScaling.gameObject.SetActive(true);
        BarScaling._ProcessingSpeed.barScaling.gameObject.SetActive(true);
        BarScaling._SideBoost.barScaling.gameObject.SetActive(true);
        BarScaling._SideBoostConsume.barScaling.gameObject.SetActive(true);
        BarScaling._WeaponRfsp.barScaling.gameObject.SetActive(true);
        BarScaling._SpecialSystem.barScaling.gameObject.SetActive(true);
        BarScaling._Thrust.barScaling.gameObject.SetActive(true);
        BarScaling._SideBoostUp.barScaling.gameObject.SetActive(true);
        BarScaling._WeaponWeight.barScaling.gameObject.SetActive(true);
        BarScaling._SpeedDistribute.barScaling.gameObject.SetActive(true);
        BarScaling._Armor.barScaling.gameObject.SetActive(true);

        BarScaling._Hp.start();
        BarScaling._Weight.start();
        BarScaling._EN.start();
        BarScaling._MaxSpeed.start();
        BarScaling._Acceleration.start();
        BarScaling._CorneringForce.start();
        BarScaling._RechargeRate.start();
        BarScaling._Boost.start();
        BarScaling._BoostConsume.start();
        BarScaling._LockonRange.start();
        BarScaling._ProcessingSpeed.start();
        BarScaling._SideBoost.start();
        BarScaling._SideBoostConsume.start();
        BarScaling._WeaponRfsp.start();
        BarScaling._SpecialSystem.start();
        BarScaling._Thrust.start();
        BarScaling._SideBoostUp.start();
        BarScaling._WeaponWeight.start();
        BarScaling._SpeedDistribute.start();
        BarScaling._Armor.start();
        // The coroutine ends at once without waiting a frame.
        yield break;
    }

    /// <summary>
    /// Builds the assist row from the localized prefix, then either a JKR tag or the assist data
    /// against its maximum, then the assist count against 5.
    /// </summary>
    private string AssistSystemLabel()
    {
        var returnString = ModLocalization.LocalizationEditor(35);

        // More than five assists tints the count red; the color is stored in the _astNumColor
        // field as well as used below.
        if (_machineDesign._assistNum > 5)
        {
            _astNumColor = "[ff0000]";
        }
        else
        {
            _astNumColor = "[-]";
        }

        // While any JKR mod is counted, a red JKR tag replaces the data/max pair, and the assist
        // data is appended only when it is nonzero.
        if (ModPlayerParameter._JKRmodCount > 0)
        {
            if (_machineDesign._assistData == 0.0f)
            {
                returnString += "[[ff0000]JKR[-]]";
            }
            else
            {
                returnString += "[[ff0000]JKR + " + _machineDesign._assistData + "[-]]";
            }
        }
        else
        {
            string returnStatus = "[-]";
            // Data from 75 percent of the maximum up to just below it is orange, data above the
            // maximum is red, and data exactly at the maximum keeps the default color. Example
            // with a maximum of 100: 80 is orange, 100 default, 101 red.
            if (_machineDesign._assistData >= (_machineDesign._assistDataMax * 0.75f) && _machineDesign._assistData < _machineDesign._assistDataMax)
            {
                returnStatus = "[ff9900]";
            }
            else if (_machineDesign._assistData > _machineDesign._assistDataMax)
            {
                returnStatus = "[ff0000]";
            }

            // Only the data value is tinted; the maximum follows in the default color.
            returnString += "[" + returnStatus + _machineDesign._assistData + "[-]/" + _machineDesign._assistDataMax + "]";
        }


        // The count reads like " [6/5]", with 6 in red when over five.
        var returnString2 = " [" + _astNumColor + _machineDesign._assistNum + "[-]/5]";

        return returnString + returnString2;
    }

    /// <summary>
    /// Builds the special row from the weapon components on _status's object. It adds a BST, DMG
    /// and OVR entry for each virus chance above 0 and an ABS entry for total energy absorption
    /// above 0, or " None" when none apply.
    /// </summary>
    private string SpecialSystemLabel()
    {
        var tempWeaponScript = ((Component)_status).gameObject.GetComponent<statusManagement>();
        // Each weapon's effective power is its base power times 1 plus its added power, rounded
        // and passed through ModStatusCalc.VirusPercentageCalcRound; the left and right results
        // scale every virus chance separately.
        var wepL = ModStatusCalc.VirusPercentageCalcRound(Mathf.RoundToInt(tempWeaponScript._wepL._wepPowBase * (tempWeaponScript._wepL._wepAddPow + 1)));
        var wepR = ModStatusCalc.VirusPercentageCalcRound(Mathf.RoundToInt(tempWeaponScript._wepR._wepPowBase * (tempWeaponScript._wepR._wepAddPow + 1)));
        var returnString = ModLocalization.LocalizationEditor(38);
        var specialSystemLabel = string.Empty;

        if (ModPlayerParameter._virusBSTchance > 0)
        {
            // Each entry shows the left and right weapon percentages, each passed through
            // VirusLimiter, as in "BST:x/y%".
            specialSystemLabel += " [FF0079]BST:" + VirusLimiter(ModPlayerParameter._virusBSTchance * wepL) + "/" + VirusLimiter(ModPlayerParameter._virusBSTchance * wepR) + "%[-]";
        }

        if (ModPlayerParameter._virusDMGchance > 0)
        {
            specialSystemLabel += " [FF0079]DMG:" + VirusLimiter(ModPlayerParameter._virusDMGchance * wepL) + "/" + VirusLimiter(ModPlayerParameter._virusDMGchance * wepR) + "%[-]";
        }

        if (ModPlayerParameter._virusORchance > 0)
        {
            specialSystemLabel += " [FF0079]OVR:" + VirusLimiter(ModPlayerParameter._virusORchance * wepL) + "/" + VirusLimiter(ModPlayerParameter._virusORchance * wepR) + "%[-]";
        }

        // Absorption is the base plus added value and does not depend on weapon power.
        if ((playerParameter._absorbEnergy + playerParameter._addAbsorbEnergy) > 0)
        {
            specialSystemLabel += " [00ccff]ABS:" + (playerParameter._absorbEnergy + playerParameter._addAbsorbEnergy) + "%[-]";
        }

        // The empty-string test works because every entry above starts with a space and is never
        // empty.
        if (specialSystemLabel == string.Empty)
        {
            specialSystemLabel = " None";
        }

        // The result is the prefix followed by "[", the entries, a space and "]".
        returnString += "[" + specialSystemLabel + " ]";

        return returnString;
    }
}
