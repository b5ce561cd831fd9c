// Stand-in for NGUI's UITexture: a widget showing a whole texture; keeps the texture.
using UnityEngine;

public class UITexture : UIBasicSprite
{
	[SerializeField]
	private Texture mTexture;

	public Texture mainTexture
	{
		get { return mTexture; }
		set
		{
			if (mTexture != value)
			{
				mTexture = value;
				MarkAsChanged();
			}
		}
	}
}
