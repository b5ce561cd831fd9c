// Stand-in for Photon Chat (ExitGames.Client.Photon.Chat): there is no chat server to reach, so a
// connect fails and, as the real client does, Service() reports it to the listener.
using ExitGames.Client.Photon;

namespace ExitGames.Client.Photon.Chat
{
	public enum ChatState
	{
		Uninitialized,
		ConnectingToNameServer,
		Disconnecting,
		Disconnected
	}

	public class AuthenticationValues
	{
		internal readonly string UserId;

		public AuthenticationValues(string userId)
		{
			UserId = userId;
		}
	}

	public interface IChatClientListener
	{
		void DebugReturn(DebugLevel level, string message);

		void OnDisconnected();

		void OnConnected();

		void OnChatStateChange(ChatState state);

		void OnGetMessages(string channelName, string[] senders, object[] messages);

		void OnPrivateMessage(string sender, object message, string channelName);

		void OnSubscribed(string[] channels, bool[] results);

		void OnUnsubscribed(string[] channels);

		void OnStatusUpdate(string user, int status, bool gotMessage, object message);
	}

	public class ChatClient
	{
		private readonly IChatClientListener _listener;

		private ChatState _state = ChatState.Uninitialized;

		private bool _connectFailing;//a connect is under way and the next Service() reports its failure

		/// <summary>
		/// The protocol is ignored here, whereas Photon Chat's client creates its peer with it.
		/// </summary>
		public ChatClient(IChatClientListener listener, ConnectionProtocol protocol = ConnectionProtocol.Udp)
		{
			_listener = listener;
		}

		/// <summary>
		/// appId and appVersion go unused here, whereas Photon Chat sends them to the name server
		/// to authenticate.
		/// </summary>
		public bool Connect(string appId, string appVersion, AuthenticationValues authValues)
		{
			if (authValues == null || string.IsNullOrEmpty(authValues.UserId))
			{
				_listener.DebugReturn(DebugLevel.ERROR, "Connect failed: no UserId specified in authentication values.");
				return false;
			}
			if (_state == ChatState.ConnectingToNameServer || _state == ChatState.Disconnecting)
			{
				return false;
			}
			_state = ChatState.ConnectingToNameServer;
			_connectFailing = true;
			return true;
		}

		public void Service()
		{
			if (_state != ChatState.ConnectingToNameServer && _state != ChatState.Disconnecting)
			{
				return;
			}
			if (_connectFailing)
			{
				_connectFailing = false;
				_listener.DebugReturn(DebugLevel.ERROR, "Connect() to the chat name server failed: no network.");
			}
			_state = ChatState.Disconnected;
			_listener.OnChatStateChange(_state);
			_listener.OnDisconnected();
		}

		public bool Subscribe(string[] channels)
		{
			_listener.DebugReturn(DebugLevel.ERROR, "Subscribe called while not connected to front end server.");
			return false;
		}

		public bool PublishMessage(string channelName, object message)
		{
			_listener.DebugReturn(DebugLevel.ERROR, "PublishMessage called while not connected to front end server.");
			return false;
		}

		public void Disconnect()
		{
			if (_state == ChatState.ConnectingToNameServer)
			{
				//the connect is dropped; the next Service() reports the disconnect
				_connectFailing = false;
				_state = ChatState.Disconnecting;
			}
		}
	}
}
