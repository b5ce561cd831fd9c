// Stand-in for NGUI's UIScrollView: scrolling moves its panel's object and the panel's clip offset;
// ResetPosition brings both back to where the scroll view started.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	private bool mInitDone;

	private Vector3 mStartPosition;

	private Vector2 mStartClipOffset;

	private void Init()
	{
		if (mInitDone)
		{
			return;
		}
		mInitDone = true;
		mStartPosition = transform.localPosition;
		UIPanel panel = GetComponent<UIPanel>();
		mStartClipOffset = panel != null ? panel.clipOffset : Vector2.zero;
	}

	private void Awake()
	{
		Init();
	}

	public void ResetPosition()
	{
		Init();
		transform.localPosition = mStartPosition;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			panel.clipOffset = mStartClipOffset;
		}
	}
}
