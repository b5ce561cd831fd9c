// Stand-in for Unity's Cinematic Effects (tonemapping and colour grading, ambient occlusion, depth of
// field): settings structs kept as plain values, read and written back as the scripts do; nothing is rendered.
using UnityEngine;

namespace UnityStandardAssets.CinematicEffects
{
	public class TonemappingColorGrading : MonoBehaviour
	{
		public struct EyeAdaptationSettings
		{
			public float middleGrey;

			public float min;

			public float max;

			public float speed;
		}

		public struct BasicsSettings
		{
			public float saturation;

			public float value;

			public float contrast;

			public float gain;

			public float gamma;
		}

		public struct ColorGradingSettings
		{
			public BasicsSettings basics;
		}

		private EyeAdaptationSettings _eyeAdaptation = new EyeAdaptationSettings { middleGrey = 0.5f, min = -3f, max = 3f, speed = 1.5f };

		private ColorGradingSettings _colorGrading = new ColorGradingSettings { basics = new BasicsSettings { saturation = 1f, value = 1f, contrast = 1f, gain = 1f, gamma = 1f } };

		public EyeAdaptationSettings eyeAdaptation
		{
			get { return _eyeAdaptation; }
			set { _eyeAdaptation = value; }
		}

		public ColorGradingSettings colorGrading
		{
			get { return _colorGrading; }
			set { _colorGrading = value; }
		}
	}

	public class AmbientOcclusion : MonoBehaviour
	{
	}

	public class DepthOfField : MonoBehaviour
	{
		public struct FocusSettings
		{
			public float focusPlane;

			public float farBlurRadius;

			public float nearBlurRadius;
		}

		public FocusSettings focus = new FocusSettings { focusPlane = 0.225f, farBlurRadius = 11f, nearBlurRadius = 15f };
	}
}
