// Stand-in for Unity Standard Assets' image effects (grayscale, motion blur, antialiasing): components
// with their settings kept; nothing is rendered.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class Grayscale : MonoBehaviour
	{
	}

	public class MotionBlur : MonoBehaviour
	{
		public float blurAmount = 0.8f;
	}

	public class Antialiasing : MonoBehaviour
	{
	}
}
