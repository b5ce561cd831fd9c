// Stand-in for Unity's object model (Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour): part of the UnityEngine stand-in, no engine here. Objects live in
// EngineLoop's lists; the frame loop calls their messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public enum Space { World, Self }

	public partial class Object
	{
		private static int _nextId;

		private int _id = ++_nextId;

		private string _name = "";

		internal bool _destroyed;

		internal bool _keepOnLoad;

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName()
		{
			return _name;
		}

		internal virtual void SetName(string value)
		{
			_name = value;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : other == null && _destroyed;
		}

		public override int GetHashCode()
		{
			return _id;
		}

		internal static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o._destroyed;
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a);
			bool bn = IsNull(b);
			if (an || bn)
			{
				return an && bn;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		internal virtual Object CloneObject()
		{
			Object copy = (Object)MemberwiseClone();
			copy._id = ++_nextId;
			copy._destroyed = false;
			copy._keepOnLoad = false;
			copy._name = _name + "(Clone)";
			return copy;
		}

		internal virtual void DestroyNow()
		{
			_destroyed = true;
		}

		public static Object Instantiate(Object original)
		{
			if (IsNull(original))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			if (original is GameObject go)
			{
				return Cloner.CloneGameObject(go, null);
			}
			if (original is Component c)
			{
				GameObject clone = Cloner.CloneGameObject(c.gameObject, null);
				return Cloner.LastMap.TryGetValue(c, out Object mapped) ? mapped : null;
			}
			return original.CloneObject();
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Instantiate(original);
			Transform t = TransformOf(clone);
			if (t != null)
			{
				t.position = position;
				t.rotation = rotation;
			}
			return clone;
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Instantiate((Object)original, position, rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
		{
			Object clone = Instantiate(original, position, rotation);
			Transform t = TransformOf(clone);
			if (t != null)
			{
				t.SetParent(parent, true);
			}
			return clone;
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			return (T)Instantiate((Object)original, position, rotation, parent);
		}

		public static Object Instantiate(Object original, Transform parent)
		{
			return Instantiate(original, parent, false);
		}

		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
		{
			Object clone = Instantiate(original);
			Transform t = TransformOf(clone);
			if (t != null)
			{
				t.SetParent(parent, instantiateInWorldSpace);
			}
			return clone;
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Instantiate((Object)original, parent, false);
		}

		private static Transform TransformOf(Object o)
		{
			if (o is GameObject go)
			{
				return go.transform;
			}
			if (o is Component c)
			{
				return c.transform;
			}
			return null;
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj))
			{
				return;
			}
			EngineLoop.QueueDestroy(obj, Time.time + t);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			Transform t = TransformOf(target);
			if (t != null)
			{
				t.root.gameObject._keepOnLoad = true;
			}
			else if (!IsNull(target))
			{
				target._keepOnLoad = true;
			}
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type)
		{
			return FindObjectsOfType(type).FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in EngineLoop.Objects.ToArray())
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				if (type.IsInstanceOfType(go))
				{
					found.Add(go);
				}
				foreach (Component c in go._components)
				{
					if (type.IsInstanceOfType(c) && !(c is Behaviour b && !b.enabled))
					{
						found.Add(c);
					}
				}
			}
			return found.ToArray();
		}
	}

	public sealed partial class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();

		private bool _activeSelf = true;

		private string _tag = "Untagged";

		/// <summary>
		/// A plain field with no range check, so any int is stored; Unity's layer property accepts
		/// only 0 to 31 and logs an error for other values.
		/// </summary>
		public int layer;

		public Transform transform { get; }

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			base.name = name;
			transform = new Transform();
			transform._gameObject = this;
			_components.Add(transform);
			EngineLoop.Register(this);
		}

		public GameObject gameObject => this;

		public string tag
		{
			get { return _tag; }
			// Any string is stored as the tag in this stub, unlike Unity, which throws a
			// UnityException when the tag is not defined in the tag manager.
			set { _tag = value; }
		}

		public bool activeSelf => _activeSelf;

		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (_destroyed || !_activeSelf)
				{
					return false;
				}
				Transform parent = transform.parent;
				return parent == null || parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (_activeSelf == value || _destroyed)
			{
				return;
			}
			bool before = activeInHierarchy;
			_activeSelf = value;
			bool after = activeInHierarchy;
			if (before != after)
			{
				EngineLoop.HierarchyActivated(this, after);
			}
		}

		internal void SetActiveQuietly(bool value)
		{
			_activeSelf = value;
		}

		public bool CompareTag(string tag)
		{
			// An undefined tag just compares unequal and gives false here, whereas Unity logs an
			// error for a tag that is not defined.
			return _tag == tag;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in _components)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public T GetComponent<T>()
		{
			Component c = GetComponent(typeof(T));
			return c == null ? default(T) : (T)(object)c;
		}

		public Component[] GetComponents(Type type)
		{
			return _components.Where(type.IsInstanceOfType).ToArray();
		}

		public T[] GetComponents<T>()
		{
			return _components.Where(c => c is T).Cast<T>().ToArray();
		}

		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			return GetComponentsInChildren(type, includeInactive).FirstOrDefault();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			Component c = GetComponentInChildren(typeof(T), includeInactive);
			return c == null ? default(T) : (T)(object)c;
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			CollectInChildren(type, includeInactive, found);
			return found.ToArray();
		}

		private void CollectInChildren(Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !activeInHierarchy)
			{
				return;
			}
			found.AddRange(_components.Where(type.IsInstanceOfType));
			foreach (Transform child in transform._children.ToArray())
			{
				child.gameObject.CollectInChildren(type, includeInactive, found);
			}
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
		}

		public Component GetComponentInParent(Type type)
		{
			return GetComponentsInParent(type, false).FirstOrDefault();
		}

		public T GetComponentInParent<T>()
		{
			Component c = GetComponentInParent(typeof(T));
			return c == null ? default(T) : (T)(object)c;
		}

		public Component[] GetComponentsInParent(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			for (Transform t = transform; t != null; t = t.parent)
			{
				if (includeInactive || t.gameObject.activeInHierarchy)
				{
					found.AddRange(t.gameObject._components.Where(type.IsInstanceOfType));
				}
			}
			return found.ToArray();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c._gameObject = this;
			_components.Add(c);
			EngineLoop.ComponentAdded(c);
			return c;
		}

		internal void AddClonedComponent(Component c)
		{
			c._gameObject = this;
			_components.Add(c);
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in _components.ToArray())
			{
				if (c is MonoBehaviour mb && !c._destroyed)
				{
					received |= Messages.Send(mb, methodName, value);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public static GameObject Find(string name)
		{
			string[] path = name.Trim('/').Split('/');
			bool rootOnly = name.StartsWith("/");
			foreach (GameObject go in EngineLoop.Objects.ToArray())
			{
				if (go.name != path[0] || !go.activeInHierarchy || (rootOnly && go.transform.parent != null))
				{
					continue;
				}
				Transform found = path.Length == 1 ? go.transform : go.transform.Find(string.Join("/", path, 1, path.Length - 1));
				if (found != null && found.gameObject.activeInHierarchy)
				{
					return found.gameObject;
				}
			}
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindWithTag(tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// An undefined tag yields an empty array in this stub, unlike Unity, which throws a
			// UnityException for a tag that is not defined.
			return EngineLoop.Objects.Where(go => go.activeInHierarchy && go._tag == tag).ToArray();
		}

		internal override Object CloneObject()
		{
			throw new InvalidOperationException("GameObjects are cloned by Cloner");
		}

		internal override void DestroyNow()
		{
			if (_destroyed)
			{
				return;
			}
			if (activeInHierarchy)
			{
				EngineLoop.HierarchyActivated(this, false);
			}
			foreach (Transform child in transform._children.ToArray())
			{
				child.gameObject.DestroyNow();
			}
			foreach (Component c in _components.ToArray())
			{
				c.DestroyComponent(false);
			}
			transform.SetParent(null, false);
			_destroyed = true;
			EngineLoop.Unregister(this);
		}
	}

	public partial class Component : Object
	{
		internal GameObject _gameObject;

		public GameObject gameObject => _gameObject;

		public Transform transform => _gameObject == null ? null : _gameObject.transform;

		public string tag
		{
			get { return _gameObject.tag; }
			set { _gameObject.tag = value; }
		}

		internal override string GetName()
		{
			return _gameObject == null ? base.GetName() : _gameObject.name;
		}

		internal override void SetName(string value)
		{
			if (_gameObject == null)
			{
				base.SetName(value);
			}
			else
			{
				_gameObject.name = value;
			}
		}

		public bool CompareTag(string tag)
		{
			return _gameObject.CompareTag(tag);
		}

		public Component GetComponent(Type type) => _gameObject.GetComponent(type);

		public T GetComponent<T>() => _gameObject.GetComponent<T>();

		public T[] GetComponents<T>() => _gameObject.GetComponents<T>();

		public T GetComponentInChildren<T>() => _gameObject.GetComponentInChildren<T>();

		public T GetComponentInChildren<T>(bool includeInactive) => _gameObject.GetComponentInChildren<T>(includeInactive);

		public T[] GetComponentsInChildren<T>() => _gameObject.GetComponentsInChildren<T>();

		public T[] GetComponentsInChildren<T>(bool includeInactive) => _gameObject.GetComponentsInChildren<T>(includeInactive);

		public T GetComponentInParent<T>() => _gameObject.GetComponentInParent<T>();

		public void SendMessage(string methodName) => _gameObject.SendMessage(methodName);

		internal override Object CloneObject()
		{
			Component copy = (Component)base.CloneObject();
			copy._gameObject = null;
			return copy;
		}

		internal override void DestroyNow()
		{
			// Destroying a Transform is silently ignored in this stub, whereas Unity logs an error
			// saying the Transform cannot be destroyed and that Destroy should be called on the
			// GameObject instead.
			if (this is Transform)
			{
				return;
			}
			DestroyComponent(true);
		}

		internal virtual void DestroyComponent(bool detach)
		{
			if (_destroyed)
			{
				return;
			}
			EngineLoop.ComponentDestroyed(this);
			_destroyed = true;
			if (detach && _gameObject != null)
			{
				_gameObject._components.Remove(this);
			}
		}
	}

	public partial class Behaviour : Component
	{
		internal bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value)
				{
					return;
				}
				_enabled = value;
				EngineLoop.EnabledChanged(this);
			}
		}

		public bool isActiveAndEnabled => _enabled && _gameObject != null && _gameObject.activeInHierarchy;
	}

	public partial class MonoBehaviour : Behaviour
	{
		internal bool _awoken;

		internal bool _started;

		internal bool _onEnabled;

		public static void print(object message)
		{
			Debug.Log(message);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return EngineLoop.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo method = Messages.Find(GetType(), methodName, value == null ? 0 : 1);
			if (method == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator routine = (IEnumerator)method.Invoke(this, method.GetParameters().Length == 0 ? null : new object[] { value });
			return EngineLoop.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			EngineLoop.StopCoroutines(this, c => c.Routine == routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			EngineLoop.StopCoroutines(this, c => c == routine);
		}

	}

	public partial class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}

		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			Messages.Send(so, "Awake", null);
			Messages.Send(so, "OnEnable", null);
			return so;
		}
	}

	internal static partial class Messages
	{
		private static readonly Dictionary<(Type, string, int), MethodInfo> _cache = new Dictionary<(Type, string, int), MethodInfo>();

		public static MethodInfo Find(Type type, string name, int argCount)
		{
			var key = (type, name, argCount);
			if (_cache.TryGetValue(key, out MethodInfo found))
			{
				return found;
			}
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= argCount && (found == null || m.GetParameters().Length > found.GetParameters().Length))
					{
						found = m;
					}
				}
			}
			_cache[key] = found;
			return found;
		}

		public static bool Send(object target, string name, object arg)
		{
			MethodInfo m = Find(target.GetType(), name, 1);
			if (m == null)
			{
				return false;
			}
			Call(target, m, arg);
			return true;
		}

		public static void Call(object target, MethodInfo m, object arg)
		{
			object result;
			try
			{
				result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return;
			}
			if (result is IEnumerator routine && target is MonoBehaviour mb)
			{
				EngineLoop.StartCoroutine(mb, routine, m.Name);
			}
		}
	}
}
