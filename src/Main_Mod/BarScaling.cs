/*
 * Draws one bar of the garage status panel, growing it to a width worked out from
 * playerParameter's figures. Each bar registers itself in Awake in the static field named by its
 * _slot, so other code reaches it through that field. A call to start computes the target width
 * once, from _statusRow, and a coroutine widens the UISprite over _growFrames frames, capped at
 * _maxWidth. Calling start again stops the running growth and begins again from zero.
 */
using System.Collections;
using UnityEngine;

public class BarScaling : MonoBehaviour
{
	public enum Slot
	{
		Hp, Weight, EN, MaxSpeed, Acceleration, CorneringForce, RechargeRate, Boost, BoostConsume, LockonRange,
		ProcessingSpeed, SideBoost, SideBoostConsume, WeaponRfsp, SpecialSystem, Thrust, SideBoostUp, WeaponWeight, SpeedDistribute, Armor
	}

	public static BarScaling _Hp, _Weight, _EN, _MaxSpeed, _Acceleration, _CorneringForce, _RechargeRate, _Boost, _BoostConsume, _LockonRange;
	public static BarScaling _ProcessingSpeed, _SideBoost, _SideBoostConsume, _WeaponRfsp, _SpecialSystem, _Thrust, _SideBoostUp, _WeaponWeight, _SpeedDistribute, _Armor;

	public static int _growFrames = 30;//Frames the bar takes to grow to its width
	public static int _maxWidth = 500;//Widest a bar gets
	public static float _fullWidth = 220f;//Width of a bar at its row's full scale

	public Slot _slot;//Static slot this bar registers in
	public int _statusRow;//Row of the garage status panel the bar stands for (numbered as machineBuilderUI._machineStatusLabels)
	public UISprite barScaling;//The bar itself

	private Coroutine _growing;

	/// <summary>
	/// A second bar with the same _slot replaces the first one in its static field.
	/// </summary>
	void Awake()
	{
		switch (_slot)
		{
			case Slot.Hp: _Hp = this; break;
			case Slot.Weight: _Weight = this; break;
			case Slot.EN: _EN = this; break;
			case Slot.MaxSpeed: _MaxSpeed = this; break;
			case Slot.Acceleration: _Acceleration = this; break;
			case Slot.CorneringForce: _CorneringForce = this; break;
			case Slot.RechargeRate: _RechargeRate = this; break;
			case Slot.Boost: _Boost = this; break;
			case Slot.BoostConsume: _BoostConsume = this; break;
			case Slot.LockonRange: _LockonRange = this; break;
			case Slot.ProcessingSpeed: _ProcessingSpeed = this; break;
			case Slot.SideBoost: _SideBoost = this; break;
			case Slot.SideBoostConsume: _SideBoostConsume = this; break;
			case Slot.WeaponRfsp: _WeaponRfsp = this; break;
			case Slot.SpecialSystem: _SpecialSystem = this; break;
			case Slot.Thrust: _Thrust = this; break;
			case Slot.SideBoostUp: _SideBoostUp = this; break;
			case Slot.WeaponWeight: _WeaponWeight = this; break;
			case Slot.SpeedDistribute: _SpeedDistribute = this; break;
			case Slot.Armor: _Armor = this; break;
		}
	}

	//Grows the bar from nothing to the width of its row's current figure
	public void start()
	{
		if (_growing != null)
		{
			// Without this, two coroutines would both write this sprite's width every frame.
			StopCoroutine(_growing);
		}
		// The width is fixed when the call starts, so later changes to the figures do not reach a
		// growth that is already running.
		_growing = StartCoroutine(grow(targetWidth()));
	}

	IEnumerator grow(float width)
	{
		// A target of 220 over 30 frames adds about 7.33 each frame, which rounds to 7, 15, 22 and
		// so on up to 220 on the last frame.
		float step = width / _growFrames;
		float current = 0f;
		for (int i = 0; i < _growFrames; i++)
		{
			current += step;
			// Targets above _maxWidth stop at it.
			barScaling.width = Mathf.Min(Mathf.RoundToInt(current), _maxWidth);
			barScaling.color = Color.white;
			yield return null;
		}
		_growing = null;
	}

	//The mod's bar scales: figure / full scale * _fullWidth, per status row
	float targetWidth()
	{
		// Row 1 counts the machine and both weapons. A total of 10875 gives exactly _fullWidth,
		// 220.
		float weight = playerParameter._currentWeight + playerParameter._addCurrentWeight + playerParameter._wWeightL + playerParameter._wWeightR;
		float processing = playerParameter._processingSpeed + playerParameter._addProcessingSpeed;
		switch (_statusRow)
		{
			case 0: return (playerParameter._maxHealth + playerParameter._addMaxHealth) / 20000f * _fullWidth;
			case 1: return weight / 10875f * _fullWidth;
			// Row 2 ignores _fullWidth and gives 50 per gear, so 5 gears give 250.
			case 2: return ModPlayerParameter._maxGear * 50f;
			case 3: return (playerParameter._maxSpeed + playerParameter._addMaxSpeed) / 180f * _fullWidth;
			case 4: return (playerParameter._acceleration + playerParameter._addAcceleration) / 85f * _fullWidth;
			case 5: return (playerParameter._cornerring + playerParameter._addCornerring) / 1.05f * _fullWidth;
			case 6: return (playerParameter._maxEnergy + playerParameter._addMaxEnergy) / 440f * _fullWidth;
			case 7: return (playerParameter._energyRecharge + playerParameter._addEnergyRecharge) / 121f * _fullWidth;
			case 8: return (playerParameter._boostAccel + playerParameter._addBoostAccel) / 165f * _fullWidth;
			// Rows 9 and 15 average two ratios. On row 9, a consume of 272 and a force of 420 give
			// (1 + 0.5) * 0.5 * 220 = 165.
			case 9: return ((playerParameter._boostConsume + playerParameter._addBoostConsume) / 272f + (playerParameter._boostForce + playerParameter._addBoostForce) / 840f) * 0.5f * _fullWidth;
			case 10: return assistWidth();
			case 11: return (playerParameter._wWeightL + playerParameter._wWeightR) / 3300f * _fullWidth;
			// The lock-on range is clamped to config._maxLockrange before it is scaled.
			case 12: return Mathf.Min(playerParameter._lockonRange + playerParameter._addLockonRange, config._maxLockrange) / 350f * _fullWidth;
			// Row 13 grows as processing falls: 100 fills 220 and 200 gives 110. Zero or less
			// gives no bar instead of a division by zero.
			case 13: return processing > 0f ? 100f / processing * _fullWidth : 0f;
			case 14: return (playerParameter._sideBoostAccel + playerParameter._addSideBoostAccel) / 215f * _fullWidth;
			case 15: return ((playerParameter._sideBoostConsume + playerParameter._addSideBoostConsume) / 84f + (playerParameter._sideBoostForce + playerParameter._addSideBoostForce) / 420f) * 0.5f * _fullWidth;
			case 16: return 100f;
			// A processing figure of 750 gives 1 / 7.7 * 220, about 28.6.
			case 17: return processing > 0f ? 750f / processing / 7.7f * _fullWidth : 0f;
			case 18: return (playerParameter._thrust + playerParameter._addThrust) / 320f * _fullWidth;
			case 19: return (playerParameter._corneringForce + playerParameter._addCorneringForce) / 550f * _fullWidth;
			case 20: return (playerParameter._defaultGenerator + playerParameter._addDefaultGenerator) / 96f * _fullWidth;
		}
		// Rows outside 0 to 20 get no bar.
		return 0f;
	}

	//Assist load used of the machine's maximum (full at _maxWidth); JKR machines show a fixed bar
	float assistWidth()
	{
		// A JKR count above zero skips the design lookup.
		if (ModPlayerParameter._JKRmodCount > 0)
		{
			return 350f;
		}
		machineDesign design = FindObjectOfType<machineDesign>();
		if (design == null || design._assistDataMax <= 0f)
		{
			return 0f;
		}
		// An assist load of 30 out of 60 gives 250, half of _maxWidth.
		return design._assistData / design._assistDataMax * _maxWidth;
	}
}
