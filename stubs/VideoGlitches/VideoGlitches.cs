// Stand-in for the Video Glitches camera effects (shift and digital noise): their amount is kept;
// nothing is rendered.
using UnityEngine;

namespace VideoGlitches
{
	public class VideoGlitchShift : MonoBehaviour
	{
		public float amount = 1f;
	}

	public class VideoGlitchNoiseDigital : MonoBehaviour
	{
		public float amount = 1f;
	}
}
