// Stand-in for PUN classic's Photon.MonoBehaviour and Photon.PunBehaviour (the callbacks as
// virtual methods, reached through the engine's messages) and its GameObjectExtensions.
using UnityEngine;

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
	}

	public class PunBehaviour : MonoBehaviour
	{
		public virtual void OnConnectedToMaster()
		{
		}

		public virtual void OnCreatedRoom()
		{
		}

		public virtual void OnJoinedRoom()
		{
		}

		public virtual void OnLeftRoom()
		{
		}

		public virtual void OnMasterClientSwitched(PhotonPlayer newMasterClient)
		{
		}

		public virtual void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
		{
		}

		public virtual void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
		{
		}
	}
}

public static class GameObjectExtensions
{
	public static bool GetActive(this GameObject target)
	{
		return target.activeInHierarchy;
	}
}
