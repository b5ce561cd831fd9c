using System;
using UnityEngine;
using System.Linq;

/// <summary>
/// Static tuning values, version strings and flags for the mod. Nothing here is instanced.
/// </summary>
public class ModEngine
{

    /// <summary>
    /// CheckModVersion compares this by exact, case-sensitive string equality, so "v1.4.2" and
    /// "1.4.2" do not match.
    /// </summary>
    public static string _requiredGameVer = "v1.4.2";//Required game version

    public static string _motd = "[ff0000]Time Attack SYStems online.[-]";//Banner at GameModeSelect
    /// <summary>
    /// Concatenated into ModLocalization texts 21 to 23 when that class is initialized. Changing it
    /// afterwards does not update those texts.
    /// </summary>
    public static string _modName = "RegeneSYS";//Lobby code ID
    public static string _assetVersion = "3.00";//MOD bundle version file
    public static string _modVersion = "R3.02";//Mod version shown in game :)
    public static bool _runningMod = true;//Disables modded features if using an UNEVA build
    public static bool _soloOnline = false;//Performs modded or non-modded versions of online functions based on solo playability

    public static bool _usingDebug = false;//Debug bundle
    public static bool _debugSoft = false;//bypasses requirements to use debug features

    public static bool _modStaffMode = false;
    public static bool _modLeadMode = false;

    /// <summary>
    /// The per-gear tables GearTime, GearSpd, GearMultiplier, RRManualMultiplier, RRShiftFail,
    /// RRShiftTimer and GearConsumption all hold seven entries. If one is extended, extend them all
    /// to the same length.
    /// </summary>
    public static float[] GearTime = new float[] { 0.70f, 1.0f, 1.50f, 1.0f, 1.0f, 1.0f, 999.0f};
    public static float[] GearSpd = new float[] { 205, 240, 270, 300, 315, 330, 360.0f};
    public static float[] GearMultiplier = new float[] { 0, 25.0f, 50.0f, 75.0f, 100.0f, 150.0f, 250.0f};
    public static float[] RRManualMultiplier = new float[] { 0f, 30.0f, 25.0f, 20.0f, 15.0f, 10.0f, 5.0f};
    public static float[] RRShiftFail = new float[] { 0f, 0f, 0f, 0f, 0f, 0f, 0f };
    public static float[] RRShiftTimer = new float[] { 0.5f, 0.50f, 0.50f, 0.50f, 0.50f, 0.50f, 999.0f};
    public static float _RRShiftErrorMargin = 0.15f;
    public static float _manualTiming = 1f;
    public static float _sccArmorDamageMultiplier = 0.50f;//(Default: 0.5) Part damage reduced by SCC effects.
    public static float _sccRange = 8f; //(Default: 8) Range of SCC effect (if parts are in range)
    public static float _speedSB = 100.0f;//(Default: 100) Speed required for sideboost refill
    public static float _damageSB = 25000;//(Default: 25000) Damage required for sideboost refill
    /// <summary>
    /// _ModCamPositions, _ModCamRotations, _ModCamFOVs and _ModCamNearClippings hold six entries
    /// each, and the same index in each describes one view. Add or remove views in all four
    /// together.
    /// </summary>
    public static Vector3[] _ModCamPositions = new Vector3[] { new Vector3(0, 2.05f, 0), new Vector3(0, 2.44f, -0.245f), new Vector3(0, 4f, -2f), new Vector3(0, 7, -6), new Vector3(0, 1.59f, 1.74f), new Vector3(0, 2, 1.69f) };
    public static Vector3[] _ModCamRotations = new Vector3[] { new Vector3(7.8f, 0, 0), new Vector3(10f, 0, 0), new Vector3(15f, 0, 0), new Vector3(15f, 0, 0), new Vector3(-3f, 0, 0), new Vector3(-5f, 0, 0) };
    public static float[] _ModCamFOVs = new float[] { 75f, 75, 75f, 75f, 75f, 75 };
    public static float[] _ModCamNearClippings = new float[] { 0.2f, 0.2f, 0.2f, 0.2f, 1.5f, 0.5f };
    public static float _horizonFOV = 30;//FOV difference for horizon mode with sideboosts on
    public static float _horizonSpeed = 200;//(Default: 200) How quickly the FOV warps between none sideboost and boosting

    public static bool _ExperimentalMechLoader;//If it should load .mechAsset files
    public static bool _highlightModParts;//Enable emissions for parts added by mod

    /* SYSTEM SPEC CODE META REPOSITORY */
    /*Absolute Specs*/
    public static string _assetVersionFiles;
    /// <summary>
    /// Seven entries, matching the other per-gear tables above.
    /// </summary>
    public static float[] GearConsumption = new float[] { 0, 0, 147, 179, 212, 244, 244};
    public static float _cruiseDataloadMultiplier = 4f;
    public static float _boostDataloadLowMultiplier = 0.00385f;
    public static float _boostDataloadHighMultiplier = 0.7f;
    /*Additional Variables*/
    public static float _modSideslide = 4000f;//(Default: 4000) Sideslide multiplier for mechs drifting
    public static float _adjBladeBrake = 0.00009f;//(Default: 0.00009) Reduces the speed penalty from blades when braking
    /// <summary>
    /// The three virus values are whole-number percentages, so 1 means a 1 in 100 chance.
    /// </summary>
    public static int _virusBSTpercent = 1;//Percentage chance for a virus to drop your speed to victims while striking.
    public static int _virusORpercent = 1;//Percentage chance for all AST systems to be offline when triggered.
    public static int _virusDMGpercent = 1;//Percentage chance for a virus to drop equipment from your victims while striking.
    public static float _brakeAstPower = 7f;//Decay rate of assist system when braking.
    public static float _hitAbsorptionMultiplier = 0.01f;//(Default: 0.01f) Total nullification of hit recovery based on damage.
    public static float _bladeBoostMaxSpeed = 250.0f;//(Default: 250.0f) Maximum speed for the blades to rev on boost


    /* RANKING INFO BLOCK */
    public static string[] _ModRankCodes = new string[]
        {
        "TRIAL MODE",
        "Novice", "Fragment","Breaker","Painter", // 1st group, 窓(Window)
		"Sculptor","Artist",
        "Wizard","Genius","Iris","Breakartist", //2nd group, システム（System)
		"Sapphire","Quartz","Emerald","Iridium", "Opal", //3rd group, FRAME
		"Amethyst", "Topaz", "Tourmaline", "Obsidian", //4th group, 爆裂(Burst)
		"Mythos",
        "Scrap","Particle","Breaker","Sculptor","Rose", //5th group, 機塊(Saturate)
		"Lotus","Weaver","Camellia","Architect",// 6th group, 無現(Inv)
		};
    /// <summary>
    /// Ten six-digit hex colours with no leading '#'. _ModRankCodes above holds 30 names, and
    /// Breaker and Sculptor each appear twice, so ranks are told apart by index, not by name.
    /// </summary>
    public static string[] _ModRankColors = new string[]
    { "2652E3",
        "ffb3f6","00B30A","988256","4BCCE0","B183D4",
        "FFA20B","FF0B79","9671a8","FF0000"
    };


    /* SuperModBundle BLOCK */
    public static bool _enableDarkMode = true;

    public static bool _disableModRaces = true;

    /*MOD STAFF*/
    public static string[] _ModStaffSteamIDs = new string[]
    {
            "00000000000000001",
            "00000000000000002",
            "00000000000000003",
            "00000000000000004",
            "00000000000000005",
            "00000000000000006",
            "00000000000000007",
            "00000000000000008",
            "00000000000000009"
    };

    /// <summary>
    /// Returns false when config._gameVersion is null, and then config._usingDebug is left
    /// untouched. On a match, config._gameVersion is overwritten with _modVersion. A second call
    /// then compares "R3.02" with "v1.4.2" and returns false.
    /// </summary>
    public static bool CheckModVersion()
    {
        if (config._gameVersion != null)
        {
            // Copied whenever a version string exists, even when it does not match.
            config._usingDebug = _usingDebug;//bypass extra grade for debug builds

            if (config._gameVersion == _requiredGameVer)
            {
                config._gameVersion = _modVersion;
                return true;
            }
        }
        return false;
    }

    /* MOD EDITABLE CONSTS*/
    public static string _partsAssetVersion = "3.00";
    public static string _partsAssetVersionFiles;

    /// <summary>
    /// Overwrites both base values on every call, so calling it again gives the same result.
    /// </summary>
    public static void AdjustBaseData()
    {
        config._wbCapacity = 70;
        adjustValue._adj_sideBstForce = 0.33f;
    }
}


/// <summary>
/// Static player state for the mod. Stage records live in SaveData under keys of the form Rgp_,
/// Rur_ or Ras_ followed by "&lt;stage&gt;_&lt;sub&gt;".
/// </summary>
public class ModPlayerParameter : MonoBehaviour
{

    public static int _modGrade = 10;
    public static int _currentGear = 0;
    public static bool _isUsingSBL = false;
    public static bool _canZoomSnipe = false;
    public static bool _isZoomed = false;
    public static bool _isUsingSBR = false;
    public static int _maxGear = 3;
    public static int _ManualModCount = 0;
    public static bool _ORVirusGearFix = false;
    public static bool _shiftVirusTrigger = false;
    public static float _systemErrorMax = 60;
    public static int _LimitBreakCount = 0;
    public static bool _isDroppingGear = false;
    public static int _JKRmodCount = 0;
    public static int _virusBSTchance = 0;
    public static int _virusORchance = 0;
    public static int _virusDMGchance = 0;
    public static float _manualShiftTimer;
    public static float _manualSpeedBonus = 0.0f;
    public static string _snipeCamDebug;
    /// <summary>
    /// Needs gp_10_1 to equal exactly 1. When _keepSecret is set it returns false and writes
    /// nothing. Otherwise it writes secret03 = 1 on every successful call.
    /// </summary>
    public static bool checkSecretParts03()
    {
        if ((SaveData.GetInt("gp_10_1", 0) != 1))
        {
            return false;
        }
        if (config._keepSecret) return false;
        SaveData.SetInt("secret03", 1);
        return true;
    }

    /// <summary>
    /// Thresholds per meter, with the best possible score in brackets: Record Attack 104 (10 stages
    /// × 4 × 3 = 120), Grand Prix 27 (10 × 3 = 30) and Survival 27 (30). All three must be met
    /// before ModExrace is written.
    /// </summary>
    public static bool checkModExrace()
    {
        if ((ModPlayerParameter.checkPlayableClass(1) < 104))
        {
            return false;
        }
        else if ((ModPlayerParameter.checkPlayableClass(0) < 27))
        {
            return false;
        }
        else if ((ModPlayerParameter.checkPlayableClass(2) < 27))
        {
            return false;
        }
        if (config._keepSecret) return false;
        SaveData.SetInt("ModExrace", 1);
        return true;
    }
    public static void obsolete(bool isGp, string stage, int rank)
    {
    }

    //0/150 , This is only calculated when player does a run with the mod active.
    //Check for player stage clears
    public static int checkPlayableClass(int mode)
    {
        // Sums a score over stages 1 to 10. A stored rank of 1 scores 3, 2 scores 2, 3 scores 1,
        // and 0 or 4 and above scores 0. For example, Grand Prix ranks 1, 2 and 3 on three stages
        // and nothing else give 3 + 2 + 1 = 6. A mode other than 0, 1 or 2 sums nothing.
        int i = 0;
        for (int stageI = 1; stageI <= 10; stageI++)
        {
            //Grand Prix Meter
            if (mode == 0)
            {
                int keyI;
                keyI = SaveData.GetInt("Rgp_" + stageI + "_" + 1, 0);
                if (keyI == 1)
                {
                    keyI = 3;
                }
                else if (keyI == 3)
                {
                    keyI = 1;
                }
                else if (keyI >= 4)
                {
                    keyI = 0;
                }
                i = i + keyI;
            }
            //Record Attack Meter
            else if (mode == 1)
            {
                // Record Attack reads four sub-entries per stage (Rur_<stage>_1 to _4). The other
                // meters read only sub-entry 1.
                for (int stageJ = 1; stageJ <= 4; stageJ++)
                {
                    int keyI;
                    keyI = SaveData.GetInt("Rur_" + stageI + "_" + stageJ, 0);
                    if (keyI == 1)
                    {
                        keyI = 3;
                    }
                    else if (keyI == 3)
                    {
                        keyI = 1;
                    }
                    else if (keyI >= 4)
                    {
                        keyI = 0;
                    }
                    i = i + keyI;
                }
            }
            //Survival Meter
            else if (mode == 2)
            {
                int keyI;
                keyI = SaveData.GetInt("Ras_" + stageI + "_" + 1, 0);
                if (keyI == 1)
                {
                    keyI = 3;
                }
                else if (keyI == 3)
                {
                    keyI = 1;
                }
                else if (keyI >= 4)
                {
                    keyI = 0;
                }
                i = i + keyI;
            }
        }
        // In a debug build the real score is returned only while _keepSecret is set. Otherwise the
        // result is a fixed 150.
        if (ModEngine._usingDebug == true)
        {
            if (config._keepSecret == true)
            {
                return i;
            }
            else return 150;
        }
        return i;
    }

    /// <summary>
    /// stage is appended unchanged, so it must already be "&lt;stage&gt;_&lt;sub&gt;" (for example
    /// "3_1") to hit the keys checkPlayableClass reads. An unknown mode returns 0.
    /// </summary>
    public static int loadSingleData(int mode,string stage)
    {
        int current= 0;
        if (mode == 0)
        {
            current = SaveData.GetInt("Rgp_"+stage, 0);
        }
        else if (mode == 1)
        {
            current = SaveData.GetInt("Rur_" + stage, 0);
        }
        else if (mode == 2)
        {
            current = SaveData.GetInt("Ras_" + stage, 0);
        }
        return current;
    }
    /// <summary>
    /// Any stored value other than 1, 2 or 3 shows as "[No Record]".
    /// </summary>
    public static string loadSingleDataText(int mode, string stage)
    {
        string current = "[No Record]";
        int num = loadSingleData(mode, stage);
        if (num == 1)
        {
            current = "[Record: 1st]";
        }
        else if (num == 2)
        {
            current = "[Record: 2nd]";
        }
        else if (num == 3)
        {
            current = "[Record: 3rd]";
        }
        return current; 
    }
    /// <summary>
    /// Keeps the best finish per key, where a lower rank is better. For example, with 2 stored, a
    /// new 1 is written and a new 3 is ignored. Nothing is written unless config._isGameSaving is
    /// set.
    /// </summary>
    public static void saveSingleData(int mode, string stage, int rank)
    {
        if (config._isGameSaving)
        {
            int keyI = loadSingleData(mode, stage);
            // Only ranks 1 to 3 are ever stored by this method. Rank 0 and rank 4 or higher return
            // without writing.
            if (rank == 0 || rank >= 4)
            {
                return;
            }
            if (keyI > rank || keyI == 0)// Save the time if the key is 0, or if the new time is faster.
            {
                //Grand Prix Meter
                if (mode == 0)
                {
                    SaveData.SetInt("Rgp_" + stage, rank);
                }
                //Record Attack Meter
                else if (mode == 1)
                {
                    SaveData.SetInt("Rur_" + stage, rank);
                }
                //Survival Meter
                else if (mode == 2)
                {
                    SaveData.SetInt("Ras_" + stage, rank);
                }
            }
        }
    }

   /// <summary>
   /// Reads the key without the R prefix, unlike checkRTAssault, which reads Rur_10_4.
   /// </summary>
   public static bool checkModQuickrace()
    {
        if (SaveData.GetInt("ur_10_4", 0) != 1)
        {
            return false;
        }
        if (config._keepSecret) return false;
        return true;
    }
    public static bool checkRTAssault()
    {
        if (SaveData.GetInt("Rur_10_4", 0) != 1)
        {
            return false;
        }
        if (config._keepSecret) return false;
        return true;
    }
    public static bool checkModGp()
    {
        if (SaveData.GetInt("gp_10_1", 0) != 1)
        {
            return false;
        }
        if (config._keepSecret) return false;
        return true;
    }
}
