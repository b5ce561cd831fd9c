/*
 * Keeps a heartbeat between Photon room members and drops players whose heartbeat stops. Each
 * frame the local player publishes the whole-second part of Time.time as its "syncTime" custom
 * property. A persistent component watches how long each player's published value has stayed the
 * same. Once a value has been frozen for more than 60 seconds, that player's ID goes into a static
 * reject list. The master client then closes that player's connection, while any other client
 * leaves the room if the frozen player is the master. StartSync begins monitoring, and EndSync
 * stops it and empties the reject list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NetworkSync
{

	/// <summary>
	/// Holds the single monitor object; StartSync destroys any earlier one before creating a new
	/// one.
	/// </summary>
	private static GameObject syncGameObject = null;
	/// <summary>
	/// Timed-out player IDs. The monitor skips them until ClearRejectID or EndSync empties the
	/// list.
	/// </summary>
	private static List<int> rejectID = new List<int>();

	/// <summary>
	/// Seconds a player's syncTime may stay unchanged before that player is rejected.
	/// </summary>
	private const float TIMEOUT_LIMIT = 60.0f;

	public static void StartSync ()
	{
		Debug.Log ("StartSync");
		// Tearing down first means a restart never runs two monitors, and it also clears old
		// rejections.
		if (syncGameObject != null) {
			EndSync ();
		}
		syncGameObject = new GameObject ("NetworkSync");
		syncGameObject.AddComponent<Sync> ();

		// Keeps monitoring alive across scene loads.
		GameObject.DontDestroyOnLoad (syncGameObject);
	}

	public static void EndSync ()
	{
		Debug.Log ("EndSync");
		ClearRejectID ();
		if (syncGameObject != null) {
			GameObject.Destroy (syncGameObject);
		}
		syncGameObject = null;
	}

	public static void AddRejectID(int id)
	{
		// The Contains check keeps IDs unique, so a repeated timeout adds the ID only once.
		if(rejectID.Contains(id) == false){
			rejectID.Add(id);
		}
	}

	public static bool IsRejectID(int id)
	{
		return rejectID.Contains(id);
	}
	
	public static void ClearRejectID()
	{
		rejectID.Clear();
	}

	private class Sync:MonoBehaviour
	{
		/// <summary>
		/// Player ID mapped to the last syncTime value seen for that player.
		/// </summary>
		private Dictionary<int,int> syncDic;
		/// <summary>
		/// Player ID mapped to the seconds since that player's syncTime last changed.
		/// </summary>
		private Dictionary<int,float> timeDic;

		private void Awake ()
		{
			syncDic = new Dictionary<int, int>();
			timeDic = new Dictionary<int, float>();
		}
		
		private void Update ()
		{
			ExitGames.Client.Photon.Hashtable property = PhotonNetwork.player.CustomProperties;
			// Publishes only when the whole second changes, about once per second. For example,
			// Time.time 12.3 and 12.9 both give 12 and send nothing, while 13.0 sends 13.
			if ((int)property ["syncTime"] != (int)Time.time) {
				property ["syncTime"] = (int)Time.time;
				PhotonNetwork.player.SetCustomProperties (property);
			}

			if (!PhotonNetwork.inRoom) {
				return;
			}
			for (int i = 0; i < PhotonNetwork.room.PlayerCount; i++) {
				int currentID = PhotonNetwork.playerList [i].ID;
				if(IsRejectID(currentID)){
					continue;
				}
				int syncPara = (int)PhotonNetwork.playerList [i].CustomProperties ["syncTime"];
				// A player seen for the first time is registered with a zero timer.
				if (!syncDic.ContainsKey (currentID)) {
					syncDic.Add (currentID, syncPara);
					timeDic.Add (currentID, 0.0f);
				} else {
					if (syncDic [currentID] != syncPara) {
						syncDic [currentID] = syncPara;
						timeDic [currentID] = 0.0f;
					} else {
						// A live player's value changes about once a second and resets this timer,
						// so passing 60 means roughly a minute without change.
						timeDic [currentID] += Time.deltaTime;
						if (timeDic [currentID] > TIMEOUT_LIMIT) {
							// The player is rejected before any action, so later frames skip them
							// instead of acting again.
							AddRejectID(currentID);
							if (PhotonNetwork.isMasterClient) {
								Debug.LogError ("Kick Player : " + PhotonNetwork.playerList [i].NickName);
								PhotonNetwork.CloseConnection (PhotonNetwork.playerList [i]);
							} else if (PhotonNetwork.playerList [i].IsMasterClient) {
								Debug.LogError ("Time Out Master : " + PhotonNetwork.playerList [i].NickName);
								PhotonNetwork.LeaveRoom ();
							}
						}
					}
				}
			}
		}

		private void OnPhotonPlayerDisconnected (PhotonPlayer player)
		{
			// Drops the departed player's state; the reject list is left untouched.
			if (syncDic.ContainsKey (player.ID)) {
				syncDic.Remove (player.ID);
			}

			if (timeDic.ContainsKey (player.ID)) {
				timeDic.Remove (player.ID);
			}
		}

		private void OnFailedToConnectToPhoton ()
		{
			NetworkSync.EndSync();
		}
	}
}
