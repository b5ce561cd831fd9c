/*
 * Holds the player's state in static fields that every scene shares, and moves it to and from
 * SaveData under fixed string keys. Each load method reads its keys with defaults that match a
 * fresh start, so a missing key gives the first-start state. Each save method returns at once when
 * config._isGameSaving is false; otherwise it writes its keys and then calls SaveData.Save. Race
 * records are stored as the best rank for each stage key. checkPlayableClass turns those ranks
 * into points, and the unlock checks compare the points with thresholds before setting their own
 * flags.
 */
using UnityEngine;
using System;
using System.Globalization;

// The player's data: machines (main and sub), their status figures, money and grade, records.
// loadSingleData(int, ...), saveSingleData(int, ...), checkPlayableClass(int) of the mod's races are in ModPlayerParameter.
public class playerParameter : ModPlayerParameter
{
	/* PLAYER */
	public static string _networkName = "Player";
	public static string _steamID;//null without Steam
	public static int _currentMoney = 0;//0: first start, menus locked
	public static int _currentGrade = 1;//1..10
	public static int _currentRating = 1000;//Online rating, 1000: no handicap
	public static int _currentLoadedMachineSlot = 1;//1: main, config._lastMachineSlot: sub

	/* ACHIEVEMENT COUNTERS */
	public static int _acvBreakCount = 0;//Machines broken
	public static float _acvMaxSpeed = 0f;
	public static float _acvDesignPastTime = 0f;//Minutes in the garage

	/* MACHINES: parts codes, weapon codes, colours (9 digits a place: RRRGGGBBB, 000..100), names */
	public static string _partsCodeMain = _defaultMachine;
	public static string _partsCodeSub = _defaultMachine;
	public static string _wepLCodeMain = _defaultWeapon;
	public static string _wepRCodeMain = _defaultWeapon;
	public static string _wepLCodeSub = _defaultWeapon;
	public static string _wepRCodeSub = _defaultWeapon;
	public static string _partsCodeMain2 = _defaultMachine;//Codes the race builds (a preset if the machine breaks the rules)
	public static string _partsCodeSub2 = _defaultMachine;
	public static string _wepLCodeMain2 = _defaultWeapon;
	public static string _wepRCodeMain2 = _defaultWeapon;
	public static string _wepLCodeSub2 = _defaultWeapon;
	public static string _wepRCodeSub2 = _defaultWeapon;
	public static string _colorMain = _defaultColorMain;
	public static string _colorSub = _defaultColorSub;
	public static string _machineNameMain = presets.presetN[0, 0];
	public static string _machineNameSub = presets.presetN[0, 0];
	/// <summary>
	/// Both arrays hold eight entries, and loadLastPlayerMachine replaces them with new arrays of
	/// that length, read from comma-separated text.
	/// </summary>
	public static int[] _assistDataMain = new int[8];//1: assist slot used
	public static int[] _assistTypeMain = new int[8];

	public const string _defaultMachine = "T1800301MVPREDALT2250102MVPREDALT1350102MVPREDALEDALEDALA1200203MVPREDALEDALT0600204MVPREDALEDALT3300601MVPREDALT1800301MVPREDALT1350102MVPREDALT2250102MVPREDALEDALEDALA2400203MVPREDALEDALT1200204MVPREDALEDALT0300601MVPREDALB09003010000MVPREDALT0900101MVPREDALEDALA2700201MVPREDALB09003010000MVPREDALT0900101MVPREDALEDALA0900201MVPREDALEDALEDALEDALS0000201MVPREDALS0000201MVPREDALS0000401MVPREDALS0000401MVPREDALEDALT0000602MVCDC1LDJ0900801MVCDC1LDA2850204C2LDT1950402MVPRC2LDJ2700801MVCDC1LDT1650402C2LDA0750205MVPRMVPRMVPREDALJ0001401MVCDC1LDB00002031000C2LDA0000202C3LDM0000401080B3070MVCDC1LDB18002010000MVPRC4LDM0000401080B3070MVCDC1LDB18002010000MVPRC5LDM0000401080B3070MVCDC1LDB18002010000MVPRMVPRMVPREDAL";//The first machine and weapon, as machineBuildingData holds them
	public const string _defaultWeapon = "C3LDE0000101MVCDC1LDA0000101C2LDA0000101C3LDA0000201C4LDF0000101MVPRC4LDG0000101MVCDC2LDS0000101C3LDG0000501C4LDA3000102C5LDA0600103MVPRMVPREDAL";
	public const string _defaultColorMain = "100100100080080080040040040100085030020075100";//Main, sub, joint, accent, light
	private const string _defaultColorSub = "000100100080080080040040040100085030020075100";

	/* MACHINE STATUS (of the machine being built or driven) */
	public static float _maxWeight = 12000f;
	public static float _currentWeight = 10000f;
	public static int _maxHealth = 20000;
	public static int _currentHealth = 20000;
	public static float _maxEnergy = 500f;
	public static float _currentEnergy = 500f;
	public static float _currentOrGage = 0f;//Override gauge 0..100
	public static float _thrust = 200f;
	public static float _defaultGenerator = 100f;
	public static float _processingSpeed = 120f;
	public static float _lockonRange = 350f;
	public static float _boostForce = 1000f;
	public static float _sideBoostForce = 1000f;
	public static float _corneringForce = 500f;
	public static float _absorbEnergy = 0f;
	public static float _maxSpeed = 150f;
	public static float _acceleration = 60f;
	public static float _cornerring = 0.8f;
	public static float _energyRecharge = 100f;
	public static float _boostAccel = 120f;
	public static float _boostConsume = 325f;
	public static float _sideBoostAccel = 150f;
	public static float _sideBoostConsume = 100f;

	/* MACHINE STATUS ADDED BY THE PART IN HAND (garage) */
	public static float _addMaxWeight = 0f;
	public static float _addCurrentWeight = 0f;
	public static int _addMaxHealth = 0;
	public static float _addMaxEnergy = 0f;
	public static float _addThrust = 0f;
	public static float _addDefaultGenerator = 0f;
	public static float _addProcessingSpeed = 0f;
	public static float _addLockonRange = 0f;
	public static float _addBoostForce = 0f;
	public static float _addSideBoostForce = 0f;
	public static float _addCorneringForce = 0f;
	public static float _addAbsorbEnergy = 0f;
	public static float _addMaxSpeed = 0f;
	public static float _addAcceleration = 0f;
	public static float _addCornerring = 0f;
	public static float _addEnergyRecharge = 0f;
	public static float _addBoostAccel = 0f;
	public static float _addBoostConsume = 0f;
	public static float _addSideBoostAccel = 0f;
	public static float _addSideBoostConsume = 0f;

	/* WEAPON STATUS (of the weapon being built) */
	public static string _wName = "new weapon";
	public static int _wType = 0;
	public static int _wHomingType = 0;//0: standard, 1: half homing, 2: full homing, 3: scope
	public static float _wWeightL = 1500f;
	public static float _wWeightR = 1500f;
	public static float _wShield = 0f;
	public static float _wShieldL = 0f;
	public static float _wShieldR = 0f;
	public static float _wCapacity = 200f;
	public static float _wGeneration = 100f;
	public static float _wUsage = 10f;
	public static float _wHeat = 10f;
	public static float _wBaseCooling = 100f;
	public static float _wBasePow = 1000f;
	public static float _wBaseSpd = 300f;
	public static float _wBaseTime = 3f;
	public static float _wBaseBulletWeight = 10f;
	public static float _wBaseBulletSize = 1f;
	public static float _wPowCoe = 0f;
	public static float _wSpdCoe = 0f;
	public static float _wWeightCoe = 0f;
	public static float _wTimeCoe = 0f;
	public static float _wHeatCoe = 0.1f;//Heat of a shot = power * this
	public static float _wPow = 1000f;
	public static float _wSpd = 300f;
	public static float _wTime = 3f;
	public static float _wCooling = 1f;
	public static float _wRecharge = 1f;
	public static float _wBulletWeight = 10f;
	public static float _wBulletSize = 1f;
	public static float _wFireUsage = 100f;
	public static float _wFireHeat = 100f;

	/* WEAPON STATUS ADDED BY THE PART IN HAND (garage) */
	public static float _wAddWeight = 0f;
	public static float _wAddShield = 0f;
	public static float _wAddCapacity = 0f;
	public static float _wAddGeneration = 0f;
	public static float _wAddUsage = 0f;
	public static float _wAddHeat = 0f;
	public static float _wAddBaseCooling = 0f;
	public static float _wAddBasePow = 0f;
	public static float _wAddBaseSpd = 0f;
	public static float _wAddBaseTime = 0f;
	public static float _wAddBaseBulletWeight = 0f;
	public static float _wAddBaseBulletSize = 0f;
	public static float _wAddPowCoe = 0f;
	public static float _wAddSpdCoe = 0f;
	public static float _wAddWeightCoe = 0f;
	public static float _wAddTimeCoe = 0f;
	public static float _wAddPow = 0f;
	public static float _wAddSpd = 0f;
	public static float _wAddTime = 0f;
	public static float _wAddCooling = 0f;
	public static float _wAddRecharge = 0f;
	public static float _wAddBulletWeight = 0f;
	public static float _wAddBulletSize = 0f;
	public static float _wAddBulletImpact = 0f;
	public static float _wAddFireUsage = 0f;
	public static float _wAddFireHeat = 0f;
	public static int _wAddHomingHalf = 0;
	public static int _wAddHomingFull = 0;
	public static int _wAddHomingSp = 0;

	/* PLAYER DATA */
	public static void loadPlayerData()
	{
		// The defaults match the field initializers (money 0, rating 1000, grade 1), so an empty
		// save gives the first-start state, and the name falls back to whatever _networkName
		// already holds.
		_currentMoney = SaveData.GetInt("pMoney", 0);
		_currentRating = SaveData.GetInt("pRating", 1000);
		_currentGrade = SaveData.GetInt("pGrade", 1);
		_networkName = SaveData.GetString("pName", _networkName);
	}

	public static void savePlayerData()
	{
		// With saving off, the values in memory keep any changes, but the save data keeps its old
		// values.
		if (!config._isGameSaving)
		{
			return;
		}
		SaveData.SetInt("pMoney", _currentMoney);
		SaveData.SetInt("pRating", _currentRating);
		SaveData.SetInt("pGrade", _currentGrade);
		SaveData.SetString("pName", _networkName);
		SaveData.Save();
	}

	public static void deletePlayerData()
	{
		// Money, rating and grade go back to their first-start values, and the network name is
		// kept.
		_currentMoney = 0;
		_currentRating = 1000;
		_currentGrade = 1;
		ModPlayerParameter._modGrade = _currentGrade;
		if (config._isGameSaving)
		{
			// This is set before savePlayerData so that the SaveData.Save call inside it also
			// writes pModGrade; when saving is off, both writes are skipped.
			SaveData.SetInt("pModGrade", ModPlayerParameter._modGrade);
		}
		savePlayerData();
	}

	/* MACHINES */
	public static void loadLastPlayerMachine()
	{
		// The sub machine shares the main's default parts and weapons but falls back to
		// _defaultColorSub. The race-built codes (the fields ending in 2) are neither loaded nor
		// saved here.
		_partsCodeMain = SaveData.GetString("pPartsCodeMain", _defaultMachine);
		_wepLCodeMain = SaveData.GetString("pWepLCodeMain", _defaultWeapon);
		_wepRCodeMain = SaveData.GetString("pWepRCodeMain", _defaultWeapon);
		_colorMain = SaveData.GetString("pColorMain", _defaultColorMain);
		_machineNameMain = SaveData.GetString("pMachineNameMain", presets.presetN[0, 0]);
		_partsCodeSub = SaveData.GetString("pPartsCodeSub", _defaultMachine);
		_wepLCodeSub = SaveData.GetString("pWepLCodeSub", _defaultWeapon);
		_wepRCodeSub = SaveData.GetString("pWepRCodeSub", _defaultWeapon);
		_colorSub = SaveData.GetString("pColorSub", _defaultColorSub);
		_machineNameSub = SaveData.GetString("pMachineNameSub", presets.presetN[0, 0]);
		// An empty or short text leaves the missing entries at 0, so a save without assist data
		// reads as no assist slots used.
		_assistDataMain = intsFromText(SaveData.GetString("pAssistDataMain", string.Empty), 8);
		_assistTypeMain = intsFromText(SaveData.GetString("pAssistTypeMain", string.Empty), 8);
	}

	public static void saveLastPlayerMachine()
	{
		if (!config._isGameSaving)
		{
			return;
		}
		SaveData.SetString("pPartsCodeMain", _partsCodeMain);
		SaveData.SetString("pWepLCodeMain", _wepLCodeMain);
		SaveData.SetString("pWepRCodeMain", _wepRCodeMain);
		SaveData.SetString("pColorMain", _colorMain);
		SaveData.SetString("pMachineNameMain", _machineNameMain);
		SaveData.SetString("pPartsCodeSub", _partsCodeSub);
		SaveData.SetString("pWepLCodeSub", _wepLCodeSub);
		SaveData.SetString("pWepRCodeSub", _wepRCodeSub);
		SaveData.SetString("pColorSub", _colorSub);
		SaveData.SetString("pMachineNameSub", _machineNameSub);
		// Stored as comma-separated text, so {1,0,1,0,0,0,0,0} becomes "1,0,1,0,0,0,0,0", which
		// intsFromText reads back.
		SaveData.SetString("pAssistDataMain", intsToText(_assistDataMain));
		SaveData.SetString("pAssistTypeMain", intsToText(_assistTypeMain));
		SaveData.Save();
	}

	/* ACHIEVEMENT COUNTERS */
	public static void loadAcvData()
	{
		_acvBreakCount = SaveData.GetInt("acvBreakCount", 0);
		// The floats are kept as text, and a missing or unparsable value gives 0.
		_acvMaxSpeed = floatFromText(SaveData.GetString("acvMaxSpeed"), 0f);
		_acvDesignPastTime = floatFromText(SaveData.GetString("acvDesignPastTime"), 0f);
	}

	public static void saveAcvData()
	{
		if (!config._isGameSaving)
		{
			return;
		}
		SaveData.SetInt("acvBreakCount", _acvBreakCount);
		// The "R" format with the invariant culture gives text that parses back to the same float,
		// with '.' as the separator whatever the system locale, matching how floatFromText reads
		// it.
		SaveData.SetString("acvMaxSpeed", _acvMaxSpeed.ToString("R", CultureInfo.InvariantCulture));
		SaveData.SetString("acvDesignPastTime", _acvDesignPastTime.ToString("R", CultureInfo.InvariantCulture));
		SaveData.Save();
	}

	/* SINGLE RACE RECORDS: best rank of each grand prix ("gp_") and unlimited race ("ur_"), stage "level_race" */
	public static int loadSingleData(bool isGp, string stage)
	{
		// A key joins the prefix and the stage, so a grand prix of level 3 reads "gp_3_1". A value
		// of 0 means no record; otherwise it is a rank from 1 to 3.
		return SaveData.GetInt((isGp ? "gp_" : "ur_") + stage, 0);
	}

	public static string loadSingleDataText(bool isGp, string stage)
	{
		// Any rank outside 1..3, including 0 for no record, gives "[No Record]".
		int rank = loadSingleData(isGp, stage);
		if (rank == 1)
		{
			return "[Record: 1st]";
		}
		else if (rank == 2)
		{
			return "[Record: 2nd]";
		}
		else if (rank == 3)
		{
			return "[Record: 3rd]";
		}
		return "[No Record]";
	}

	public static void saveSingleData(bool isGp, string stage, int rank)
	{
		// Only ranks 1..3 are recorded, so 0, negatives and 4th or worse are ignored.
		if (!config._isGameSaving || rank <= 0 || rank >= 4)
		{
			return;
		}
		int record = loadSingleData(isGp, stage);
		// A lower rank is better: with a stored 2, a new 1 replaces it while a 3 leaves it alone.
		// Save runs only when the record changes.
		if (record == 0 || rank < record)
		{
			SaveData.SetInt((isGp ? "gp_" : "ur_") + stage, rank);
			SaveData.Save();
		}
	}

	// Points of the records: 3 for a 1st, 2 for a 2nd, 1 for a 3rd (grand prix: 10 levels, max 30; unlimited: 10 levels of 4 races, max 120)
	public static int checkPlayableClass(bool isGp)
	{
		// Reads the ten grand prix keys ("level_1") or the forty unlimited keys ("level_1" to
		// "level_4") and adds rankPoints for each. For example, one 1st and one 3rd give 3 + 1 =
		// 4.
		int points = 0;
		for (int level = 1; level <= 10; level++)
		{
			if (isGp)
			{
				points += rankPoints(loadSingleData(true, level + "_1"));
			}
			else
			{
				for (int race = 1; race <= 4; race++)
				{
					points += rankPoints(loadSingleData(false, level + "_" + race));
				}
			}
		}
		return points;
	}

	/* UNLOCKS */
	// EX races: every grand prix and unlimited race of levels 1..9 won
	public static bool checkExrace()
	{
		// Both thresholds are totals over all ten levels: 108 is thirty-six firsts' worth of
		// unlimited points (36 × 3), and 27 is nine grand prix firsts' worth.
		if (checkPlayableClass(false) < 108)
		{
			return false;
		}
		else if (checkPlayableClass(true) < 27)
		{
			return false;
		}
		// _keepSecret is checked only after both thresholds pass, so when it is set the method
		// returns false without setting the flag.
		if (config._keepSecret) return false;
		SaveData.SetInt("exrace", 1);
		return true;
	}

	// Secret parts 1: half of the grand prix points
	public static bool checkSecretParts01()
	{
		// 15 is half of the 30-point grand prix maximum, for example five firsts.
		if (checkPlayableClass(true) < 15)
		{
			return false;
		}
		if (config._keepSecret) return false;
		SaveData.SetInt("secret01", 1);
		return true;
	}

	// Secret parts 2: half of the unlimited race points
	public static bool checkSecretParts02()
	{
		// 60 is half of the 120-point unlimited maximum, for example twenty firsts or thirty
		// seconds.
		if (checkPlayableClass(false) < 60)
		{
			return false;
		}
		if (config._keepSecret) return false;
		SaveData.SetInt("secret02", 1);
		return true;
	}

	private static int rankPoints(int rank)
	{
		if (rank >= 1 && rank <= 3)
		{
			// A 1st gives 3 points, a 2nd 2 and a 3rd 1; 0 (no record) and every other value give
			// 0.
			return 4 - rank;
		}
		return 0;
	}

	private static string intsToText(int[] values)
	{
		string[] texts = new string[values.Length];
		for (int i = 0; i < values.Length; i++)
		{
			// The invariant culture writes the same digits on every locale, so intsFromText can
			// read them back.
			texts[i] = values[i].ToString(CultureInfo.InvariantCulture);
		}
		return string.Join(",", texts);
	}

	private static int[] intsFromText(string text, int length)
	{
		int[] values = new int[length];
		// An empty text splits into one empty entry, which fails to parse and leaves that value at
		// 0.
		string[] texts = text.Split(',');
		for (int i = 0; i < length && i < texts.Length; i++)
		{
			// TryParse sets an entry to 0 when its text isn't a number, and entries past length
			// are ignored. For example, "1,x,1" with length 8 gives 1, 0, 1 and five zeros.
			int.TryParse(texts[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out values[i]);
		}
		return values;
	}

	private static float floatFromText(string text, float _default)
	{
		float value;
		// TryParse returns false for null or unparsable text, and the default is returned in that
		// case.
		if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
		{
			return value;
		}
		return _default;
	}
}
