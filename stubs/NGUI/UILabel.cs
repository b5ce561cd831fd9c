// Stand-in for NGUI's UILabel: a widget that keeps its text and how it is drawn (font, size, effect,
// line count); nothing is drawn.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect
	{
		None,
		Shadow,
		Outline,
		Outline8
	}

	[SerializeField]
	private string mText = "";

	[SerializeField]
	private Font mTrueTypeFont;

	[SerializeField]
	private int mFontSize = 16;

	[SerializeField]
	private Effect mEffectStyle;

	[SerializeField]
	private Color mEffectColor = Color.black;

	[SerializeField]
	private Vector2 mEffectDistance = Vector2.one;

	[SerializeField]
	private int mMaxLineCount;

	public string text
	{
		get { return mText; }
		set
		{
			if (value == null)
			{
				value = "";
			}
			if (mText != value)
			{
				mText = value;
				MarkAsChanged();
			}
		}
	}

	public Font trueTypeFont
	{
		get { return mTrueTypeFont; }
		set
		{
			if (mTrueTypeFont != value)
			{
				mTrueTypeFont = value;
				MarkAsChanged();
			}
		}
	}

	public int fontSize
	{
		get { return mFontSize; }
		set
		{
			value = Mathf.Clamp(value, 0, 256);
			if (mFontSize != value)
			{
				mFontSize = value;
				MarkAsChanged();
			}
		}
	}

	public Effect effectStyle
	{
		get { return mEffectStyle; }
		set
		{
			if (mEffectStyle != value)
			{
				mEffectStyle = value;
				MarkAsChanged();
			}
		}
	}

	public Color effectColor
	{
		get { return mEffectColor; }
		set
		{
			if (mEffectColor != value)
			{
				mEffectColor = value;
				MarkAsChanged();
			}
		}
	}

	public Vector2 effectDistance
	{
		get { return mEffectDistance; }
		set
		{
			if (mEffectDistance != value)
			{
				mEffectDistance = value;
				MarkAsChanged();
			}
		}
	}

	public int maxLineCount
	{
		get { return mMaxLineCount; }
		set
		{
			if (mMaxLineCount != value)
			{
				mMaxLineCount = Mathf.Max(value, 0);
				MarkAsChanged();
			}
		}
	}

	public void UpdateNGUIText()
	{
		// NGUI loads the label's settings into its text printer here; there is no printer in the stand-in.
	}
}
