// Stand-in for NGUI's UIPanel (and the Clipping enum of UIDrawCall): the container of widgets; keeps its
// alpha, its clipping region and clip offset; its width is the clipped width, or the screen's when unclipped.
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping
	{
		None = 0,
		TextureMask = 1,
		SoftClip = 3,
		ConstrainButDontClip = 4
	}
}

public class UIPanel : UIRect
{
	[SerializeField]
	private float mAlpha = 1f;

	[SerializeField]
	private UIDrawCall.Clipping mClipping;

	[SerializeField]
	private Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);

	[SerializeField]
	private Vector2 mClipOffset = Vector2.zero;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set { mClipOffset = value; }
	}

	public float width => mClipping != UIDrawCall.Clipping.None ? mClipRange.z : Screen.width;
}
