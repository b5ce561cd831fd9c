using UnityEngine;

public class ModStatusCalc
{
	public static float _boostCouplingCoe = 0.003f;//Same as movingPlayer: boost force lost per km/h over the cruise limit, times the speed
	public static float _boostCouplingMax = 0.9f;//Same as movingPlayer: the most of the boost force the coupling can take away
	public static float _boostMinAccel = 20f;//Same as movingPlayer: weaker boosters still push with this much
	public static float _virusPowerPerPercent = 1000f;//Weapon power worth 1% virus chance per virus module (5000 power = the vanilla 5%)
	public static float _assistLoadMin = 1f;//Assist load every machine can carry
	public static float _assistLoadPerBoostAccel = 0.05f;//Assist load per point of boost acceleration left after the data load

	public static string _BoostTimeLabel = "-";//Seconds of boosting on a full tank, set by SpeedStatusDisplay
	public static string _RefillTime = "-";//Seconds to refill an empty tank, set by SpeedStatusDisplay

	//Top speed while boosting: movingPlayer's boost force (boostAccel, at least _boostMinAccel) is cut by
	//v * (v - cruise limit) * _boostCouplingCoe once over the cruise limit (cruise + gear bonus), until the cut reaches
	//_boostCouplingMax of the force; the speed where it does is the top speed (past it only the rigidbody's drag holds it).
	public static float MaxSpeedCalc(float cruise, float boostAccel, float gearModifier)
	{
		float limit = cruise + gearModifier;
		if (boostAccel <= 0f)
		{
			return limit;
		}
		float force = Mathf.Max(boostAccel, _boostMinAccel) * _boostCouplingMax / _boostCouplingCoe;
		return (limit + Mathf.Sqrt(limit * limit + 4f * force)) * 0.5f;
	}

	//Highest gear the machine holds: gear g needs the boost consumption of ModEngine.GearConsumption[g]
	//and a boosting top speed (gear 1) of at least ModEngine.GearSpd[g - 1], under which movingPlayer shifts back down.
	public static int GetMaxGear(float boostConsumption, float finalSpeed)
	{
		int last = Mathf.Min(ModEngine.GearSpd.Length, ModEngine.GearConsumption.Length, ModEngine.GearMultiplier.Length) - 1;
		int gear = 0;
		while (gear < last && boostConsumption >= ModEngine.GearConsumption[gear + 1] && finalSpeed >= ModEngine.GearSpd[gear])
		{
			gear++;
		}
		ModPlayerParameter._maxGear = gear;
		return gear;
	}

	//Speed the blade revs with: the machine's boosting top speed, at most ModEngine._bladeBoostMaxSpeed
	//(0 when not measured, as for machines without movingPlayer: then the full ModEngine._bladeBoostMaxSpeed).
	private static float BladeRevSpeed(float maxSpeed)
	{
		if (maxSpeed <= 0f || maxSpeed > ModEngine._bladeBoostMaxSpeed)
		{
			return ModEngine._bladeBoostMaxSpeed;
		}
		return maxSpeed;
	}

	//Blade lunge (velocity change): the weapon's speed, cut in proportion for machines faster than ModEngine._bladeBoostMaxSpeed
	public static float MaxSpeedBladeAccelCalc(float wepSpd, float maxSpeed)
	{
		if (wepSpd <= 0f)
		{
			return 0f;
		}
		if (maxSpeed <= ModEngine._bladeBoostMaxSpeed)
		{
			return wepSpd;
		}
		return wepSpd * ModEngine._bladeBoostMaxSpeed / maxSpeed;
	}

	//Share of the speed kept each frame of the braking after a blade lunge (vanilla: 1 - lunge * 0.00012)
	public static float BladeBrakeCalc(float maxSpeed)
	{
		return Mathf.Clamp01(1f - BladeRevSpeed(maxSpeed) * ModEngine._adjBladeBrake);
	}

	//Virus chance in % per virus module carried by one shot: grows with the shot's power, so hits carry viruses per damage dealt
	public static int VirusPercentageCalcRound(float power)
	{
		return Mathf.Clamp(Mathf.RoundToInt(power / _virusPowerPerPercent), 0, 100);
	}

	//Assist load a machine can carry: the boost acceleration its boost force leaves after moving its data load
	//(movingPlayer's formula), times _assistLoadPerBoostAccel, plus _assistLoadMin; one decimal.
	public static float AssistLoadCalc(float weight, float boostForce)
	{
		float accel = 0f;
		if (boostForce > 0f)
		{
			accel = (Mathf.Log10(boostForce * 0.15f) - 1.4f) * 280f - weight * ModEngine._boostDataloadLowMultiplier;
		}
		if (accel < 0f)
		{
			accel = 0f;
		}
		if (accel > 200f)
		{
			accel = 200f + (accel - 200f) * ModEngine._boostDataloadHighMultiplier;
		}
		return Mathf.Round((_assistLoadMin + accel * _assistLoadPerBoostAccel) * 10f) / 10f;
	}

	//Speed line of the garage's status panel: boosting top speed in gear 1 and in the highest gear the machine holds.
	//Also sets ModPlayerParameter._maxGear (the speed bar) and the boost and refill times of the energy line.
	public static string SpeedStatusDisplay()
	{
		float cruise = playerParameter._maxSpeed + playerParameter._addMaxSpeed;
		float boostAccel = playerParameter._boostAccel + playerParameter._addBoostAccel;
		float consumption = playerParameter._boostConsume + playerParameter._addBoostConsume;
		float energy = playerParameter._maxEnergy + playerParameter._addMaxEnergy;
		float recharge = playerParameter._energyRecharge + playerParameter._addEnergyRecharge;

		float topSpeed = MaxSpeedCalc(cruise, boostAccel, 0f);
		int maxGear = GetMaxGear(consumption, topSpeed);
		float gearSpeed = MaxSpeedCalc(cruise, boostAccel, ModEngine.GearMultiplier[maxGear]);

		if (consumption > recharge)
		{
			_BoostTimeLabel = (energy / (consumption - recharge)).ToString("f1") + "s";
		}
		else
		{
			_BoostTimeLabel = "∞";
		}
		if (recharge > 0f)
		{
			_RefillTime = (energy / recharge).ToString("f1") + "s";
		}
		else
		{
			_RefillTime = "∞";
		}

		string name = "Max Speed: ";
		string gearName = "Gear ";
		if (config._language == 0)
		{
			name = "最高速度: ";
			gearName = "ギア ";
		}
		return name + topSpeed.ToString("f1") + " - " + gearSpeed.ToString("f1") + " [" + gearName + (maxGear + 1) + "/" + ModEngine.GearMultiplier.Length + "]";
	}
}
