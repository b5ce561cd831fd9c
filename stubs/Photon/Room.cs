// Stand-in for PUN classic's RoomInfo, Room, RoomOptions and TypedLobby: the offline room keeps
// the name and options it was made with; its properties change as PUN applies them offline.
using ExitGames.Client.Photon;

public class RoomInfo
{
	protected Hashtable customProperties = new Hashtable();

	public string Name { get; protected set; }

	public bool IsOpen { get; set; } = true;

	public bool IsVisible { get; protected set; } = true;

	public byte MaxPlayers { get; protected set; }

	public Hashtable CustomProperties => customProperties;
}

public class Room : RoomInfo
{
	internal Room(string roomName, RoomOptions options)
	{
		Name = roomName;
		if (options != null)
		{
			IsVisible = options.IsVisible;
			MaxPlayers = options.MaxPlayers;
			if (options.CustomRoomProperties != null)
			{
				customProperties.MergeWithoutNulls(options.CustomRoomProperties.StringKeysOnly());
			}
			PropertiesListedInLobby = options.CustomRoomPropertiesForLobby ?? new string[0];
		}
		else
		{
			PropertiesListedInLobby = new string[0];
		}
	}

	public string[] PropertiesListedInLobby { get; private set; }

	public int PlayerCount => PhotonNetwork.playerList.Length;

	public void SetCustomProperties(Hashtable propertiesToSet, Hashtable expectedValues = null, bool webForward = false)
	{
		if (propertiesToSet == null)
		{
			return;
		}
		Hashtable changes = propertiesToSet.StringKeysOnly();
		if (expectedValues != null && expectedValues.Count > 0 && !customProperties.Matches(expectedValues))
		{
			return;
		}
		//offline there is no server to ask: the change is applied and reported at once, as PUN does
		customProperties.MergeWithoutNulls(changes);
		PhotonNetwork.SendMonoMessage("OnPhotonCustomRoomPropertiesChanged", changes);
	}
}

public class RoomOptions
{
	public bool IsVisible = true;

	public byte MaxPlayers;

	public Hashtable CustomRoomProperties;

	public string[] CustomRoomPropertiesForLobby = new string[0];
}

public class TypedLobby
{
	public static readonly TypedLobby Default = new TypedLobby();
}
