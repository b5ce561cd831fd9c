// Stand-in for Steamworks.NET's SteamAPI and its user, friends, utils and stats calls: no Steam
// client runs here, so Init() fails and every call does nothing and reports false or empty values.
namespace Steamworks
{
	public static class SteamAPI
	{
		public static bool Init()
		{
			return false;
		}
	}

	public static class SteamFriends
	{
		public static string GetPersonaName()
		{
			return "";
		}
	}

	public static class SteamUser
	{
		public static CSteamID GetSteamID()
		{
			return CSteamID.Nil;
		}
	}

	public static class SteamUtils
	{
		public static AppId_t GetAppID()
		{
			return AppId_t.Invalid;
		}
	}

	public static class SteamUserStats
	{
		public static uint GetNumAchievements()
		{
			return 0;
		}

		public static string GetAchievementName(uint iAchievement)
		{
			return "";
		}

		public static bool GetAchievement(string pchName, out bool pbAchieved)
		{
			pbAchieved = false;
			return false;
		}

		public static string GetAchievementDisplayAttribute(string pchName, string pchKey)
		{
			return "";
		}

		public static bool SetAchievement(string pchName)
		{
			return false;
		}

		public static bool ClearAchievement(string pchName)
		{
			return false;
		}
	}
}
