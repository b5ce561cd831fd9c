// Stand-in for cInput (key-binding asset): each action has a primary and a secondary input (a Unity
// KeyCode name such as "A", "LeftArrow", "Mouse0", "Joystick1Button4", or a joystick axis half such
// as "Joy1 Axis 1-") read from the UnityEngine.Input stand-in; axes are made of one or two actions and
// read -1..1 without smoothing; ChangeKey waits for the next key pressed (a hidden object checks each
// frame) and rebinds; ResetInputs restores the defaults given by the first SetKey of each action (a
// later SetKey of a defined action keeps the current binding).
// Bindings are kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class cInput
{
	private const float AxisPressed = 0.5f;//an axis half counts as a pressed key from this value on

	private const string Waiting = "...";

	private sealed class Binding
	{
		public string[] Defaults = new string[2];

		public string[] Inputs = new string[2];

		public BoundInput[] Parsed = new BoundInput[2];
	}

	private struct BoundInput
	{
		public KeyCode Key;

		public string Axis;//Unity input axis name for "JoyN Axis M+/-", else null

		public float Sign;
	}

	private sealed class AxisDef
	{
		public string Negative;

		public string Positive;

		public float Sensitivity;

		public float Gravity;
	}

	private static readonly Dictionary<string, Binding> _bindings = new Dictionary<string, Binding>();

	private static readonly Dictionary<string, AxisDef> _axes = new Dictionary<string, AxisDef>();

	private static readonly Dictionary<string, (int frame, bool held)[]> _axisSamples = new Dictionary<string, (int, bool)[]>();//last two end-of-frame samples per axis half

	private static string _scanAction;

	private static int _scanSlot;

	private static int _scanFrame;

	private static cInputRunner _runner;

	public static bool allowDuplicates;

	public static event Action OnKeyChanged;

	public static void Init()
	{
		if (_runner == null)
		{
			GameObject go = new GameObject("cInput");
			UnityEngine.Object.DontDestroyOnLoad(go);
			_runner = go.AddComponent<cInputRunner>();
		}
	}

	public static void SetKey(string action, string primary)
	{
		SetKey(action, primary, "");
	}

	public static void SetKey(string action, string primary, string secondary)
	{
		Init();
		if (_bindings.ContainsKey(action))
		{
			return;//defined already: the player's current binding stays
		}
		Binding b = new Binding();
		b.Defaults[0] = Normalise(primary);
		b.Defaults[1] = Normalise(secondary);
		_bindings[action] = b;
		Assign(b, 0, b.Defaults[0]);
		Assign(b, 1, b.Defaults[1]);
	}

	public static void SetAxis(string axis, string action, float sensitivity, float gravity)
	{
		SetAxis(axis, null, action, sensitivity, gravity);
	}

	public static void SetAxis(string axis, string negativeAction, string positiveAction, float sensitivity, float gravity)
	{
		Init();
		// Sensitivity and Gravity are stored here but nothing reads them, so an axis jumps
		// straight to the held value; cInput uses them to ramp the value up and back toward zero.
		_axes[axis] = new AxisDef { Negative = negativeAction, Positive = positiveAction, Sensitivity = sensitivity, Gravity = gravity };
	}

	public static bool GetKey(string action)
	{
		return Read(action, false);
	}

	public static bool GetKeyDown(string action)
	{
		return Read(action, true);
	}

	public static bool GetButton(string action)
	{
		return Read(action, false);
	}

	public static bool GetButtonDown(string action)
	{
		return Read(action, true);
	}

	public static float GetAxis(string axis)
	{
		if (!_axes.TryGetValue(axis, out AxisDef def))
		{
			Debug.LogError("cInput: couldn't find an axis named " + axis + ". Define it with SetAxis() first.");
			return 0f;
		}
		float value = ActionValue(def.Positive) - (def.Negative == null ? 0f : ActionValue(def.Negative));
		return Mathf.Clamp(value, -1f, 1f);
	}

	public static string GetText(string action)
	{
		return GetText(action, 1);
	}

	public static string GetText(string action, int input)
	{
		if (input == 0)
		{
			return action;
		}
		if (!_bindings.TryGetValue(action, out Binding b) || input < 1 || input > 2)
		{
			Debug.LogError("cInput: couldn't find a key named " + action + " (input " + input + ").");
			return "";
		}
		if (_scanAction == action && _scanSlot == input - 1)
		{
			return Waiting;
		}
		return b.Inputs[input - 1];
	}

	public static void ChangeKey(string action)
	{
		ChangeKey(action, 1);
	}

	public static void ChangeKey(string action, int input)
	{
		if (!_bindings.ContainsKey(action) || input < 1 || input > 2)
		{
			Debug.LogError("cInput: can't change " + action + " (input " + input + "): define it with SetKey() first.");
			return;
		}
		Init();
		_scanAction = action;
		_scanSlot = input - 1;
		_scanFrame = Time.frameCount;
	}

	public static void ResetInputs()
	{
		_scanAction = null;
		foreach (Binding b in _bindings.Values)
		{
			Assign(b, 0, b.Defaults[0]);
			Assign(b, 1, b.Defaults[1]);
		}
	}

	private static string Normalise(string input)
	{
		return string.IsNullOrEmpty(input) ? "None" : input;
	}

	private static void Assign(Binding b, int slot, string input)
	{
		b.Inputs[slot] = input;
		b.Parsed[slot] = Parse(input);
	}

	private static BoundInput Parse(string input)
	{
		BoundInput parsed = new BoundInput();
		string name = input.Trim();
		if (name == "None")
		{
			return parsed;
		}
		if (name.StartsWith("Joy") && name.Contains(" Axis ") && (name.EndsWith("+") || name.EndsWith("-")))
		{
			parsed.Axis = name.Substring(0, name.Length - 1);
			parsed.Sign = name.EndsWith("+") ? 1f : -1f;
			return parsed;
		}
		if (Enum.TryParse(name, out KeyCode key) && Enum.IsDefined(typeof(KeyCode), key))
		{
			parsed.Key = key;
			return parsed;
		}
		try
		{
			parsed.Key = Input.KeyFromName(name);
		}
		catch (ArgumentException)
		{
			Debug.LogError("cInput: unknown input name " + input);
		}
		return parsed;
	}

	private static float AxisHalf(BoundInput input)
	{
		return Mathf.Max(0f, Input.GetAxisRaw(input.Axis) * input.Sign);
	}

	private static string AxisKey(BoundInput input)
	{
		return input.Axis + (input.Sign > 0f ? "+" : "-");
	}

	private static bool Held(BoundInput input)
	{
		if (input.Axis != null)
		{
			return AxisHalf(input) >= AxisPressed;
		}
		return input.Key != KeyCode.None && Input.GetKey(input.Key);
	}

	private static bool Down(BoundInput input)
	{
		if (input.Axis != null)
		{
			bool before = false;
			if (_axisSamples.TryGetValue(AxisKey(input), out (int frame, bool held)[] samples))
			{
				before = samples[0].frame < Time.frameCount ? samples[0].held : samples[1].held;
			}
			return Held(input) && !before;
		}
		return input.Key != KeyCode.None && Input.GetKeyDown(input.Key);
	}

	private static bool Read(string action, bool down)
	{
		if (!_bindings.TryGetValue(action, out Binding b))
		{
			Debug.LogError("cInput: couldn't find a key named " + action + ". Define it with SetKey() first.");
			return false;
		}
		for (int i = 0; i < 2; i++)
		{
			if (down ? Down(b.Parsed[i]) : Held(b.Parsed[i]))
			{
				return true;
			}
		}
		return false;
	}

	private static float ActionValue(string action)
	{
		if (!_bindings.TryGetValue(action, out Binding b))
		{
			Debug.LogError("cInput: couldn't find a key named " + action + ". Define it with SetKey() first.");
			return 0f;
		}
		float value = 0f;
		foreach (BoundInput input in b.Parsed)
		{
			float v = input.Axis != null ? AxisHalf(input) : (input.Key != KeyCode.None && Input.GetKey(input.Key) ? 1f : 0f);
			value = Mathf.Max(value, v);
		}
		return value;
	}

	// Called each frame by the hidden cInput object: takes the key a ChangeKey call waits for.
	internal static void Scan()
	{
		if (_scanAction == null || Time.frameCount <= _scanFrame)
		{
			return;
		}
		string found = null;
		foreach (KeyCode key in Enum.GetValues(typeof(KeyCode)))
		{
			if (key != KeyCode.None && Input.GetKeyDown(key))
			{
				found = key.ToString();
				break;
			}
		}
		for (int joy = 1; joy <= 4 && found == null; joy++)
		{
			for (int axis = 1; axis <= 10 && found == null; axis++)
			{
				float v = Input.GetAxisRaw("Joy" + joy + " Axis " + axis);
				if (Mathf.Abs(v) >= AxisPressed)
				{
					found = "Joy" + joy + " Axis " + axis + (v > 0f ? "+" : "-");
				}
			}
		}
		if (found == null)
		{
			return;
		}
		Binding target = _bindings[_scanAction];
		int slot = _scanSlot;
		_scanAction = null;
		if (!allowDuplicates)
		{
			foreach (Binding b in _bindings.Values)
			{
				for (int i = 0; i < 2; i++)
				{
					if (b.Inputs[i] == found && (b != target || i != slot))
					{
						Assign(b, i, "None");
					}
				}
			}
		}
		Assign(target, slot, found);
		OnKeyChanged?.Invoke();
	}

	// Called at the end of each frame: remembers which axis halves were held, for GetKeyDown.
	internal static void EndFrame()
	{
		foreach (Binding b in _bindings.Values)
		{
			foreach (BoundInput input in b.Parsed)
			{
				if (input.Axis == null)
				{
					continue;
				}
				string key = AxisKey(input);
				if (!_axisSamples.TryGetValue(key, out (int frame, bool held)[] samples))
				{
					samples = new (int, bool)[2];
					_axisSamples[key] = samples;
				}
				if (samples[0].frame != Time.frameCount)
				{
					samples[1] = samples[0];
					samples[0] = (Time.frameCount, Held(input));
				}
			}
		}
	}
}

internal sealed class cInputRunner : MonoBehaviour
{
	private void Update()
	{
		cInput.Scan();
	}

	private void LateUpdate()
	{
		cInput.EndFrame();
	}
}
