using UnityEngine;

public class ModAssistControl
{
	//Words of a mod assist's bullet name ("harbinger_homing_bst"...), split at '_', that change the bomb it fires
	public static string _grenadeWord = "grenade";//Fire light and blast grow with the bomb's radius
	public static string _homingWord = "homing";//Falls after 1s and homes on the nearest machine after 1.7s
	public static string _shockWord = "shock";//Knocks back only (10 damage)
	public static string _mineWord = "mine";//Arms after 10s and goes off when a machine comes within its radius
	public static string _bstVirusWord = "bst";//Hit machines get the boost virus
	public static string _dmgVirusWord = "dmg";//Hit machines get the damage virus
	public static string _orVirusWord = "or";//Hit machines get the override virus

	public static nonHitBombSystem AlterBombProperties(nonHitBombSystem bomb, string bulletName)
	{
		if (bomb == null || string.IsNullOrEmpty(bulletName))
		{
			return bomb;
		}
		string[] words = bulletName.ToLowerInvariant().Split('_', '/', ' ');
		foreach (string word in words)
		{
			if (word == _grenadeWord) bomb._isGranade = true;
			else if (word == _homingWord) bomb._gravity = true;
			else if (word == _shockWord) bomb._onlyShock = true;
			else if (word == _mineWord) bomb._rangeExplode = true;
			else if (word == _bstVirusWord) bomb._errBst = true;
			else if (word == _dmgVirusWord) bomb._errDam = true;
			else if (word == _orVirusWord) bomb._errOr = true;
		}
		return bomb;
	}
}
