public partial class machineBuilderUI : UnityEngine.MonoBehaviour
{
	private sealed partial class SequenceRoutine : System.Collections.Generic.IEnumerator<object>, System.Collections.IEnumerator, System.IDisposable
	{
		object System.Collections.Generic.IEnumerator<object>.Current
		{
			[System.Diagnostics.DebuggerHiddenAttribute]
			get
			{
				return current;
			}
		}

		object System.Collections.IEnumerator.Current
		{
			[System.Diagnostics.DebuggerHiddenAttribute]
			get
			{
				return current;
			}
		}

		/// <summary>
		/// MoveNext fills the machine status bars. On the first call it computes 21 target widths.
		/// That call and each of the next 29 resumes then adds one thirtieth of each target to a
		/// running width, so the bars grow linearly over 30 frames and end at their full values.
		/// The state is -1 while a step runs and 1 between frames; any other state ends the
		/// sequence.
		/// </summary>
		bool System.Collections.IEnumerator.MoveNext()
		{
			int num = state;
			machineBuilderUI machineBuilderUI = owner;
			switch (num)
			{
			case 0:
				state = -1;
				valuesA = new float[21];
				// Each bar scales a stat sum (base plus added) so that its reference value maps to
				// 220 width units; e.g. 10000 max health gives 10000 / 20000 * 220 = 110.
				valuesA[0] = (float)(playerParameter._maxHealth + playerParameter._addMaxHealth) / 20000f * 220f;
				// The weight bar counts body weight together with both weapon weights, measured
				// against 10875.
				valuesA[1] = (float)(playerParameter._currentWeight + playerParameter._addCurrentWeight + playerParameter._wWeightL + playerParameter._wWeightR) / 10875f * 220f;
				valuesA[2] = (float)(playerParameter._maxSpeed + playerParameter._addMaxSpeed) / 180f * 220f;
				valuesA[3] = (float)(playerParameter._acceleration + playerParameter._addAcceleration) / 85f * 220f;
				valuesA[4] = (float)(playerParameter._cornerring + playerParameter._addCornerring) / 1.05f * 220f;
				valuesA[5] = (float)(playerParameter._maxEnergy + playerParameter._addMaxEnergy) / 440f * 220f;
				valuesA[6] = (float)(playerParameter._energyRecharge + playerParameter._addEnergyRecharge) / 121f * 220f;
				valuesA[7] = (float)(playerParameter._boostAccel + playerParameter._addBoostAccel) / 165f * 220f;
				valuesA[8] = (float)(playerParameter._boostConsume + playerParameter._addBoostConsume) / 272f * 220f;
				valuesA[9] = (float)(playerParameter._wWeightL + playerParameter._wWeightR) / 3300f * 220f;
				// A lock-on range above config._maxLockrange is shown as that maximum; e.g. with a
				// maximum of 300 and a range of 400 the bar uses 300 / 350 * 220 ≈ 188.6.
				if ((float)(playerParameter._lockonRange + playerParameter._addLockonRange) > config._maxLockrange)
				{
					valuesA[10] = config._maxLockrange / 350f * 220f;
				}
				else
				{
					valuesA[10] = (float)(playerParameter._lockonRange + playerParameter._addLockonRange) / 350f * 220f;
				}
				// Processing speed is shown inverted, so a smaller value gives a longer bar: 50
				// gives 100 / 50 = 2, which is 440 units.
				float num2 = 100f / (float)(playerParameter._processingSpeed + playerParameter._addProcessingSpeed);
				valuesA[11] = num2 / 1f * 220f;
				valuesA[12] = (float)(playerParameter._sideBoostAccel + playerParameter._addSideBoostAccel) / 215f * 220f;
				valuesA[13] = (float)(playerParameter._sideBoostConsume + playerParameter._addSideBoostConsume) / 84f * 220f;
				// A second inverted bar comes from the same processing speed: 100 gives 750 / 100
				// = 7.5, and 7.5 / 7.7 * 220 ≈ 214.3.
				float num3 = 750f / (float)(playerParameter._processingSpeed + playerParameter._addProcessingSpeed);
				valuesA[14] = num3 / 7.7f * 220f;
				valuesA[15] = (float)(playerParameter._absorbEnergy + playerParameter._addAbsorbEnergy) / 10f * 220f;
				valuesA[16] = (float)(playerParameter._thrust + playerParameter._addThrust) / 320f * 220f;
				valuesA[17] = (float)(playerParameter._corneringForce + playerParameter._addCorneringForce) / 550f * 220f;
				valuesA[18] = (float)(playerParameter._boostForce + playerParameter._addBoostForce) / 840f * 220f;
				valuesA[19] = (float)(playerParameter._sideBoostForce + playerParameter._addSideBoostForce) / 420f * 220f;
				valuesA[20] = (float)(playerParameter._defaultGenerator + playerParameter._addDefaultGenerator) / 96f * 220f;
				// Turns each target into a per-frame increment, since 30 additions of target / 30
				// restore the target; e.g. 110 / 30 ≈ 3.67 per frame.
				for (int i = 0; i < 21; i++)
				{
					valuesA[i] /= 30f;
				}
				// The accumulated widths start at zero, so the animation always begins from empty
				// bars.
				valuesB = new float[21];
				index = 0;
				break;
			case 1:
				state = -1;
				// On resuming after a yield, the frame count advances before the bound check.
				index++;
				break;
			default:
				return false;
			}
			// Indexes 0 through 29 each add one increment, so exactly 30 steps run. The resume
			// that brings the count to 30 ends the routine without touching the bars.
			if (index >= 30)
			{
				return false;
			}
			for (int j = 0; j < 21; j++)
			{
				// The width is kept as a float sum and rounded only for display, so rounding error
				// does not pile up over the 30 steps.
				valuesB[j] += valuesA[j];
				machineBuilderUI._machineStatusBars[j].width = UnityEngine.Mathf.RoundToInt(valuesB[j]);
				// Widths over 500 are held at 500; with the 220 scale that happens once a stat
				// passes about 2.27 times its reference value.
				if (machineBuilderUI._machineStatusBars[j].width > 500)
				{
					machineBuilderUI._machineStatusBars[j].width = 500;
					machineBuilderUI._machineStatusBars[j].color = UnityEngine.Color.white;
				}
				else
				{
					machineBuilderUI._machineStatusBars[j].color = UnityEngine.Color.white;
				}
			}
			// Yielding null resumes the routine on the next frame, and state 1 routes that resume
			// to the increment branch.
			current = null;
			state = 1;
			return true;
		}

		/// <summary>
		/// Restarting is not supported; replaying the animation needs a new instance.
		/// </summary>
		[System.Diagnostics.DebuggerHiddenAttribute]
		void System.Collections.IEnumerator.Reset()
		{
			throw new System.NotSupportedException();
		}
	}

	/// <summary>
	/// Fills the weapon status bars with the same 30-frame linear growth as the machine bar
	/// routine, but from weapon stats and into _weaponStatusBars.
	/// </summary>
	private sealed class ka : System.Collections.Generic.IEnumerator<object>, System.Collections.IEnumerator, System.IDisposable
	{
		/// <summary>
		/// Iterator position: 0 before the first step, 1 between frames, -1 while a step runs or
		/// after the end.
		/// </summary>
		private int state;

		private object current;

		/// <summary>
		/// The owner whose _weaponStatusBars are resized; it must be set before the first MoveNext.
		/// </summary>
		public machineBuilderUI esw;

		/// <summary>
		/// The per-frame increment for each of the 21 bars, one thirtieth of its target width.
		/// </summary>
		private float[] steps;

		/// <summary>
		/// Running float widths, rounded into the bars each frame.
		/// </summary>
		private float[] widths;

		/// <summary>
		/// The count of increments applied so far; the routine ends when it reaches 30.
		/// </summary>
		private int frame;

		object System.Collections.Generic.IEnumerator<object>.Current
		{
			[System.Diagnostics.DebuggerHiddenAttribute]
			get
			{
				return current;
			}
		}

		object System.Collections.IEnumerator.Current
		{
			[System.Diagnostics.DebuggerHiddenAttribute]
			get
			{
				return current;
			}
		}

		/// <summary>
		/// The caller passes the starting state; 0 makes the first MoveNext compute the targets.
		/// </summary>
		[System.Diagnostics.DebuggerHiddenAttribute]
		public ka(int initialState)
		{
			state = initialState;
		}

		/// <summary>
		/// The routine holds no resources, so disposing does nothing.
		/// </summary>
		[System.Diagnostics.DebuggerHiddenAttribute]
		void System.IDisposable.Dispose()
		{
		}

		bool System.Collections.IEnumerator.MoveNext()
		{
			int num = state;
			machineBuilderUI machineBuilderUI = esw;
			switch (num)
			{
			case 0:
				state = -1;
				steps = new float[21];
				// When _currentPlace is 4, the first bar shows the left weapon weight against
				// 2200; in every other place it shows the right weapon weight against 1500. The
				// added weight _wAddWeight applies either way.
				if (commonVariables._currentPlace == 4)
				{
					steps[0] = (float)(playerParameter._wWeightL + playerParameter._wAddWeight) / 2200f * 220f;
				}
				else
				{
					steps[0] = (float)(playerParameter._wWeightR + playerParameter._wAddWeight) / 1500f * 220f;
				}
				steps[1] = (float)(playerParameter._wShield + playerParameter._wAddShield) / 2000f * 220f;
				steps[2] = (float)(playerParameter._wPow + playerParameter._wAddPow) / 2000f * 220f;
				steps[3] = (float)(playerParameter._wSpd + playerParameter._wAddSpd) / 320f * 220f;
				steps[4] = (float)(playerParameter._wRecharge + playerParameter._wAddRecharge) / 2f * 220f;
				steps[5] = (float)(playerParameter._wCooling + playerParameter._wAddCooling) / 2f * 220f;
				steps[6] = (float)(playerParameter._wCapacity + playerParameter._wAddCapacity) / 400f * 220f;
				// Bars 7 and 8 get no increment, so they stay at width 0.
				steps[7] = 0f;
				steps[8] = 0f;
				// Coefficient fields act as a multiplier of (coefficient + 1) on the base; e.g. a
				// base time of 2 with a total coefficient of 0.5 gives 3, which is a full 220-unit
				// bar.
				float num2 = playerParameter._wBaseTime * (playerParameter._wTimeCoe + playerParameter._wAddTimeCoe + 1f);
				steps[9] = num2 / 3f * 220f;
				// The power coefficient counts at half weight: a base size of 1 with a total
				// coefficient of 0.4 gives 1 * 1.2 = 1.2, shown as 1.2 / 1.5 * 220 = 176.
				float num3 = playerParameter._wBaseBulletSize * ((playerParameter._wPowCoe + playerParameter._wAddPowCoe) * 0.5f + 1f);
				steps[10] = num3 / 1.5f * 220f;
				float num4 = playerParameter._wBaseBulletWeight * (playerParameter._wWeightCoe + playerParameter._wAddWeightCoe + 1f);
				steps[11] = num4 / 30f * 220f;
				// This bar is the product of speed and bullet weight, scaled against 4000.
				float num5 = (float)(playerParameter._wSpd + playerParameter._wAddSpd) * (playerParameter._wBulletWeight + playerParameter._wAddBulletWeight);
				steps[12] = num5 / 4000f * 220f;
				steps[13] = (float)(playerParameter._wGeneration + playerParameter._wAddGeneration) / 300f * 220f;
				steps[14] = (float)(playerParameter._wBaseCooling + playerParameter._wAddBaseCooling) / 300f * 220f;
				steps[15] = (float)(playerParameter._wUsage + playerParameter._wAddUsage) / 120f * 220f;
				steps[16] = (float)(playerParameter._wHeat + playerParameter._wAddHeat) / 120f * 220f;
				steps[17] = (float)(playerParameter._wFireUsage + playerParameter._wAddFireUsage) / 200f * 220f;
				steps[18] = (float)(playerParameter._wFireHeat + playerParameter._wAddFireHeat) / 200f * 220f;
				// Power divided by the larger of cooling and recharge; e.g. power 1000, cooling 2
				// and recharge 1 give 500, and 500 / 2000 * 220 = 55.
				float num6 = (float)(playerParameter._wPow + playerParameter._wAddPow) / UnityEngine.Mathf.Max(playerParameter._wCooling + playerParameter._wAddCooling, playerParameter._wRecharge + playerParameter._wAddRecharge);
				steps[19] = num6 / 2000f * 220f;
				// Reuses the temporary for power over cooling alone, so with positive values bar
				// 20 is never shorter than bar 19.
				num6 = (float)(playerParameter._wPow + playerParameter._wAddPow) / (playerParameter._wCooling + playerParameter._wAddCooling);
				steps[20] = num6 / 2000f * 220f;
				for (int i = 0; i < 21; i++)
				{
					steps[i] /= 30f;
				}
				widths = new float[21];
				frame = 0;
				break;
			case 1:
				state = -1;
				frame++;
				break;
			default:
				return false;
			}
			// The same 30-step bound as the machine bar routine applies here.
			if (frame >= 30)
			{
				return false;
			}
			for (int j = 0; j < 21; j++)
			{
				widths[j] += steps[j];
				machineBuilderUI._weaponStatusBars[j].width = UnityEngine.Mathf.RoundToInt(widths[j]);
				if (machineBuilderUI._weaponStatusBars[j].width > 500)
				{
					machineBuilderUI._weaponStatusBars[j].width = 500;
					machineBuilderUI._weaponStatusBars[j].color = UnityEngine.Color.white;
				}
				else
				{
					machineBuilderUI._weaponStatusBars[j].color = UnityEngine.Color.white;
				}
			}
			current = null;
			state = 1;
			return true;
		}

		[System.Diagnostics.DebuggerHiddenAttribute]
		void System.Collections.IEnumerator.Reset()
		{
			throw new System.NotSupportedException();
		}
	}

	/// <summary>
	/// Shows or hides the status detail windows. With sw true it reverses all five tweens at once.
	/// With sw false it plays the top column and both position tweens forward, waits 0.3 s, then
	/// fades in the two alpha tweens. Both paths keep _isCurrentlyShowStatusDetail set while
	/// running and clear it one step before ending.
	/// </summary>
	private sealed class kb : System.Collections.Generic.IEnumerator<object>, System.Collections.IEnumerator, System.IDisposable
	{
		private int state;

		private object current;

		public machineBuilderUI etc;

		/// <summary>
		/// The visibility at start: true hides the detail windows, false shows them;
		/// _showStatusDetail is set to the opposite value.
		/// </summary>
		public bool sw;

		object System.Collections.Generic.IEnumerator<object>.Current
		{
			[System.Diagnostics.DebuggerHiddenAttribute]
			get
			{
				return current;
			}
		}

		object System.Collections.IEnumerator.Current
		{
			[System.Diagnostics.DebuggerHiddenAttribute]
			get
			{
				return current;
			}
		}

		[System.Diagnostics.DebuggerHiddenAttribute]
		public kb(int initialState)
		{
			state = initialState;
		}

		[System.Diagnostics.DebuggerHiddenAttribute]
		void System.IDisposable.Dispose()
		{
		}

		bool System.Collections.IEnumerator.MoveNext()
		{
			int num = state;
			machineBuilderUI machineBuilderUI = etc;
			switch (num)
			{
			default:
				return false;
			case 0:
				state = -1;
				// Marks the transition as running; the flag is cleared at the shared tail below.
				machineBuilderUI._isCurrentlyShowStatusDetail = true;
				if (sw)
				{
					machineBuilderUI._showStatusDetail = false;
					machineBuilderUI._topColumn.PlayReverse();
					machineBuilderUI._machineStatusWindow01pos.PlayReverse();
					machineBuilderUI._machineStatusWindow02alpha.PlayReverse();
					machineBuilderUI._weaponStatusWindow01pos.PlayReverse();
					machineBuilderUI._weaponStatusWindow02alpha.PlayReverse();
				}
				else
				{
					machineBuilderUI._showStatusDetail = true;
					machineBuilderUI._topColumn.PlayForward();
					machineBuilderUI._machineStatusWindow01pos.PlayForward();
					machineBuilderUI._weaponStatusWindow01pos.PlayForward();
					// The alpha fades wait 0.3 s so the windows move into place before they
					// appear.
					current = new UnityEngine.WaitForSeconds(0.3f);
					state = 1;
					return true;
				}
				break;
			case 1:
				state = -1;
				// Resumed after the delay: the fade-in completes the show path, which then falls
				// through to the shared tail.
				machineBuilderUI._machineStatusWindow02alpha.PlayForward();
				machineBuilderUI._weaponStatusWindow02alpha.PlayForward();
				break;
			case 2:
				state = -1;
				return false;
			}
			// Shared tail for both paths: clear the running flag, yield once more, and end on the
			// following resume in state 2.
			machineBuilderUI._isCurrentlyShowStatusDetail = false;
			current = null;
			state = 2;
			return true;
		}

		[System.Diagnostics.DebuggerHiddenAttribute]
		void System.Collections.IEnumerator.Reset()
		{
			throw new System.NotSupportedException();
		}
	}

	/// <summary>
	/// Switches the builder between the main and sub machine. It holds _fleezeControl for its whole
	/// run, swaps the parts, weapon and color codes, and requests a rebuild. It then forces repaint
	/// until no more than one hold remains, plus 1.5 s, before releasing its hold.
	/// </summary>
	private sealed class kc : System.Collections.Generic.IEnumerator<object>, System.Collections.IEnumerator, System.IDisposable
	{
		private int state;

		private object current;

		public machineBuilderUI etf;

		object System.Collections.Generic.IEnumerator<object>.Current
		{
			[System.Diagnostics.DebuggerHiddenAttribute]
			get
			{
				return current;
			}
		}

		object System.Collections.IEnumerator.Current
		{
			[System.Diagnostics.DebuggerHiddenAttribute]
			get
			{
				return current;
			}
		}

		[System.Diagnostics.DebuggerHiddenAttribute]
		public kc(int initialState)
		{
			state = initialState;
		}

		[System.Diagnostics.DebuggerHiddenAttribute]
		void System.IDisposable.Dispose()
		{
		}

		bool System.Collections.IEnumerator.MoveNext()
		{
			int num = state;
			machineBuilderUI machineBuilderUI = etf;
			switch (num)
			{
			default:
				return false;
			case 0:
				state = -1;
				// Takes a hold on the shared freeze counter and yields one frame before changing
				// anything. The matching decrement is in state 4, so the routine must run to
				// completion to keep the counter balanced.
				commonVariables._fleezeControl++;
				current = null;
				state = 1;
				return true;
			case 1:
				state = -1;
				// Flips the shared main/sub flag; the branch below reads the new value, so
				// starting on main loads the sub set.
				commonVariables._asmCurrentBuildingIsMain = !commonVariables._asmCurrentBuildingIsMain;
				if (commonVariables._asmCurrentBuildingIsMain)
				{
					machineBuilderUI._machineDesign._buildMachine._partsCode = playerParameter._partsCodeMain;
					machineBuilderUI._machineDesign._buildWepL._partsCode = playerParameter._wepLCodeMain;
					machineBuilderUI._machineDesign._buildWepR._partsCode = playerParameter._wepRCodeMain;
					machineBuilderUI._machineDesign._buildData._colorCode = playerParameter._colorMain;
					// The two icons are kept mutually exclusive to mark which set is loaded.
					machineBuilderUI._mainSubIcons[0].SetActive(true);
					machineBuilderUI._mainSubIcons[1].SetActive(false);
				}
				else
				{
					machineBuilderUI._machineDesign._buildMachine._partsCode = playerParameter._partsCodeSub;
					machineBuilderUI._machineDesign._buildWepL._partsCode = playerParameter._wepLCodeSub;
					machineBuilderUI._machineDesign._buildWepR._partsCode = playerParameter._wepRCodeSub;
					machineBuilderUI._machineDesign._buildData._colorCode = playerParameter._colorSub;
					machineBuilderUI._mainSubIcons[1].SetActive(true);
					machineBuilderUI._mainSubIcons[0].SetActive(false);
				}
				// These flags ask the machine design to rebuild the body and both weapons from the
				// new codes.
				machineBuilderUI._machineDesign._buildMachine._rebuildSw = true;
				machineBuilderUI._machineDesign._buildWepL._rebuildSw = true;
				machineBuilderUI._machineDesign._buildWepR._rebuildSw = true;
				machineBuilderUI.refreshMachineName();
				// Waits half a second before forcing repaint.
				current = new UnityEngine.WaitForSeconds(0.5f);
				state = 2;
				return true;
			case 2:
				state = -1;
				// From here, each resume (states 2 and 3) checks the counter at the shared tail.
				commonVariables._alwaysRepaintMode = true;
				break;
			case 3:
				state = -1;
				break;
			case 4:
				state = -1;
				commonVariables._alwaysRepaintMode = false;
				commonVariables._fleezeControl--;
				return false;
			}
			// The counter includes this routine's own hold, so 1 or less means no other hold
			// remains. With 2, for example, the routine yields a frame and tests again in state 3.
			if (commonVariables._fleezeControl <= 1)
			{
				// Keeps repainting 1.5 s longer; state 4 then turns repaint off and releases the
				// hold.
				current = new UnityEngine.WaitForSeconds(1.5f);
				state = 4;
				return true;
			}
			current = null;
			state = 3;
			return true;
		}

		[System.Diagnostics.DebuggerHiddenAttribute]
		void System.Collections.IEnumerator.Reset()
		{
			throw new System.NotSupportedException();
		}
	}

	/// <summary>
	/// Fills _machineStatusBars over 30 frames in another layout. Some bars average two stats, some
	/// come from ModPlayerParameter or the machine design, and one is fixed.
	/// </summary>
	private sealed class kd : System.Collections.Generic.IEnumerator<object>, System.Collections.IEnumerator, System.IDisposable
	{
		private int state;

		private object current;

		public machineBuilderUI eti;

		private float[] steps;

		private float[] widths;

		private int frame;

		object System.Collections.Generic.IEnumerator<object>.Current
		{
			[System.Diagnostics.DebuggerHiddenAttribute]
			get
			{
				return current;
			}
		}

		object System.Collections.IEnumerator.Current
		{
			[System.Diagnostics.DebuggerHiddenAttribute]
			get
			{
				return current;
			}
		}

		[System.Diagnostics.DebuggerHiddenAttribute]
		public kd(int initialState)
		{
			state = initialState;
		}

		[System.Diagnostics.DebuggerHiddenAttribute]
		void System.IDisposable.Dispose()
		{
		}

		bool System.Collections.IEnumerator.MoveNext()
		{
			int num = state;
			machineBuilderUI machineBuilderUI = eti;
			switch (num)
			{
			case 0:
				state = -1;
				steps = new float[21];
				steps[0] = (float)(playerParameter._maxHealth + playerParameter._addMaxHealth) / 20000f * 220f;
				steps[1] = (float)(playerParameter._currentWeight + playerParameter._addCurrentWeight + playerParameter._wWeightL + playerParameter._wWeightR) / 10875f * 220f;
				// The gear count maps at 50 units per gear without the 220 scale; e.g. 4 gears
				// give 200.
				steps[2] = ModPlayerParameter._maxGear * 50f;
				steps[3] = (float)(playerParameter._maxSpeed + playerParameter._addMaxSpeed) / 180f * 220f;
				steps[4] = (float)(playerParameter._acceleration + playerParameter._addAcceleration) / 85f * 220f;
				steps[5] = (float)(playerParameter._cornerring + playerParameter._addCornerring) / 1.05f * 220f;
				steps[6] = (float)(playerParameter._maxEnergy + playerParameter._addMaxEnergy) / 440f * 220f;
				steps[7] = (float)(playerParameter._energyRecharge + playerParameter._addEnergyRecharge) / 121f * 220f;
				steps[8] = (float)(playerParameter._boostAccel + playerParameter._addBoostAccel) / 165f * 220f;
				// Averages the boost consume and boost force bars; e.g. consume 136 (110 units)
				// and force 420 (110 units) give 110.
				steps[9] = ((float)(playerParameter._boostConsume + playerParameter._addBoostConsume) / 272f * 220f + (float)(playerParameter._boostForce + playerParameter._addBoostForce) / 840f * 220f) / 2f;
				// With any _JKRmodCount the assist bar is a fixed 350. Otherwise it shows
				// _assistData as a fraction of _assistDataMax on a 500 scale, so a full value
				// reaches the 500 cap.
				if (ModPlayerParameter._JKRmodCount > 0)
				{
					steps[10] = 350f;
				}
				else
				{
					steps[10] = eti._machineDesign._assistData / eti._machineDesign._assistDataMax * 500f;
				}
				steps[11] = (float)(playerParameter._wWeightL + playerParameter._wWeightR) / 3300f * 220f;
				if ((float)(playerParameter._lockonRange + playerParameter._addLockonRange) > config._maxLockrange)
				{
					steps[12] = config._maxLockrange / 350f * 220f;
				}
				else
				{
					steps[12] = (float)(playerParameter._lockonRange + playerParameter._addLockonRange) / 350f * 220f;
				}
				float num2 = 100f / (float)(playerParameter._processingSpeed + playerParameter._addProcessingSpeed);
				steps[13] = num2 / 1f * 220f;
				steps[14] = (float)(playerParameter._sideBoostAccel + playerParameter._addSideBoostAccel) / 215f * 220f;
				// The side boost bar likewise averages consume against 84 and force against 420.
				steps[15] = ((float)(playerParameter._sideBoostConsume + playerParameter._addSideBoostConsume) / 84f * 220f + (float)(playerParameter._sideBoostForce + playerParameter._addSideBoostForce) / 420f * 220f) / 2f;
				// Bar 16 is a fixed 100 units regardless of stats.
				steps[16] = 100f;
				float num3 = 750f / (float)(playerParameter._processingSpeed + playerParameter._addProcessingSpeed);
				steps[17] = num3 / 7.7f * 220f;
				steps[18] = (float)(playerParameter._thrust + playerParameter._addThrust) / 320f * 220f;
				steps[19] = (float)(playerParameter._corneringForce + playerParameter._addCorneringForce) / 550f * 220f;
				steps[20] = (float)(playerParameter._defaultGenerator + playerParameter._addDefaultGenerator) / 96f * 220f;
				for (int i = 0; i < 21; i++)
				{
					steps[i] /= 30f;
				}
				widths = new float[21];
				frame = 0;
				break;
			case 1:
				state = -1;
				frame++;
				break;
			default:
				return false;
			}
			if (frame >= 30)
			{
				return false;
			}
			for (int j = 0; j < 21; j++)
			{
				widths[j] += steps[j];
				machineBuilderUI._machineStatusBars[j].width = UnityEngine.Mathf.RoundToInt(widths[j]);
				if (machineBuilderUI._machineStatusBars[j].width > 500)
				{
					machineBuilderUI._machineStatusBars[j].width = 500;
					machineBuilderUI._machineStatusBars[j].color = UnityEngine.Color.white;
				}
				else
				{
					machineBuilderUI._machineStatusBars[j].color = UnityEngine.Color.white;
				}
			}
			current = null;
			state = 1;
			return true;
		}

		[System.Diagnostics.DebuggerHiddenAttribute]
		void System.Collections.IEnumerator.Reset()
		{
			throw new System.NotSupportedException();
		}
	}

	/// <summary>
	/// Watches the loading indicator. After a 3 s delay, it sets _loadingObj active each frame
	/// while _fleezeControl is above zero and no capture is running, and inactive otherwise. State
	/// 2 always yields again, so the routine never ends by itself.
	/// </summary>
	private sealed class ke : System.Collections.Generic.IEnumerator<object>, System.Collections.IEnumerator, System.IDisposable
	{
		private int state;

		private object current;

		public machineBuilderUI eto;

		object System.Collections.Generic.IEnumerator<object>.Current
		{
			[System.Diagnostics.DebuggerHiddenAttribute]
			get
			{
				return current;
			}
		}

		object System.Collections.IEnumerator.Current
		{
			[System.Diagnostics.DebuggerHiddenAttribute]
			get
			{
				return current;
			}
		}

		[System.Diagnostics.DebuggerHiddenAttribute]
		public ke(int initialState)
		{
			state = initialState;
		}

		[System.Diagnostics.DebuggerHiddenAttribute]
		void System.IDisposable.Dispose()
		{
		}

		bool System.Collections.IEnumerator.MoveNext()
		{
			int num = state;
			machineBuilderUI machineBuilderUI = eto;
			switch (num)
			{
			default:
				return false;
			case 0:
				state = -1;
				// Until this delay passes, the indicator keeps whatever state it had.
				current = new UnityEngine.WaitForSeconds(3f);
				state = 1;
				return true;
			case 1:
				state = -1;
				break;
			case 2:
				state = -1;
				break;
			}
			// A running capture hides the indicator even while controls are frozen.
			if (commonVariables._fleezeControl > 0 && !machineBuilderUI._machineDesign._captureRunning)
			{
				machineBuilderUI._loadingObj.SetActive(true);
			}
			else
			{
				machineBuilderUI._loadingObj.SetActive(false);
			}
			current = null;
			state = 2;
			return true;
		}

		[System.Diagnostics.DebuggerHiddenAttribute]
		void System.Collections.IEnumerator.Reset()
		{
			throw new System.NotSupportedException();
		}
	}

	/// <summary>
	/// Changes the pose on the owner's _myAnim Animator, with the steps chosen by layerNum.
	/// _runningPose is set at the start and cleared where each of the handled layers finishes.
	/// </summary>
	private sealed class kf : System.Collections.Generic.IEnumerator<object>, System.Collections.IEnumerator, System.IDisposable
	{
		private int state;

		private object current;

		public machineBuilderUI etr;

		/// <summary>
		/// Selects the branch; layers 7, 1, 2, 6, 10 and 0 each have one below.
		/// </summary>
		public int layerNum;

		/// <summary>
		/// For layer 7, the pose integer to set. For layer 6, 0 picks snipeLR 0 and any other value
		/// picks 1.
		/// </summary>
		public int poseNum;

		object System.Collections.Generic.IEnumerator<object>.Current
		{
			[System.Diagnostics.DebuggerHiddenAttribute]
			get
			{
				return current;
			}
		}

		object System.Collections.IEnumerator.Current
		{
			[System.Diagnostics.DebuggerHiddenAttribute]
			get
			{
				return current;
			}
		}

		[System.Diagnostics.DebuggerHiddenAttribute]
		public kf(int initialState)
		{
			state = initialState;
		}

		[System.Diagnostics.DebuggerHiddenAttribute]
		void System.IDisposable.Dispose()
		{
		}

		bool System.Collections.IEnumerator.MoveNext()
		{
			int num = state;
			machineBuilderUI machineBuilderUI = etr;
			switch (num)
			{
			default:
				return false;
			case 0:
				state = -1;
				// Every start clears the snipe flag and the layer 6 weight, so an earlier snipe
				// pose does not carry over.
				machineBuilderUI._runningPose = true;
				machineBuilderUI._myAnim.SetBool("isSnipe", false);
				machineBuilderUI._myAnim.SetLayerWeight(6, 0f);
				// Layer 7 first returns to pose 0 for 0.7 s. It then sets poseNum with layer 8 at
				// full weight, waits 0.6 s, and stops the Animator with speed 0 to hold the pose.
				if (layerNum == 7)
				{
					machineBuilderUI._myAnim.speed = 1f;
					machineBuilderUI._myAnim.SetInteger("pose", 0);
					current = new UnityEngine.WaitForSeconds(0.7f);
					state = 1;
					return true;
				}
				break;
			case 1:
				state = -1;
				machineBuilderUI._myAnim.SetInteger("pose", poseNum);
				machineBuilderUI._myAnim.SetLayerWeight(8, 1f);
				current = new UnityEngine.WaitForSeconds(0.6f);
				state = 2;
				return true;
			case 2:
				state = -1;
				// Speed 0 freezes the Animator on its current frame; the other branches set the
				// speed back to 1.
				machineBuilderUI._myAnim.speed = 0f;
				machineBuilderUI._runningPose = false;
				return false;
			case 3:
				state = -1;
				machineBuilderUI._runningPose = false;
				return false;
			case 4:
				state = -1;
				machineBuilderUI._runningPose = false;
				return false;
			case 5:
				state = -1;
				machineBuilderUI._runningPose = false;
				return false;
			case 6:
				state = -1;
				machineBuilderUI._myAnim.speed = 0f;
				machineBuilderUI._runningPose = false;
				return false;
			}
			// The layers other than 7 run from here; each one restores speed 1 and clears the
			// layer 8 weight, which releases a pose held by layer 7.
			if (layerNum == 1)
			{
				machineBuilderUI._myAnim.speed = 1f;
				machineBuilderUI._myAnim.SetLayerWeight(8, 0f);
				machineBuilderUI._myAnim.SetLayerWeight(1, 1f);
				current = new UnityEngine.WaitForSeconds(0.5f);
				state = 3;
				return true;
			}
			if (layerNum == 2)
			{
				machineBuilderUI._myAnim.speed = 1f;
				// Layer 2 sets ready and waits 0.5 s before clearing _runningPose in state 4.
				machineBuilderUI._myAnim.SetBool("ready", true);
				machineBuilderUI._myAnim.SetLayerWeight(8, 0f);
				machineBuilderUI._myAnim.SetLayerWeight(1, 0f);
				current = new UnityEngine.WaitForSeconds(0.5f);
				state = 4;
				return true;
			}
			if (layerNum == 6)
			{
				if (poseNum == 0)
				{
					machineBuilderUI._myAnim.SetFloat("snipeLR", 0f);
				}
				else
				{
					machineBuilderUI._myAnim.SetFloat("snipeLR", 1f);
				}
				machineBuilderUI._myAnim.speed = 1f;
				machineBuilderUI._myAnim.SetLayerWeight(8, 0f);
				machineBuilderUI._myAnim.SetLayerWeight(1, 0f);
				machineBuilderUI._myAnim.SetLayerWeight(6, 1f);
				machineBuilderUI._myAnim.SetBool("isSnipe", true);
				// The snipe branch keeps _runningPose set for 3 s.
				current = new UnityEngine.WaitForSeconds(3f);
				state = 5;
				return true;
			}
			if (layerNum == 10)
			{
				machineBuilderUI._myAnim.speed = 1f;
				machineBuilderUI._myAnim.SetBool("ready", false);
				machineBuilderUI._myAnim.SetLayerWeight(8, 0f);
				machineBuilderUI._myAnim.SetLayerWeight(1, 0f);
				// Layer 10 clears ready, waits 0.7 s, then freezes the Animator in state 6.
				current = new UnityEngine.WaitForSeconds(0.7f);
				state = 6;
				return true;
			}
			// Layer 0 clears ready and ends at once without waiting.
			if (layerNum == 0)
			{
				machineBuilderUI._myAnim.speed = 1f;
				machineBuilderUI._myAnim.SetBool("ready", false);
				machineBuilderUI._myAnim.SetLayerWeight(8, 0f);
				machineBuilderUI._myAnim.SetLayerWeight(1, 0f);
				machineBuilderUI._runningPose = false;
				return false;
			}
			return false;
		}

		[System.Diagnostics.DebuggerHiddenAttribute]
		void System.Collections.IEnumerator.Reset()
		{
			throw new System.NotSupportedException();
		}
	}

	/// <summary>
	/// Controls the help label below the view. If _vanishUI is active, it restores the saved help
	/// number and shows the label. Otherwise it saves the current number, switches to a
	/// place-dependent one, waits 3 s and then hides the label.
	/// </summary>
	private sealed class kg : System.Collections.Generic.IEnumerator<object>, System.Collections.IEnumerator, System.IDisposable
	{
		private int state;

		private object current;

		public machineBuilderUI etu;

		object System.Collections.Generic.IEnumerator<object>.Current
		{
			[System.Diagnostics.DebuggerHiddenAttribute]
			get
			{
				return current;
			}
		}

		object System.Collections.IEnumerator.Current
		{
			[System.Diagnostics.DebuggerHiddenAttribute]
			get
			{
				return current;
			}
		}

		[System.Diagnostics.DebuggerHiddenAttribute]
		public kg(int initialState)
		{
			state = initialState;
		}

		[System.Diagnostics.DebuggerHiddenAttribute]
		void System.IDisposable.Dispose()
		{
		}

		bool System.Collections.IEnumerator.MoveNext()
		{
			int num = state;
			machineBuilderUI machineBuilderUI = etu;
			switch (num)
			{
			case 0:
				state = -1;
				if (machineBuilderUI._vanishUI.activeInHierarchy)
				{
					// Restores from _underHelpNumBack, the value the other branch stored on an
					// earlier run.
					machineBuilderUI._underHelpNum = machineBuilderUI._underHelpNumBack;
					machineBuilderUI._underHelpLabel.gameObject.SetActive(true);
					break;
				}
				machineBuilderUI._underHelpNumBack = machineBuilderUI._underHelpNum;
				// A _currentPlace above 2 selects help 2; any value up to 2 selects help 1.
				if (commonVariables._currentPlace > 2)
				{
					machineBuilderUI._underHelpNum = 2;
				}
				else
				{
					machineBuilderUI._underHelpNum = 1;
				}
				current = new UnityEngine.WaitForSeconds(3f);
				state = 1;
				return true;
			case 1:
				state = -1;
				// The label is not hidden if _vanishUI became active during the wait.
				if (!machineBuilderUI._vanishUI.activeInHierarchy)
				{
					machineBuilderUI._underHelpLabel.gameObject.SetActive(false);
				}
				break;
			}
			return false;
		}

		[System.Diagnostics.DebuggerHiddenAttribute]
		void System.Collections.IEnumerator.Reset()
		{
			throw new System.NotSupportedException();
		}
	}

	/// <summary>
	/// Toggles one preview animation condition chosen by _currentCondition, keeps the dependent
	/// flags consistent, and updates the markers. After 1 s it clears _conditionChangeLock. Marker
	/// slots: 0 boost, 1 reload, 2 fire, 3 kamae, 4 _animOr, 5 brake; _animJkr has its own marker.
	/// </summary>
	private sealed class kh : System.Collections.Generic.IEnumerator<object>, System.Collections.IEnumerator, System.IDisposable
	{
		private int state;

		private object current;

		public machineBuilderUI etx;

		object System.Collections.Generic.IEnumerator<object>.Current
		{
			[System.Diagnostics.DebuggerHiddenAttribute]
			get
			{
				return current;
			}
		}

		object System.Collections.IEnumerator.Current
		{
			[System.Diagnostics.DebuggerHiddenAttribute]
			get
			{
				return current;
			}
		}

		[System.Diagnostics.DebuggerHiddenAttribute]
		public kh(int initialState)
		{
			state = initialState;
		}

		[System.Diagnostics.DebuggerHiddenAttribute]
		void System.IDisposable.Dispose()
		{
		}

		bool System.Collections.IEnumerator.MoveNext()
		{
			int num = state;
			machineBuilderUI machineBuilderUI = etx;
			switch (num)
			{
			case 0:
				state = -1;
				SoundManager.Instance.PlaySE(3);
				// Condition 0 clears every flag and marker and hides _currentConditionObj.
				if (machineBuilderUI._currentCondition == 0)
				{
					machineBuilderUI._currentConditionObj.SetActive(false);
					machineBuilderUI._status._animBst = false;
					machineBuilderUI._status._animBrake = false;
					machineBuilderUI._status._animFireL = false;
					machineBuilderUI._status._animFireR = false;
					machineBuilderUI._status._animKamaeL = false;
					machineBuilderUI._status._animKamaeR = false;
					machineBuilderUI._status._animReloadL = false;
					machineBuilderUI._status._animReloadR = false;
					machineBuilderUI._status._animOr = false;
					machineBuilderUI._status._animJkr = false;
					for (int i = 0; i < machineBuilderUI._currentAnimEnabledMarker.Length; i++)
					{
						machineBuilderUI._currentAnimEnabledMarker[i].SetActive(false);
					}
					machineBuilderUI._JKRAnimEnabledMarker.SetActive(false);
				}
				else if (machineBuilderUI._currentCondition == 1)
				{
					// Turning _animBst off also clears _animOr and _animJkr, since conditions 5
					// and 7 force boost on.
					machineBuilderUI._status._animBst = !machineBuilderUI._status._animBst;
					machineBuilderUI._currentAnimEnabledMarker[0].SetActive(machineBuilderUI._status._animBst);
					if (!machineBuilderUI._status._animBst)
					{
						machineBuilderUI._status._animOr = false;
						machineBuilderUI._currentAnimEnabledMarker[4].SetActive(false);
						machineBuilderUI._status._animJkr = false;
						machineBuilderUI._JKRAnimEnabledMarker.SetActive(false);
					}
				}
				else if (machineBuilderUI._currentCondition == 2)
				{
					// Reload L and R are flipped together, and only marker 1, which follows L,
					// shows them.
					machineBuilderUI._status._animReloadL = !machineBuilderUI._status._animReloadL;
					machineBuilderUI._status._animReloadR = !machineBuilderUI._status._animReloadR;
					machineBuilderUI._currentAnimEnabledMarker[1].SetActive(machineBuilderUI._status._animReloadL);
				}
				else if (machineBuilderUI._currentCondition == 3)
				{
					machineBuilderUI._status._animFireL = !machineBuilderUI._status._animFireL;
					machineBuilderUI._status._animFireR = !machineBuilderUI._status._animFireR;
					machineBuilderUI._currentAnimEnabledMarker[2].SetActive(machineBuilderUI._status._animFireL);
					// Enabling fire also enables kamae; disabling fire leaves kamae as it is.
					if (machineBuilderUI._status._animFireL)
					{
						machineBuilderUI._status._animKamaeL = true;
						machineBuilderUI._status._animKamaeR = true;
						machineBuilderUI._currentAnimEnabledMarker[3].SetActive(true);
					}
				}
				else if (machineBuilderUI._currentCondition == 4)
				{
					machineBuilderUI._status._animKamaeL = !machineBuilderUI._status._animKamaeL;
					machineBuilderUI._status._animKamaeR = !machineBuilderUI._status._animKamaeR;
					machineBuilderUI._currentAnimEnabledMarker[3].SetActive(machineBuilderUI._status._animKamaeL);
					// Disabling kamae also disables fire, so fire is not left on here after kamae
					// is turned off.
					if (!machineBuilderUI._status._animKamaeL)
					{
						machineBuilderUI._status._animFireL = false;
						machineBuilderUI._status._animFireR = false;
						machineBuilderUI._currentAnimEnabledMarker[2].SetActive(false);
					}
				}
				else if (machineBuilderUI._currentCondition == 5)
				{
					machineBuilderUI._status._animOr = !machineBuilderUI._status._animOr;
					machineBuilderUI._currentAnimEnabledMarker[4].SetActive(machineBuilderUI._status._animOr);
					// _animOr depends on boost: enabling it forces boost on, and disabling it also
					// drops _animJkr.
					if (machineBuilderUI._status._animOr)
					{
						machineBuilderUI._status._animBst = true;
						machineBuilderUI._currentAnimEnabledMarker[0].SetActive(true);
					}
					else
					{
						machineBuilderUI._status._animJkr = false;
						machineBuilderUI._JKRAnimEnabledMarker.SetActive(false);
					}
				}
				else if (machineBuilderUI._currentCondition == 6)
				{
					machineBuilderUI._status._animBrake = !machineBuilderUI._status._animBrake;
					machineBuilderUI._currentAnimEnabledMarker[5].SetActive(machineBuilderUI._status._animBrake);
				}
				else if (machineBuilderUI._currentCondition == 7)
				{
					machineBuilderUI._status._animJkr = !machineBuilderUI._status._animJkr;
					machineBuilderUI._JKRAnimEnabledMarker.SetActive(machineBuilderUI._status._animJkr);
					// _animJkr depends on both others: enabling it forces boost and _animOr on,
					// together with their markers.
					if (machineBuilderUI._status._animJkr)
					{
						machineBuilderUI._status._animBst = true;
						machineBuilderUI._currentAnimEnabledMarker[0].SetActive(true);
						machineBuilderUI._status._animOr = true;
						machineBuilderUI._currentAnimEnabledMarker[4].SetActive(true);
					}
				}
				// _conditionChangeLock is cleared only after this 1 s wait.
				current = new UnityEngine.WaitForSeconds(1f);
				state = 1;
				return true;
			case 1:
				state = -1;
				machineBuilderUI._conditionChangeLock = false;
				return false;
			default:
				{
					return false;
				}
			}
		}

		[System.Diagnostics.DebuggerHiddenAttribute]
		void System.Collections.IEnumerator.Reset()
		{
			throw new System.NotSupportedException();
		}
	}
}
