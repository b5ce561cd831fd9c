/*
 * Runs an in-room text chat over the Photon Chat client, which is pumped each frame in Update.
 * connectChat creates and connects the client, and OnConnected then subscribes to the shared
 * channel name. Outgoing player text is censored and prefixed with the sender's name before
 * publishing. Incoming messages go into a six-line rolling buffer that is redrawn into the chat
 * label, and that buffer is cleared on disconnect.
 */
using UnityEngine;
using ExitGames.Client.Photon.Chat;
using ExitGames.Client.Photon;

public class chatSystem : MonoBehaviour, IChatClientListener {
	public UILabel _uiInRoomChatBody;
	public UIInput _uiInRoomChatInput;
	public ChatClient chatClient;
	/// <summary>
	/// Rolling history of the last six received lines, with the oldest at index 0; unfilled slots
	/// stay null.
	/// </summary>
	private string[] _rMessages = new string[6];
	/// <summary>
	/// Matched as case-sensitive substrings, so "kill" also matches inside a longer word such as
	/// "skill".
	/// </summary>
	private string[] _ngWords = { "死ね", "殺す", "kill", "Kill", "KILL", "fuck", "FUCK", "Fuck",
		"ゴミ", "産廃", "クソ", "ポア", "しねよ" };
	
	void Update () {
		if(chatClient != null) {
			chatClient.Service();
		}
	}
	
	/// <summary>
	/// Subscribing waits for the OnConnected callback, which only arrives while Update keeps
	/// calling Service.
	/// </summary>
	public void connectChat() {
		chatClient = new ChatClient(this, ConnectionProtocol.Udp);
		chatClient.Connect(PhotonNetwork.PhotonServerSettings.ChatAppID,"1.0", new ExitGames.Client.Photon.Chat.AuthenticationValues(playerParameter._networkName));
	}
	
	public void sendMessage() {
		if(chatClient != null) {
			if(_uiInRoomChatInput.value == string.Empty) return;
			
			string _sndMessage = _uiInRoomChatInput.value;
			bool _hasNGWord = false;
			// Any single match replaces the whole message; the loop checks every word even after a
			// match is found.
			foreach(string _chkWord in _ngWords) {
				int _fIndex = _sndMessage.IndexOf(_chkWord);
				if(_fIndex >= 0) { _hasNGWord = true; }
			}
			if(_hasNGWord) { _sndMessage = "[Censored]"; }
			// The name prefix is added after censoring, so a censored message still shows its
			// sender.
			_sndMessage = playerParameter._networkName + ": " + _sndMessage;
			chatClient.PublishMessage(commonVariables._channelName, _sndMessage);
			_uiInRoomChatInput.value = string.Empty;
		}
	}
	
	public void sendSystemMessage(string _mes) {
		chatClient.PublishMessage(commonVariables._channelName, _mes);
	}

	//メッセージ受信
	public void OnGetMessages(string channelName, string[] senders, object[] messages)
	{
		// All message objects in one callback are joined with no separator into a single history
		// line.
		string _recvText = string.Empty;
		int _mCounter;
		for(_mCounter = 0; _mCounter < messages.Length; _mCounter++) {
			_recvText = _recvText + messages[_mCounter];
		}
		
		// Shifts every line up one slot, dropping index 0, so the newest line lands in slot 5.
		for(_mCounter = 0; _mCounter < 5; _mCounter++) {
			_rMessages[_mCounter] = _rMessages[_mCounter + 1];
		}
		_rMessages[5] = _recvText;
		
		string _displayMessage = string.Empty;
		int _dCounter = 0;
		// Joins the six slots with newlines; null slots add nothing, so the label can start with
		// blank lines until the buffer fills.
		foreach(string _rMessageLine in _rMessages) {
			if(_dCounter != 0) {
				_displayMessage += "\n";
				_displayMessage += _rMessageLine;
			} else {
				_displayMessage += _rMessageLine;
			}
			_dCounter++;
		}
		
		_uiInRoomChatBody.text = _displayMessage;
	}
	
	//切断
	public void disconnectChat() {
		if(chatClient != null) {
			chatClient.Disconnect();
		}
	}
	
	public void OnApplicationQuit() {
		if(chatClient != null) {
			chatClient.Disconnect();
		}
	}
	
	public void OnDisable(){
		if(chatClient != null) {
			chatClient.Disconnect();
		}
	}
	
	//unused messages
	public void OnSubscribed(string[] channels, bool[] results) {
	}
	public void OnStatusUpdate(string user, int status, bool gotMessage, object message) {
	}
	public void OnUnsubscribed(string[] channels) {
	}
	public void OnPrivateMessage(string sender, object message, string channelName) {
	}
	public void OnChatStateChange(ChatState state) {}
	
	public void OnConnected()
	{
		chatClient.Subscribe(new string[] { commonVariables._channelName });
		Debug.Log("#CONNECTED CHAT - Name: " + commonVariables._channelName);
	}
	
	public void OnDisconnected()
	{
		// Replacing the array clears the history, so a later reconnect starts with an empty chat
		// body.
		_rMessages = new string[6];
		_uiInRoomChatBody.text = string.Empty;
	}
	
	public void DebugReturn(DebugLevel level, string message)
	{
		if (level == DebugLevel.ERROR)
		{
			Debug.LogError(message);
		}
		else if (level == DebugLevel.WARNING)
		{
			Debug.LogWarning(message);
		}
		else
		{
			Debug.Log(message);
		}
	}
}
