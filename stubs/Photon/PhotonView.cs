// Stand-in for PUN classic's PhotonView, [PunRPC], PhotonMessageInfo and PhotonStream: RPCs run
// the [PunRPC] methods of the view's object locally when the local player is among the targets.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

public class PhotonView : MonoBehaviour
{
	internal const int MaxViewIds = 1000;

	internal int viewID;

	internal int ownerId;

	internal object[] instantiationData;

	public List<Component> ObservedComponents = new List<Component>();

	public bool isSceneView => viewID / MaxViewIds == 0;

	public PhotonPlayer owner => PhotonNetwork.FindPlayer(ownerId);

	public bool isMine => ownerId == PhotonNetwork.player.ID || (!isOwnerActive && PhotonNetwork.isMasterClient);

	private bool isOwnerActive => ownerId != 0 && PhotonNetwork.FindPlayer(ownerId) != null;

	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		PhotonNetwork.RPC(this, methodName, target, parameters);
	}

	public void RPC(string methodName, PhotonPlayer targetPlayer, params object[] parameters)
	{
		PhotonNetwork.RPC(this, methodName, targetPlayer, parameters);
	}
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute
{
	private static readonly Dictionary<Type, MethodInfo[]> _methods = new Dictionary<Type, MethodInfo[]>();

	internal static MethodInfo[] MethodsOf(Type type)
	{
		MethodInfo[] found;
		if (!_methods.TryGetValue(type, out found))
		{
			found = type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Where(m => m.IsDefined(typeof(PunRPC), false)).ToArray();
			_methods[type] = found;
		}
		return found;
	}

	//the call's arguments for the method, with the PhotonMessageInfo if it ends with one; null when they don't fit
	internal static object[] ArgumentsFor(MethodInfo method, object[] parameters, PhotonMessageInfo info)
	{
		ParameterInfo[] declared = method.GetParameters();
		if (declared.Length == parameters.Length && Fits(declared, parameters))
		{
			return parameters;
		}
		if (declared.Length == parameters.Length + 1 && declared[declared.Length - 1].ParameterType == typeof(PhotonMessageInfo) && Fits(declared, parameters))
		{
			object[] args = new object[declared.Length];
			Array.Copy(parameters, args, parameters.Length);
			args[parameters.Length] = info;
			return args;
		}
		return null;
	}

	private static bool Fits(ParameterInfo[] declared, object[] parameters)
	{
		for (int i = 0; i < parameters.Length; i++)
		{
			if (parameters[i] == null)
			{
				continue;
			}
			Type type = declared[i].ParameterType;
			Type given = parameters[i].GetType();
			if (!type.IsAssignableFrom(given) && !(type.IsEnum && Enum.GetUnderlyingType(type).IsAssignableFrom(given)))
			{
				return false;
			}
		}
		return true;
	}

	internal static object Invoke(MethodInfo method, object target, object[] args)
	{
		try
		{
			return method.Invoke(target, args);
		}
		catch (TargetInvocationException e)
		{
			ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			throw;
		}
	}

	internal static string TypeNames(object[] parameters)
	{
		return string.Join(", ", parameters.Select(p => p == null ? "null" : p.GetType().Name));
	}
}

public struct PhotonMessageInfo
{
	public readonly PhotonPlayer sender;

	internal PhotonMessageInfo(PhotonPlayer player)
	{
		sender = player;
	}
}

// The stream of OnPhotonSerializeView, which photonSender's handler takes: offline, no view is
// serialised to other players, so none is made.
public class PhotonStream
{
	public bool isWriting { get; }

	/// <summary>
	/// SendNext keeps nothing in this stub, unlike PUN's PhotonStream, which queues the value to go
	/// out with the view's update.
	/// </summary>
	public void SendNext(object obj)
	{
	}

	/// <summary>
	/// ReceiveNext always gives null here, where PUN returns the next value received; isWriting is
	/// never set, so it stays false.
	/// </summary>
	public object ReceiveNext()
	{
		return null;
	}
}

