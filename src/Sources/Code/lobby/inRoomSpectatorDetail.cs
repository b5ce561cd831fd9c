/*
 * Shows one spectator's name in a room list entry and lets only the master client disconnect that
 * player.
 */
using UnityEngine;

public class inRoomSpectatorDetail : MonoBehaviour {
	public UILabel _playerName;
	public GameObject _kickBtn;
	public PhotonPlayer _player;
	
	void Start () {
		if(!PhotonNetwork.isMasterClient) {
			_kickBtn.SetActive(false);
		}
		// Drops the first two characters of the nickname, so a nickname shorter than two
		// characters throws here.
		_playerName.text = _player.NickName.Substring(2);
	}
	
	public void kickMe() {
		if(_player != null) {
			PhotonNetwork.CloseConnection(_player);
		}
	}
}
