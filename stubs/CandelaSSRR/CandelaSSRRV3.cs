// Stand-in for Candela SSRR (screen-space ray-traced reflections) v3: its quality and tracing settings
// are kept as plain values; nothing is rendered.
using UnityEngine;

public class CandelaSSRRV3 : MonoBehaviour
{
	public int qualitySize = 1024;

	public int GlobalStepCount = 100;

	public float GlobalStepSize = 10f;

	public float Bias = 0.1f;

	public float DistanceFade = 100f;

	public float OffScreenFOV = 70f;

	public float OffScreenCutoff = 0f;

	public float ToksvigPower = 0.5f;

	public float ContactBlurPower = 1f;
}
