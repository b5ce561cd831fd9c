// Stand-in for Unity's built-in components and assets (rendering, lights, cameras, audio,
// animation, particles, physics): stored state only, no rendering and no physics world.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Shader : Object { }
	public partial class Material : Object { }
	public partial class Texture : Object { }
	public partial class Texture2D : Texture { }
	public partial class RenderTexture : Texture { }
	public partial class Sprite : Object { }
	public partial class Font : Object { }
	public partial class Mesh : Object { }
	public partial class AudioClip : Object { }
	public partial class PhysicMaterial : Object { }
	public partial class Camera : Behaviour { }
	public partial class Light : Behaviour { }
	public partial class AudioSource : Behaviour { }
	public partial class AudioListener : Behaviour { }
	public partial class Animator : Behaviour { }
	public partial class Animation : Behaviour { }
	public partial class Skybox : Behaviour { }
	public partial class Renderer : Component { }
	public partial class MeshRenderer : Renderer { }
	public partial class SkinnedMeshRenderer : Renderer { }
	public partial class TrailRenderer : Renderer { }
	public partial class LineRenderer : Renderer { }
	public partial class SpriteRenderer : Renderer { }
	public partial class ParticleSystemRenderer : Renderer { }
	public partial class MeshFilter : Component { }
	public partial class ParticleSystem : Component { }
	public partial class LODGroup : Component { }
	public partial class TextMesh : Component { }
	public partial class Rigidbody : Component { }
	public partial class Collider : Component { }
	public partial class BoxCollider : Collider { }
	public partial class SphereCollider : Collider { }
	public partial class CapsuleCollider : Collider { }
	public partial class MeshCollider : Collider { }
	public partial class Collision { }
	public partial struct RaycastHit { }
	public static partial class Physics { }
	public static partial class RenderSettings { }
	public static partial class QualitySettings { }
	public static partial class DynamicGI { }
	public static partial class Cursor { }
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
}
