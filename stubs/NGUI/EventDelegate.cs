// Stand-in for NGUI's EventDelegate: a callback kept in a list (a button's onClick, a slider's onChange...)
// that calls a delegate, or a MonoBehaviour's method found by name.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[SerializeField]
	private MonoBehaviour mTarget;

	[SerializeField]
	private string mMethodName;

	public bool oneShot;

	[NonSerialized]
	private Callback mCachedCallback;

	public EventDelegate()
	{
	}

	public EventDelegate(Callback call)
	{
		Set(call);
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		Set(target, methodName);
	}

	public bool isValid
	{
		get
		{
			if (mCachedCallback != null)
			{
				return true;
			}
			return mTarget != null && !string.IsNullOrEmpty(mMethodName);
		}
	}

	private void Set(Callback call)
	{
		mCachedCallback = call;
		if (call != null && call.Target is MonoBehaviour mb)
		{
			mTarget = mb;
			mMethodName = call.Method.Name;
		}
		else
		{
			mTarget = null;
			mMethodName = null;
		}
	}

	private void Set(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
		mCachedCallback = null;
	}

	public bool Execute()
	{
		if (mCachedCallback != null)
		{
			if (mCachedCallback.Target is MonoBehaviour owner && owner == null)
			{
				return false;
			}
			mCachedCallback();
			return true;
		}
		if (mTarget == null || string.IsNullOrEmpty(mMethodName))
		{
			return false;
		}
		MethodInfo method = FindMethod(mTarget.GetType(), mMethodName);
		if (method == null)
		{
			Debug.LogError("Could not find method '" + mMethodName + "' on " + mTarget.GetType());
			return false;
		}
		ParameterInfo[] ps = method.GetParameters();
		object[] args = new object[ps.Length];
		for (int i = 0; i < ps.Length; i++)
		{
			// Each parameter gets its type's default value (0, false or null) because this stub
			// cannot set arguments, whereas NGUI's EventDelegate fills them from its serialized
			// parameters list.
			args[i] = ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null;
		}
		try
		{
			method.Invoke(mTarget, args);
		}
		catch (TargetInvocationException e)
		{
			ExceptionDispatchInfo.Capture(e.InnerException).Throw();
		}
		return true;
	}

	private static MethodInfo FindMethod(Type type, string name)
	{
		MethodInfo best = null;
		for (Type t = type; t != null; t = t.BaseType)
		{
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (m.Name == name && !m.IsGenericMethodDefinition && (best == null || m.GetParameters().Length < best.GetParameters().Length))
				{
					best = m;
				}
			}
			if (best != null)
			{
				return best;
			}
		}
		return null;
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		if (obj is Callback callback)
		{
			if (callback.Equals(mCachedCallback))
			{
				return true;
			}
			MonoBehaviour mb = callback.Target as MonoBehaviour;
			return mb != null && mTarget == mb && mMethodName == callback.Method.Name;
		}
		if (obj is EventDelegate del)
		{
			return mTarget == del.mTarget && mMethodName == del.mMethodName && Equals(mCachedCallback, del.mCachedCallback);
		}
		return false;
	}

	public override int GetHashCode()
	{
		return mMethodName == null ? 0 : mMethodName.GetHashCode();
	}

	public override string ToString()
	{
		if (mTarget != null)
		{
			return mTarget.GetType() + "/" + mMethodName;
		}
		return mCachedCallback != null ? "[delegate]" : null;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
		{
			return;
		}
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del == null)
			{
				i++;
				continue;
			}
			try
			{
				del.Execute();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			if (i >= list.Count)
			{
				break;
			}
			if (list[i] != del)
			{
				continue;
			}
			if (del.oneShot)
			{
				list.RemoveAt(i);
				continue;
			}
			i++;
		}
	}

	public static bool IsValid(List<EventDelegate> list)
	{
		if (list != null)
		{
			foreach (EventDelegate del in list)
			{
				if (del != null && del.isValid)
				{
					return true;
				}
			}
		}
		return false;
	}

	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null)
		{
			return null;
		}
		EventDelegate del = new EventDelegate(callback);
		list.Clear();
		list.Add(del);
		return del;
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		return Add(list, callback, false);
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		if (list == null)
		{
			Debug.LogWarning("Attempting to add a callback to a list that's null");
			return null;
		}
		foreach (EventDelegate existing in list)
		{
			if (existing != null && existing.Equals(callback))
			{
				return existing;
			}
		}
		EventDelegate del = new EventDelegate(callback);
		del.oneShot = oneShot;
		list.Add(del);
		return del;
	}

	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		if (list != null)
		{
			for (int i = 0; i < list.Count; i++)
			{
				EventDelegate del = list[i];
				if (del != null && del.Equals(callback))
				{
					list.RemoveAt(i);
					return true;
				}
			}
		}
		return false;
	}
}
