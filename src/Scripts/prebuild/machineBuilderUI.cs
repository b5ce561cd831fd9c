/*
 * Turns playerParameter values into the coloured, ranked text of two status panels in the machine
 * builder. refreshRightUnderStatusAssemble derives machine stats from the base values and the
 * pending add* deltas, writes several derived results back into playerParameter, and fills 21
 * machine labels, each showing the new total and its change from the current build.
 * refreshRightUnderStatusWep first runs initAddValuesWep, then derives weapon power, speed, charge
 * and cooling times, and fills 21 weapon labels. Both pick a name table by config._language and
 * end by starting a coroutine by its string name. initAddValues zeroes the machine deltas so that
 * a later refresh shows no change.
 */
using UnityEngine;

using System.Collections;

using System.Collections.Generic;



public partial class machineBuilderUI : MonoBehaviour {


	/// <summary>
	/// Each stat computes coe1 from the current values alone and coe2 with the add* deltas applied.
	/// The label shows coe2 and the difference, coloured [00ccff] when the change is good and
	/// [ff0000] when it is bad. The derived speed, acceleration, cornering, recharge and boost
	/// values are stored back into playerParameter, so they hold only the latest call's figures.
	/// </summary>
	public void refreshRightUnderStatusAssemble(){

		// Language codes 0 to 4 pick a name table; any other value leaves _machineStatusName as it
		// was.
		if(config._language == 0) {

			_machineStatusName = _machineStatusNameJP;

		}else if(config._language == 1) {

			_machineStatusName = _machineStatusNameEN;

		}else if(config._language == 2) {

			_machineStatusName = _machineStatusNameCT;

		}else if(config._language == 3) {

			_machineStatusName = _machineStatusNameCS;

		}else if(config._language == 4) {

			_machineStatusName = _machineStatusNameKR;

		}



		string s = string.Empty;

		string s2 = string.Empty;

		// Body weight plus the weapons in both hands. Every weight-dependent stat below uses this
		// sum, and adds _addCurrentWeight for the new value.
		float wTotalWeight = playerParameter._currentWeight + playerParameter._wWeightL + playerParameter._wWeightR;

		// This is 2 minus the load ratio. Weight 10000 against a max of 20000 gives 1.5, and a
		// full load gives 1. An overload gives less than 1, which makes its Log10 in the recharge
		// formula negative.
		float totalWeightCoe = 2f - wTotalWeight / (float)playerParameter._maxWeight;

		float addTotalWeightCoe = 2f - (wTotalWeight + playerParameter._addCurrentWeight) / (float)(playerParameter._maxWeight + playerParameter._addMaxWeight);



		s = getStatusRank( playerParameter._maxHealth + playerParameter._addMaxHealth , 6000f , 40000f , false);

		// The colour tag sits after the total, so only the bracketed delta is coloured.
		if(playerParameter._addMaxHealth >= 0) {

			s2 = "[00ccff]";

		}else{

			s2 = "[ff0000]";

		}

		_machineStatusLabels[0].text = _machineStatusName[0] + s + (playerParameter._maxHealth + playerParameter._addMaxHealth) + s2 + " ( " + playerParameter._addMaxHealth + " )";



		// Cleared because this label colours the total by weight band and must keep the default
		// colour below 15000; otherwise the health colour would carry over.
		s2 = string.Empty;

		// The total turns red at 20000 or more, and amber from 15000.
		if(wTotalWeight + playerParameter._addCurrentWeight >= 20000f) {

			s2 = "[ff0000]";

		}else if(wTotalWeight + playerParameter._addCurrentWeight >= 15000f) {

			s2 = "[ffbb00]";

		}

		// The true flag is passed here and for the consume and time stats below, where a smaller
		// number is treated as better in the colour tests.
		s = getStatusRank( wTotalWeight + playerParameter._addCurrentWeight , 8500f , 20000f , true);

		_machineStatusLabels[1].text = _machineStatusName[1] + s + s2 + (wTotalWeight + playerParameter._addCurrentWeight) + " / " + (playerParameter._maxWeight + playerParameter._addMaxWeight) + " ( " + wTotalWeight + " / " + playerParameter._maxWeight + " )";



		// Speed is a log of thrust per weight: thrust 10000 with weight 10000 gives
		// Log10(180)*250, which rounds to 564.
		float coe1 = Mathf.RoundToInt( Mathf.Log10(playerParameter._thrust * 0.3f / (wTotalWeight * 2f) * 1200f ) *250f);

		float coe2 = Mathf.RoundToInt( Mathf.Log10( (playerParameter._thrust + playerParameter._addThrust) * 0.3f / ((wTotalWeight + playerParameter._addCurrentWeight)*2f) * 1200f ) * 250f);

		// A floor of 10 applies, then two softening steps in order. Above 180 only half the excess
		// counts, and a result above 250 is halved again, so 564 becomes 372 and then 311.
		if(coe1 < 10f) coe1 = 10f;

		if(coe2 < 10f) coe2 = 10f;

		if(coe1 > 180f) coe1 = 180f + (coe1-180f) * 0.5f;

		if(coe1 > 250f) coe1 = 250f + (coe1-250f) * 0.5f;

		if(coe2 > 180f) coe2 = 180f + (coe2-180f) * 0.5f;

		if(coe2 > 250f) coe2 = 250f + (coe2-250f) * 0.5f;

		playerParameter._maxSpeed = coe1;

		playerParameter._addMaxSpeed = coe2 - coe1;



		s = getStatusRank( coe2 , 50f , 240f , false);

		if(playerParameter._addMaxSpeed >= 0f) {

			s2 = "[00ccff]";

		}else{

			s2 = "[ff0000]";

		}

		// The shown total is _maxSpeed plus _addMaxSpeed, which equals coe2.
		_machineStatusLabels[2].text = _machineStatusName[2] + s + (playerParameter._maxSpeed + playerParameter._addMaxSpeed).ToString("f1") + s2 + " ( " + playerParameter._addMaxSpeed.ToString("f1") + " )";



		// Only the log term is rounded; the Log10(weight)*7 bonus and the weight*0.0007 penalty
		// keep their fractions, hence the one-decimal display. With thrust 10000 and weight 10000,
		// Log10(90)*200/10000*9000 rounds to 352, plus 28, minus 7, gives 373.
		coe1 = Mathf.RoundToInt( Mathf.Log10(playerParameter._thrust * 90f / wTotalWeight) * 200f / wTotalWeight * 9000f) + Mathf.Log10(wTotalWeight) * 7f - wTotalWeight * 0.0007f;

		coe2 = Mathf.RoundToInt( Mathf.Log10((playerParameter._thrust + playerParameter._addThrust) * 90f / (wTotalWeight + playerParameter._addCurrentWeight)) * 200f / (wTotalWeight + playerParameter._addCurrentWeight) * 9000f) + Mathf.Log10(wTotalWeight + playerParameter._addCurrentWeight) * 7f - (wTotalWeight + playerParameter._addCurrentWeight) * 0.0007f;

		// A floor of 20 applies; above 120 only half the excess counts, so 373 becomes 246.5.
		if(coe1 < 20) coe1 = 20f;

		if(coe1 > 120f) coe1 = 120f + (coe1-120f) * 0.5f;

		if(coe2 < 20) coe2 = 20f;

		if(coe2 > 120f) coe2 = 120f + (coe2-120f) * 0.5f;

		playerParameter._acceleration = coe1;

		playerParameter._addAcceleration = coe2 - coe1;



		s = getStatusRank( coe2 , 30f , 180f , false);

		if(coe2 - coe1 >= 0) {

			s2 = "[00ccff]";

		}else{

			s2 = "[ff0000]";

		}

		_machineStatusLabels[3].text = _machineStatusName[3] + s + coe2.ToString("f1") + s2 + " ( " + (coe2 - coe1).ToString("f1") + " )";

		

		// Dividing the rounded value by 100 keeps two decimals. Cornering force 5000 with weight
		// 10000 gives Log10(30)*215, which rounds to 318, so 3.18.
		coe1 = Mathf.RoundToInt( Mathf.Log10(playerParameter._corneringForce * 0.1f / (wTotalWeight * 2f) * 1200f ) * 215f) / 100f;

		coe2 = Mathf.RoundToInt( Mathf.Log10( (playerParameter._corneringForce + playerParameter._addCorneringForce) * 0.1f / ((wTotalWeight + playerParameter._addCurrentWeight)*2f) * 1200f ) * 215f) / 100f;

		if(coe1 < 0f) coe1 = 0f;

		if(coe2 < 0f) coe2 = 0f;

		playerParameter._cornerring = coe1;

		// The difference is rounded again to two decimals so float subtraction noise does not
		// reach the label.
		playerParameter._addCornerring = Mathf.RoundToInt( ( coe2 - coe1 ) * 100f) / 100f;

		

		s = getStatusRank( coe2 , 0.5f , 1.7f , false);

		if(coe2 - coe1 >= 0f) {

			s2 = "[00ccff]";

		}else{

			s2 = "[ff0000]";

		}

		_machineStatusLabels[4].text = _machineStatusName[4] + s + coe2 + s2 + " ( " + playerParameter._addCornerring + " )";



		// Max energy is shown as base plus delta, with no derivation.
		s = getStatusRank( playerParameter._maxEnergy + playerParameter._addMaxEnergy , 200f , 800f , false);

		if(playerParameter._addMaxEnergy >= 0f) {

			s2 = "[00ccff]";

		}else{

			s2 = "[ff0000]";

		}

		_machineStatusLabels[5].text = _machineStatusName[5] + s + (playerParameter._maxEnergy + playerParameter._addMaxEnergy) + s2 + " ( " + playerParameter._addMaxEnergy + " )";



		// Recharge mixes the load coefficient and the generator. Half load with generator 190
		// gives Log10(1.5)*300, about 52.8, plus Log10(10)*145 = 145, for about 197.8.
		coe1 = Mathf.Log10(totalWeightCoe) * 300f + (Mathf.Log10(playerParameter._defaultGenerator / 19f)*145f );

		coe2 = Mathf.Log10(addTotalWeightCoe) * 300f + (Mathf.Log10((playerParameter._defaultGenerator + playerParameter._addDefaultGenerator) / 19f) *145f );

		// Softening above 150 runs before the floor of 0, so 197.8 becomes about 173.9, and a
		// negative sum ends at 0.
		if(coe1 > 150f) coe1 = 150f + (coe1-150f) * 0.5f;

		if(coe1 < 0f) coe1 = 0f;

		if(coe2 > 150f) coe2 = 150f + (coe2-150f) * 0.5f;

		if(coe2 < 0f) coe2 = 0f;

		playerParameter._energyRecharge = coe1;

		playerParameter._addEnergyRecharge = coe2 - coe1;



		s = getStatusRank( coe2 , 30f , 175f , false);

		if(coe2 - coe1 >= 0) {

			s2 = "[00ccff]";

		}else{

			s2 = "[ff0000]";

		}

		_machineStatusLabels[6].text = _machineStatusName[6] + s + coe2.ToString("f2") + s2 + " ( " + (coe2 - coe1).ToString("f2") + " )";



		// Boost acceleration subtracts 0.0027 per unit of weight, so a heavier build loses boost.
		coe1 = Mathf.RoundToInt( (Mathf.Log10(playerParameter._boostForce * 0.15f) - 1.4f)*280f - wTotalWeight * 0.0027f);

		coe2 = Mathf.RoundToInt( ( Mathf.Log10( ( playerParameter._boostForce + playerParameter._addBoostForce) * 0.15f)-1.4f) * 280f - (wTotalWeight+playerParameter._addCurrentWeight) * 0.0027f );

		if(coe1 < 0f) coe1 = 0f;

		// Above 200, 70% of the excess counts.
		if(coe1 > 200) coe1 = 200f + (coe1-200f) * 0.7f;

		if(coe2 < 0f) coe2 = 0f;

		if(coe2 > 200) coe2 = 200f + (coe2-200f) * 0.7f;

		playerParameter._boostAccel = coe1;

		playerParameter._addBoostAccel = coe2 - coe1;



		s = getStatusRank( coe2 , 60f , 200f , false);

		if(coe2 - coe1 >= 0) {

			s2 = "[00ccff]";

		}else{

			s2 = "[ff0000]";

		}

		_machineStatusLabels[7].text = _machineStatusName[7] + s + coe2 + s2 + " ( " + (coe2 - coe1) + " )";



		// Consumption is linear in boost force: a force of 1000 gives Round(290)+35 = 325.
		coe1 = Mathf.RoundToInt(playerParameter._boostForce*0.29f) + 35;

		coe2 = Mathf.RoundToInt((playerParameter._boostForce + playerParameter._addBoostForce) * 0.29f) + 35;

		playerParameter._boostConsume = coe1;

		playerParameter._addBoostConsume = coe2 - coe1;



		s = getStatusRank( coe2 , 70f , 520f , true);

		// The test is inverted here, so a drop in consumption is shown as good.
		if(coe2 - coe1 <= 0) {

			s2 = "[00ccff]";

		}else{

			s2 = "[ff0000]";

		}

		_machineStatusLabels[8].text = _machineStatusName[8] + s + coe2.ToString("f0") + s2 + " ( " + (coe2 - coe1).ToString("f0") + " )";



		// Shows the hand weights only, with no rank or delta.
		_machineStatusLabels[9].text = _machineStatusName[9] + playerParameter._wWeightL.ToString("f0") + "(L) " + playerParameter._wWeightR.ToString("f0") + "(R)";



		s = getStatusRank( playerParameter._lockonRange + playerParameter._addLockonRange , 150f , 800f , false);

		if(playerParameter._addLockonRange >= 0f) {

			s2 = "[00ccff]";

		}else{

			s2 = "[ff0000]";

		}

		// The displayed total is capped at config._maxLockrange, while the bracketed delta shows
		// the uncapped _addLockonRange.
		if(playerParameter._lockonRange + playerParameter._addLockonRange > config._maxLockrange)	_machineStatusLabels[10].text = _machineStatusName[10] + s + config._maxLockrange + s2 + " ( " + playerParameter._addLockonRange + " )";

		else _machineStatusLabels[10].text = _machineStatusName[10] + s + (playerParameter._lockonRange + playerParameter._addLockonRange) + s2 + " ( " + playerParameter._addLockonRange + " )";



		// This is a time in seconds that shrinks as processing speed grows: speed 50 gives 2.00 s.
		// The colour test is inverted, so a shorter time is good.
		coe1 = 100f / playerParameter._processingSpeed;

		coe2 = 100f / (playerParameter._addProcessingSpeed + playerParameter._processingSpeed);

		if(coe2 - coe1 <= 0) {

			s2 = "[00ccff]";

		}else{

			s2 = "[ff0000]";

		}

		s = getStatusRank( coe2 , 0.5f , 2f , true);

		float d = coe2 - coe1;

		_machineStatusLabels[11].text = _machineStatusName[11] + s + (coe2).ToString("f2") + "s" + s2 + " ( " + d.ToString("f2") + "s )";



		// Uses the same log-of-force-per-weight shape as speed, with a 3× weight divisor and a
		// scale of 750. It is floored at 0 but not softened.
		coe1 = Mathf.RoundToInt( Mathf.Log10(playerParameter._sideBoostForce * 0.1f / (wTotalWeight * 3f) * 1500f) * 750f) ;

		coe2 = Mathf.RoundToInt( Mathf.Log10( (playerParameter._sideBoostForce + playerParameter._addSideBoostForce) * 0.1f / ((wTotalWeight + playerParameter._addCurrentWeight) * 3f) * 1500f) * 750f );

		if(coe1 < 0f) coe1 = 0f;

		if(coe2 < 0f) coe2 = 0f;

		playerParameter._sideBoostAccel = coe1;

		playerParameter._addSideBoostAccel = coe2 - coe1;



		s = getStatusRank( coe2 , 10f , 300f , false);

		if(coe2 - coe1 >= 0f) {

			s2 = "[00ccff]";

		}else{

			s2 = "[ff0000]";

		}

		_machineStatusLabels[12].text = _machineStatusName[12] + s + coe2 + s2 + " ( " + (coe2 - coe1) + " )";



		// Side boost consumption is 20% of the force, rounded: a force of 600 gives 120.
		coe1 = Mathf.RoundToInt(playerParameter._sideBoostForce * 0.2f);

		coe2 = Mathf.RoundToInt((playerParameter._sideBoostForce + playerParameter._addSideBoostForce) * 0.2f);

		playerParameter._sideBoostConsume = coe1;

		playerParameter._addSideBoostConsume = coe2 - coe1;



		s = getStatusRank( coe2 , 35f , 140f , true);

		if(coe2 - coe1 <= 0f) {

			s2 = "[00ccff]";

		}else{

			s2 = "[ff0000]";

		}

		_machineStatusLabels[13].text = _machineStatusName[13] + s + coe2 + s2 + " ( " + (coe2 - coe1) + " )";



		// Speed 100 gives 7.5 s; smaller is better, as with the time above.
		coe1 = 750f / playerParameter._processingSpeed;

		coe2 = 750f / (playerParameter._addProcessingSpeed + playerParameter._processingSpeed);

		s = getStatusRank( coe2 , 3.5f , 14f , true);

		if(coe2 - coe1 <= 0) {

			s2 = "[00ccff]";

		}else{

			s2 = "[ff0000]";

		}

		d = coe2 - coe1;

		_machineStatusLabels[14].text = _machineStatusName[14] + s + coe2.ToString("f1") + "s" + s2 + " ( " + d.ToString("f1") + "s )";



		// Absorb energy is shown as a percentage, with no rank or derivation.
		coe1 = playerParameter._absorbEnergy;

		coe2 = playerParameter._absorbEnergy + playerParameter._addAbsorbEnergy;

		if(coe2 - coe1 >= 0) {

			s2 = "[00ccff]";

		}else{

			s2 = "[ff0000]";

		}

		d = coe2 - coe1;

		_machineStatusLabels[15].text = _machineStatusName[15] + coe2.ToString("f0") + "%" + s2 + " ( " + d.ToString("f0") + "% )";



		// The remaining labels show raw part values, as total plus delta, with no rank.
		if(playerParameter._addThrust >= 0f) {

			s2 = "[00ccff]";

		}else{

			s2 = "[ff0000]";

		}

		_machineStatusLabels[16].text = _machineStatusName[16] + (playerParameter._thrust + playerParameter._addThrust) + s2 + " ( " + playerParameter._addThrust + " )";



		if(playerParameter._addCorneringForce >= 0f) {

			s2 = "[00ccff]";

		}else{

			s2 = "[ff0000]";

		}

		_machineStatusLabels[17].text = _machineStatusName[17] + (playerParameter._corneringForce + playerParameter._addCorneringForce) + s2 + " ( " + playerParameter._addCorneringForce + " )";



		if(playerParameter._addBoostForce >= 0f) {

			s2 = "[00ccff]";

		}else{

			s2 = "[ff0000]";

		}

		_machineStatusLabels[18].text = _machineStatusName[18] + (playerParameter._boostForce + playerParameter._addBoostForce) + s2 + " ( " + playerParameter._addBoostForce + " )";



		if(playerParameter._addSideBoostForce >= 0f) {

			s2 = "[00ccff]";

		}else{

			s2 = "[ff0000]";

		}

		_machineStatusLabels[19].text = _machineStatusName[19] + (playerParameter._sideBoostForce + playerParameter._addSideBoostForce) + s2 + " ( " + playerParameter._addSideBoostForce + " )";



		if(playerParameter._addDefaultGenerator >= 0f) {

			s2 = "[00ccff]";

		}else{

			s2 = "[ff0000]";

		}

		_machineStatusLabels[20].text = _machineStatusName[20] + (playerParameter._defaultGenerator + playerParameter._addDefaultGenerator) + s2 + " ( " + playerParameter._addDefaultGenerator + " )";



		// Started by string name, so renaming moveBars would break this call without a compile
		// error. A by-name start is also what StopCoroutine("moveBars") matches.
		StartCoroutine("moveBars");

	}



	/// <summary>
	/// Zeroes every add* delta of the machine. After this, refreshRightUnderStatusAssemble computes
	/// coe2 equal to coe1 for each stat and shows a zero change.
	/// </summary>
	void initAddValues() {

		playerParameter._addMaxHealth = 0;

		playerParameter._addMaxWeight = 0;

		playerParameter._addCurrentWeight = 0;

		playerParameter._addMaxSpeed = 0;

		playerParameter._addAcceleration = 0;

		playerParameter._addCorneringForce = 0;

		playerParameter._addCornerring = 0;

		playerParameter._addBoostAccel = 0;

		playerParameter._addBoostConsume = 0;

		playerParameter._addBoostForce = 0;

		playerParameter._addSideBoostAccel = 0;

		playerParameter._addSideBoostConsume = 0;

		playerParameter._addSideBoostForce = 0;

		playerParameter._addMaxEnergy = 0;

		playerParameter._addDefaultGenerator = 0;

		playerParameter._addLockonRange = 0;

		playerParameter._addProcessingSpeed = 0;

		playerParameter._addEnergyRecharge = 0;

		playerParameter._addThrust = 0;

		playerParameter._addAbsorbEnergy = 0;

	}



	/// <summary>
	/// Yields one frame at a time for ten frames and changes no state.
	/// </summary>
	IEnumerator moveBars() {

		for(int i=0; i<10; i++) {

			yield return null;

		}

	}







	/// <summary>
	/// Values are derived in a fixed order with power first, because fire usage and fire heat
	/// depend on it, and through them so do charge, cooling and sustained output.
	/// </summary>
	public void refreshRightUnderStatusWep() {

		initAddValuesWep ();



		// Uses the same language switch as the machine panel; codes outside 0 to 4 keep the
		// previous table.
		if(config._language == 0) {

			_weaponStatusName = _weaponStatusNameJP;

		}else if(config._language == 1) {

			_weaponStatusName = _weaponStatusNameEN;

		}else if(config._language == 2) {

			_weaponStatusName = _weaponStatusNameCT;

		}else if(config._language == 3) {

			_weaponStatusName = _weaponStatusNameCS;

		}else if(config._language == 4) {

			_weaponStatusName = _weaponStatusNameKR;

		}



		string s = string.Empty;



		//最大出力

		playerParameter._wPow = Mathf.Round( playerParameter._wBasePow * (playerParameter._wPowCoe + 1f) );

		// Power is the base scaled by 1 plus _wPowCoe and rounded, so base 1000 with coe 0.2 gives
		// 1200. Each shot then uses a tenth of that, 120, and heats by power times _wHeatCoe.
		playerParameter._wFireUsage = playerParameter._wPow * 0.1f;

		playerParameter._wFireHeat = playerParameter._wPow * playerParameter._wHeatCoe;



		//重量

		if(commonVariables._currentPlace == 4) {

			// Place 4 shows the left-hand weight; any other place shows the right-hand one.
			s = getStatusRank( playerParameter._wWeightL , 540f , 3950f , true);

			_weaponStatusLabels[0].text = _weaponStatusName[0] + s + playerParameter._wWeightL;

		}else{

			s = getStatusRank( playerParameter._wWeightR , 540f , 3950f , true);

			_weaponStatusLabels[0].text = _weaponStatusName[0] + s + playerParameter._wWeightR;

		}






		//シールド

		s = getStatusRank( playerParameter._wShield , 0f , 4000f , false);

		_weaponStatusLabels[1].text = _weaponStatusName[1] + s + playerParameter._wShield;



		//威力

		s = getStatusRank( playerParameter._wPow , 850f , 14000f , false);

		_weaponStatusLabels[2].text = _weaponStatusName[2] + s + playerParameter._wPow;



		//弾速

		playerParameter._wSpd = playerParameter._wBaseSpd * (playerParameter._wSpdCoe + 1f);

		// Only type 2 weapons have a negative speed replaced, with 0.1.
		if(playerParameter._wType == 2 && playerParameter._wSpd < 0f)	playerParameter._wSpd = 0.1f;

		s = getStatusRank( playerParameter._wSpd , 200f , 550f , false);

		_weaponStatusLabels[3].text = _weaponStatusName[3] + s + playerParameter._wSpd.ToString("f0");



		//チャージ

		playerParameter._wRecharge = playerParameter._wFireUsage / (playerParameter._wGeneration - playerParameter._wUsage);			//チャージ

		// Charge time is shot cost over net generation: a shot cost of 120 with generation 100 and
		// idle usage 40 takes 2 s. A net generation below zero gives a negative time, which this
		// floor lifts to 0.1.
		if(playerParameter._wRecharge < 0.1f) playerParameter._wRecharge = 0.1f;

		s = getStatusRank( playerParameter._wRecharge , 0.3f , 8f , true);

		_weaponStatusLabels[4].text = _weaponStatusName[4] + s + playerParameter._wRecharge.ToString("f2") + "s";



		//冷却

		playerParameter._wCooling = playerParameter._wFireHeat / (playerParameter._wBaseCooling - playerParameter._wHeat);			//冷却

		// Heat follows the same shape: shot heat over base cooling minus idle heat, floored at 0.1
		// s.
		if(playerParameter._wCooling < 0.1f) playerParameter._wCooling = 0.1f;

		s = getStatusRank( playerParameter._wCooling , 0.3f , 8f , true);

		_weaponStatusLabels[5].text = _weaponStatusName[5] + s + playerParameter._wCooling.ToString("f2") + "s";



		//容量

		s = getStatusRank( playerParameter._wCapacity , 100f , 800f , false);

		_weaponStatusLabels[6].text = _weaponStatusName[6] + s + playerParameter._wCapacity;



		//タイプ

		if(playerParameter._wType == 1) _weaponStatusLabels[7].text = _weaponStatusName[7] + _weaponStatusSp[config._language,2];

		else if(playerParameter._wType == 2) _weaponStatusLabels[7].text = _weaponStatusName[7] + _weaponStatusSp[config._language,1];

		else _weaponStatusLabels[7].text = _weaponStatusName[7] + _weaponStatusSp[config._language,0];



		//ホーミングタイプ

		if(playerParameter._wHomingType == 1) _weaponStatusLabels[8].text = _weaponStatusName[8] + _weaponStatusSp[config._language,4];

		else if(playerParameter._wHomingType == 2) _weaponStatusLabels[8].text = _weaponStatusName[8] + _weaponStatusSp[config._language,5];

		else if(playerParameter._wHomingType == 3) _weaponStatusLabels[8].text = _weaponStatusName[8] + _weaponStatusSp[config._language,7];

		else _weaponStatusLabels[8].text = _weaponStatusName[8] + _weaponStatusSp[config._language,6];



		//射程

		playerParameter._wTime = playerParameter._wBaseTime + playerParameter._wTimeCoe;

		// Range time adds _wTimeCoe to the base instead of scaling it.
		s = getStatusRank( playerParameter._wTime , 2f , 6f , false);

		_weaponStatusLabels[9].text = _weaponStatusName[9] + s + playerParameter._wTime.ToString("f2") + "s";



		//弾の大きさ

		playerParameter._wBulletSize = playerParameter._wBaseBulletSize * (playerParameter._wPowCoe * 0.3f + 1f);

		// Bullet size grows with only 30% of the power bonus, so a coe of 0.2 scales size by 1.06.
		s = getStatusRank( playerParameter._wBulletSize , 0.8f , 3.5f , false);

		_weaponStatusLabels[10].text = _weaponStatusName[10] + s + playerParameter._wBulletSize.ToString("f2");



		//衝突力

		playerParameter._wBulletWeight = playerParameter._wBaseBulletWeight * (playerParameter._wWeightCoe + 1f);

		s = getStatusRank( playerParameter._wBulletWeight , 6f , 40f , false);

		_weaponStatusLabels[11].text = _weaponStatusName[11] + s + playerParameter._wBulletWeight.ToString("f1");



		// Impact is bullet speed times bullet weight.
		s = getStatusRank( playerParameter._wSpd * playerParameter._wBulletWeight , 1200f , 5000f , false);

		_weaponStatusLabels[12].text = _weaponStatusName[12] + s + (playerParameter._wSpd * playerParameter._wBulletWeight).ToString("f0");





		//起動発電

		_weaponStatusLabels[13].text = _weaponStatusName[13] + playerParameter._wGeneration;



		//冷却効率

		_weaponStatusLabels[14].text = _weaponStatusName[14] + playerParameter._wBaseCooling;



		//待機消費

		_weaponStatusLabels[15].text = _weaponStatusName[15] + playerParameter._wUsage;



		//待機発熱

		_weaponStatusLabels[16].text = _weaponStatusName[16] + playerParameter._wHeat;



		//射撃１回の消費量

		_weaponStatusLabels[17].text = _weaponStatusName[17] + playerParameter._wFireUsage;



		//射撃１回の発熱量

		_weaponStatusLabels[18].text = _weaponStatusName[18] + playerParameter._wFireHeat;





		// Sustained output divides power by the slower of the cooling and charge cycles. Power
		// 1200 with cooling 0.5 s and charge 2 s gives 600. Both times were floored at 0.1 above.
		float totalPow = playerParameter._wPow / Mathf.Max(playerParameter._wCooling , playerParameter._wRecharge);

		s = getStatusRank( totalPow , 500f , 3000f , false);

		_weaponStatusLabels[19].text = _weaponStatusName[19] + s + totalPow.ToString("f0");



		// This figure ignores charge time and uses cooling alone, so it differs from the one above
		// only when charging is the slower cycle.
		totalPow = playerParameter._wPow / playerParameter._wCooling;

		s = getStatusRank( totalPow , 500f , 3000f , false);

		_weaponStatusLabels[20].text = _weaponStatusName[20] + s + totalPow.ToString("f0");



		// Also started by name; it runs after every weapon label is set.
		StartCoroutine("moveBarsWep");

	}

}
