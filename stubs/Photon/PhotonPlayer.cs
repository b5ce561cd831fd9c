// Stand-in for PUN classic's PhotonPlayer: the local player (the only one, as no server is
// reachable), with its nickname, actor ID and custom properties.
using ExitGames.Client.Photon;

public class PhotonPlayer
{
	private string _nickName = "";

	private readonly Hashtable _customProperties = new Hashtable();

	internal PhotonPlayer(int id)
	{
		ID = id;
	}

	public int ID { get; internal set; }

	public string NickName
	{
		get { return _nickName; }
		set
		{
			if (string.IsNullOrEmpty(value) || value == _nickName)
			{
				return;
			}
			_nickName = value;
		}
	}

	public bool IsMasterClient => this == PhotonNetwork.masterClient;

	public Hashtable CustomProperties => _customProperties;

	public void SetCustomProperties(Hashtable propertiesToSet, Hashtable expectedValues = null, bool webForward = false)
	{
		if (propertiesToSet == null)
		{
			return;
		}
		Hashtable changes = propertiesToSet.StringKeysOnly();
		if (expectedValues != null && expectedValues.Count > 0 && !_customProperties.Matches(expectedValues))
		{
			return;
		}
		//not in an online room: the change is applied and reported at once, as PUN does
		_customProperties.MergeWithoutNulls(changes);
		PhotonNetwork.SendMonoMessage("OnPhotonPlayerPropertiesChanged", new object[] { this, changes });
	}
}
