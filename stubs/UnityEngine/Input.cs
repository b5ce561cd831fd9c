// Stand-in for Unity's Input: keys, mouse buttons and axes are what the host presses or sets
// (PressKey, SetKey, SetAxis, SetMousePosition), read frame by frame like Unity's.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{

	public static partial class Input
	{
		private static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>();

		private static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();

		private static readonly HashSet<KeyCode> _up = new HashSet<KeyCode>();

		private static readonly List<KeyCode> _pressQueue = new List<KeyCode>();

		private static readonly List<KeyCode> _releaseQueue = new List<KeyCode>();

		private static readonly List<KeyCode> _tapQueue = new List<KeyCode>();//pressed by PressKey: released the next frame

		private static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();

		private static string _typed = "";

		private static string _typedQueue = "";

		public static Vector3 mousePosition { get; private set; }

		public static void PressKey(KeyCode key)
		{
			_pressQueue.Add(key);
			_tapQueue.Add(key);
		}

		public static void SetKey(KeyCode key, bool held)
		{
			if (held)
			{
				_pressQueue.Add(key);
				_releaseQueue.Remove(key);
			}
			else
			{
				_releaseQueue.Add(key);
			}
		}

		public static void SetAxis(string axisName, float value)
		{
			_axes[axisName] = value;
		}

		internal static void Reset()
		{
			_held.Clear();
			_down.Clear();
			_up.Clear();
			_pressQueue.Clear();
			_releaseQueue.Clear();
			_tapQueue.Clear();
			_axes.Clear();
			_typed = _typedQueue = "";
			mousePosition = Vector3.zero;
		}

		private static readonly HashSet<KeyCode> _tapped = new HashSet<KeyCode>();

		internal static void BeginFrame()
		{
			_down.Clear();
			_up.Clear();
			foreach (KeyCode k in _tapped)
			{
				if (_held.Remove(k))
				{
					_up.Add(k);
				}
			}
			_tapped.Clear();
			foreach (KeyCode k in _releaseQueue)
			{
				if (_held.Remove(k))
				{
					_up.Add(k);
				}
			}
			_releaseQueue.Clear();
			foreach (KeyCode k in _pressQueue)
			{
				if (_held.Add(k))
				{
					_down.Add(k);
				}
			}
			_tapped.UnionWith(_tapQueue);
			_tapQueue.Clear();
			_pressQueue.Clear();
			_typed = _typedQueue;
			_typedQueue = "";
		}

		public static bool GetKey(KeyCode key) => _held.Contains(key);

		public static bool GetKeyDown(KeyCode key) => _down.Contains(key);

		public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);

		public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

		/// <summary>
		/// This gives the set value or a key-derived value at once (-1, 0 or 1 for Horizontal and
		/// Vertical), with no smoothing. Unity eases GetAxis toward that value by the axis
		/// sensitivity and gravity. An axis name that is neither set nor built in gives 0 here,
		/// while Unity throws ArgumentException for an axis not defined in its Input Manager.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			if (_axes.TryGetValue(axisName, out float v))
			{
				return v;
			}
			if (axisName == "Horizontal")
			{
				return (GetKey(KeyCode.D) || GetKey(KeyCode.RightArrow) ? 1f : 0f) - (GetKey(KeyCode.A) || GetKey(KeyCode.LeftArrow) ? 1f : 0f);
			}
			if (axisName == "Vertical")
			{
				return (GetKey(KeyCode.W) || GetKey(KeyCode.UpArrow) ? 1f : 0f) - (GetKey(KeyCode.S) || GetKey(KeyCode.DownArrow) ? 1f : 0f);
			}
			return 0f;
		}

		public static float GetAxisRaw(string axisName) => GetAxis(axisName);

		public static KeyCode KeyFromName(string name)
		{
			string n = name.Trim().ToLowerInvariant();
			switch (n)
			{
				case "": return KeyCode.None;
				case "space": return KeyCode.Space;
				case "return": case "enter": return KeyCode.Return;
				case "escape": return KeyCode.Escape;
				case "backspace": return KeyCode.Backspace;
				case "tab": return KeyCode.Tab;
				case "delete": return KeyCode.Delete;
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "left": return KeyCode.LeftArrow;
				case "right": return KeyCode.RightArrow;
				case "left shift": return KeyCode.LeftShift;
				case "right shift": return KeyCode.RightShift;
				case "left ctrl": return KeyCode.LeftControl;
				case "right ctrl": return KeyCode.RightControl;
				case "left alt": return KeyCode.LeftAlt;
				case "right alt": return KeyCode.RightAlt;
				case "page up": return KeyCode.PageUp;
				case "page down": return KeyCode.PageDown;
				case "[enter]": return KeyCode.KeypadEnter;
			}
			if (n.Length == 1 && n[0] >= 'a' && n[0] <= 'z')
			{
				return KeyCode.A + (n[0] - 'a');
			}
			if (n.Length == 1 && n[0] >= '0' && n[0] <= '9')
			{
				return KeyCode.Alpha0 + (n[0] - '0');
			}
			if (n.Length == 3 && n[0] == '[' && n[2] == ']' && char.IsDigit(n[1]))
			{
				return KeyCode.Keypad0 + (n[1] - '0');
			}
			if (n.StartsWith("mouse ") && int.TryParse(n.Substring(6), out int m))
			{
				return KeyCode.Mouse0 + m;
			}
			if (n.StartsWith("joystick button ") && int.TryParse(n.Substring(16), out int b))
			{
				return KeyCode.JoystickButton0 + b;
			}
			if (Enum.TryParse(name.Replace(" ", ""), true, out KeyCode k))
			{
				return k;
			}
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}
	}
}
