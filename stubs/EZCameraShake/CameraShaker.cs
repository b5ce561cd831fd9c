// Stand-in for EZ Camera Shake: ShakeOnce starts a shake (magnitude, roughness, fade in and out) that
// the shaker keeps until its time is over; the camera is not moved.
using System.Collections.Generic;
using UnityEngine;

namespace EZCameraShake
{
	public class CameraShakeInstance
	{
		public Vector3 PositionInfluence = new Vector3(0.15f, 0.15f, 0.15f);

		internal float Magnitude;

		internal float Roughness;

		internal float EndTime;

		internal CameraShakeInstance(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
		{
			Magnitude = magnitude;
			Roughness = roughness;
			EndTime = Time.time + fadeInTime + fadeOutTime;
		}
	}

	public class CameraShaker : MonoBehaviour
	{
		public static CameraShaker Instance;

		private readonly List<CameraShakeInstance> _shakes = new List<CameraShakeInstance>();

		private void Awake()
		{
			Instance = this;
		}

		private void OnDestroy()
		{
			if (Instance == this)
			{
				Instance = null;
			}
		}

		private void Update()
		{
			_shakes.RemoveAll(s => Time.time >= s.EndTime);
		}

		public CameraShakeInstance ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
		{
			CameraShakeInstance shake = new CameraShakeInstance(magnitude, roughness, fadeInTime, fadeOutTime);
			_shakes.Add(shake);
			return shake;
		}
	}
}
