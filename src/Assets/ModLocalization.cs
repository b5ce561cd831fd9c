/// <summary>
/// Static table of mod UI text. _modTextsEN and _modTextsJP are read with the same index, so entry
/// N in one must be the same message as entry N in the other.
/// </summary>
public class ModLocalization
{
    #region COMMENT DETAILS
    /// <summary>
    /// Entries 21 to 28 are built by concatenation when this class is initialized. They keep
    /// whatever ModEngine and config held at that moment, and later changes to those fields do not
    /// show up. A field that is still null then adds an empty string.
    /// </summary>
    public static string[] _modTextsEN = new string[]
    {
    "Total module count exceeds 160.\nThis unit will only be usable offline and in [NOML] online modes.",
    "Total module count exceeds 68.\nThis weapon will only be usable offline and in [NOML] online modes.",
    //2 - Online Lobby - Lobby Creation - Position Buff label
    "Position Buff",

    //3 - Online Lobby - Lobby Properties - Position Buff enabled
    "Position Buff: Yes",

    //4 - Online Lobby - Lobby Properties - Position Buff disabled
    "Position Buff: No",

    //5 - Online Lobby - Lobby Properties - High Mod Limit
    "Module Limit: High [W:68 - M:160]",

    //6 - Online Lobby - Lobby Properties - Unlimited Mod Limit
    "Module Limit: Unlimited",

    //7 - Online Lobby - Lobby Properties - Low Mod Limit
    "Module Limit: Low [W:34 - M:80]",

    //8 - Online Lobby - Handicap / Ping Description Label
     "[SYSTEM] Pilots on standby.\n[PING] Communication response time. The lower the value, the lower the delay.",

    //9 - Online Lobby - Modes Description label
       "[ONE]Single race [GP]Grand Prix [NORS]No Reverse Shift [PBUFF]Position Buff On\n[LOWML]Low module limit [HIGHML]High module limit [NOML]No module limit [SPE]Watchable",

    //10 - Online Lobby - Lobby Creation - Select Low Mod Limit
    "LOW [W:34 - M:80]",

    //11 - Online Lobby - Lobby Creation - Select Unlimited Mod Limit
    "UNLIMITED",

    //12 - Online Lobby - Lobby Creation - Select High Mod Limit
    "HIGH [W:68 - M:160]",

    //13 - Machine Design - Menu help text
    "[TAB]Photo Mode [Z]Display All Parameters [Drag RMB/Drag MMB]Move Camera",

    //14 - Machine Design - Menu help text (Hidden)
    "[TAB]Display UI [B]Animation Controls [N]Camera Settings [M]Light Controls [F,G]Play Particle Animations",

    //15 - Machine Design - Build mode help text (Hidden)
    "[TAB]Display UI [N]Camera Settings [B]Animation Controls [M]Light Controls ",

    //16 - Machine Design - Build mode help text
    "[TAB]Photo Mode [Z]Display All Parameters\n[H]Help [LMB]Select/Place Parts [RMB]Configure Part [Delete/R]Remove Part [A,D]Rotate Part [C]Copy Part [V]Paste Part",

    //17 - Machine Design - Exceeding assist limit label
       "[Assist slots exceed 5]",

    //18 - Machine Design - Exceeding HIGHML label
    "[Module number exceeds HIGHML]",

    //19 - Machine Design - Assist Charges Label
    "Charges",

    //20 - Machine Design - Assist Points Label
    "Assist Load",

    //21 - Machine Design - Part Added by Mod
     "This part has been added by the "+ModEngine._modName+" mod.\nYou can still use it in Vanilla mode, but it will not affect your build.",

    //22 - Main Menu - Vanilla Mode
     "Enable the "+ModEngine._modName+" mod.",

    //23 - Main Menu - Time Trial disabled
     "Time Trial is disabled because you're using the "+ModEngine._modName+" mod.",

    //24 - Opening Scene - Credits
     "[MOD DEVELOPER]\nTormeNo\n\n[3D MODELLING]\n"+
     "Modeler A\nModeler B\nModeler C\nModeler D\nModeler E\nModeler F\nModeler G\n\n"+
     "[BALANCING]\nBalancer A\nBalancer B\nBalancer C\n\n"+
     "[TESTING]\nTester A\nTester B\nTester C\n\n"+
     "[MUSIC]\nComposer A\n\n"+
     "[SPECIAL THANKS]\nA big thank you to everyone on the RegeneSYS\nserver for testing, helping me out, and\nsupporting me throughout the development\nof this mod.\n\nThank you for trying out our mod!\n\n"+
      "[BREAK ARTS BUILDERS DISCORD]\nhttps://builders.example/invite \n\n"+
      "[BREAK ARTS JAPAN ARTIST COLLECTIVITY DISCORD]\nhttps://artists.example/invite",

    //25 - Opening Scene - Wrong Game Version
    "Wrong Break Arts II version!\n\nRequired: "+ModEngine._requiredGameVer+"\n"+"Current: "+config._gameVersion+"\n\n"+
    "This means that you are using an unsupported version of BAII. Verify your files through steam and reinstall the mod.\n\nPress Enter to exit.",

    //26 - Opening Scene - Old mod files present
    "It appears that you're using the old, modified game files from an outdated game version. Repair your game through steam and re-install the mod.\n\n Press Enter to exit.",

    //27 - Opening Scene - Wrong Partbundle Version
    "Wrong PartBundle version! ("+ModEngine._partsAssetVersion+" / "+ModEngine._partsAssetVersionFiles+")\n\n"+
    "This means that the \"breakartsiiparts\" file in your BreakArts 2/ba2_Data/StreamingAssets directory is outdated or missing. Reinstall the mod!\n\nPress Enter to exit.",

    //28 - Opening Scene - Wrong Assetbundle Version
    "Wrong ModBundle version! ("+ModEngine._assetVersion+" / "+ModEngine._assetVersionFiles+")\n\n"+
    "This means that the \"breakartsiicore\" file in your BreakArts 2/ba2_Data/StreamingAssets directory is outdated or missing. Reinstall the mod!\n\nPress Enter to exit.",

    //29 - Machine Design - Reload Time
    "RRGS: ",

    //30 - Machine Design - Reload Time Label
    "Reload Time",

    //31 - Machine Design - Active Assist System Label
    "ACTIVE ASSIST DATA",

    //32 - Machine Design - Passive Assist System Label
    "PASSIVE ASSIST DATA",

    //33 - Machine Design - Assists Overloaded Label
    "[Assist System Overloaded]",

    //34 - Machine Design - Assist Slot Addition Label
    "Assist Slots",

    //35 - Machine Design - Assist System Stats Label
    "Assist System: ", 

    //36 - Machine Design - Boost Stats Label
    "Boost (Consumption / Thrust): ",

    //37 - Machine Design - Sideboost Stats Label
    "SideBoost (Consumption / Thrust): ",

    //38 - Machine Design - Special Stats Label
    "Technical (L/R): ",

    //39 - Extra Part Unlocked
    "Secret module [BASIS - CROWN] has been acquired."
    };
    /// <summary>
    /// Must stay the same length and order as _modTextsEN. LocalizationEditor indexes both arrays
    /// with one index, so a missing entry throws IndexOutOfRangeException only while Japanese is
    /// selected.
    /// </summary>
    public static string[] _modTextsJP = new string[]
    {

    //0 - Machine Design - Mod count exceeds limits (Machine)
    "JP_TotalModCountMachine_Label",

    //1 - Machine Design - Mod count exceeds limits (Weapon)
    "JP_TotalModCountWeapon_Label",

    //2 - Online Lobby - Lobby Creation - Position Buff label
    "JP_PositionBuff_Label",

    //3 - Online Lobby - Lobby Properties - Position Buff enabled
    "JP_PositionBuffEnabled",

    //4 - Online Lobby - Lobby Properties - Position Buff disabled
    "JP_PositionBuffDisabled",

    //5 - Online Lobby - Lobby Properties - High Mod limit
    "JP_Lobby_HighML",

    //6 - Online Lobby - Lobby Properties - Unlimited modules
    "JP_Lobby_UnlimitedML",

    //7 - Online Lobby - Lobby Properties - Low Mod limit
    "JP_Lobby_LowML",

    //8 - Online Lobby - Handicap / Ping description label
    "JP_InRoomDescription_Label",

    //9 - Online Lobby - Modes description label
    "JP_OnlineDescription_Label",

    //10 - Online Lobby - Lobby Creation - Select Low Mod Limit
    "JP_LowML",

    //11 - Online Lobby - Lobby Creation - Select Unlimited Mod Limit
    "JP_UnlimitedML",

    //12 - Online Lobby - Lobby Creation - Select High Mod Limit
    "JP_HighML",

    //13 - Machine Design - Menu help text
    "[TAB]撮影モード  [Z]パラメータ詳細表示  [H]ヘルプ  [マウス右/中ボタンドラッグ]カメラ回転・移動",

    //14 - Machine Design - Menu help text (Hidden)
     "[TAB]UI表示 [B]アニメーション・ポーズ確認 [N]カメラ設定 [F, G]エフェクト表示 [M]Light Controls",

    //15 - Machine Design - Build mode help text (Hidden)
     "[TAB]UI表示 [B]アニメーション・ポーズ確認 [M]Light Controls",

    //16 - Machine Design - Build mode help text
     "[TAB]アニメーション・ポーズ確認モード  [Z]パラメータ詳細表示  [H]ヘルプ\n[LMB]パーツ選択・配置 [RMB]一部パーツの設定 [R]選択パーツ削除 [A, D]パーツ回転 [C]選択パーツコピー [V]貼り付け",

     //17 - Machine Design - Exceeding assist limit label
     "JP_AssistsOver5",

     //18 - Machine Design - Exceeding HIGHML label
     "JP_HighML_Alert",

     //19 - Machine Design - Assist Charges Label
     "JP_Charges",

    //20 - Machine Design - Assist Points Label
    "JP_Assist_Slots",

    //21 - Machine Design - Part Added by Mod
     "JP_ModPart",

    //22 - Main Menu - Vanilla Mode
     "JP_VanillaMode",

    //23 - Main Menu - Time Trial disabled
     "JP_TTDisabled",

    //24 - Opening Scene - Credits
     "JP_Credits",

    //25 - Opening Scene - Wrong Game Version
      "JP_WrongGameVersion",
    
	//26 - Opening Scene - Old mod files present
    "JP_104Files",

    //27 - Opening Scene - Wrong Partbundle Version
    "JP_WrongPartbundle",

    //28 - Opening Scene - Wrong Assetbundle Version
    "JP_WrongAssetbundle",

    //29 - Machine Design - Reload Time
    "JP_RRGS:",

    //30 - Machine Design - Reload Time Label
    "JP_Reload",

    //31 - Machine Design - Active Assist System Label
    "JP_ActiveAssistSlotLabel",

    //32 - Machine Design - Passive Assist System Label
    "JP_PassiveAssistSlotLabel",

    //33 - Machine Design - Assists Overloaded Label
    "JP_AssistsOverloaded",

    //34 - Machine Design - Assist Slot Addition Label
    "JP_AssistSlots",

    //35 - Machine Design - Assist System Stats Label
    "JP_AstSys", 

    //36 - Machine Design - Boost Stats Label
    "JP_BoostLabel",

    //37 - Machine Design - Sideboost Stats Label
    "JP_SideBoostLabel",

    //38 - Machine Design - Special Stats Label
    "JP_SpecialsLabel",

    //39 - Extra Part Unlocked
    "隠しモジュール[BASIS - CROWN]を入手しました"
    };

    /// <summary>
    /// One description per index of the two language arrays. LocalizationEditor does not read this
    /// array.
    /// </summary>
    public static string[] _modTextsGuide = new string[]
    {
    "0  - Machine Design - Mod count exceeds limits (Machine)",
    "1  - Machine Design - Mod count exceeds limits (Weapon)",
    "2  - Online Lobby - Lobby Creation - Position Buff label",
    "3  - Online Lobby - Lobby Properties - Position Buff enabled",
    "4  - Online Lobby - Lobby Properties - Position Buff disabled",
    "5  - Online Lobby - Lobby Properties - High Mod limit",
    "6  - Online Lobby - Lobby Properties - Unlimited modules",
    "7  - Online Lobby - Lobby Properties - Low Mod limit",
    "8  - Online Lobby - Handicap / Ping description label",
    "9  - Online Lobby - Modes description label",
    "10 - Online Lobby - Lobby Creation - Select Low Mod Limit",
    "11 - Online Lobby - Lobby Creation - Select Unlimited Mod Limit",
    "12 - Online Lobby - Lobby Creation - Select High Mod Limit",
    "13 - Machine Design - Menu help text",
    "14 - Machine Design - Menu help text (Hidden)",
    "15 - Machine Design - Build mode help text (Hidden)",
    "16 - Machine Design - Build mode help text",
    "17 - Machine Design - Exceeding assist limit label",
    "18 - Machine Design - Exceeding HIGHML label",
    "19 - Machine Design - Assist Charges Label",
    "20 - Machine Design - Assist Points Label",
    "21 - Machine Design - Part Added by Mod",
    "22 - Main Menu - Vanilla Mode",
    "23 - Main Menu - Time Trial disabled",
    "24 - Opening Scene - Credits",
    "25 - Opening Scene - Wrong Game Version",
    "26 - Opening Scene - Old mod files present",
    "27 - Opening Scene - Wrong Partbundle Version",
    "28 - Opening Scene - Wrong Assetbundle Version",
    "29 - Garage - Max Speed",
    "30 - Machine Design - Assist Reload Label",
    "31 - Machine Design - Passive Assist System Label",
    "32 - Machine Design - Active Assist System Label",
    "33 - Machine Design - Assists Overloaded Label",
    "34 - Machine Design - Assist Slot Addition Label",
    "35 - Machine Design - Assist System Stats Label",
    "36 - Machine Design - Boost Stats Label",
    "37 - Machine Design - Sideboost Stats Label",
    "38 - Machine Design - Special Stats Label",
    "39 - Main Menu - Unlocked Crown"
    };
    #endregion

    #region KEYPRESS REPLACEMENT STRINGs
    public static string _astSysOffline = "JKR System Rev.9-2-7ED";
    #endregion

    /// <summary>
    /// An explicit static constructor, even an empty one, makes the field initializers run right
    /// before the first use of this class rather than at a time the runtime picks. That timing
    /// decides which ModEngine and config values the concatenated texts capture.
    /// </summary>
    static ModLocalization() { }
    /// <summary>
    /// Returns the text at index for the current language. There is no bounds check, so an index
    /// outside 0 to 39 throws IndexOutOfRangeException.
    /// </summary>
    public static string LocalizationEditor(int index)
    {
        int editingFile = config._language;
        string EditingText = string.Empty;

        // Only language 0 selects Japanese. Every other value, including ones with no text set,
        // falls back to English.
        switch(editingFile)
        {
            case 0:
                EditingText = _modTextsJP[index];
                break;
            default:
                EditingText = _modTextsEN[index];
                break;
        }
        return(EditingText);
    }
}
