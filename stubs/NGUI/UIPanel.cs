// Stand-in for NGUI's UIPanel: the container of widgets; keeps its alpha and clip offset; it does not
// clip, so its width is the screen's.
using UnityEngine;

public class UIPanel : UIRect
{
	[SerializeField]
	private float mAlpha = 1f;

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

	public float width => Screen.width;
}
