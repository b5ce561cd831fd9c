// Stand-in for NGUI's UIBasicSprite and UISprite: a widget showing one sprite of an atlas; keeps the atlas,
// the sprite name, the fill amount and the gradient.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
	[SerializeField]
	protected float mFillAmount = 1f;

	[SerializeField]
	protected bool mApplyGradient;

	[SerializeField]
	protected Color mGradientTop = Color.white;

	[SerializeField]
	protected Color mGradientBottom = new Color(0.7f, 0.7f, 0.7f, 1f);

	public float fillAmount
	{
		get { return mFillAmount; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mFillAmount != v)
			{
				mFillAmount = v;
				MarkAsChanged();
			}
		}
	}

	public bool applyGradient
	{
		get { return mApplyGradient; }
		set
		{
			if (mApplyGradient != value)
			{
				mApplyGradient = value;
				MarkAsChanged();
			}
		}
	}

	public Color gradientTop
	{
		get { return mGradientTop; }
		set
		{
			if (mGradientTop != value)
			{
				mGradientTop = value;
				MarkAsChanged();
			}
		}
	}

	public Color gradientBottom
	{
		get { return mGradientBottom; }
		set
		{
			if (mGradientBottom != value)
			{
				mGradientBottom = value;
				MarkAsChanged();
			}
		}
	}
}

public class UISprite : UIBasicSprite
{
	[SerializeField]
	private UIAtlas mAtlas;

	[SerializeField]
	private string mSpriteName;

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set
		{
			// Setting an atlas leaves an empty sprite name empty here, whereas NGUI's UISprite
			// then takes the atlas's first sprite.
			if (mAtlas != value)
			{
				mAtlas = value;
				MarkAsChanged();
			}
		}
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set
		{
			if (mSpriteName != value)
			{
				mSpriteName = value;
				MarkAsChanged();
			}
		}
	}
}
