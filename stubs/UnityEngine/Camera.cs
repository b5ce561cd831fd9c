// Stand-in for Unity's Camera (settings kept, real perspective and orthographic screen maths), Light,
// Skybox, ReflectionProbe and the scene-wide settings (RenderSettings, QualitySettings, DynamicGI, Cursor).
using System;
using System.Linq;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

	public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3 }

	public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }

	public enum ShadowResolution { Low = 0, Medium = 1, High = 2, VeryHigh = 3 }

	public partial class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public float nearClipPlane = 0.3f;

		public float farClipPlane = 1000f;

		public bool orthographic;

		public float orthographicSize = 5f;

		public Color backgroundColor = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);

		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

		public float depth;

		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		public RenderTexture targetTexture;

		public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));

		public Rect pixelRect
		{
			get
			{
				float w = targetTexture != null ? targetTexture.width : Screen.width;
				float h = targetTexture != null ? targetTexture.height : Screen.height;
				Rect r = rect;
				float x0 = Mathf.Clamp01(r.xMin) * w;
				float y0 = Mathf.Clamp01(r.yMin) * h;
				float x1 = Mathf.Clamp01(r.xMax) * w;
				float y1 = Mathf.Clamp01(r.yMax) * h;
				return new Rect(x0, y0, x1 - x0, y1 - y0);
			}
		}

		public float aspect => pixelRect.height <= 0f ? 1f : pixelRect.width / pixelRect.height;

		//half extents of the view at distance 1 (perspective) or in world units (orthographic)
		private Vector2 HalfView()
		{
			float halfH = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector2(halfH * aspect, halfH);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			Rect p = pixelRect;
			return new Vector3(p.x + v.x * p.width, p.y + v.y * p.height, v.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector2 half = HalfView();
			float scale = orthographic ? 1f : (local.z == 0f ? 0f : 1f / local.z);
			float x = half.x == 0f ? 0f : local.x * scale / half.x;
			float y = half.y == 0f ? 0f : local.y * scale / half.y;
			return new Vector3((x + 1f) * 0.5f, (y + 1f) * 0.5f, local.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector2 half = HalfView();
			float scale = orthographic ? 1f : position.z;
			Vector3 local = new Vector3((position.x * 2f - 1f) * half.x * scale, (position.y * 2f - 1f) * half.y * scale, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect p = pixelRect;
			return new Vector3(p.width == 0f ? 0f : (position.x - p.x) / p.width, p.height == 0f ? 0f : (position.y - p.y) / p.height, position.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(ScreenToViewportPoint(position));
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			Vector3 direction = orthographic ? transform.forward : near - transform.position;
			return new Ray(near, direction);
		}
	}

	public partial class Light : Behaviour
	{
		public LightType type = LightType.Point;

		public Color color = Color.white;

		public float intensity = 1f;

		public float range = 10f;
	}

	public partial class Skybox : Behaviour
	{
	}

	public partial class ReflectionProbe : Behaviour
	{
		public Rendering.ReflectionProbeClearFlags clearFlags = Rendering.ReflectionProbeClearFlags.Skybox;

		public Color backgroundColor = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
	}

	public static partial class RenderSettings
	{
		public static Rendering.AmbientMode ambientMode = Rendering.AmbientMode.Skybox;

		public static float ambientIntensity = 1f;

		public static bool fog;

		public static Color fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);

		public static FogMode fogMode = FogMode.ExponentialSquared;

		public static float fogStartDistance;

		public static float fogEndDistance = 300f;

		public static Material skybox;
	}

	public static partial class QualitySettings
	{
		private const int LevelCount = 6;//Unity's default levels: Very Low, Low, Medium, High, Very High, Ultra

		/// <summary>
		/// The level starts at 3 and is clamped to a fixed count of six here, and
		/// applyExpensiveChanges is ignored; Unity takes the levels and the starting level from the
		/// project's quality settings and uses that flag to decide whether to apply expensive
		/// changes such as anti-aliasing at once.
		/// </summary>
		private static int _level = 3;

		public static int vSyncCount = 1;

		public static ShadowResolution shadowResolution = ShadowResolution.Medium;

		public static int GetQualityLevel()
		{
			return _level;
		}

		public static void SetQualityLevel(int index, bool applyExpensiveChanges)
		{
			_level = Mathf.Clamp(index, 0, LevelCount - 1);
		}

		public static void IncreaseLevel(bool applyExpensiveChanges)
		{
			SetQualityLevel(_level + 1, applyExpensiveChanges);
		}

		public static void DecreaseLevel(bool applyExpensiveChanges)
		{
			SetQualityLevel(_level - 1, applyExpensiveChanges);
		}
	}

	public static partial class DynamicGI
	{
		public static void UpdateEnvironment()//no lighting is computed here
		{
		}
	}

	public static partial class Cursor
	{
		public static bool visible = true;

	}
}

namespace UnityEngine.Rendering
{
	public enum AmbientMode { Skybox = 0, Trilight = 1, Flat = 3, Custom = 4 }

	public enum ReflectionProbeClearFlags { Skybox = 1, SolidColor = 2 }

	public enum BlendMode { Zero = 0, One = 1, DstColor = 2, SrcColor = 3, OneMinusDstColor = 4, SrcAlpha = 5, OneMinusSrcColor = 6, DstAlpha = 7, OneMinusDstAlpha = 8, SrcAlphaSaturate = 9, OneMinusSrcAlpha = 10 }
}
