// Stand-in for Unity's Application, Screen, PlayerPrefs, SceneManager, Resources, AssetBundle and
// JsonUtility: part of the UnityEngine stand-in, no engine here. Files live under one root folder,
// $UNITY_STANDIN_ROOT (default: BreakArtsII in the system temp folder). Resources holds what the
// host registers (Resources.Register); the game's own bundle files are not here, so none loads from
// a file, and a bundle holds the assets the host adds to it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{

	public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hungarian = 18 }

	public static partial class Application
	{
		public static SystemLanguage systemLanguage = SystemLanguage.English;//the host may set the machine's language

		public static string Root
		{
			get
			{
				string root = Environment.GetEnvironmentVariable("UNITY_STANDIN_ROOT");
				return string.IsNullOrEmpty(root) ? Path.Combine(Path.GetTempPath(), "BreakArtsII") : root;
			}
		}

		public static string persistentDataPath => Folder("persistent");

		public static string dataPath => Folder("BreakArtsII_Data");

		public static string streamingAssetsPath => Folder("BreakArtsII_Data/StreamingAssets");

		private static string Folder(string sub)
		{
			string path = Path.Combine(Root, sub).Replace('\\', '/');
			Directory.CreateDirectory(path);
			return path;
		}

		/// <summary>
		/// Always false in this stub, while Unity gives true when the game runs inside the editor.
		/// </summary>
		public static bool isEditor => false;

		public static string unityVersion => "2017.4.0f1";

		public static string loadedLevelName => SceneManagement.SceneManager.GetActiveScene().name;

		public static void Quit()
		{
			EngineLoop.QuitRequested = true;
		}

		public static void OpenURL(string url)//no browser here
		{
		}

		public static void LoadLevel(string name)
		{
			SceneManagement.SceneManager.LoadScene(name);
		}

		public static void CaptureScreenshot(string filename)
		{
			CaptureScreenshot(filename, 1);
		}

		/// <summary>
		/// Writes a PNG of all-zero RGBA pixels at once, sized Screen.width and Screen.height times
		/// superSize (raised to at least 1), where Unity captures the rendered frame; for example,
		/// 1920 by 1080 with superSize 2 gives a 3840 by 2160 image.
		/// </summary>
		public static void CaptureScreenshot(string filename, int superSize)
		{
			int size = Math.Max(1, superSize);
			string path = Path.IsPathRooted(filename) ? filename : Path.Combine(Directory.GetCurrentDirectory(), filename);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, Png.Blank(Screen.width * size, Screen.height * size));
		}
	}

	public partial struct Resolution
	{
		public int width;

		public int height;

		public int refreshRate;

		public override string ToString()
		{
			return width + " x " + height + " @ " + refreshRate + "Hz";
		}
	}

	public static partial class Screen
	{
		public static int width = 1920;

		public static int height = 1080;

		public static bool fullScreen;

		public static Resolution currentResolution = new Resolution { width = 1920, height = 1080, refreshRate = 60 };

		public static void SetResolution(int w, int h, bool fullscreen)
		{
			width = w;
			height = h;
			fullScreen = fullscreen;
		}

	}

	internal static partial class Png
	{
		public static byte[] Blank(int width, int height)
		{
			return Encode(width, height, new byte[width * height * 4]);
		}

		public static byte[] Encode(int width, int height, byte[] rgbaTopDown)
		{
			MemoryStream raw = new MemoryStream();
			using (System.IO.Compression.ZLibStream z = new System.IO.Compression.ZLibStream(raw, System.IO.Compression.CompressionLevel.Fastest, true))
			{
				for (int y = 0; y < height; y++)
				{
					z.WriteByte(0);
					z.Write(rgbaTopDown, y * width * 4, width * 4);
				}
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			byte[] header = new byte[13];
			BigEndian(header, 0, width);
			BigEndian(header, 4, height);
			header[8] = 8;
			header[9] = 6;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		private static void BigEndian(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}

		private static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] len = new byte[4];
			BigEndian(len, 0, data.Length);
			s.Write(len);
			byte[] body = new byte[4 + data.Length];
			System.Text.Encoding.ASCII.GetBytes(type).CopyTo(body, 0);
			data.CopyTo(body, 4);
			s.Write(body);
			uint crc = 0xffffffffu;
			foreach (byte b in body)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
				{
					crc = (crc & 1) != 0 ? 0xedb88320u ^ (crc >> 1) : crc >> 1;
				}
			}
			byte[] c = new byte[4];
			BigEndian(c, 0, (int)~crc);
			s.Write(c);
		}
	}

	public static partial class PlayerPrefs
	{
		private static Dictionary<string, JsonNode> _values;

		private static string FilePath => Path.Combine(Application.Root, "playerprefs.json");

		private static string _loadedFrom;

		private static Dictionary<string, JsonNode> Values
		{
			get
			{
				if (_values == null || _loadedFrom != FilePath)
				{
					_loadedFrom = FilePath;
					_values = new Dictionary<string, JsonNode>();
					if (File.Exists(FilePath))
					{
						foreach (var kv in JsonNode.Parse(File.ReadAllText(FilePath)).AsObject())
						{
							_values[kv.Key] = kv.Value?.DeepClone();
						}
					}
				}
				return _values;
			}
		}

		public static bool HasKey(string key) => Values.ContainsKey(key);

		public static void SetInt(string key, int value) => Set(key, JsonValue.Create((double)value));

		public static void SetFloat(string key, float value) => Set(key, JsonValue.Create((double)value));

		public static void SetString(string key, string value) => Set(key, JsonValue.Create(value));

		/// <summary>
		/// Every Set, DeleteKey and DeleteAll rewrites the whole file at once in this stub, while
		/// Unity keeps changes in memory until Save or quit.
		/// </summary>
		private static void Set(string key, JsonNode value)
		{
			Values[key] = value;
			Save();
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out JsonNode v) && v is JsonValue jv && jv.TryGetValue(out double d) ? (int)d : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return Values.TryGetValue(key, out JsonNode v) && v is JsonValue jv && jv.TryGetValue(out double d) ? (float)d : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Values.TryGetValue(key, out JsonNode v) && v is JsonValue jv && jv.TryGetValue(out string s) ? s : defaultValue;
		}

		public static void DeleteKey(string key)
		{
			Values.Remove(key);
			Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		public static void Save()
		{
			JsonObject o = new JsonObject();
			foreach (var kv in Values)
			{
				o[kv.Key] = kv.Value?.DeepClone();
			}
			Directory.CreateDirectory(Application.Root);
			File.WriteAllText(FilePath, o.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
		}
	}

	public static partial class Resources
	{
		private static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

		public static void Register(string path, Object asset)
		{
			_assets[path] = asset;
		}

		public static void Clear()
		{
			_assets.Clear();
		}

		public static Object Load(string path)
		{
			return _assets.TryGetValue(path, out Object o) && o ? o : null;
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type type)
		{
			Object o = Load(path);
			if (o is GameObject go && typeof(Component).IsAssignableFrom(type))
			{
				return go.GetComponent(type);
			}
			return type.IsInstanceOfType(o) ? o : null;
		}

		/// <summary>
		/// Unloads nothing and returns an operation that is already complete, unlike Unity, which
		/// frees unreferenced assets over later frames.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation op = new AsyncOperation();
			op.Complete();
			return op;
		}

	}

	public partial class AssetBundle : Object
	{
		private readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

		public void Add(string assetName, Object asset)
		{
			_assets[assetName] = asset;
		}

		public static AssetBundle LoadFromFile(string path)
		{
			return null;
		}

		public Object LoadAsset(string assetName)
		{
			return _assets.TryGetValue(assetName, out Object o) ? o : null;
		}

		public Object LoadAsset(string assetName, Type type)
		{
			Object o = LoadAsset(assetName);
			if (o is GameObject go && typeof(Component).IsAssignableFrom(type))
			{
				return go.GetComponent(type);
			}
			return type.IsInstanceOfType(o) ? o : null;
		}

		public T LoadAsset<T>(string assetName) where T : Object
		{
			return LoadAsset(assetName, typeof(T)) as T;
		}

		public T[] LoadAllAssets<T>() where T : Object
		{
			return _assets.Values.OfType<T>().ToArray();
		}

		/// <summary>
		/// Always empty in this stub, while Unity lists the scene paths of a scene bundle.
		/// </summary>
		public string[] GetAllScenePaths() => new string[0];

	}

	public static partial class JsonUtility
	{
		private static readonly JsonSerializerOptions _options = new JsonSerializerOptions
		{
			IncludeFields = true,
			TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { UnityFields } }
		};

		private static readonly JsonSerializerOptions _pretty = new JsonSerializerOptions(_options) { WriteIndented = true };

		private static void UnityFields(JsonTypeInfo info)
		{
			if (info.Kind != JsonTypeInfoKind.Object)
			{
				return;
			}
			Type type = info.Type;
			info.CreateObject = () => Activator.CreateInstance(type, true);
			info.Properties.Clear();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Field types need no [Serializable] mark in this stub, while Unity's
					// JsonUtility skips fields whose class or struct type lacks it.
					if (f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true)) || typeof(Delegate).IsAssignableFrom(f.FieldType) || (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(Dictionary<,>)))
					{
						continue;
					}
					FieldInfo field = f;
					JsonPropertyInfo p = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
					p.Get = o => field.GetValue(o);
					p.Set = (o, v) => field.SetValue(o, v);
					info.Properties.Add(p);
				}
			}
		}

		public static string ToJson(object obj)
		{
			return ToJson(obj, false);
		}

		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null)
			{
				return "";
			}
			return JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? _pretty : _options);
		}

		public static T FromJson<T>(string json)
		{
			return (T)FromJson(json, typeof(T));
		}

		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json))
			{
				return null;
			}
			try
			{
				return JsonSerializer.Deserialize(json, type, _options);
			}
			catch (JsonException e)
			{
				throw new ArgumentException("JSON parse error: " + e.Message);
			}
		}

	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public partial struct Scene
	{
		public string name { get; internal set; }

		public bool isLoaded => name != null;

		public bool IsValid() => name != null;

		/// <summary>
		/// Gives every parentless object EngineLoop holds, whichever scene it came from, where
		/// Unity returns only this scene's root objects.
		/// </summary>
		public GameObject[] GetRootGameObjects()
		{
			return EngineLoop.Objects.Where(go => go.transform.parent == null).ToArray();
		}
	}

	public static partial class SceneManager
	{
		private static Scene _active = new Scene { name = "" };

		public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() => _active;

		public static void SetActiveScene(string name)
		{
			_active = new Scene { name = name };
		}

		public static void LoadScene(string sceneName)
		{
			EngineLoop.RequestScene(sceneName);
		}

		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			EngineLoop.RequestScene(sceneName, mode == LoadSceneMode.Additive);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			return LoadSceneAsync(sceneName, LoadSceneMode.Single);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			AsyncOperation op = new AsyncOperation();
			_pendingOps.Add((sceneName, op));
			EngineLoop.RequestScene(sceneName, mode == LoadSceneMode.Additive);
			return op;
		}

		/// <summary>
		/// Only drops the name from the loaded list and completes at once, so no objects are
		/// destroyed, unlike Unity, which removes the scene's objects.
		/// </summary>
		public static AsyncOperation UnloadSceneAsync(string sceneName)
		{
			_loaded.Remove(sceneName);
			AsyncOperation op = new AsyncOperation();
			op.Complete();
			return op;
		}

		private static readonly List<(string, AsyncOperation)> _pendingOps = new List<(string, AsyncOperation)>();

		private static readonly List<string> _loaded = new List<string>();//the active scene and those loaded on top of it

		internal static void Loaded(string scene, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single)
			{
				_active = new Scene { name = scene };
				_loaded.Clear();
			}
			_loaded.Add(scene);
			foreach (var (name, op) in _pendingOps.ToArray())
			{
				if (name == scene)
				{
					op.Complete();
					_pendingOps.Remove((name, op));
				}
			}
			sceneLoaded?.Invoke(new Scene { name = scene }, mode);
		}

		internal static void Reset()
		{
			_active = new Scene { name = "" };
			_loaded.Clear();
			_pendingOps.Clear();
			sceneLoaded = null;
		}

	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}
