// Stand-in for Unity's physics (Rigidbody, colliders, Collision, RaycastHit, Physics): there is no physics
// world. A Rigidbody keeps its settings and its velocities change by the forces added to it, as Unity's
// solver would over one fixed step; bodies are not moved by it. Raycasts find nothing. Trigger and
// collision messages come only from a test or the code (SendMessage("OnTriggerEnter", collider)).
using System;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

	public enum RigidbodyInterpolation { None = 0, Interpolate = 1, Extrapolate = 2 }

	public enum CollisionDetectionMode { Discrete = 0, Continuous = 1, ContinuousDynamic = 2, ContinuousSpeculative = 3 }

	public partial class Rigidbody : Component
	{
		public float mass = 1f;

		public float drag;

		public float angularDrag = 0.05f;

		public Vector3 velocity;

		public Vector3 angularVelocity;

		public bool useGravity = true;

		public bool isKinematic;

		public RigidbodyInterpolation interpolation = RigidbodyInterpolation.None;

		public CollisionDetectionMode collisionDetectionMode = CollisionDetectionMode.Discrete;

		public Vector3 position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		//the change of velocity that a force of the given mode makes over one fixed step
		private Vector3 VelocityChange(Vector3 force, ForceMode mode)
		{
			float m = mass > 0f ? mass : 1f;
			switch (mode)
			{
				case ForceMode.Force:
					return force / m * Time.fixedDeltaTime;
				case ForceMode.Acceleration:
					return force * Time.fixedDeltaTime;
				case ForceMode.Impulse:
					return force / m;
				default:
					return force;
			}
		}

		public void AddForce(Vector3 force)
		{
			AddForce(force, ForceMode.Force);
		}

		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (!isKinematic)
			{
				velocity += VelocityChange(force, mode);
			}
		}

		public void AddRelativeForce(Vector3 force, ForceMode mode)
		{
			AddForce(transform.TransformDirection(force), mode);
		}

		//the body's inertia is taken as its mass about every axis (there are no collider shapes to measure)
		public void AddTorque(Vector3 torque)
		{
			AddTorque(torque, ForceMode.Force);
		}

		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			if (!isKinematic)
			{
				angularVelocity += VelocityChange(torque, mode);
			}
		}

		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
		{
			Vector3 centre = position;
			Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
			Vector3 offset = centre - from;
			float distance = (centre - explosionPosition).magnitude;
			if (explosionRadius > 0f && distance > explosionRadius)
			{
				return;
			}
			float falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
			Vector3 direction = offset.sqrMagnitude > 0f ? offset.normalized : Vector3.up;
			AddForce(direction * explosionForce * falloff, mode);
		}
	}

	public partial class PhysicMaterial : Object
	{
	}

	public partial class Collider : Component
	{
		public bool isTrigger;

		public PhysicMaterial material;

		public Rigidbody attachedRigidbody => gameObject == null ? null : GetComponentInParent<Rigidbody>();
	}

	public partial class BoxCollider : Collider
	{
	}

	public partial class SphereCollider : Collider
	{
		public Vector3 center;

		public float radius = 0.5f;
	}

	public partial class Collider2D : Behaviour
	{
	}

	public partial class BoxCollider2D : Collider2D
	{
	}

	public partial class Collision
	{
		public Collider collider;

		public Collision(Collider other)
		{
			collider = other;
		}

		//as in Unity, the object hit is the body the collider belongs to (its Rigidbody's object), else the collider's
		public GameObject gameObject => rigidbody != null ? rigidbody.gameObject : collider == null ? null : collider.gameObject;

		public Rigidbody rigidbody => collider == null ? null : collider.attachedRigidbody;
	}

	public partial struct RaycastHit
	{
		public Vector3 point;

		public Vector3 normal;

		public float distance;

		public Collider collider;

		public Transform transform => collider == null ? null : collider.transform;

		public Rigidbody rigidbody => collider == null ? null : collider.attachedRigidbody;
	}

	public static partial class Physics
	{
		public const int DefaultRaycastLayers = -5;

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = default(RaycastHit);
			return false;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = default(RaycastHit);
			return false;
		}
	}
}
