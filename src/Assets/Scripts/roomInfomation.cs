/*
 * Handles a click on one room entry: joins the room right away when it has no password, or passes
 * its name and password to the lobby and opens the password window.
 */
using UnityEngine;

public class roomInfomation : Photon.PunBehaviour
{
		public UILabel _roomName;
		public UILabel _roomInfo;
		public GameObject _roomLock;
		public string _roomPassword;
		public string _roomName_serverside;
		public lobbyMain _lobbyMain;
		
	public void intoRoom(){
		// A null password counts as set, since only an exact empty string joins without the
		// prompt.
		if(_roomPassword != string.Empty){
			_lobbyMain._currentTargetRoomName = _roomName_serverside;
			_lobbyMain._currentPassword = _roomPassword;
			_lobbyMain._passwordInputWindow.SetActive(true);
		}else{
			PhotonNetwork.JoinRoom(_roomName_serverside);
		}
	}

}
