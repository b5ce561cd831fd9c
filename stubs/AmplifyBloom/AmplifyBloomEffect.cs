// Stand-in for Amplify Bloom's camera effect: its settings (intensity, threshold, glare and lens flare
// intensities) are kept as plain values; nothing is rendered.
using UnityEngine;

namespace AmplifyBloom
{
	public class AmplifyGlare
	{
		public float Intensity = 0.17f;
	}

	public class AmplifyLensFlare
	{
		public float OverallIntensity = 1f;
	}

	public class AmplifyBloomEffect : MonoBehaviour
	{
		public float OverallIntensity = 0.8f;

		public float OverallThreshold = 0.53f;

		public AmplifyGlare LensGlareInstance = new AmplifyGlare();

		public AmplifyLensFlare LensFlareInstance = new AmplifyLensFlare();
	}
}
