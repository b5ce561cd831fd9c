// Stand-in for NGUI's UIRect and UIWidget: the base of every NGUI element; a widget keeps its colour,
// alpha, size, depth, pivot and aspect ratio (no drawing).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight
	}

	public enum AspectRatioSource
	{
		Free,
		BasedOnWidth,
		BasedOnHeight
	}

	[SerializeField]
	protected Color mColor = Color.white;

	[SerializeField]
	protected Pivot mPivot = Pivot.Center;

	[SerializeField]
	protected int mWidth = 100;

	[SerializeField]
	protected int mHeight = 100;

	[SerializeField]
	protected int mDepth;

	[SerializeField]
	protected AspectRatioSource mKeepAspectRatio;

	[SerializeField]
	protected float mAspectRatio = 1f;

	protected bool mChanged = true;

	public Color color
	{
		get { return mColor; }
		set
		{
			if (mColor != value)
			{
				mColor = value;
				MarkAsChanged();
			}
		}
	}

	public override float alpha
	{
		get { return mColor.a; }
		set
		{
			if (mColor.a != value)
			{
				mColor.a = value;
				MarkAsChanged();
			}
		}
	}

	public Pivot pivot
	{
		get { return mPivot; }
		set
		{
			if (mPivot != value)
			{
				mPivot = value;
				MarkAsChanged();
			}
		}
	}

	public int depth
	{
		get { return mDepth; }
		set
		{
			if (mDepth != value)
			{
				mDepth = value;
				MarkAsChanged();
			}
		}
	}

	public virtual int minWidth => 2;

	public virtual int minHeight => 2;

	public int width
	{
		get { return mWidth; }
		set
		{
			value = Mathf.Max(value, minWidth);
			if (mWidth != value && mKeepAspectRatio != AspectRatioSource.BasedOnHeight)
			{
				SetDimensions(value, mHeight);
			}
		}
	}

	public int height
	{
		get { return mHeight; }
		set
		{
			value = Mathf.Max(value, minHeight);
			if (mHeight != value && mKeepAspectRatio != AspectRatioSource.BasedOnWidth)
			{
				SetDimensions(mWidth, value);
			}
		}
	}

	public AspectRatioSource keepAspectRatio
	{
		get { return mKeepAspectRatio; }
		set
		{
			if (mKeepAspectRatio != value)
			{
				mKeepAspectRatio = value;
				if (value != AspectRatioSource.Free)
				{
					ApplyAspectRatio();
				}
				else
				{
					mAspectRatio = mWidth / (float)mHeight;
				}
				MarkAsChanged();
			}
		}
	}

	public float aspectRatio
	{
		get { return mAspectRatio; }
		set
		{
			if (mAspectRatio != value && value > 0f)
			{
				mAspectRatio = value;
				ApplyAspectRatio();
				MarkAsChanged();
			}
		}
	}

	public void SetDimensions(int w, int h)
	{
		if (mWidth == w && mHeight == h)
		{
			return;
		}
		mWidth = w;
		mHeight = h;
		if (mKeepAspectRatio == AspectRatioSource.Free)
		{
			mAspectRatio = mWidth / (float)mHeight;
		}
		else
		{
			ApplyAspectRatio();
		}
		MarkAsChanged();
	}

	private void ApplyAspectRatio()
	{
		if (mKeepAspectRatio == AspectRatioSource.BasedOnWidth)
		{
			mHeight = Mathf.Max(Mathf.RoundToInt(mWidth / mAspectRatio), minHeight);
		}
		else if (mKeepAspectRatio == AspectRatioSource.BasedOnHeight)
		{
			mWidth = Mathf.Max(Mathf.RoundToInt(mHeight * mAspectRatio), minWidth);
		}
	}

	public virtual void MarkAsChanged()
	{
		// Only the flag changes here, even on an inactive widget, whereas NGUI's UIWidget sets it
		// only while active and also marks its panel for rebuilding.
		mChanged = true;
	}
}
