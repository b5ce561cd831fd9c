// Stand-in for PUN classic's PhotonNetwork: offline mode works (a local room, the local player as
// master client, callbacks sent to every MonoBehaviour); connecting online fails as with no network.
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using Object = UnityEngine.Object;

public enum ClientState
{
	PeerCreated,
	ConnectingToNameServer,
	Disconnecting,
	Disconnected,
	ConnectedToMaster,
	Joined
}

public enum CloudRegionCode
{
	eu = 0,
	us = 1,
	asia = 2,
	jp = 3
}

public enum DisconnectCause
{
	ExceptionOnConnect = 1023
}

public enum PhotonTargets
{
	All,
	Others,
	MasterClient
}

public class ServerSettings : ScriptableObject
{
	public string ChatAppID = "";
}

public static class PhotonNetwork
{
	private static bool _offlineMode;

	private static Room _offlineRoom;

	private static ClientState _state = ClientState.PeerCreated;

	private static int _connectAttempt;

	private static ServerSettings _serverSettings;

	private static readonly PhotonPlayer _localPlayer = new PhotonPlayer(-1);

	private static int _lastViewSubId;

	private static int _lastSceneViewSubId;

	private static GameObject _handlerObject;

	private static readonly List<(int frame, Action action)> _later = new List<(int, Action)>();

	public static bool autoJoinLobby = true;

	public static ServerSettings PhotonServerSettings
	{
		get
		{
			if (_serverSettings == null)
			{
				_serverSettings = Resources.Load<ServerSettings>("PhotonServerSettings") ?? ScriptableObject.CreateInstance<ServerSettings>();
			}
			return _serverSettings;
		}
	}

	public static bool offlineMode
	{
		get { return _offlineMode; }
		set
		{
			if (value == _offlineMode)
			{
				return;
			}
			if (_state == ClientState.ConnectingToNameServer || _state == ClientState.Disconnecting)
			{
				//the connect attempt under way is dropped
				_connectAttempt++;
				_state = ClientState.Disconnected;
			}
			_offlineMode = value;
			_offlineRoom = null;
			_localPlayer.ID = -1;
			if (value)
			{
				SendMonoMessage("OnConnectedToMaster", null);
			}
		}
	}

	//no server is ever reached: only offline mode counts as connected
	public static bool connected => _offlineMode;

	public static ClientState connectionStateDetailed
	{
		get
		{
			if (_offlineMode)
			{
				return _offlineRoom != null ? ClientState.Joined : ClientState.ConnectedToMaster;
			}
			return _state;
		}
	}

	//lobbies live on the master server, which is never reached (and offline mode has none)
	public static bool insideLobby => false;

	public static bool inRoom => connectionStateDetailed == ClientState.Joined;

	public static Room room => _offlineMode ? _offlineRoom : null;

	public static PhotonPlayer player => _localPlayer;

	public static PhotonPlayer[] playerList => _offlineMode ? new[] { _localPlayer } : new PhotonPlayer[0];

	internal static PhotonPlayer masterClient => _offlineMode ? _localPlayer : null;

	public static bool isMasterClient => _offlineMode;

	//a server statistic: no server, no players counted
	public static int countOfPlayers => 0;

	/// <summary>
	/// This always returns 0, whereas PUN returns the peer's measured round-trip time in
	/// milliseconds.
	/// </summary>
	public static int GetPing()
	{
		return 0;
	}

	public static RoomInfo[] GetRoomList()
	{
		return new RoomInfo[0];
	}

	/// <summary>
	/// Region and game version are ignored and nothing is sent; PUN uses them to reach that
	/// region's master server, while here the failure arrives on a later frame through
	/// PhotonHandler's Update.
	/// </summary>
	public static bool ConnectToRegion(CloudRegionCode region, string gameVersion)
	{
		EnsureHandler();
		if (_state == ClientState.ConnectingToNameServer || _state == ClientState.Disconnecting)
		{
			Debug.LogWarning("ConnectToRegion() failed. Can only connect while in state 'Disconnected'. Current state: " + _state);
			return false;
		}
		if (_offlineMode)
		{
			offlineMode = false;
			Debug.LogError("ConnectToRegion() disabled the offline mode. No longer offline.");
		}
		_state = ClientState.ConnectingToNameServer;
		int attempt = ++_connectAttempt;
		Later(() =>
		{
			if (attempt != _connectAttempt)
			{
				return;
			}
			//no network: the peer reports the failed connect, then the disconnect
			_state = ClientState.Disconnected;
			SendMonoMessage("OnFailedToConnectToPhoton", DisconnectCause.ExceptionOnConnect);
			SendMonoMessage("OnDisconnectedFromPhoton", null);
		});
		return true;
	}

	public static bool JoinLobby()
	{
		//only possible on the master server, which is never reached
		return false;
	}

	public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
	{
		if (_offlineMode)
		{
			if (_offlineRoom != null)
			{
				Debug.LogError("CreateRoom failed. In offline mode you still have to leave a room to enter another.");
				return false;
			}
			EnterOfflineRoom(roomName, roomOptions);
			return true;
		}
		Debug.LogError("CreateRoom failed. Client is not on Master Server or not yet ready to call operations. Wait for callback: OnJoinedLobby or OnConnectedToMaster.");
		return false;
	}

	public static bool JoinRoom(string roomName)
	{
		if (_offlineMode)
		{
			if (_offlineRoom != null)
			{
				Debug.LogError("JoinRoom failed. In offline mode you still have to leave a room to enter another.");
				return false;
			}
			EnterOfflineRoom(roomName, null);
			return true;
		}
		Debug.LogError("JoinRoom failed. Client is not on Master Server or not yet ready to call operations. Wait for callback: OnJoinedLobby or OnConnectedToMaster.");
		return false;
	}

	private static void EnterOfflineRoom(string roomName, RoomOptions roomOptions)
	{
		_offlineRoom = new Room(roomName, roomOptions);
		_localPlayer.ID = 1;
		//offline, joining a room makes it too, so both callbacks come, as in PUN
		SendMonoMessage("OnCreatedRoom", null);
		SendMonoMessage("OnJoinedRoom", null);
	}

	public static bool LeaveRoom()
	{
		if (_offlineMode)
		{
			_offlineRoom = null;
			SendMonoMessage("OnLeftRoom", null);
			return true;
		}
		Debug.LogWarning("PhotonNetwork.room is null. You don't have to call LeaveRoom() when you're not in one. State: " + connectionStateDetailed);
		return false;
	}

	public static void Disconnect()
	{
		if (_offlineMode)
		{
			_offlineMode = false;
			_offlineRoom = null;
			_localPlayer.ID = -1;
			_state = ClientState.Disconnected;
			SendMonoMessage("OnDisconnectedFromPhoton", null);
			return;
		}
		if (_state != ClientState.ConnectingToNameServer)
		{
			return;
		}
		EnsureHandler();
		_state = ClientState.Disconnecting;
		int attempt = ++_connectAttempt;
		Later(() =>
		{
			if (attempt != _connectAttempt)
			{
				return;
			}
			_state = ClientState.Disconnected;
			SendMonoMessage("OnDisconnectedFromPhoton", null);
		});
	}

	public static bool CloseConnection(PhotonPlayer kickPlayer)
	{
		if (!VerifyCanUseNetwork())
		{
			return false;
		}
		if (kickPlayer == null)
		{
			Debug.LogError("CloseConnection: No such player connected!");
			return false;
		}
		//the kick is an event for the other client; offline there is nobody to receive it
		return false;
	}

	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group)
	{
		if (!connected || !inRoom)
		{
			Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Client should be in a room. Current connectionStateDetailed: " + connectionStateDetailed);
			return null;
		}
		return DoInstantiate(prefabName, position, rotation, _localPlayer.ID, null);
	}

	public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data)
	{
		if (!connected || !inRoom)
		{
			Debug.LogError("Failed to InstantiateSceneObject prefab: " + prefabName + ". Client should be in a room. Current connectionStateDetailed: " + connectionStateDetailed);
			return null;
		}
		if (!isMasterClient)
		{
			Debug.LogError("Failed to InstantiateSceneObject prefab: " + prefabName + ". Client is not MasterClient.");
			return null;
		}
		return DoInstantiate(prefabName, position, rotation, 0, data);
	}

	private static GameObject DoInstantiate(string prefabName, Vector3 position, Quaternion rotation, int ownerId, object[] data)
	{
		GameObject prefab = Resources.Load(prefabName, typeof(GameObject)) as GameObject;
		if (prefab == null)
		{
			Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Verify the Prefab is in a Resources folder (and not in a subfolder)");
			return null;
		}
		PhotonView[] views = prefab.GetComponentsInChildren<PhotonView>(true);
		if (views.Length == 0)
		{
			Debug.LogError("Failed to Instantiate prefab:" + prefabName + ". Prefab must have a PhotonView component.");
			return null;
		}
		//the IDs go on the prefab's views while it is copied, so the copies have them from Awake on
		(int, int, object[])[] saved = new (int, int, object[])[views.Length];
		for (int i = 0; i < views.Length; i++)
		{
			saved[i] = (views[i].viewID, views[i].ownerId, views[i].instantiationData);
			views[i].viewID = ownerId == 0 ? AllocateSceneViewID() : AllocateViewID(ownerId);
			views[i].ownerId = ownerId;
			views[i].instantiationData = data;
		}
		GameObject go;
		try
		{
			go = (GameObject)Object.Instantiate(prefab, position, rotation);
		}
		finally
		{
			for (int i = 0; i < views.Length; i++)
			{
				(views[i].viewID, views[i].ownerId, views[i].instantiationData) = saved[i];
			}
		}
		// No OnPhotonInstantiate message reaches the new object here, whereas PUN sends it one
		// with a PhotonMessageInfo after instantiating.
		return go;
	}

	/// <summary>
	/// Sub IDs cycle from 1 up to PhotonView.MaxViewIds − 1 and then back to 1, with no check on
	/// whether a view already holds the ID. PUN's allocator skips IDs in use and throws when none
	/// is left. For example, owner 2 with a last sub ID of 4 gets 2 × MaxViewIds + 5.
	/// </summary>
	private static int AllocateViewID(int ownerId)
	{
		_lastViewSubId = _lastViewSubId % (PhotonView.MaxViewIds - 1) + 1;
		return ownerId * PhotonView.MaxViewIds + _lastViewSubId;
	}

	private static int AllocateSceneViewID()
	{
		_lastSceneViewSubId = _lastSceneViewSubId % (PhotonView.MaxViewIds - 1) + 1;
		return _lastSceneViewSubId;
	}

	internal static PhotonPlayer FindPlayer(int id)
	{
		foreach (PhotonPlayer p in playerList)
		{
			if (p.ID == id)
			{
				return p;
			}
		}
		return null;
	}

	private static bool VerifyCanUseNetwork()
	{
		if (connected)
		{
			return true;
		}
		Debug.LogError("Cannot send messages when not connected. Either connect to Photon OR use offline mode!");
		return false;
	}

	internal static void RPC(PhotonView view, string methodName, PhotonTargets target, object[] parameters)
	{
		if (!VerifyCanUseNetwork())
		{
			return;
		}
		if (room == null)
		{
			Debug.LogWarning("RPCs can only be sent in rooms. Call of \"" + methodName + "\" gets executed locally only, if at all.");
			return;
		}
		//offline, the room holds only the local player: Others reaches nobody
		if (target == PhotonTargets.All || (target == PhotonTargets.MasterClient && isMasterClient))
		{
			ExecuteRpc(view, methodName, parameters);
		}
	}

	internal static void RPC(PhotonView view, string methodName, PhotonPlayer targetPlayer, object[] parameters)
	{
		if (!VerifyCanUseNetwork())
		{
			return;
		}
		if (room == null)
		{
			Debug.LogWarning("RPCs can only be sent in rooms. Call of \"" + methodName + "\" gets executed locally only, if at all.");
			return;
		}
		if (targetPlayer == null)
		{
			Debug.LogError("RPC can't be sent to target PhotonPlayer being null! Did not send \"" + methodName + "\" call.");
			return;
		}
		if (targetPlayer.ID == _localPlayer.ID)
		{
			ExecuteRpc(view, methodName, parameters);
		}
	}

	private static void ExecuteRpc(PhotonView view, string methodName, object[] parameters)
	{
		parameters = parameters ?? new object[0];
		PhotonMessageInfo info = new PhotonMessageInfo(_localPlayer);
		int receivers = 0;
		int mismatches = 0;
		foreach (UnityEngine.MonoBehaviour mb in view.GetComponents<UnityEngine.MonoBehaviour>())
		{
			if (mb == null)
			{
				continue;
			}
			foreach (System.Reflection.MethodInfo m in PunRPC.MethodsOf(mb.GetType()))
			{
				if (m.Name != methodName)
				{
					continue;
				}
				object[] args = PunRPC.ArgumentsFor(m, parameters, info);
				if (args == null)
				{
					mismatches++;
					continue;
				}
				receivers++;
				object result = PunRPC.Invoke(m, mb, args);
				if (result is System.Collections.IEnumerator routine)
				{
					mb.StartCoroutine(routine);
				}
			}
		}
		if (receivers == 0)
		{
			if (mismatches == 0)
			{
				Debug.LogError("PhotonView with ID " + view.viewID + " has no method \"" + methodName + "\" marked with the [PunRPC](C#) or @PunRPC(JS) property! Args: " + PunRPC.TypeNames(parameters));
			}
			else
			{
				Debug.LogError("PhotonView with ID " + view.viewID + " has no method \"" + methodName + "\" that takes " + parameters.Length + " argument(s): " + PunRPC.TypeNames(parameters));
			}
		}
	}

	internal static void SendMonoMessage(string methodName, object argument)
	{
		List<GameObject> targets = new List<GameObject>();
		HashSet<GameObject> seen = new HashSet<GameObject>();
		foreach (UnityEngine.MonoBehaviour mb in Object.FindObjectsOfType<UnityEngine.MonoBehaviour>())
		{
			if (seen.Add(mb.gameObject))
			{
				targets.Add(mb.gameObject);
			}
		}
		foreach (GameObject go in targets)
		{
			if (go)
			{
				go.SendMessage(methodName, argument, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	private static void EnsureHandler()
	{
		if (_handlerObject == null)
		{
			_handlerObject = new GameObject("PhotonMono");
			_handlerObject.AddComponent<PhotonHandler>();
			Object.DontDestroyOnLoad(_handlerObject);
		}
	}

	private static void Later(Action action)
	{
		EnsureHandler();
		_later.Add((Time.frameCount, action));
	}

	internal static void RunLater()
	{
		foreach ((int frame, Action action) item in _later.ToArray())
		{
			if (item.frame < Time.frameCount && _later.Remove(item))
			{
				item.action();
			}
		}
	}

	//like PUN's PhotonHandler: the hidden object whose Update delivers what the network reports
	private sealed class PhotonHandler : UnityEngine.MonoBehaviour
	{
		private void Update()
		{
			RunLater();
		}
	}
}
