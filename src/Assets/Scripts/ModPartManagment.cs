/*
 * Loads the mod's asset bundles, sets up the shaders and settings of their materials, builds UI
 * atlases for the mod, and keeps the stored part code strings in step with what is built in the
 * garage. LoadAssetBundle is the entry point: it fills the shader table and the part name tables,
 * loads the bundles, and then runs UIAtlasAdder and FixMaterials only when the bundles they need
 * are present. chkModPartsMain and chkModPartsSub scan the stored machine and weapon codes and
 * swap them for preset codes when they find flagged parts. CreateMachineAssiCodeNew and
 * CreateWepCodeNew rebuild those codes from the live part hierarchy through MachineCodeCreator,
 * ChildCode and PartCode, which hand each part's own text to the garage's generators. All state is
 * static and shared, so the order of these calls matters.
 */
using BA2MFLoader;
using System;
using System.Linq;
using UnityEngine;

public class ModPartManagment
{

    /// <summary>
    /// Null when the core bundle file is missing. LoadAssetBundle checks for that, but
    /// MainMenuEditor (through UIAtlasAdder) and AtlasGenerator load from it with no check, so the
    /// bundle must be loaded before they run.
    /// </summary>
    public static AssetBundle _coreBundle;

    public static string[] _modTextsEN;
    public static string[] _modTextsJP;
    public static string[] _modTextsGuide;
    public static string[] _modEditedParts;

    public static string[] _modPartNames;
    public static string[] _modNewPartNames;

    public static GameObject[] _modPartObjects;

    public static bool _testmode = false;

    public static Material[] _materialLibrary = new Material[3];

    /// <summary>
    /// LoadAssetBundle fills the slots in this order: standard, outline, legacy transparent
    /// diffuse, specular-setup standard. FixMaterials picks shaders by these indexes, so the order
    /// must stay as it is.
    /// </summary>
    public static Shader[] _shaderLibrary = new Shader[4];

    public static Material[] _modMaterials;

    public static Material _jkrMaterials;

    public static void LoadAssetBundle()
    {
        // Shaders are looked up before any bundle work because FixMaterials assigns them.
        // Shader.Find gives null for a shader that is not in the build, and FixMaterials would
        // then assign that null to the matching materials.
        _shaderLibrary[0] = Shader.Find("Standard");
        _shaderLibrary[1] = Shader.Find("Selected Effect --- Outline/Normal Expansion/Outline Only");
        _shaderLibrary[2] = Shader.Find("Legacy Shaders/Transparent/Diffuse");
        _shaderLibrary[3] = Shader.Find("Standard (Specular setup)");


        // The name tables are filled here, ahead of any AtlasGenerator call, which reads the two
        // atlas name arrays by position.
        PartCategories();

        // LoadFromFile returns null when a file is absent. This makes each bundle optional, and
        // the null checks below decide which later steps run.
        _coreBundle = AssetBundle.LoadFromFile(Application.streamingAssetsPath + "/breakartsIIcore");
        _partBundle = AssetBundle.LoadFromFile(Application.streamingAssetsPath + "/breakartsIIparts");
        _sceneBundle = AssetBundle.LoadFromFile(Application.streamingAssetsPath + "/breakartsIImodscenes");
        _hdAssetsBundle = AssetBundle.LoadFromFile(Application.streamingAssetsPath + "/breakartsIIhdassets");

        // Records only whether the HD bundle loaded; nothing in this class reads from that bundle.
        if (_hdAssetsBundle != null)
        {
            _hdAssets = true;
        }

        if (_sceneBundle != null)
        {
            // _modSceneNames stays null when the scene bundle is missing.
            _modSceneNames = _sceneBundle.GetAllScenePaths();
        }

        if (_coreBundle != null)
        {
            // The gamepad info sprite's atlas is the template that UIAtlasAdder copies. This path
            // must exist in the loaded scene, or Find returns null and GetComponent throws.
            _mainAtlas = GameObject.Find("UI Root/gamepadInfo/Sprite").GetComponent<UISprite>().atlas;
            UIAtlasAdder();
        }


        // FixMaterials loads materials from both bundles, so it runs only when both have loaded.
        if (_partBundle != null && _coreBundle != null)
        {
            FixMaterials();
        }
    }




    public static string LocalizationEditor(int index)
    {
        string singleTextEN = null;

        return singleTextEN;
    }


    /// <summary>
    /// Returns the mod's version when a mod is running and the fixed base version string otherwise.
    /// SetGameVersionMenu follows the same rule and can also add a debug suffix.
    /// </summary>
    public static string SetGameVersion()
    {
        string result;
        if (ModEngine._runningMod)
        {
            result = ModEngine._modVersion;
        }
        else
        {
            result = "v1.4.2";
        }
        return result;
    }

    /// <summary>
    /// Builds a part by name through three lookups in turn. First it tries the Resources folder for
    /// the part's kind: type 1 selects the weapon folder and any other value the main folder. Next
    /// it tries the part bundle, under the name returned by ModLockedModules.partAccessCheck. Last
    /// it falls back to a default model. The single return passes whatever was found through
    /// ModVanillaPartEditor.PartEditor.
    /// </summary>
    public static GameObject ResourceInstantiator(string name, int type = 0)
    {
        string main_weap = "models/parts/main/";
        if (type == 1)
        {
            main_weap = "models/parts/weapon/";
        }

        GameObject loadedpart = Resources.Load(main_weap + name) as GameObject;

        if (loadedpart == null)
        {
            // Reached only when Resources has no such model. _partBundle must be loaded by this
            // point, or this call throws.
            loadedpart = _partBundle.LoadAsset<GameObject>(ModLockedModules.partAccessCheck(name));

        }

        // Fallback order: a name containing "head" gets the default head even when type is 1.
        // Otherwise the type picks a default from its own folder, so type 1 with an unknown name
        // gives weapon/J07_02. If the default is also missing, null reaches PartEditor.
        if (loadedpart == null)
        {
            if (name.Contains("head"))
            {
                loadedpart = Resources.Load("models/parts/main/head01") as GameObject;
            }
            else if (type == 1)
            {
                loadedpart = Resources.Load(main_weap + "J07_02") as GameObject;
            }
            else
            {
                loadedpart = Resources.Load(main_weap + "J14_01") as GameObject;
            }
        }

        return ModVanillaPartEditor.PartEditor(loadedpart);
    }

    public static string[] _newHeads;
    public static string[] _newArmorMachine;
    public static string[] _newBooster;
    public static string[] _newJointMachine;
    public static string[] _newSystemMachine;
    public static string[] _newThrusters;
    public static string[] _newAssists;
    public static string[] _newPresets;

    public static string[] _newArmorWeapon;
    public static string[] _newEmitter;
    public static string[] _newSystemWeapon;
    public static string[] _newAmplifier;
    public static string[] _newJointWeapon;
    public static string[] _newEnergyWeapon;

    public static string[] _newPresetsWeapon;

    public static string[] _newBlades;
    public static string[] _newTraps;
    public static string[] _newHands;
    public static string[] _newEndpoints;
    public static string[] _newMachineEnergy;
    public static string[] _newPassiveAssists;

    /// <summary>
    /// Fills the static name tables with literal arrays; each call replaces them with new arrays.
    /// AtlasGenerator reads the two atlas tables at the end by position, so the order of their
    /// entries ties each name to a place in the thumbnail textures.
    /// </summary>
    public static void PartCategories()
    {
        _newHeads = new string[] { "000head01", "000head03", "001head04", "401head14", "002head02", "402head21", "403head17", "004head10", "005head05", "006head07", "407head20", "408head15", "409head13", "410head16", "411head19", "412head49", "413head25", "414head26", "415head28", "420head29", "422head30", "425head31", "427head33", "430head34", "432head36", "435head39", "437head41", "439head44", "441head45", "445head46", "447head43", "449head48", "450head47", "452head50", "455head32", "457head35", "459head51", "461head52", "463head53", "465head57", "467head58", "469head59", "470head60", "472head61", "474head63", "476head64", "479head65", "482head69", "485head71", "490head72" };
        _SpecialHeads = new string[] { "100head09", "300head11", "H00head12", "H00head27", "H00head70", "H00head42", "H00head37", "H00head22", "H00head66", "H00head67", "H00head68", "H00head23", "H00head24", "H00head38", "H00head40", "H00head54", "H00head55", "H00head56" };

        _newArmorMachine = new string[] { "000A02_01", "000A02_02", "000A02_03", "000A02_04", "000A02_05", "000A02_06", "400A20_11", "400A20_12", "002A01_02", "002A01_03", "002A01_04", "002A01_05", "002A01_06", "002A02_09", "002A08_01", "004A02_10", "004A07_01", "004A07_02", "405A20_01", "005A09_01", "006A08_02", "006A08_03", "406A20_07", "406A20_08", "407A20_09", "407A20_10", "408A20_19", "409A20_14", "411A20_20", "412A20_28", "414A20_22", "414A20_24", "416A20_25", "416A20_26", "418A20_23", "420A20_29", "423A20_30", "425A20_31", "429A20_32", "429A20_33", "430A20_34", "430A20_35", "435A20_27", "800A99_01", "800A99_02" };
        _ArmorStructural = new string[] { "403A20_05", "403A20_06", "406A20_16", "406A20_17", "407A40_18", "409A40_19", "412A40_20", "412A40_21", "413A40_22", "413A40_23", "415A40_25", "415A40_26", "417A40_27" };
        _newBooster = new string[] { "000B02_01", "000B02_04", "000B02_05", "000B02_03", "000B03_01", "001B02_06", "002B04_01", "002B03_03", "003B02_08", "003B05_02", "004B03_02", "004B02_07", "004B05_01", "005B06_01", "406B20_02", "406B20_01", "408B20_03", "409B20_04", "411B20_05", "413B20_06", "415B20_07", "417B20_08", "420B20_09", "422B20_10", "423B20_11", "425B20_12", "427B20_13", "428B20_14", "430B20_15", "434B20_16", "436B20_17", "439B20_18", "441B20_19", "445B20_20", "447B20_21" };
        _newJointMachine = new string[] { "000J01_01", "000J01_02", "000J03_01", "000J03_02", "000J08_01", "000J14_01", "400J20_06", "001J03_03", "001J15_01", "001J14_02", "002J03_04", "002J15_02", "002J12_01", "003J05_01", "403J20_04", "003J03_05", "003J06_01", "004J13_01", "404J20_03", "004J14_03", "005J03_06", "405J20_02", "006J13_02", "407J20_01", "409J20_07", "411J20_08", "412J20_09", "414J20_10", "414J20_11", "417J20_14", "419J20_15", "422J20_05", "424J20_16", "427J20_20", "429J50_01", "429J50_02", "434J50_03", "434J50_04", "439J50_06", "439J50_07", "444J20_17" };

        _JointSpecial = new string[] { "000M02_01", "000M04_01", "001M10_03", "001M10_01", "004M11_01", "005M10_02", "005M04_03", "006M04_02", "006M16_01", "411J20_12", "411J20_13", "416J20_18", "416J20_19", "L00J50_05" };
        _newSystemMachine = new string[] { "000S02_01", "000S02_02", "000S03_01", "002S03_02", "003S01_02", "004S02_03", "004S02_04", "007S01_01", "408S20_01", "408S20_02", "409S20_05", "410S20_06", "412S20_07", "414S20_08", "416S20_09", "418S20_10", "421S20_11" };
        _newMachineEnergy = new string[] { "000S04_01", "000A06_01", "000A06_02", "401S20_04", "401A20_04", "401A20_03", "401A20_02", "002S05_01", "002A06_03", "002A02_07", "002A02_08", "003S05_02", "004A09_02", "004S06_01", "405A20_18", "406A20_21", "407A20_13", "408A30_22", "409A30_23", "411A30_24", "412A30_26", "414A30_27", "415A30_28", "419A30_29", "422A30_30", "424A30_31", "425A30_32", "426A30_33", "431A30_34", "434S20_03" };
        _newThrusters = new string[] { "400T20_01", "000T01_02", "400T20_02", "000T01_03", "000T01_01", "000T02_01", "000T02_02", "000T02_04", "000T03_01", "000T04_01", "000T04_02", "000T04_03", "000T06_01", "000T06_02", "003T02_05", "003T03_02", "003T06_03", "003T07_01", "004T02_06", "004T04_04", "004T05_01", "004T05_02", "004T07_02", "004T07_03", "005T04_05", "005T08_01", "005T08_02", "007T07_04", "408T20_05", "409T20_06", "411T20_07", "411T20_08", "412T20_09", "413T20_10", "414T20_11", "415T20_12", "416T20_03", "417T20_04", "418T20_13", "420T20_14", "421T20_15", "424T20_16", "425T20_17", "427T20_18", "429T20_19", "431T20_20", "433T20_21", "434T20_22", "437T20_23" };
        _newAssists = new string[] { "002I02_01", "002I10_01", "003I10_02", "003I08_01", "003I03_02", "405I20_03", "006I03_01", "007I12_01", "408I20_05", "200I13_01" };
        _newPassiveAssists = new string[] { "000I01_01", "403I20_01", "004I04_01", "004I04_02", "404I20_04", "005I05_01", "005I06_01", "005I07_01", "006I09_01", "500I50_01" };
        _newPresets = new string[] { "000preset001", "000preset002", "000preset003", "001preset202", "001preset301", "002preset201", "002preset102", "003preset330", "003preset203", "004preset101", "004preset303", "005preset103", "005preset004", "005preset041", "006preset204", "006preset104", "007preset304", "007preset205", "008preset005", "008preset007", "009preset006", "009preset305" };





        _newArmorWeapon = new string[] { "000A01_01", "000A01_02", "000A01_03", "000A01_04", "000A01_05", "000A02_01", "000A02_03", "001A02_02", "002A01_06", "002A01_07", "002A02_04", "003A02_05", "003A02_06", "004A02_07", "005A08_01", "005A08_02", "408A30_01", "408A30_02", "409A30_03", "411A30_04", "413F32_02", "414F35_01", "416F35_02", "416F35_03", "418F35_04", "418F35_05", "419F35_06", "422F35_07", "426F35_08" };
        _newEmitter = new string[] { "000E01_01", "400E30_01", "003E02_01", "004E05_01", "405E30_04", "406E30_02", "407E30_03", "408E30_05", "009E03_01", "010E04_01", "411E30_06", "412E30_07", "413E30_08", "414E30_09", "419E30_10", "900E08_01" };
        _newSystemWeapon = new string[] { "000S06_01", "000S01_01", "001S02_01", "005S03_01", "407S30_01", "408S30_02", "411S30_03", "413S30_04", "415S30_05", "419S30_06" };
        _newBlades = new string[] { "400F30_04", "000F10_01", "404F30_05", "405F30_06", "407F30_07", "408F30_08", "009F10_02", "410F30_03", "411F30_02", "413F30_01", "414F30_09", "416F30_10", "418F30_11", "419F30_12", "422F30_13", "424F30_14", "900F10_03" };
        _newTraps = new string[] { "001F07_01", "007F07_02", "409F31_11", "411F34_01", "415F34_02", "419F34_03" };
        _newAmplifier = new string[] { "000F01_01", "000F02_01", "401F31_05", "401F31_10", "002F12_01", "002F03_01", "002F13_01", "403F32_03", "003F14_01", "003F16_02", "004F13_02", "005F03_02", "005F16_01", "405F31_07", "405F31_08", "007F03_04", "409F31_02", "411F32_01", "413F32_04", "414F31_14", "415F32_05", "418F32_06", "419F32_07" };
        _newEndpoints = new string[] { "003F04_01", "403F31_01", "005F03_03", "006F06_01", "406F31_03", "407F31_06", "408F31_09", "409F31_12", "410F31_13", "413F31_04", "424F33_04", "417F33_02", "419F33_03", "424F33_01" };
        _newHands = new string[] { "005J07_04", "005J07_06", "407J30_04", "407J30_05", "408J30_06", "408J30_07", "409J30_08", "409J30_09", "410J30_10", "410J30_11", "412J40_01", "412J40_02", "414J40_03", "414J40_04", "416J40_05", "416J40_06", "419J40_07", "419J40_08", "423J40_09", "423J40_10", "424J40_11", "424J40_12", "L00J40_13", "L00J40_14" };
        _newJointWeapon = new string[] { "000J05_01", "000J05_02", "000J07_01", "000J07_02", "000M03_01", "001J06_01", "001J06_02", "001J06_03", "001M01_01", "002J05_03", "402J30_03", "002J07_05", "003J04_01", "003J07_03", "003J06_04", "004J05_04", "404J30_01", "004M10_01", "004M02_01", "005J07_07", "005J07_08", "006M01_02", "006J04_02", "006M03_02", "406J30_02", "407J30_12", "407J30_13", "409J30_14", "411J30_15", "414J30_16", "416J30_17", "417J30_18", "419J30_19", "422J30_20", "424J30_21" };
        _newEnergyWeapon = new string[] { "000G01_01", "000G05_01", "001G01_02", "002G05_02", "003G04_01", "003G01_04", "004G05_03", "004G04_02", "005G01_03", "005G05_04", "005G08_01", "006G08_02", "407G30_01", "409G30_02", "411G30_03", "413G30_04", "413G30_05", "417G30_06", "419G30_07", "421G30_08", "424G30_09", "425G30_10", "427G30_11", "429G30_12" };

        _newPresetsWeapon = new string[] { "000preset01", "000preset02", "000preset03", "001preset04", "001preset09", "001preset10", "002preset05", "002preset08", "002preset11", "003preset12", "003preset13", "003preset14", "004preset06", "004preset07", "004preset15", "004preset16", "004preset30", "005preset17", "005preset18", "005preset19", "005preset20", "005preset31", "005preset33", "005preset34", "006preset21", "006preset22", "006preset23", "006preset32", "007preset24", "007preset25", "007preset26", "008preset27", "008preset28", "008preset29", "409preset35" };

        // Entries below index 158 rename sprite i of the copied machine thumbnail atlas.
        // AtlasGenerator lays out the later entries as new cells in columns, so inserting a name
        // shifts every name after it.
        _MAtlasNames = new string[] { "head12", "head13", "head14", "head15", "head16", "head17", "head72", "head20", "head21", "A20_01", "A20_02", "A20_03", "A20_04", "A20_05", "A20_06", "A20_07", "A20_08", "A20_09", "A20_10", "head22", "B20_01", "B20_02", "T20_01", "T20_02", "S20_01", "S20_02", "A99_01", "J20_01", "J20_02", "J20_03", "J20_04", "I20_01", "I20_03", "I50_01", "T20_11", "A20_13", "A20_16", "A20_17", "A20_14", "A20_18", "A20_19", "A20_21", "I20_04", "A20_11", "A20_12", "B20_03", "B20_05", "B20_06", "B20_07", "head23", "head24", "head37", "head42", "head38", "I20_05", "B20_04", "B20_08", "T20_12", "J20_06", "J20_07", "J20_08", "J20_09", "J20_11", "J20_10", "head46", "head28", "head29", "head30", "head39", "head44", "head31", "head36", "head41", "head25", "head26", "head27", "head33", "head34", "J20_05", "S20_03", "S20_04", "S20_05", "S20_06", "S20_07", "T20_03", "T20_04", "T20_05", "T20_06", "T20_07", "T20_08", "T20_09", "head19", "A20_20", "head45", "head48", "head49", "head40", "head43", "T20_10", "T20_13", "A20_24", "A20_22", "A20_23", "A20_25", "A20_26", "A20_27", "I20_07", "I20_08", "I20_06", "I20_09", "B20_09", "B20_10", "B20_11", "B20_12", "A30_22", "A30_24", "A30_26", "A30_27", "A30_28", "B20_13", "B20_14", "A30_23", "head32", "head35", "head50", "head51", "head53", "head57", "head58", "head59", "sumbnail_base", "head60", "head61", "head52", "J20_12", "J20_13", "T02_03", "J20_14", "J20_15", "J20_16", "S20_08", "T20_14", "T20_15", "T20_16", "T20_17", "T20_18", "T20_19", "head56", "head55", "head54", "head47", "A20_32", "A20_33", "A20_34", "A20_35", "A40_27", "A40_18", "A40_19", "A40_22", "A40_23", "A40_25", "A40_26", "A30_33", "T20_20", "T20_21", "S20_10", "S20_09", "A40_20", "A40_21", "I20_10", "A20_29", "A20_28", "A20_30", "A20_31", "B20_15", "B20_16", "B20_18", "B20_19", "B20_20", "A30_29", "A30_30", "A30_31", "A30_32", "J20_17", "J20_18", "J20_19", "head63", "head65", "head64", "B20_17", "head66", "head67", "head68", "head69", "head70", "J20_20", "S20_11", "T20_22", "head71", "J50_01", "J50_02", "J50_03", "J50_04", "J50_05", "A30_34", "B20_21", "T20_23", "J50_06", "J50_07" };
        // The same scheme applies to the weapon atlas with a boundary of 117: earlier entries
        // rename existing sprites, and later ones become new cells.
        _wAtlasNames = new string[] { "F31_03", "F31_04", "F32_01", "F32_02", "F32_03", "J30_01", "J30_02", "J30_03", "J30_04", "J30_05", "J30_06", "J30_07", "G30_01", "A30_01", "G30_02", "G30_03", "F31_05", "F31_06", "F31_07", "F31_08", "F31_09", "J30_08", "J30_09", "J30_10", "J30_11", "F30_02", "F35_06", "A30_02", "J30_12", "F31_13", "F31_14", "F34_03", "F32_05", "F32_06", "F30_10", "F30_09", "F30_11", "F30_12", "F30_13", "F30_03", "A30_03", "J30_13", "F30_08", "F33_01", "J30_15", "F32_04", "F35_04", "F35_05", "F35_07", "F35_08", "E30_05", "E30_06", "F30_04", "A30_04", "J30_14", "F30_06", "F33_02", "E30_07", "G30_06", "G30_07", "G30_08", "G30_09", "G30_10", "G30_11", "G30_12", "F30_01", "E30_01", "S30_01", "F30_07", "F33_03", "E30_08", "J40_01", "J40_05", "J30_16", "J40_07", "J40_08", "J40_09", "J40_10", "F30_05", "E30_02", "F31_10", "F35_02", "F33_04", "E30_09", "J40_02", "J40_06", "J30_17", "S30_02", "S30_03", "S30_04", "F32_07", "F31_01", "E30_03", "F31_11", "F35_03", "F34_01", "G30_04", "J40_03", "J40_11", "J30_18", "S30_06", "J30_21", "J40_13", "J40_14", "F31_02", "E30_04", "F31_12", "F35_01", "F34_02", "G30_05", "J40_04", "J40_12", "J30_19", "J30_20", "E30_10", "A99_01", "F30_14", "S30_05", "preset35" };

    }

    /// <summary>
    /// Sets shaders and values on the bundle materials by name. It works on the loaded material
    /// assets directly, so every renderer that uses them sees the change. Part bundle materials
    /// come first and core materials second, and _modMaterials keeps that combined order. A name
    /// that matches no branch keeps its bundle shader and values.
    /// </summary>
    public static void FixMaterials()
    {
        Material[] _partMaterials = _partBundle.LoadAllAssets<Material>();
        Material[] _coreMaterials = _coreBundle.LoadAllAssets<Material>();


        _modMaterials = _partMaterials.Concat(_coreMaterials).ToArray();

        for (int i = 0; i < _modMaterials.Length; i++)
        {
            string matname = _modMaterials[i].name;

            // Case-sensitive substring test: any name that contains "color" lands here, and its
            // last character chooses the look.
            if (matname.Contains("color"))
            {
                _modMaterials[i].shader = _shaderLibrary[0];

                // Only the last character counts: a name ending in color3 gives the ID "3".
                string matColorID = matname.Substring(matname.Length - 1, 1);
                // R gets the same dull, emissive values as ID 5. The continue skips the int.Parse
                // below, which a letter would fail.
                if (matColorID == "R")
                {
                    _modMaterials[i].SetFloat("_Metallic", 0.7f);
                    _modMaterials[i].SetFloat("_Glossiness", 0.1f);
                    _modMaterials[i].SetFloat("_SpecularHighlights", 0);
                    _modMaterials[i].SetFloat("_GlossyReflections", 0);
                    _modMaterials[i].EnableKeyword("_EMISSION");
                    continue;
                }

            // Any other last character must be a digit, or int.Parse throws and the materials
            // after this one stay untouched. Digits outside 1 to 5 get the standard shader but no
            // values.
            int matColorIDint = int.Parse(matColorID);

                if (matColorIDint == 1 || matColorIDint == 2)
                {
                    _modMaterials[i].SetFloat("_Metallic", 0.55f);
                    _modMaterials[i].SetFloat("_Glossiness", 1f);
                    _modMaterials[i].SetFloat("_SpecularHighlights", 1f);
                    _modMaterials[i].SetFloat("_GlossyReflections", 1f);
                }

                else if (matColorIDint == 3)
                {
                    _modMaterials[i].SetFloat("_Metallic", 0.7f);
                    _modMaterials[i].SetFloat("_Glossiness", 0.85f);
                    _modMaterials[i].SetFloat("_SpecularHighlights", 1f);
                    _modMaterials[i].SetFloat("_GlossyReflections", 1f);
                }
                else if (matColorIDint == 4)
                {
                    _modMaterials[i].SetFloat("_Metallic", 0.8f);
                    _modMaterials[i].SetFloat("_Glossiness", 0.43f);
                    _modMaterials[i].SetFloat("_SpecularHighlights", 1f);
                    _modMaterials[i].SetFloat("_GlossyReflections", 1f);
                }
                else if (matColorIDint == 5)
                {
                    _modMaterials[i].SetFloat("_Metallic", 0.7f);
                    _modMaterials[i].SetFloat("_Glossiness", 0.1f);
                    _modMaterials[i].SetFloat("_SpecularHighlights", 0);
                    _modMaterials[i].SetFloat("_GlossyReflections", 0);
                    _modMaterials[i].EnableKeyword("_EMISSION");
                }
            }

            else if (matname == "guideObj")
            {
                // Sets the Standard shader's fade keywords and blend factors directly, without
                // setting _Mode. Queue 3000 is Unity's Transparent queue, so this material draws
                // after opaque geometry. Its colours come from _highlightModParts.
                _modMaterials[i].shader = _shaderLibrary[0];
                _modMaterials[i].SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
                _modMaterials[i].SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
                _modMaterials[i].SetInt("_ZWrite", 0);
                _modMaterials[i].DisableKeyword("_ALPHATEST_ON");
                _modMaterials[i].EnableKeyword("_ALPHABLEND_ON");
                _modMaterials[i].DisableKeyword("_ALPHAPREMULTIPLY_ON");
                _modMaterials[i].renderQueue = 3000;
                _modMaterials[i].SetFloat("_Metallic", 0);
                _modMaterials[i].SetFloat("_Glossiness", 0.5f);
                _modMaterials[i].EnableKeyword("_EMISSION");
                // _highlightModParts is read only while this pass runs. Changing it later does not
                // recolour this material or the outline below until FixMaterials runs again.
                if (ModEngine._highlightModParts)
                {
                    _modMaterials[i].SetColor("_EmissionColor", new Color(0, 0.45f, 1f));
                    _modMaterials[i].SetColor("_Color", new Color(0, 0.39f, 1f, 0.4980392f));
                }
                else
                {
                    _modMaterials[i].SetColor("_EmissionColor", new Color(0f, 1f, 0.17241379f, 1f));
                    _modMaterials[i].SetColor("_Color", new Color(0f, 1f, 0.4206896f, 0.4980392f));
                }
                _modMaterials[i].SetFloat("_SpecularHighlights", 0);
                _modMaterials[i].SetFloat("_GlossyReflections", 1);
            }
            else if (matname == "wireframe")
            {
                // A fully transparent colour on the legacy transparent shader makes anything using
                // this material draw nothing visible.
                _modMaterials[i].shader = _shaderLibrary[2];
                _modMaterials[i].SetColor("_Color", new Color(0, 0, 0, 0));
            }
            else if (matname == "outline")
            {
                // The outline shader takes its colour from the highlight flag, like guideObj, and
                // a fixed width of 0.004.
                _modMaterials[i].shader = _shaderLibrary[1];
                if (ModEngine._highlightModParts)
                {
                    _modMaterials[i].SetColor("_OutlineColor", new Color(0, 0.39f, 1));
                }
                else
                {
                    _modMaterials[i].SetColor("_OutlineColor", new Color(1, 0, 0));
                }
                _modMaterials[i].SetFloat("_OutlineWidth", 0.004f);
            }
            else if (matname == "Mod-TRSP")
            {
                _modMaterials[i].shader = _shaderLibrary[0];
                // _Mode 3 is the Standard shader's Transparent mode, which the premultiply keyword
                // matches. The 0.7 alpha on _Color sets how see-through the material is.
                _modMaterials[i].SetFloat("_Mode", 3);
                _modMaterials[i].SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
                _modMaterials[i].SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
                _modMaterials[i].SetInt("_ZWrite", 0);
                _modMaterials[i].DisableKeyword("_ALPHATEST_ON");
                _modMaterials[i].DisableKeyword("_ALPHABLEND_ON");
                _modMaterials[i].EnableKeyword("_ALPHAPREMULTIPLY_ON");
                _modMaterials[i].renderQueue = 3000;
                _modMaterials[i].SetFloat("_Metallic", 0.6f);
                _modMaterials[i].SetFloat("_Glossiness", 1);
                _modMaterials[i].SetFloat("_SpecularHighlights", 1);
                _modMaterials[i].SetFloat("_GlossyReflections", 1);
                _modMaterials[i].SetColor("_Color", new Color(1, 1, 1, 0.7f));
            }
            else if (matname == "Mod-LCD")
            {
                _modMaterials[i].shader = _shaderLibrary[0];
                _modMaterials[i].SetColor("_Color", new Color(1, 1, 1, 1));
                _modMaterials[i].SetFloat("_Metallic", 0);
                _modMaterials[i].SetFloat("_Glossiness", 1);
                _modMaterials[i].SetFloat("_SpecularHighlights", 1);
                _modMaterials[i].SetFloat("_GlossyReflections", 0);
            }
            else if (matname == "Mod-FLRX")
            {
                _modMaterials[i].shader = _shaderLibrary[0];
                _modMaterials[i].SetColor("_Color", new Color(1, 1, 1, 1));
                _modMaterials[i].SetFloat("_Glossiness", 1);
                _modMaterials[i].SetFloat("_Metallic", 1);
                _modMaterials[i].SetFloat("_SpecularHighlights", 1);
                _modMaterials[i].SetFloat("_GlossyReflections", 1);
            }
            else if (matname == "Mod-FLEX")
            {
                _modMaterials[i].shader = _shaderLibrary[0];
                _modMaterials[i].SetColor("_Color", new Color(0, 0, 0, 1));
                _modMaterials[i].SetFloat("_Metallic", 0.7f);
                _modMaterials[i].SetFloat("_Glossiness", 0.1f);
                _modMaterials[i].SetFloat("_SpecularHighlights", 0);
                _modMaterials[i].SetFloat("_GlossyReflections", 0);
                _modMaterials[i].EnableKeyword("_EMISSION");
            }
            else if (matname == "Mod-CLTH")
            {
                _modMaterials[i].shader = _shaderLibrary[0];
                _modMaterials[i].SetColor("_Color", new Color(1, 1, 1, 1));
            }
            else if (matname == "Mod-METAL")
            {
                // This material uses the specular-setup shader, so _SpecColor rather than
                // _Metallic sets its reflectance.
                _modMaterials[i].shader = _shaderLibrary[3];
                _modMaterials[i].SetFloat("_Glossiness", 0.8f);
                _modMaterials[i].SetColor("_Color", new Color(0.9f, 0.85f, 0.6f, 1));
                _modMaterials[i].SetFloat("_SpecularHighlights", 1);
                _modMaterials[i].SetFloat("_GlossyReflections", 1);
                _modMaterials[i].SetColor("_SpecColor", new Color(0.9f, 0.8f, 0.5f, 1));
            }
        }
    }

    /// <summary>
    /// The template atlas for UIAtlasAdder. LoadAssetBundle sets it from the gamepad info sprite,
    /// and MainMenuEditor replaces it with the status sprite's atlas.
    /// </summary>
    public static UIAtlas _mainAtlas;

    public static Material _textMaterial;

    /// <summary>
    /// MainMenuEditor fills the four slots in this order: status label, machine name, title, info.
    /// </summary>
    public static Font[] _baseFonts = new Font[4];

    /// <summary>
    /// Rebuilds the mod atlas from the main menu's status sprite atlas, then puts the right logo on
    /// that sprite. UIAtlasAdder must run before UIAtlasSwitcher, because the switcher assigns
    /// _ModAtlas and uses sprite names added there. Every GameObject path here must exist, or
    /// GetComponent throws on a null result.
    /// </summary>
    public static void MainMenuEditor()
    {
        _mainAtlas = GameObject.Find("UI Root/status/Sprite").GetComponent<UISprite>().atlas;
        UIAtlasAdder();
        UIAtlasSwitcher();



        _baseFonts[0] = GameObject.Find("UI Root/status/status").GetComponent<UILabel>().trueTypeFont;
        _baseFonts[1] = GameObject.Find("UI Root/singlePlay/machineStatus/name").GetComponent<UILabel>().trueTypeFont;
        _baseFonts[2] = GameObject.Find("UI Root/singlePlay/title").GetComponent<UILabel>().trueTypeFont;
        _baseFonts[3] = GameObject.Find("UI Root/singlePlay/info").GetComponent<UILabel>().trueTypeFont;
    }

    /// <summary>
    /// Points the object's UISprite at the machine or weapon thumbnail atlas and returns the same
    /// object. Both atlases are null until AtlasGenerator runs, and the object must carry a
    /// UISprite.
    /// </summary>
    public static GameObject AtlasAssign(GameObject gameObject, bool isweapon)
    {

        if (!isweapon)
        {
            gameObject.GetComponent<UISprite>().atlas = _MachineAtlas;
        }
        else
        {
            gameObject.GetComponent<UISprite>().atlas = _WeaponAtlas;
        }

        return gameObject;
    }
    /// <summary>
    /// Checks the main slot's machine code and both weapon codes for flagged parts. If any check
    /// hits, all three codes are replaced with preset codes. The weapon scans run only while
    /// nothing has been flagged, since any hit leads to the same reset.
    /// </summary>
    public static void chkModPartsMain()
    {
        bool modPartMain = false;
        bool modPartMain_L = false;
        bool modPartMain_R = false;
        string PartsCode = playerParameter._partsCodeMain;
        // Takes the last four characters of the machine code; the first two must be digits, or
        // int.Parse throws. A value above 11 flags the code with no scan: an ending of 1201 gives
        // 12 and is flagged, while 0501 gives 5 and the scan goes on.
        string lastPart = playerParameter._partsCodeMain.Substring(playerParameter._partsCodeMain.Length - 4);
        int count = 0;


        if (int.Parse(lastPart.Substring(0, 2)) > 11)
        {
            modPartMain = true;
        }
        if (!modPartMain)
        {

            // Walks the code four characters at a time until it is empty, so its length must be a
            // multiple of four or Substring(4) throws on the last short piece. At each step the
            // first character is tested together with the two characters just past the window. The
            // && skips Substring(4, 2) when the letter does not match, so a remainder shorter than
            // six characters only throws when its letter matches.
            while (PartsCode != string.Empty)
            {
                if ((PartsCode.Substring(0, 1) == "I" && PartsCode.Substring(4, 2) == "50") ||
                   (PartsCode.Substring(0, 1) == "A" && PartsCode.Substring(4, 2) == "20") ||
                   (PartsCode.Substring(0, 1) == "B" && PartsCode.Substring(4, 2) == "20") ||
                   (PartsCode.Substring(0, 1) == "I" && PartsCode.Substring(4, 2) == "20") ||
                   (PartsCode.Substring(0, 1) == "J" && PartsCode.Substring(4, 2) == "20") ||
                   (PartsCode.Substring(0, 1) == "S" && PartsCode.Substring(4, 2) == "20") ||
                   (PartsCode.Substring(0, 1) == "T" && PartsCode.Substring(4, 2) == "20"))
                {
                    modPartMain = true;
                }

                PartsCode = PartsCode.Substring(4);
                count++;

            }
        }

        if (!modPartMain)
        {
            PartsCode = playerParameter._wepLCodeMain;
            count = 0;
            // The weapon scan stops only on a remainder exactly equal to EDAL. The code must
            // therefore end with EDAL on a four-character boundary, as ModelCodeCreator writes it.
            // F with 30, 31 or 32, or J with 30, sets the flag.
            while (PartsCode != "EDAL")
            {
                if ((PartsCode.Substring(0, 1) == "F" && PartsCode.Substring(4, 2) == "30") ||
                    (PartsCode.Substring(0, 1) == "F" && PartsCode.Substring(4, 2) == "31") ||
                    (PartsCode.Substring(0, 1) == "F" && PartsCode.Substring(4, 2) == "32") ||
                    (PartsCode.Substring(0, 1) == "J" && PartsCode.Substring(4, 2) == "30"))
                {
                    modPartMain_L = true;
                }

                PartsCode = PartsCode.Substring(4);
                count++;

            }
        }
        // The right weapon is scanned only when the machine code and the left weapon both passed.
        if (!modPartMain && !modPartMain_L)
        {
            PartsCode = playerParameter._wepRCodeMain;
            count = 0;
            while (PartsCode != "EDAL")
            {
                if ((PartsCode.Substring(0, 1) == "F" && PartsCode.Substring(4, 2) == "30") ||
                    (PartsCode.Substring(0, 1) == "F" && PartsCode.Substring(4, 2) == "31") ||
                    (PartsCode.Substring(0, 1) == "F" && PartsCode.Substring(4, 2) == "32") ||
                    (PartsCode.Substring(0, 1) == "J" && PartsCode.Substring(4, 2) == "30"))
                {
                    modPartMain_R = true;
                }

                PartsCode = PartsCode.Substring(4);
                count++;

            }
        }
        // Any flag gives the machine code presetN[0, 4] and both weapons presetN[0, 3], so the
        // left and right weapons end up with the same code.
        if (modPartMain || modPartMain_L || modPartMain_R)
        {
            playerParameter._partsCodeMain = presets.presetN[0, 4];
            playerParameter._wepLCodeMain = presets.presetN[0, 3];
            playerParameter._wepRCodeMain = presets.presetN[0, 3];
        }



        // Only the machine flag is logged, so a reset caused by a weapon alone still logs False.
        Debug.Log("ModPartMain: " + modPartMain.ToString());
    }

    /// <summary>
    /// Runs the same checks and reset as chkModPartsMain on the sub slot's codes, and logs only the
    /// sub machine flag.
    /// </summary>
    public static void chkModPartsSub()
    {
        bool modPartSub = false;
        bool modPartSub_L = false;
        bool modPartSub_R = false;
        string PartsCode = playerParameter._partsCodeSub;
        string lastPart = playerParameter._partsCodeSub.Substring(playerParameter._partsCodeSub.Length - 4);
        int count = 0;


        if (int.Parse(lastPart.Substring(0, 2)) > 11)
        {
            modPartSub = true;
        }
        if (!modPartSub)
        {

            while (PartsCode != string.Empty)
            {
                if ((PartsCode.Substring(0, 1) == "I" && PartsCode.Substring(4, 2) == "50") ||
                   (PartsCode.Substring(0, 1) == "A" && PartsCode.Substring(4, 2) == "20") ||
                   (PartsCode.Substring(0, 1) == "B" && PartsCode.Substring(4, 2) == "20") ||
                   (PartsCode.Substring(0, 1) == "I" && PartsCode.Substring(4, 2) == "20") ||
                   (PartsCode.Substring(0, 1) == "J" && PartsCode.Substring(4, 2) == "20") ||
                   (PartsCode.Substring(0, 1) == "S" && PartsCode.Substring(4, 2) == "20") ||
                   (PartsCode.Substring(0, 1) == "T" && PartsCode.Substring(4, 2) == "20"))
                {
                    modPartSub = true;
                }

                PartsCode = PartsCode.Substring(4);
                count++;

            }
        }

        if (!modPartSub)
        {
            PartsCode = playerParameter._wepLCodeSub;
            count = 0;
            while (PartsCode != "EDAL")
            {
                if ((PartsCode.Substring(0, 1) == "F" && PartsCode.Substring(4, 2) == "30") ||
                    (PartsCode.Substring(0, 1) == "F" && PartsCode.Substring(4, 2) == "31") ||
                    (PartsCode.Substring(0, 1) == "F" && PartsCode.Substring(4, 2) == "32") ||
                    (PartsCode.Substring(0, 1) == "J" && PartsCode.Substring(4, 2) == "30"))
                {
                    modPartSub_L = true;
                }

                PartsCode = PartsCode.Substring(4);
                count++;

            }
        }
        if (!modPartSub && !modPartSub_L)
        {
            PartsCode = playerParameter._wepRCodeSub;
            count = 0;
            while (PartsCode != "EDAL")
            {
                if ((PartsCode.Substring(0, 1) == "F" && PartsCode.Substring(4, 2) == "30") ||
                    (PartsCode.Substring(0, 1) == "F" && PartsCode.Substring(4, 2) == "31") ||
                    (PartsCode.Substring(0, 1) == "F" && PartsCode.Substring(4, 2) == "32") ||
                    (PartsCode.Substring(0, 1) == "J" && PartsCode.Substring(4, 2) == "30"))
                {
                    modPartSub_R = true;
                }

                PartsCode = PartsCode.Substring(4);
                count++;

            }
        }


        if (modPartSub || modPartSub_L || modPartSub_R)
        {
            playerParameter._partsCodeSub = presets.presetN[0, 4];
            playerParameter._wepLCodeSub = presets.presetN[0, 3];
            playerParameter._wepRCodeSub = presets.presetN[0, 3];
        }



        Debug.Log("ModPartSub: " + modPartSub.ToString());
    }

    public static bool _hdAssets = false;

    public static AssetBundle _sceneBundle;
    public static AssetBundle _hdAssetsBundle;

    public static string[] _modSceneNames;



    /// <summary>
    /// Moves the status sprite to the mod atlas and picks the logo by whether a mod is running. The
    /// sizes follow the sprite data from UIAtlasAdder plus its padding. The white logo is 1252 by
    /// 307 with padding 14 and 14 on the sides and 3 and 2 top and bottom, which makes 1280 by 312,
    /// shown here at exactly half. The small logo is 192 by 102 with padding 4, 4, 22 and 23, which
    /// makes 200 by 147, shown at 200 by 148.
    /// </summary>
    public static void UIAtlasSwitcher()
    {
        UISprite machsprite = GameObject.Find("UI Root/status/Sprite").GetComponent<UISprite>();

        machsprite.atlas = _ModAtlas;
        if (ModEngine._runningMod)
        {
            machsprite.spriteName = "Regenesys_Logo_White";
            machsprite.width = 640;
            machsprite.height = 156;
            machsprite.color = new Color32(220, 220, 220, 255);
            machsprite.transform.localPosition = new Vector3(2f, -27f);
        }
        else
        {
            machsprite.spriteName = "Regenesys_Small";
            machsprite.width = 200;
            machsprite.height = 148;
            machsprite.color = Color.black;
            machsprite.transform.localPosition = new Vector3(12f, -27f);
        }
    }

    public static string remove(string text)
    {
        return text;
    }

    /// <summary>
    /// These thumbnail atlases are built by AtlasGenerator and stay null until it runs.
    /// </summary>
    private static UIAtlas _MachineAtlas;
    private static UIAtlas _WeaponAtlas;

    /// <summary>
    /// Builds the machine and weapon thumbnail atlases as copies of the atlas on the ui/sumbnail
    /// resource. Each copy gets a copied material whose main texture is replaced from the core
    /// bundle. PartCategories and a loaded core bundle are needed first. The source atlas must hold
    /// at least 158 sprites for the machine loop and 117 for the weapon loop, or the renaming loops
    /// throw.
    /// </summary>
    public static void AtlasGenerator()
    {

        _MachineAtlas = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("ui/sumbnail").GetComponent<UISprite>().atlas) as UIAtlas;
        Material NewMatM = UnityEngine.Object.Instantiate(_MachineAtlas.spriteMaterial) as Material;
        NewMatM.mainTexture = _coreBundle.LoadAsset<Texture2D>("designSumbnailsMod");
        _MachineAtlas.spriteMaterial = NewMatM;
        for (int i = 0; i < 158; i++)
        {
            _MachineAtlas.spriteList[i].name = _MAtlasNames[i];
        }

        // New machine cells go in columns of 11. Each column sits 213 to the right of the last,
        // starting at (2343, 1592) and stepping 153 down per cell. For example, i = 158 sits at
        // (2343, 1592), i = 168 at (2343, 62), and i = 169 opens the next column at (2556, 1592).
        int _X = 2343;
        int _Y = 1592;
        int _vitr = 0;
        for (int i = 158; i < _MAtlasNames.Length; i++)
        {
            if (_vitr >= 11)
            {
                _vitr = 0;
                _X = _X + 213;
                _Y = 1592;
            }
            
                SPDataThumb(_MAtlasNames[i], _X, _Y);
            _Y = _Y - 153;
         
            _vitr++;
        }



        _WeaponAtlas = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("ui/sumbnail").GetComponent<UISprite>().atlas) as UIAtlas;
        Material NewMatW = UnityEngine.Object.Instantiate(_WeaponAtlas.spriteMaterial) as Material;
        NewMatW.mainTexture = _coreBundle.LoadAsset<Texture2D>("designSumbnailsModWep");
        _WeaponAtlas.spriteMaterial = NewMatW;



        for (int i = 0; i < 117; i++)
        {
            _WeaponAtlas.spriteList[i].name = _wAtlasNames[i];
        }

        // Weapon cells use columns of 13, starting at (1917, 1898). The thirteenth cell, i = 129,
        // sits at (1917, 62), and i = 130 starts the next column at (2130, 1898).
        _X = 1917;
        _Y = 1898;
        _vitr = 0;
        for (int i = 117; i < _wAtlasNames.Length; i++)
        {
            if (_vitr >= 13)
            {
                _vitr = 0;
                _X = _X + 213;
                _Y = 1898;
            }

            SPDataThumbWep(_wAtlasNames[i], _X, _Y);
            _Y = _Y - 153;

            _vitr++;
        }
    }

    private static string[] _wAtlasNames;

    private static string[] _MAtlasNames;

    /// <summary>
    /// Each UIAtlasAdder call replaces this with a new copy, and UIAtlasSwitcher shows sprites from
    /// it.
    /// </summary>
    public static UIAtlas _ModAtlas;

    public static Material _ModAtlasMat;

    /// <summary>
    /// Makes a new mod atlas by copying the GameObject of _mainAtlas and its material, then swaps
    /// in the core bundle's UI texture and rebuilds the sprite list. _mainAtlas must be set first.
    /// MarkAsChanged lets NGUI widgets that use the atlas refresh after the list changes.
    /// </summary>
    public static void UIAtlasAdder()
    {
        _ModAtlas = UnityEngine.Object.Instantiate(_mainAtlas.gameObject).GetComponent<UIAtlas>();
        _ModAtlasMat = UnityEngine.Object.Instantiate(_mainAtlas.spriteMaterial) as Material;
        _ModAtlas.spriteMaterial = _ModAtlasMat;
        _ModAtlas.spriteMaterial.mainTexture = _coreBundle.LoadAsset<Texture>("RegenesysUI");
        // Clear drops the sprites copied from the source atlas, so only the entries added below
        // exist in the mod atlas.
        _ModAtlas.spriteList.Clear();
        SPData("Regenesys_Logo", 0, 0, 1252, 307, 14, 14, 3, 2);
        SPData("Regenesys_Logo_White", 0, 307, 1252, 307, 14, 14, 3, 2);
        SPData("CCI_Logo", 1310, 10, 700, 575, 0, 0, 0, 0);
        SPData("Company_Logos", 0, 596, 1850, 995, 0, 0, 0, 0);
        SPData("Regenesys_Small", 0, 1940, 192, 102, 4, 4, 22, 23);
        SPData("c07", 673, 1640, 400, 400, 0, 0, 0, 0);
        SPData("c07_visual", 204, 1591, 450, 450, 0, 0, 0, 0);

        SPData("Manufacturer_Logos", 2100, 20, 1850, 995, 0, 0, 0, 0);
        _ModAtlas.MarkAsChanged();
    }

    //name, x ,y ,width, height
    public static void SPData(string name, int x, int y, int width, int height)
    {
        // Adds an unpadded sprite rectangle to _ModAtlas, so UIAtlasAdder must have created that
        // atlas first.
        UISpriteData thisdata = new UISpriteData();
        thisdata.name = name;
        thisdata.x = x;
        thisdata.y = y;
        thisdata.width = width;
        thisdata.height = height;
        _ModAtlas.spriteList.Add(thisdata);
    }
    /// <summary>
    /// Takes padding in the order left, right, top, bottom and passes it to NGUI's SetPadding in
    /// its own order: left, bottom, right, top.
    /// </summary>
    public static void SPData(string name, int x, int y, int width, int height, int padLeft, int padRight, int padTop, int padBot)
    {
        UISpriteData thisdata = new UISpriteData();
        thisdata.name = name;
        thisdata.x = x;
        thisdata.y = y;
        thisdata.width = width;
        thisdata.height = height;
        thisdata.SetPadding(padLeft, padBot, padRight, padTop);

        _ModAtlas.spriteList.Add(thisdata);
    }

    /// <summary>
    /// Appends a 210 by 150 cell to the machine thumbnail atlas. AtlasGenerator places these cells
    /// 213 by 153 apart, which leaves a 3-pixel gap each way.
    /// </summary>
    public static void SPDataThumb(string name, int x, int y)
    {
        UISpriteData thisdata = new UISpriteData();
        thisdata.name = name;
        thisdata.x = x;
        thisdata.y = y;
        thisdata.width = 210;
        thisdata.height = 150;


        _MachineAtlas.spriteList.Add(thisdata);
    }

    /// <summary>
    /// The debug suffix appears only when a mod is running and config._usingDebug is set. With no
    /// mod, the base version string is returned whatever the debug setting.
    /// </summary>
    public static string SetGameVersionMenu()
    {
        string result;
        if (ModEngine._runningMod)
        {
            if (config._usingDebug)
            {
                result = ModEngine._modVersion + " Debug";
            }
            else
            {
                result = ModEngine._modVersion;
            }
        }
        else
        {
            result = "v1.4.2";
        }
        return result;
    }

    /// <summary>
    /// Appends a 210 by 150 cell to the weapon thumbnail atlas, using the same spacing as
    /// SPDataThumb.
    /// </summary>
    public static void SPDataThumbWep(string name, int x, int y)
    {
        UISpriteData thisdata = new UISpriteData();
        thisdata.name = name;
        thisdata.x = x;
        thisdata.y = y;
        thisdata.width = 210;
        thisdata.height = 150;


        _WeaponAtlas.spriteList.Add(thisdata);
    }
    public static string[] _SpecialHeads;
    public static string[] _ArmorStructural;

    public static string[] _JointSpecial;

    /// <summary>
    /// Loaded by LoadAssetBundle and read by ResourceInstantiator and FixMaterials.
    /// </summary>
    public static AssetBundle _partBundle;

    public static bool _wepCodeRebuilded = true;//Put to false by the garage before a rebuild, true again once CreateWepCodeNew has written the codes
    public static bool _wepCodeRebuildedSh = true;//Put to false when a somersault bullet assist (partsData._isSh) comes or goes: the weapons are then built again

    //Writes the code of the machine in the garage (with its assists and their keys) to the machine being built and its builder
    public static void CreateMachineAssiCodeNew()
    {
        // FindObjectOfType returns null outside the garage, or when no builder is set; in either
        // case nothing is written.
        machineDesign design = UnityEngine.Object.FindObjectOfType<machineDesign>();
        if (design == null || design._buildMachine == null)
        {
            return;
        }
        // Writes the code once now. The coroutine started next runs on the design and writes it
        // again one frame later. Unity's Destroy takes effect at the end of the current frame, so
        // only that later read sees the removed part gone.
        WriteMachineCode(design, design._buildMachine);
        //the garage destroys a removed part only after asking for the code: read it again once the part is gone
        design.StartCoroutine(MachineCodeRefresh(design, design._buildMachine));
    }

    //Writes the codes of the weapons in the garage to the machine being built and their builders, then raises _wepCodeRebuilded
    public static void CreateWepCodeNew()
    {
        machineDesign design = UnityEngine.Object.FindObjectOfType<machineDesign>();
        if (design != null)
        {
            // From place 4 upward, only the edit weapon is written: as the left weapon when the
            // value is exactly 4, and as the right weapon otherwise. Below 4, both weapons are
            // written.
            if (commonVariables._currentPlace >= 4)
            {
                WriteWepCode(design._buildWepEdit, commonVariables._currentPlace == 4);
            }
            else
            {
                WriteWepCode(design._buildWepL, true);
                WriteWepCode(design._buildWepR, false);
            }
            if (!_wepCodeRebuildedSh)
            {
                // When _wepCodeRebuildedSh has been cleared, each weapon builder that exists gets
                // _rebuildSw set.
                if (design._buildWepL != null) design._buildWepL._rebuildSw = true;
                if (design._buildWepR != null) design._buildWepR._rebuildSw = true;
            }
        }
        // Both flags are raised even when no machineDesign is found.
        _wepCodeRebuildedSh = true;
        _wepCodeRebuilded = true;
    }

    //Weapon code of the parts in the list, from the weapon's root (list[0])
    public static string ModelCodeCreator(System.Collections.Generic.List<partsData> list)
    {
        return ModelCodeCreator(list, 0, null);
    }

    //Weapon code of the parts in the list hanging under list[start], leaving out target and what hangs on it
    public static string ModelCodeCreator(System.Collections.Generic.List<partsData> list, int start, GameObject target)
    {
        // list[start] itself is not written: ChildCode at hierarchy 0 writes only what hangs under
        // it, with no MVCD before the first child and no MVPR at the end. A null list, a bad start
        // or a null entry yields just EDAL. A machineDesign must exist whenever a child will be
        // written, since PartCode calls into it.
        string code = string.Empty;
        if (list != null && start >= 0 && start < list.Count && list[start] != null)
        {
            // For example, a root with one child X that has nothing on it gives X's code, then
            // MVPR from X's own ChildCode call at hierarchy 1, then EDAL.
            ChildCode(UnityEngine.Object.FindObjectOfType<machineDesign>(), list[start], 0, false, list, target, ref code);
        }
        return code + "EDAL";
    }

    private static void WriteMachineCode(machineDesign design, buildMachine builder)
    {
        // Nothing is written until the builder reports complete.
        if (builder == null || !builder._isComplete)
        {
            return;
        }
        // MachineCodeCreator reads the builder's previous _partsCode to keep the pose, so the code
        // is built before that field is overwritten below. _asmCurrentBuildingIsMain decides which
        // stored machine code changes.
        string code = MachineCodeCreator(design, builder);
        if (commonVariables._asmCurrentBuildingIsMain)
        {
            playerParameter._partsCodeMain = code;
        }
        else
        {
            playerParameter._partsCodeSub = code;
        }
        builder._partsCode = code;
    }

    private static System.Collections.IEnumerator MachineCodeRefresh(machineDesign design, buildMachine builder)
    {
        // yield return null waits one frame; the same design and builder are then written again.
        yield return null;
        WriteMachineCode(design, builder);
    }

    /// <summary>
    /// Follows the same rules as WriteMachineCode: a null or incomplete builder is skipped, and
    /// isLeft together with _asmCurrentBuildingIsMain picks which of the four stored weapon codes
    /// changes.
    /// </summary>
    private static void WriteWepCode(buildWeapon builder, bool isLeft)
    {
        if (builder == null || !builder._isComplete)
        {
            return;
        }
        string code = ModelCodeCreator(builder.ModelDataList);
        if (isLeft)
        {
            if (commonVariables._asmCurrentBuildingIsMain) playerParameter._wepLCodeMain = code;
            else playerParameter._wepLCodeSub = code;
        }
        else
        {
            if (commonVariables._asmCurrentBuildingIsMain) playerParameter._wepRCodeMain = code;
            else playerParameter._wepRCodeSub = code;
        }
        builder._partsCode = code;
    }

    //38 bases (left leg 10, right leg 10, left arm 4, right arm 4, body 10) each closed by EDAL, then the head and its pose
    private static string MachineCodeCreator(machineDesign design, buildMachine builder)
    {
        string code = string.Empty;
        // The connector arrays must hold at least 10, 10, 4, 4 and 10 non-null entries, or this
        // loop throws.
        for (int i = 0; i < 38; i++)
        {
            GameObject connector;
            if (i < 10) connector = builder._leftLegConnector[i];
            else if (i < 20) connector = builder._rightLegConnector[i - 10];
            else if (i < 24) connector = builder._leftArmConnector[i - 20];
            else if (i < 28) connector = builder._rightArmConnector[i - 24];
            else connector = builder._bodyConnector[i - 28];

            // Only the first child with partsData is written for each base, together with
            // everything hanging on it; other children of the same connector are ignored. An empty
            // base still adds its EDAL.
            for (int j = 0; j < connector.transform.childCount; j++)
            {
                partsData part = connector.transform.GetChild(j).GetComponent<partsData>();
                if (part != null)
                {
                    // The base part is written with connector number 0. Its children start at
                    // hierarchy 1, so they are wrapped in MVCD and MVPR.
                    code += PartCode(design, part, 0, true);
                    ChildCode(design, part, 1, true, null, null, ref code);
                    break;
                }
            }
            code += "EDAL";
        }

        // The pose is the last two characters of the builder's previous code. It is kept unless
        // that code is shorter than four characters or ends in AL, as a code ending in EDAL does;
        // otherwise it is 01. For example, a previous code ending in 0703 keeps 03.
        string pose = "01";
        if (builder._partsCode != null && builder._partsCode.Length >= 4 && builder._partsCode.Substring(builder._partsCode.Length - 2) != "AL")
        {
            pose = builder._partsCode.Substring(builder._partsCode.Length - 2);
        }
        string head = "01";
        // The head is everything after the first four characters of _currentSelectHead, or 01 when
        // that string is null or four characters or fewer.
        if (machineDesign._currentSelectHead != null && machineDesign._currentSelectHead.Length > 4)
        {
            head = machineDesign._currentSelectHead.Substring(4);
        }
        return code + head + pose;
    }

    //The parts hanging on parent, as the garage's code generators write them: MVCD before the first, Cn connector moves, MVPR back up
    private static void ChildCode(machineDesign design, partsData parent, int hierarchy, bool isMachine, System.Collections.Generic.List<partsData> list, GameObject target, ref string code)
    {
        // count counts the children written under this parent across all of its connectors, so
        // MVCD is added once, before the first of them.
        int count = 0;
        for (int c = 0; c < parent._connectors.Length; c++)
        {
            Transform connector = parent._connectors[c];
            if (connector == null)
            {
                continue;
            }
            int connectorNumber;
            // The connector number comes from the name after its first character, so C3 gives 3. A
            // name that does not parse uses its index plus one. A connector name must have at
            // least one character, or Substring(1) throws.
            if (!int.TryParse(connector.name.Substring(1), out connectorNumber))
            {
                connectorNumber = c + 1;
            }
            for (int j = 0; j < connector.childCount; j++)
            {
                partsData child = connector.GetChild(j).GetComponent<partsData>();
                // Skips children without partsData, the target part and, when a list is given,
                // parts not in it. Skipping the target also drops its whole subtree, since the
                // recursion never reaches it.
                if (child == null || child.gameObject == target || (list != null && !list.Contains(child)))
                {
                    continue;
                }
                if (count == 0 && hierarchy > 0)
                {
                    code += "MVCD";
                }
                else if (count > 0 && code.Length >= 8 && code.Substring(code.Length - 4) == "MVPR")
                {
                    code = code.Substring(0, code.Length - 4);
                }
                code += PartCode(design, child, connectorNumber, isMachine);
                ChildCode(design, child, hierarchy + 1, isMachine, list, target, ref code);
                count++;
            }
        }
        // Hierarchy 0 is the top of a weapon code and gets no closing MVPR.
        if (hierarchy != 0)
        {
            code += "MVPR";
        }
    }

    //The part's code as the garage's own code generators write it
    private static string PartCode(machineDesign design, partsData part, int connectorNumber, bool isMachine)
    {
        // Passes the part's GameObject name, its connector number and its local z rotation in
        // degrees (Unity reports 0 up to 360) to the garage's machine or weapon generator, with 0
        // as the first argument. design must not be null.
        float angle = part.transform.localRotation.eulerAngles.z;
        if (isMachine)
        {
            return design.codeGenerateSupporter(0, part.gameObject.name, connectorNumber, angle, part.gameObject);
        }
        return design.codeGenerateSupporterWep(0, part.gameObject.name, connectorNumber, angle, part.gameObject);
    }
}
