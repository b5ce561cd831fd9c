// Stand-in for Unity's rendering assets and renderers (Shader, Material, textures, Sprite, Font, Mesh,
// Renderer family, MeshFilter, LODGroup, TextMesh): stored state only, nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public partial class Shader : Object
	{
		private static readonly Dictionary<string, Shader> _builtIn = new Dictionary<string, Shader>();

		/// <summary>
		/// Every shader starts at queue 2000 whatever its name, and this field can be set; in Unity
		/// the queue comes from the shader itself and is read-only.
		/// </summary>
		public int renderQueue = 2000;

		/// <summary>
		/// Unlike Unity, which returns null for a name it can't find, any non-null name gives a
		/// shader here, one cached instance per name that is made again if destroyed.
		/// </summary>
		public static Shader Find(string name)
		{
			if (name == null)
			{
				return null;
			}
			if (!_builtIn.TryGetValue(name, out Shader shader) || IsNull(shader))
			{
				shader = new Shader();
				shader.name = name;
				_builtIn[name] = shader;
			}
			return shader;
		}
	}

	public partial class Material : Object
	{
		private Shader _shader;

		private int _renderQueue = -1;

		private Dictionary<string, float> _floats = new Dictionary<string, float>();

		private Dictionary<string, Color> _colors = new Dictionary<string, Color>();

		private Dictionary<string, Vector4> _vectors = new Dictionary<string, Vector4>();

		private Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();

		private Dictionary<string, Vector2> _offsets = new Dictionary<string, Vector2>();

		private List<string> _keywords = new List<string>();

		public Material(Shader shader)
		{
			_shader = shader;
		}

		public Material(Material source)
		{
			name = source.name;
			CopyFrom(source);
		}

		public Shader shader
		{
			get { return _shader; }
			set { _shader = value; }
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public int renderQueue
		{
			get { return _renderQueue >= 0 || _shader == null ? _renderQueue : _shader.renderQueue; }
			set { _renderQueue = value; }
		}

		public void SetFloat(string propertyName, float value)
		{
			_floats[propertyName] = value;
		}

		public float GetFloat(string propertyName)
		{
			return _floats.TryGetValue(propertyName, out float v) ? v : 0f;
		}

		public void SetInt(string propertyName, int value)
		{
			_floats[propertyName] = value;
		}

		public void SetColor(string propertyName, Color value)
		{
			_colors[propertyName] = value;
		}

		public Color GetColor(string propertyName)
		{
			if (_colors.TryGetValue(propertyName, out Color c))
			{
				return c;
			}
			return _vectors.TryGetValue(propertyName, out Vector4 v) ? new Color(v.x, v.y, v.z, v.w) : default(Color);
		}

		public void SetTexture(string propertyName, Texture value)
		{
			_textures[propertyName] = value;
		}

		public Texture GetTexture(string propertyName)
		{
			return _textures.TryGetValue(propertyName, out Texture t) ? t : null;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			_offsets[propertyName] = offset;
		}

		public Vector2 GetTextureOffset(string propertyName)
		{
			return _offsets.TryGetValue(propertyName, out Vector2 v) ? v : Vector2.zero;
		}

		public void EnableKeyword(string keyword)
		{
			if (!_keywords.Contains(keyword))
			{
				_keywords.Add(keyword);
			}
		}

		public void DisableKeyword(string keyword)
		{
			_keywords.Remove(keyword);
		}

		private void CopyFrom(Material source)
		{
			_shader = source._shader;
			_renderQueue = source._renderQueue;
			_floats = new Dictionary<string, float>(source._floats);
			_colors = new Dictionary<string, Color>(source._colors);
			_vectors = new Dictionary<string, Vector4>(source._vectors);
			_textures = new Dictionary<string, Texture>(source._textures);
			_offsets = new Dictionary<string, Vector2>(source._offsets);
			_keywords = new List<string>(source._keywords);
		}

		internal override Object CloneObject()
		{
			Material copy = (Material)base.CloneObject();
			copy.CopyFrom(this);
			return copy;
		}

		internal Material InstanceCopy()
		{
			Material copy = new Material(this);
			copy.name = name + " (Instance)";
			return copy;
		}
	}

	public partial class Texture : Object
	{
		internal int _width;

		internal int _height;

		public int width => _width;

		public int height => _height;
	}

	public partial class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			_width = width;
			_height = height;
		}

		/// <summary>
		/// Unity decodes PNG or JPG data into pixels; this stub accepts only data that starts with
		/// the PNG signature and takes just its size, so JPG data returns false.
		/// </summary>
		public bool LoadImage(byte[] data)
		{
			//PNG: the IHDR chunk holds width and height, big-endian, at bytes 16..23. The pixels are not decoded.
			if (data == null || data.Length < 24 || data[0] != 137 || data[1] != (byte)'P' || data[2] != (byte)'N' || data[3] != (byte)'G')
			{
				return false;
			}
			_width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			_height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
	}

	public partial class Cubemap : Texture
	{
	}

	public partial class RenderTexture : Texture
	{
	}

	public partial class Sprite : Object
	{
	}

	public partial class Font : Object
	{
	}

	public partial class Mesh : Object
	{
	}

	public partial class Renderer : Component
	{
		private bool _enabled = true;

		private Material[] _materials = new Material[0];

		//the material instances this renderer made for itself (Unity copies a shared material on first access)
		[NonSerialized]
		private List<Material> _ownInstances = new List<Material>();

		public bool enabled
		{
			get { return _enabled; }
			set { _enabled = value; }
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])_materials.Clone(); }
			set { _materials = value == null ? new Material[0] : (Material[])value.Clone(); }
		}

		public Material sharedMaterial
		{
			get { return _materials.Length == 0 ? null : _materials[0]; }
			set { SetFirst(value); }
		}

		public Material[] materials
		{
			get
			{
				for (int i = 0; i < _materials.Length; i++)
				{
					Instance(i);
				}
				return (Material[])_materials.Clone();
			}
			set { sharedMaterials = value; }
		}

		public Material material
		{
			get { return _materials.Length == 0 ? null : Instance(0); }
			set { SetFirst(value); }
		}

		private Material Instance(int index)
		{
			Material m = _materials[index];
			if (IsNull(m) || _ownInstances.Any(own => ReferenceEquals(own, m)))
			{
				return m;
			}
			Material copy = m.InstanceCopy();
			_ownInstances.Add(copy);
			_materials[index] = copy;
			return copy;
		}

		private void SetFirst(Material value)
		{
			if (_materials.Length == 0)
			{
				_materials = new Material[1];
			}
			_materials[0] = value;
		}
	}

	public partial class MeshRenderer : Renderer
	{
	}

	public partial class SkinnedMeshRenderer : Renderer
	{
	}

	public partial class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public partial class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public partial class LODGroup : Component
	{
	}

	public partial class TextMesh : Component
	{
		public string text = "";
	}
}
