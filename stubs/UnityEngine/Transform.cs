// Stand-in for Unity's Transform (hierarchy and real position/rotation/scale maths) and for the
// deep copy that Object.Instantiate makes: part of the UnityEngine stand-in, no engine here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public partial class Transform : Component, IEnumerable
	{
		internal Transform _parent;

		internal readonly List<Transform> _children = new List<Transform>();

		private Vector3 _localPosition = Vector3.zero;

		private Quaternion _localRotation = Quaternion.identity;

		private Vector3 _localScale = Vector3.one;

		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value, true); }
		}

		public Transform root => _parent == null ? this : _parent.root;

		public int childCount => _children.Count;

		public Vector3 localPosition
		{
			get { return _localPosition; }
			set { _localPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return _localRotation; }
			set { _localRotation = value; }
		}

		public Vector3 localScale
		{
			get { return _localScale; }
			set { _localScale = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return _localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 position
		{
			get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale => _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale);

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
			set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, _parent) || ReferenceEquals(p, this))
			{
				return;
			}
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			bool wasActive = gameObject != null && gameObject.activeInHierarchy;
			if (_parent != null)
			{
				_parent._children.Remove(this);
			}
			_parent = p;
			if (p != null)
			{
				p._children.Add(this);
			}
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = _parent == null ? Vector3.one : _parent.lossyScale;
				localScale = new Vector3(ps.x == 0f ? scale.x : scale.x / ps.x, ps.y == 0f ? scale.y : scale.y / ps.y, ps.z == 0f ? scale.z : scale.z / ps.z);
			}
			if (gameObject != null && !gameObject._destroyed && wasActive != gameObject.activeInHierarchy)
			{
				EngineLoop.HierarchyActivated(gameObject, !wasActive);
			}
		}

		public Transform GetChild(int index)
		{
			if (index < 0 || index >= _children.Count)
			{
				throw new UnityException("Transform child out of bounds");
			}
			return _children[index];
		}

		public Transform Find(string n)
		{
			Transform current = this;
			foreach (string part in n.Split('/'))
			{
				current = current._children.FirstOrDefault(c => c.name == part);
				if (current == null)
				{
					return null;
				}
			}
			return current;
		}

		public Transform FindChild(string n)
		{
			return Find(n);
		}

		public bool IsChildOf(Transform p)
		{
			for (Transform t = this; t != null; t = t._parent)
			{
				if (t == p)
				{
					return true;
				}
			}
			return false;
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = _localPosition + _localRotation * Vector3.Scale(_localScale, p);
			return _parent == null ? local : _parent.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 inParent = _parent == null ? p : _parent.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(_localRotation) * (inParent - _localPosition);
			return new Vector3(Div(v.x, _localScale.x), Div(v.y, _localScale.y), Div(v.z, _localScale.z));
		}

		private static float Div(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}

		public Vector3 TransformDirection(Vector3 d) => rotation * d;

		public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.World ? translation : TransformDirection(translation);
		}

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self)
			{
				localRotation = _localRotation * q;
			}
			else
			{
				rotation = q * rotation;
			}
		}

		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			if (relativeTo == Space.Self)
			{
				localRotation = _localRotation * Quaternion.AngleAxis(angle, axis);
			}
			else
			{
				rotation = Quaternion.AngleAxis(angle, axis) * rotation;
			}
		}

		/// <summary>
		/// The children are copied to a list first, so reparenting or destroying them during a
		/// foreach still visits every one; Unity's enumerator walks by child index, where that
		/// skips some.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return _children.ToList().GetEnumerator();
		}
	}

	public partial class RectTransform : Transform
	{
	}

	internal static partial class Cloner
	{
		public static Dictionary<Object, Object> LastMap = new Dictionary<Object, Object>();

		public static GameObject CloneGameObject(GameObject original, Transform parent)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<(Component, Component)> pairs = new List<(Component, Component)>();
			GameObject clone = CopyTree(original, map, pairs, true);
			foreach ((Component from, Component to) in pairs)
			{
				CopyFields(from, to, map);
			}
			LastMap = map;
			if (parent != null)
			{
				clone.transform.SetParent(parent, false);
			}
			EngineLoop.Instantiated(clone);
			return clone;
		}

		private static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map, List<(Component, Component)> pairs, bool top)
		{
			GameObject clone = new GameObject(top ? original.name + "(Clone)" : original.name);
			clone.SetActiveQuietly(original.activeSelf);
			clone.tag = original.tag;
			clone.layer = original.layer;
			Transform t = clone.transform;
			t.localPosition = original.transform.localPosition;
			t.localRotation = original.transform.localRotation;
			t.localScale = original.transform.localScale;
			map[original] = clone;
			map[original.transform] = t;
			foreach (Component c in original._components)
			{
				if (c is Transform || c._destroyed)
				{
					continue;
				}
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				if (c is Behaviour b)
				{
					((Behaviour)copy)._enabled = b._enabled;
				}
				clone.AddClonedComponent(copy);
				map[c] = copy;
				pairs.Add((c, copy));
			}
			foreach (Transform child in original.transform._children)
			{
				GameObject childClone = CopyTree(child.gameObject, map, pairs, false);
				childClone.transform._parent = t;
				t._children.Add(childClone.transform);
			}
			return clone;
		}

		private static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral)
					{
						continue;
					}
					// Unity copies the state of its own components natively; here every writable,
					// serialisable instance field declared in the stub's own assembly is copied,
					// even private ones without SerializeField.
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), true) || t.Assembly == typeof(Object).Assembly)
					{
						yield return f;
					}
				}
			}
		}

		private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in SerializedFields(from.GetType()))
			{
				if (f.DeclaringType == typeof(Component) || f.DeclaringType == typeof(Behaviour) || f.DeclaringType == typeof(MonoBehaviour))
				{
					continue;
				}
				object value = f.GetValue(from);
				if (TryCopyValue(value, f.FieldType, map, out object copy))
				{
					f.SetValue(to, copy);
				}
			}
		}

		private static bool TryCopyValue(object value, Type type, Dictionary<Object, Object> map, out object copy)
		{
			copy = value;
			if (value == null)
			{
				return !type.IsValueType;
			}
			if (value is Object o)
			{
				copy = map.TryGetValue(o, out Object mapped) ? mapped : o;
				return true;
			}
			Type vt = value.GetType();
			if (vt.IsPrimitive || vt.IsEnum || value is string || vt.IsValueType && vt.Namespace == "UnityEngine")
			{
				return true;
			}
			if (value is Array array)
			{
				Array arr = Array.CreateInstance(vt.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					if (TryCopyValue(array.GetValue(i), vt.GetElementType(), map, out object item))
					{
						arr.SetValue(item, i);
					}
				}
				copy = arr;
				return true;
			}
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(vt);
				Type et = vt.GetGenericArguments()[0];
				foreach (object item in (IList)value)
				{
					TryCopyValue(item, et, map, out object itemCopy);
					list.Add(itemCopy);
				}
				copy = list;
				return true;
			}
			if (vt.IsValueType)
			{
				return true;
			}
			if (vt.IsDefined(typeof(SerializableAttribute), false) && vt.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(vt) && vt.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
			{
				object nested = Activator.CreateInstance(vt, true);
				CopyFields(value, nested, map);
				copy = nested;
				return true;
			}
			return false;
		}
	}
}
