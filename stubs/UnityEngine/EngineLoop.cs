// Stand-in for Unity's player loop: the frame loop that calls Awake/OnEnable/Start/FixedUpdate/
// Update/LateUpdate, runs coroutines, destroys objects and loads scenes.
// EngineLoop is the stand-in's own public entry for the host (player/ and tests/).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static partial class EngineLoop
	{
		public static float FrameStep = 0.02f;//seconds of game time per frame (before Time.timeScale)

		public static bool QuitRequested;

		public static readonly List<Exception> Exceptions = new List<Exception>();

		internal static readonly List<GameObject> Objects = new List<GameObject>();

		private static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();

		private static readonly List<Coroutine> _coroutines = new List<Coroutine>();

		private static readonly List<(Object obj, float time)> _destroyQueue = new List<(Object, float)>();

		private static readonly List<(string scene, bool additive)> _pendingScenes = new List<(string, bool)>();

		public static void Reset()
		{
			foreach (GameObject go in Objects.ToArray())
			{
				if (go.transform.parent == null)
				{
					go.DestroyNow();
				}
			}
			Objects.Clear();
			_behaviours.Clear();
			_coroutines.Clear();
			_destroyQueue.Clear();
			_pendingScenes.Clear();
			QuitRequested = false;
			Exceptions.Clear();
			Time.Reset();
			Input.Reset();
			SceneManagement.SceneManager.Reset();
		}

		public static void Run(int frames)
		{
			for (int i = 0; i < frames && !QuitRequested; i++)
			{
				Step();
			}
		}

		public static void RunFor(float seconds)
		{
			float end = Time.time + seconds;
			while (Time.time < end && !QuitRequested)
			{
				Step();
			}
		}

		public static bool RunUntil(Func<bool> condition, int maxFrames = 100000)
		{
			for (int i = 0; i < maxFrames && !QuitRequested; i++)
			{
				if (condition())
				{
					return true;
				}
				Step();
			}
			return condition();
		}

		public static void Step()
		{
			Time.Advance(FrameStep);
			Input.BeginFrame();
			MonoBehaviour[] list = _behaviours.ToArray();
			foreach (MonoBehaviour mb in list)
			{
				if (Live(mb) && mb._awoken && !mb._started && mb.isActiveAndEnabled)
				{
					mb._started = true;
					Call(mb, "Start");
				}
			}
			while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 0.0001f)
			{
				Time.StepFixed();
				CallAll(list, "FixedUpdate");
			}
			CallAll(list, "Update");
			Resume(UpdateReady);
			CallAll(list, "LateUpdate");
			Resume(c => c.Waiting is WaitForEndOfFrame);
			RunDestroys();
			foreach (var (scene, additive) in _pendingScenes.ToArray())
			{
				_pendingScenes.RemoveAt(0);
				LoadSceneNow(scene, additive);
			}
		}

		private static bool Live(MonoBehaviour mb)
		{
			return !mb._destroyed && mb._gameObject != null && !mb._gameObject._destroyed;
		}

		private static void CallAll(MonoBehaviour[] list, string message)
		{
			foreach (MonoBehaviour mb in list)
			{
				if (Live(mb) && mb._started && mb.isActiveAndEnabled)
				{
					Call(mb, message);
				}
			}
		}

		internal static void Call(MonoBehaviour mb, string message)
		{
			MethodInfo m = Messages.Find(mb.GetType(), message, 0);
			if (m != null && (message == "Start" || m.ReturnType != typeof(IEnumerator)))//Of these messages Unity runs only Start as a coroutine
			{
				Messages.Call(mb, m, null);
			}
		}

		internal static void Register(GameObject go)
		{
			Objects.Add(go);
		}

		internal static void Unregister(GameObject go)
		{
			Objects.Remove(go);
		}

		internal static void ComponentAdded(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				_behaviours.Add(mb);
				if (c.gameObject.activeInHierarchy)
				{
					Activate(mb);
				}
			}
		}

		internal static void Instantiated(GameObject clone)
		{
			foreach (MonoBehaviour mb in clone.GetComponentsInChildren<MonoBehaviour>(true))
			{
				_behaviours.Add(mb);
			}
			if (clone.activeInHierarchy)
			{
				HierarchyActivated(clone, true);
			}
		}

		private static void Activate(MonoBehaviour mb)
		{
			if (!mb._awoken)
			{
				mb._awoken = true;
				Call(mb, "Awake");
			}
			if (mb._enabled && !mb._onEnabled && Live(mb) && mb._gameObject.activeInHierarchy)
			{
				mb._onEnabled = true;
				Call(mb, "OnEnable");
			}
		}

		private static void Deactivate(MonoBehaviour mb)
		{
			if (mb._onEnabled)
			{
				mb._onEnabled = false;
				Call(mb, "OnDisable");
			}
		}

		internal static void HierarchyActivated(GameObject go, bool active)
		{
			foreach (Component c in go._components.ToArray())
			{
				if (c is MonoBehaviour mb && !mb._destroyed)
				{
					if (active)
					{
						Activate(mb);
					}
					else
					{
						Deactivate(mb);
						StopCoroutines(mb, x => true);
					}
				}
			}
			foreach (Transform child in go.transform._children.ToArray())
			{
				if (child.gameObject.activeSelf)
				{
					HierarchyActivated(child.gameObject, active);
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b is MonoBehaviour mb && Live(mb) && mb._gameObject.activeInHierarchy)
			{
				if (mb._enabled)
				{
					Activate(mb);
				}
				else
				{
					Deactivate(mb);
				}
			}
		}

		internal static void ComponentDestroyed(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				Deactivate(mb);
				if (mb._awoken)
				{
					Call(mb, "OnDestroy");
				}
				StopCoroutines(mb, x => true);
				_behaviours.Remove(mb);
			}
		}

		internal static void QueueDestroy(Object obj, float time)
		{
			_destroyQueue.Add((obj, time));
		}

		private static void RunDestroys()
		{
			foreach (var item in _destroyQueue.ToArray())
			{
				if (item.time <= Time.time + 0.0001f)
				{
					_destroyQueue.Remove(item);
					if (!Object.IsNull(item.obj))
					{
						item.obj.DestroyNow();
					}
				}
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
			{
				return null;
			}
			if (!Live(owner) || !owner._gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { Owner = owner, Routine = routine, MethodName = methodName };
			_coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in _coroutines.ToArray())
			{
				if (c.Owner == (object)owner && which(c))
				{
					c.Stopped = true;
					_coroutines.Remove(c);
				}
			}
		}

		private static void Advance(Coroutine c)
		{
			while (true)
			{
				bool more;
				try
				{
					more = c.Routine.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					more = false;
				}
				if (!more || c.Stopped)
				{
					c.Done = true;
					_coroutines.Remove(c);
					return;
				}
				object y = c.Routine.Current;
				c.YieldFrame = Time.frameCount;
				if (y is IEnumerator nested)
				{
					Coroutine child = StartCoroutine(c.Owner, nested, null);
					if (child == null || child.Done)
					{
						continue;
					}
					y = child;
				}
				c.Waiting = y;
				if (y is WaitForSeconds w)
				{
					c.WaitUntilTime = Time.time + w.Seconds;
				}
				return;
			}
		}

		private static bool UpdateReady(Coroutine c)
		{
			switch (c.Waiting)
			{
				case WaitForEndOfFrame _:
					return false;
				case WaitForSeconds _:
					return Time.time + 0.0001f >= c.WaitUntilTime;
				case CustomYieldInstruction custom:
					return !custom.keepWaiting;
				case Coroutine child:
					return child.Done || child.Stopped;
				case AsyncOperation op:
					return op.isDone;
				default:
					return c.YieldFrame < Time.frameCount;
			}
		}

		private static void Resume(Func<Coroutine, bool> ready)
		{
			foreach (Coroutine c in _coroutines.ToArray())
			{
				if (!c.Done && !c.Stopped && Live(c.Owner) && ready(c))
				{
					Advance(c);
				}
			}
		}

		internal static void RequestScene(string scene, bool additive = false)
		{
			_pendingScenes.Add((scene, additive));
		}

		private static void LoadSceneNow(string scene, bool additive)
		{
			if (additive)
			{
				SceneManagement.SceneManager.Loaded(scene, SceneManagement.LoadSceneMode.Additive);
				return;
			}
			foreach (GameObject go in Objects.ToArray())
			{
				if (go.transform.parent == null && !go._keepOnLoad && !go._destroyed)
				{
					go.DestroyNow();
				}
			}
			_destroyQueue.Clear();
			Time.SceneLoaded();
			SceneManagement.SceneManager.Loaded(scene, SceneManagement.LoadSceneMode.Single);
		}
	}

	public partial class YieldInstruction
	{
	}

	public sealed partial class Coroutine : YieldInstruction
	{
		internal MonoBehaviour Owner;

		internal IEnumerator Routine;

		internal string MethodName;

		internal object Waiting;

		internal float WaitUntilTime;

		internal int YieldFrame;

		internal bool Done;

		internal bool Stopped;
	}

	public sealed partial class WaitForSeconds : YieldInstruction
	{
		internal float Seconds;

		public WaitForSeconds(float seconds)
		{
			Seconds = seconds;
		}
	}

	public sealed partial class WaitForEndOfFrame : YieldInstruction
	{
	}

	public abstract partial class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current => null;

		public bool MoveNext()
		{
			return keepWaiting;
		}

		public virtual void Reset()
		{
		}
	}

	public partial class WaitForSecondsRealtime : CustomYieldInstruction
	{
		private float _until = -1f;

		public float waitTime { get; set; }

		public WaitForSecondsRealtime(float time)
		{
			waitTime = time;
		}

		public override bool keepWaiting
		{
			get
			{
				if (_until < 0f)
				{
					_until = Time.realtimeSinceStartup + waitTime;
				}
				return Time.realtimeSinceStartup + 0.0001f < _until;
			}
		}
	}

	public partial class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }

		/// <summary>
		/// Nothing in this stub reads priority. In Unity it orders pending asynchronous loads.
		/// </summary>
		public int priority;

		internal void Complete()
		{
			isDone = true;
		}
	}

	public static partial class Time
	{
		public static float time { get; private set; }

		public static float deltaTime { get; private set; }

		public static float unscaledTime { get; private set; }

		public static float unscaledDeltaTime { get; private set; }

		public static float fixedTime { get; private set; }

		public static float fixedDeltaTime = 0.02f;

		public static float timeScale = 1f;

		public static int frameCount { get; private set; }

		public static float realtimeSinceStartup { get; private set; }

		private static float _levelLoadTime;

		internal static void Advance(float step)
		{
			frameCount++;
			unscaledDeltaTime = step;
			unscaledTime += step;
			// In this stub real time advances by the same fixed frame step as game time, only
			// without timeScale, while Unity reads realtimeSinceStartup from the wall clock.
			// WaitForSecondsRealtime, which reads it, therefore counts simulated frames here.
			realtimeSinceStartup += step;
			deltaTime = step * timeScale;
			time += deltaTime;
		}

		internal static void StepFixed()
		{
			fixedTime += fixedDeltaTime;
		}

		internal static void SceneLoaded()
		{
			_levelLoadTime = time;
		}

		internal static void Reset()
		{
			time = deltaTime = unscaledTime = unscaledDeltaTime = fixedTime = realtimeSinceStartup = _levelLoadTime = 0f;
			frameCount = 0;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}

	public partial class UnityException : Exception
	{
		public UnityException(string message) : base(message)
		{
		}
	}

	public static partial class Debug
	{
		public static System.IO.TextWriter Writer;//where Debug.Log lines go; null keeps them quiet

		/// <summary>
		/// This is always false in this stub, while Unity reports true in the Editor and in
		/// development builds.
		/// </summary>
		public static bool isDebugBuild => false;

		public static void Log(object message)
		{
			Writer?.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Writer?.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Writer?.WriteLine("Error: " + message);
		}

		public static void LogException(Exception exception)
		{
			EngineLoop.Exceptions.Add(exception);
			Console.Error.WriteLine(exception);
		}

		/// <summary>
		/// This and DrawRay below have empty bodies here, so nothing is drawn, while Unity draws
		/// the line or ray in the Scene view for the given duration.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f, bool depthTest = true)
		{
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f, bool depthTest = true)
		{
		}

	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed partial class SerializeField : Attribute
	{
	}

	public sealed partial class HeaderAttribute : Attribute
	{
		/// <summary>
		/// The header text is dropped here, while Unity keeps it on the attribute so that the
		/// Inspector can show it above the field.
		/// </summary>
		public HeaderAttribute(string header)
		{
		}
	}

	public sealed partial class SpaceAttribute : Attribute
	{
		public SpaceAttribute()
		{
		}

		public SpaceAttribute(float height)
		{
		}
	}

	public sealed partial class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}

	public sealed partial class MultilineAttribute : Attribute
	{
		public MultilineAttribute()
		{
		}

		public MultilineAttribute(int lines)
		{
		}
	}

	public sealed partial class ContextMenu : Attribute
	{
		public ContextMenu(string itemName)
		{
		}
	}

}
