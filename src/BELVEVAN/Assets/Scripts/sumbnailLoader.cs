/*
 * Fills the parts scroll view with thumbnail buttons for one category at a time. Each public load
 * method passes one name list to loadSumbnail. That method destroys the previous thumbnails and
 * reads each entry's lock character and unlock grade. It skips entries that stay hidden and lays
 * out the rest in two columns, enabling each button or labeling it with its grade. With a mod
 * running, the constructor swaps in the mod part manager's lists, whose entries carry a two-digit
 * grade.
 */
using UnityEngine;

public class sumbnailLoader : MonoBehaviour
{
	public GameObject _scrollview;
	/// <summary>
	/// Holds the last category's buttons so the next load can destroy them. It grows past 50 when a
	/// longer list is loaded.
	/// </summary>
	private GameObject[] _sumbnailsBack = new GameObject[50];

	private int _loadXpos;
	private int _loadYpos;

	public static int _sortMode;

	/// <summary>
	/// In each entry the first character is the lock class, the next is the unlock grade minus one,
	/// and the rest is the button name. For example, "05head05" needs grade 6 and becomes "head05".
	/// </summary>
	private string[] _mHead = {
		"00head01",
		"01head04",
		"02head02",
		"04head03",
		"05head05",
		"06head07",
		"07head10",
		"10head09",
		"30head11"};

	private string[] _mPartsA01 = {
		"00A02_01", 
		"00A02_02",
		"00A02_03",
		"00A02_04",
		"00A02_05",
		"00A02_06",
		"00A06_01",
		"00A06_02",
		"02A01_02",
		"02A01_03",
		"02A01_04",
		"02A01_05",
		"02A01_06",
		"02A02_07",
		"02A02_08",
		"02A02_09",
		"02A06_03",
		"02A08_01",
		"04A02_10",
		"04A07_01",
		"04A07_02",
		"05A09_01",
		"05A09_02",
		"06A08_02",
		"06A08_03",
		"80A99_01",
		"80A99_02"};

	private string[] _mPartsB01 = {
		"00B02_01", 
		"00B02_04",
		"00B02_05",
		"00B02_03",
		"00B03_01",
		"01B02_06",
		"02B04_01",
		"02B03_03",
		"03B02_08",
		"03B05_02",
		"04B03_02",
		"04B02_07",
		"04B05_01",
		"05B06_01"};

	private string[] _mPartsJ01 = {
		"00J01_01", 
		"00J01_02",
		"00J03_01",
		"00J03_02",
		"00J08_01",
		"00J14_01",
		"00M02_01",
		"00M04_01",
		"01J03_03",
		"01J15_01",
		"01J14_02",
		"01M10_03",
		"01M10_01",
		"02J03_04",
		"02J15_02",
		"02J12_01",
		"03J05_01",
		"03J03_05",
		"03J06_01",
		"04J13_01",
		"04M11_01",
		"04J14_03",
		"05M10_02",
		"05J03_06",
		"05M04_03",
		"06M04_02",
		"06J13_02",
		"06M16_01"};

	private string[] _mPartsS01 = {
		"00S02_01",
		"00S02_02",
		"00S04_01",
		"00S03_01",
		"02S03_02",
		"02S05_01",
		"03S05_02",
		"03S01_02",
		"04S02_03",
		"04S02_04",
		"05S06_01",
		"07S01_01"};

	private string[] _mPartsT01 = {
		"00T01_01", 
		"00T01_02",
		"00T01_03", 
		"00T02_01",
		"00T02_02",
		"00T02_04",
		"00T03_01",
		"00T04_01",
		"00T04_02",
		"00T04_03",
		"00T06_01",
		"00T06_02",
		"02T02_05",
		"02T03_02",
		"02T06_03",
		"02T07_01",
		"04T02_06",
		"04T04_04",
		"04T05_01",
		"04T05_02",
		"04T07_02",
		"04T07_03",
		"05T04_05",
		"05T08_01",
		"05T08_02",
		"07T07_04"};

	
	private string[] _mPartsI01 = {
		"00I01_01", 
		"02I02_01",
		"02I10_01",
		"03I10_02",
		"03I08_01",
		"03I03_02",
		"04I04_01",
		"04I04_02",
		"05I05_01",
		"05I06_01",
		"05I07_01",
		"06I03_01",
		"06I09_01",
		"07I12_01",
		"20I13_01"};

	private string[] _mPresets = {
		"00preset001",
		"00preset002",
		"00preset003",
		"01preset202",
		"01preset301",
		"02preset201",
		"02preset102",
		"03preset330",
		"03preset203",
		"04preset101",
		"04preset303",
		"05preset103",
		"05preset004",
		"05preset041",
		"06preset204",
		"06preset104",
		"07preset304",
		"07preset205",
		"08preset005",
		"08preset007",
		"09preset006",
		"09preset305"};

	private string[] _wPartsA01 = {
		"00A01_01", 
		"00A01_02",
		"00A01_03",
		"00A01_04",
		"00A01_05",
		"00A02_01",
		"00A02_03",
		"01A02_02",
		"02A01_06",
		"02A01_07",
		"02A02_04",
		"03A02_05",
		"03A02_06",
		"04A02_07",
		"05A08_01",
		"05A08_02"};
	
	private string[] _wPartsE01 = {
		"00E01_01", 
		"02E02_01",
		"03E03_01",
		"04E05_01",
		"05E04_01",
		"90E08_01"};
	
	private string[] _wPartsS01 = {
		"00S06_01", 
		"00S01_01",
		"01S02_01",
		"05S03_01"};
	
	private string[] _wPartsF01 = {
		"00F01_01", 
		"00F02_01",
		"01F07_01",
		"01F12_01",
		"02F03_01",
		"02F13_01",
		"03F04_01",
		"03F14_01",
		"03F16_02",
		"04F10_01",
		"04F13_02",
		"05F03_02",
		"05F03_03",
		"05F16_01",
		"06F06_01",
		"06F03_04",
		"07F07_02",
		"07F10_02",
		"90F10_03"};
	
	private string[] _wPartsJ01 = {
		"00J05_01", 
		"00J05_02",
		"00J07_01",
		"00J07_02",
		"00M03_01",
		"01J06_01",
		"01J06_02",
		"01J06_03",
		"01M01_01",
		"02J05_03",
		"02J07_05",
		"03J04_01",
		"03J07_03",
		"03J06_04",
		"04J05_04",
		"04M10_01",
		"04M02_01",
		"05J07_04",
		"05J07_06",
		"05J07_07",
		"05J07_08",
		"06M01_02",
		"06J04_02",
		"06M03_02"};
	
	private string[] _wPartsEN01 = {
		"00G01_01", 
		"00G05_01",
		"01G01_02",
		"02G05_02",
		"03G04_01",
		"03G01_04",
		"04G05_03",
		"04G04_02",
		"05G01_03",
		"05G05_04",
		"05G08_01",
		"06G08_02"};
	
	private string[] _wPresets = {
		"00preset01",
		"00preset02",
		"00preset03",
		"01preset04",
		"01preset09",
		"01preset10",
		"02preset05",
		"02preset08",
		"02preset11",
		"03preset12",
		"03preset13",
		"03preset14",
		"04preset06",
		"04preset07",
		"04preset15",
		"04preset16",
		"04preset30",
		"05preset17",
		"05preset18",
		"05preset19",
		"05preset20",
		"05preset31",
		"05preset33",
		"05preset34",
		"06preset21",
		"06preset22",
		"06preset23",
		"06preset32",
		"07preset24",
		"07preset25",
		"07preset26",
		"08preset27",
		"08preset28",
		"08preset29"};
	
	/// <summary>
	/// These lists have no built-in entries; they are only set in the constructor when a mod is
	/// running.
	/// </summary>
	private string[] _wPartsF02;
	
	private string[] _wPartsF03;

	private string[] _wPartsJ02;

	private string[] _wPartsF04;


	private string[] _mPartsS02;

	private string[] _mPartsI02;

	private string[] _mHeadSpecial;

	private string[] _mArmorStructural;

	private string[] _mJointSpecial;

	/// <summary>
	/// The swap only happens if ModEngine._runningMod is already true when the component is
	/// created. Mod entries then need a three-character prefix: the lock class plus a two-digit
	/// grade.
	/// </summary>
	public sumbnailLoader ()
	{
		if (ModEngine._runningMod) {
			_mHead = ModPartManagment._newHeads;
			_mPartsA01 = ModPartManagment._newArmorMachine;
			_mPartsB01 = ModPartManagment._newBooster;
			_mPartsJ01 = ModPartManagment._newJointMachine;
			_mPartsS01 = ModPartManagment._newSystemMachine;
			_mPartsS02 = ModPartManagment._newMachineEnergy;
			_mPartsT01 = ModPartManagment._newThrusters;
			_mPartsI01 = ModPartManagment._newAssists;
			_mPartsI02 = ModPartManagment._newPassiveAssists;
			_mPresets = ModPartManagment._newPresets;
			_wPartsA01 = ModPartManagment._newArmorWeapon;
			_wPartsE01 = ModPartManagment._newEmitter;
			_wPartsS01 = ModPartManagment._newSystemWeapon;
			_wPartsF01 = ModPartManagment._newAmplifier;
			_wPartsJ01 = ModPartManagment._newJointWeapon;
			_wPartsEN01 = ModPartManagment._newEnergyWeapon;
			_wPresets = ModPartManagment._newPresetsWeapon;
			_wPartsJ02 = ModPartManagment._newHands;
			_wPartsF02 = ModPartManagment._newBlades;
			_wPartsF03 = ModPartManagment._newTraps;
			_wPartsF04 = ModPartManagment._newEndpoints;
			_mHeadSpecial = ModPartManagment._SpecialHeads;
			_mArmorStructural = ModPartManagment._ArmorStructural;
			_mJointSpecial = ModPartManagment._JointSpecial;
		}
	}

	private void loadSumbnail (string[] _array)
	{
		int _incre = 0;
		foreach (GameObject _itr in _sumbnailsBack) {
			Destroy (_itr);
		}
		// The array never shrinks; its old contents were destroyed just above.
		if (_array.Length > _sumbnailsBack.Length) {
			_sumbnailsBack = new GameObject[_array.Length];
		}
		// Scroll position and layout origin are reset, so each category starts at the top-left
		// slot (-25, 20).
		_scrollview.GetComponent<UIPanel> ().clipOffset = new Vector2 (0, 2);
		_scrollview.transform.localPosition = new Vector3 (-71, 370, 0);
		_loadXpos = -25;
		_loadYpos = 20;
		for (int _itr2 = 0; _itr2 < _array.Length; _itr2++) {
			string _loadB = "UI/sumbnail";
			int _isLocked;
			if (commonVariables._currentPlace >= 4) {
				// Places numbered 4 and above use the weapon thumbnail prefab.
				_loadB = "UI/sumbnailWep";
			}
			string _lockStrings = _array [_itr2].Substring (0, 1);
			// The required grade is the digit at index 1 plus one, or digits 1–2 plus one with a
			// mod. For example, "02T03_02" needs 3, and a mod entry beginning "012" needs 13.
			_isLocked = int.Parse (_array [_itr2].Substring (1, 1)) + 1;
			if (ModEngine._runningMod) {
				_isLocked = int.Parse (_array [_itr2].Substring (1, 2)) + 1;
			}
			// Setting the requirement to 0 makes every shown button enabled at any grade of zero
			// or more.
			if (config._usingDebug || config._usingCreativeMode) {
				_isLocked = 0;
			}
			if (config._usingDebug && !config._keepSecret) {
				_lockStrings = "0";
			}
			// Lock classes "1" and "2" open through saved secret flags. "4" and "X" open whenever
			// a mod runs. H, Z and 3 take ModLockedModules' answer for the name's last two
			// characters, and L and T for the text after three characters. 9 and 5 open through
			// the "jkr" flag. Any other character is left unchanged.
			if (_lockStrings == "1" && !config._keepSecret) {
				if (SaveData.GetInt ("secret01", 0) == 1) {
					_lockStrings = "0";
				}
			} else if (_lockStrings == "2" && !config._keepSecret) {
				if (SaveData.GetInt ("secret02", 0) == 1) {
					_lockStrings = "0";
				}
			} else if ((_lockStrings == "4" || _lockStrings == "X") && ModEngine._runningMod) {
				_lockStrings = "0";
			} else {
				if (_lockStrings == "H" || _lockStrings == "Z" || _lockStrings == "3") {
					_lockStrings = ModLockedModules.LockedHeadThumbnailLoader (_array [_itr2].Substring (_array [_itr2].Length - 2, 2));
				} else if (_lockStrings == "L" || _lockStrings == "T") {
					_lockStrings = ModLockedModules.LockedPartThumbnailLoader (_array [_itr2].Substring (3));
				} else if (_lockStrings == "9" || _lockStrings == "5") {
					if (!config._keepSecret && SaveData.GetInt ("jkr", 0) == 1) {
						_lockStrings = "0";
					}
				}
			}
			// Only entries whose class is now "0" get a button, and _incre counts only these, so
			// hidden entries leave no gap.
			if (_lockStrings == "0") {

				GameObject _source = Instantiate (Resources.Load (_loadB), Vector3.zero, Quaternion.identity) 
					as GameObject;

				_source.transform.parent = _scrollview.transform;
				_source.transform.localPosition = new Vector3 (_loadXpos, _loadYpos, 0);
				_source.transform.localScale = new Vector3 (1, 1, 1);
				// The name drops the lock prefix: three characters with a mod, two without. So
				// "00A02_01" becomes "A02_01", the name partsSelectBtn reports.
				if (ModEngine._runningMod) {
					_source.name = _array [_itr2].Substring (3);
				} else {
					_source.name = _array [_itr2].Substring (2);
				}
				_source.GetComponent<UISprite> ().spriteName = ModLockedModules.ModuleThumbnailTest (_array [_itr2], (commonVariables._currentPlace >= 4));
				// These lock classes use the standard atlases. Any other leading character hands
				// the button to ModPartManagment.AtlasAssign and marks its atlas as changed.
				string[] _isStandard = {
					"0",
					"1",
					"2",
					"3",
					"8",
					"9",
					"X",
					"Z",
					"T"
				};
				string _noIndexAtlas = _array [_itr2].Substring (0, 1);
				bool _isRan = false;
				for (int _bic = 0; _bic < _isStandard.Length; _bic++) {
					if (_noIndexAtlas == _isStandard [_bic]) {
						_isRan = true;
					}
				}
				if (!_isRan) {
					_source = ModPartManagment.AtlasAssign (_source, (commonVariables._currentPlace >= 4));
					_source.GetComponent<UISprite> ().atlas.MarkAsChanged ();
				}
				// Buttons are stored by list index, so hidden entries leave null slots in the
				// array.
				_sumbnailsBack [_itr2] = _source;
				int _SaveData = playerParameter._currentGrade;
				if (ModEngine._runningMod) {
					// With a mod running, the mod's own grade is compared instead of the saved
					// grade.
					_SaveData = ModPlayerParameter._modGrade;
				}
				// If the requirement is above the grade, the button stays disabled and shows text
				// such as "UNLOCK GRADE\n03".
				if (_isLocked > _SaveData) {
					_source.GetComponent<partsSelectBtn> ().lockLvWrite (_isLocked);
				} else {
					_source.GetComponent<partsSelectBtn> ().enableBtn ();
				}
				// There are two columns at x -25 and 187, and y drops by 160 after every second
				// shown button. Buttons 0 and 1 sit at y 20, and buttons 2 and 3 at -140.
				if (_loadXpos == -25) {
					_loadXpos = 187;
				} else {
					_loadXpos = -25;
				}
				if (_incre % 2 != 0) {
					_loadYpos -= 160;
				}
				_incre++;
			}
		}
		
	}

	/// <summary>
	/// Each load method below shows a single category and replaces whatever category was shown
	/// before.
	/// </summary>
	public void loadMachineHead ()
	{
		loadSumbnail (_mHead);
	}
	
	public void loadMachineArmor ()
	{
		loadSumbnail (_mPartsA01);
	}
	
	public void loadMachineBoost ()
	{
		loadSumbnail (_mPartsB01);
	}
	
	public void loadMachineJoint ()
	{
		loadSumbnail (_mPartsJ01);
	}

	public void loadMachineSystem ()
	{
		loadSumbnail (_mPartsS01);
	}

	public void loadMachineThuruster ()
	{
		loadSumbnail (_mPartsT01);
	}

	public void loadMachineAssist ()
	{
		loadSumbnail (_mPartsI01);
	}

	public void loadMachinePreset ()
	{
		loadSumbnail (_mPresets);
	}

	public void loadWepArmor ()
	{
		loadSumbnail (_wPartsA01);
	}	
	
	public void loadWepEmitter ()
	{
		loadSumbnail (_wPartsE01);
	}	
	
	public void loadWepSystem ()
	{
		loadSumbnail (_wPartsS01);
	}	
	
	public void loadWepAmp ()
	{
		loadSumbnail (_wPartsF01);
	}	
	
	public void loadWepJoint ()
	{
		loadSumbnail (_wPartsJ01);
	}	
	
	public void loadWepEnergy ()
	{
		loadSumbnail (_wPartsEN01);
	}
	
	public void loadWepPreset ()
	{
		loadSumbnail (_wPresets);
	}
	
	/// <summary>
	/// Removes the current buttons without reloading; the array keeps its size.
	/// </summary>
	public void deleteAllSumbs ()
	{
		foreach (GameObject _itr in _sumbnailsBack) {
			Destroy (_itr);
		}		
	}

	public void loadWepBlade ()
	{
		loadSumbnail (_wPartsF02);
	}

	public void loadWepTrap ()
	{
		loadSumbnail (_wPartsF03);
	}

	public void loadWepHand ()
	{
		loadSumbnail (_wPartsJ02);
	}

	public void loadWepEndpoint ()
	{
		loadSumbnail (_wPartsF04);
	}

	public void loadMachinePassiveAssist ()
	{
		loadSumbnail (_mPartsI02);
	}

	public void loadMachineEnergy ()
	{
		loadSumbnail (_mPartsS02);
	}

	public void loadMachineHeadSpecial ()
	{
		loadSumbnail (_mHeadSpecial);
	}

	public void loadMachineArmorStructural ()
	{
		loadSumbnail (_mArmorStructural);
	}

	public void loadMachineJointSpecial ()
	{
		loadSumbnail (_mJointSpecial);
	}

}
