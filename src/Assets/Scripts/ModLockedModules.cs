/*
 * Decides which mod parts are locked and hides them. IsLocked looks a part name up in
 * ModPartManagment's part lists, where locked entries start with _lockedHeadMark or
 * _lockedPartMark. The public checks turn that answer into an empty name, a thumbnail mark or a
 * swapped head in a build code. PartAccessRefresh must run first because it sets _unlocked, which
 * skips every lock. BuildCodeChecker runs the refresh, waits a frame, rewrites the main and sub
 * build codes and then raises commonVariables._partCheckComplete.
 */
using System.Collections;
using System.Linq;

public class ModLockedModules
{
	public static string _lockedHeadMark = "H";//Prefix of the mod's locked heads in ModPartManagment's lists
	public static string _lockedPartMark = "L";//Prefix of the mod's locked parts in ModPartManagment's lists
	public static string _defaultHead = "01";//Head that replaces a locked head in a build code

	public static int ModsEmitterNum = 0;
	public static int ModsModuleNum = 0;

	public static int Bit0Amount = 0;
	public static int Bit1Amount = 0;
	public static int Bit2Amount = 0;
	public static int Bit3Amount = 0;
	public static int Bit4Amount = 0;
	public static int Bit5Amount = 0;
	public static int Bit6Amount = 0;
	public static int Bit7Amount = 0;

	private static bool _unlocked;

	public static void PartAccessRefresh()
	{
		// Staff mode, lead mode, or debug without _keepSecret unlocks every part.
		_unlocked = ModEngine._modStaffMode || ModEngine._modLeadMode || (config._usingDebug && !config._keepSecret);
		ModsEmitterNum = 0;
		ModsModuleNum = 0;
		Bit0Amount = Bit1Amount = Bit2Amount = Bit3Amount = Bit4Amount = Bit5Amount = Bit6Amount = Bit7Amount = 0;
	}

	private static bool IsLocked(string partName)
	{
		// Null or empty names are never locked, so the lists are not touched for them.
		if (_unlocked || string.IsNullOrEmpty(partName))
		{
			return false;
		}
		if (ModPartManagment._newHeads == null)
		{
			// Fills the part lists on first use, because the lookup below reads all five of them.
			ModPartManagment.PartCategories();
		}
		string[][] lists = { ModPartManagment._SpecialHeads, ModPartManagment._JointSpecial, ModPartManagment._newHands, ModPartManagment._newJointMachine, ModPartManagment._newJointWeapon };
		// Substring(3) drops the first three characters of a marked entry, so an entry "H12head05"
		// matches the name "head05".
		return lists.Any(list => list.Any(entry => (entry.StartsWith(_lockedHeadMark) || entry.StartsWith(_lockedPartMark)) && entry.Substring(3) == partName));
	}

	public static string partAccessCheck(string name)
	{
		return IsLocked(name) ? string.Empty : name;
	}

	public static string LockedHeadThumbnailLoader(string headNum)
	{
		return IsLocked("head" + headNum) ? _lockedHeadMark : "0";
	}

	public static string LockedPartThumbnailLoader(string partName)
	{
		return IsLocked(partName) ? _lockedPartMark : "0";
	}

	public static string ModuleThumbnailTest(string entry, bool isWeapon)
	{
		// Drops a three-character prefix while a mod runs and a two-character prefix otherwise.
		return entry.Substring(ModEngine._runningMod ? 3 : 2);
	}

	public static string BuildCodeHeadSwapper(string code)
	{
		if (string.IsNullOrEmpty(code) || code.Length < 4)
		{
			return code;
		}
		// The last four characters hold the head: the first two are its number and the last two
		// are kept. For example, a code ending "0712" with head 07 locked comes back ending
		// "0112". Codes ending "EDAL" are left as they are.
		string head = code.Substring(code.Length - 4);
		if (head == "EDAL" || !IsLocked("head" + head.Substring(0, 2)))
		{
			return code;
		}
		return code.Substring(0, code.Length - 4) + _defaultHead + head.Substring(2);
	}

	public static IEnumerator BuildCodeChecker()
	{
		commonVariables._partCheckComplete = false;
		PartAccessRefresh();
		// One frame passes between the refresh and the rewrite of the build codes.
		yield return null;
		playerParameter._partsCodeMain = BuildCodeHeadSwapper(playerParameter._partsCodeMain);
		playerParameter._partsCodeSub = BuildCodeHeadSwapper(playerParameter._partsCodeSub);
		commonVariables._partCheckComplete = true;
	}
}
