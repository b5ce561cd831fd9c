// Stand-in for PigeonCoopToolkit's smooth trail renderer: the trail's settings (material, colour over
// life) and whether it emits are kept as plain state; no trail mesh is made or drawn.
using UnityEngine;

namespace PigeonCoopToolkit.Effects.Trails
{
	public class PCTrailRendererData
	{
		public Material TrailMaterial;

		public Color SimpleColorOverLifeStart = Color.white;

		public Color SimpleColorOverLifeEnd = new Color(1f, 1f, 1f, 0f);
	}

	public abstract class TrailRenderer_Base : MonoBehaviour
	{
		public PCTrailRendererData TrailData = new PCTrailRendererData();

		public bool Emit = true;
	}

	public class SmoothTrail : TrailRenderer_Base
	{
	}
}
