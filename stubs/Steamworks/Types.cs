// Stand-in for Steamworks.NET's id types, callback holder and callback structs (as the scripts use them).
namespace Steamworks
{
	public struct CSteamID
	{
		public static readonly CSteamID Nil = new CSteamID();

		public ulong m_SteamID;

		public override string ToString()
		{
			return m_SteamID.ToString();
		}
	}

	public struct AppId_t
	{
		public static readonly AppId_t Invalid = new AppId_t(0x0);

		public uint m_AppId;

		public AppId_t(uint value)
		{
			m_AppId = value;
		}

		public override string ToString()
		{
			return m_AppId.ToString();
		}
	}

	public struct CGameID
	{
		public ulong m_GameID;

		public CGameID(AppId_t nAppID)
		{
			m_GameID = nAppID.m_AppId;
		}

		public override string ToString()
		{
			return m_GameID.ToString();
		}
	}

	public struct UserAchievementStored_t
	{
	}

	// Holds a Steam callback registration; with no Steam client nothing is ever registered or fired.
	public sealed class Callback<T>
	{
	}
}
