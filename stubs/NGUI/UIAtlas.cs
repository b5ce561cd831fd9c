// Stand-in for NGUI's UIAtlas and UISpriteData: an atlas is a component holding the material of its
// texture and the list of its sprites (each a named rectangle; paddings only
// shape how a sprite is drawn, and nothing is drawn here).
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class UISpriteData
{
	public string name = "Sprite";

	public int x;

	public int y;

	public int width;

	public int height;

	public void SetPadding(int left, int bottom, int right, int top)
	{
	}

}

public class UIAtlas : MonoBehaviour
{
	[SerializeField]
	private Material material;

	[SerializeField]
	private List<UISpriteData> mSprites = new List<UISpriteData>();

	[NonSerialized]
	private Dictionary<string, int> mSpriteIndices = new Dictionary<string, int>();

	public Material spriteMaterial
	{
		get { return material; }
		set
		{
			if (material != value)
			{
				material = value;
				MarkAsChanged();
			}
		}
	}

	public List<UISpriteData> spriteList => mSprites;

	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name))
		{
			return null;
		}
		if (mSpriteIndices == null)
		{
			mSpriteIndices = new Dictionary<string, int>();
		}
		if (mSpriteIndices.TryGetValue(name, out int index) && index < mSprites.Count && mSprites[index] != null && mSprites[index].name == name)
		{
			return mSprites[index];
		}
		mSpriteIndices.Clear();
		UISpriteData found = null;
		for (int i = 0; i < mSprites.Count; i++)
		{
			UISpriteData s = mSprites[i];
			if (s == null || string.IsNullOrEmpty(s.name))
			{
				continue;
			}
			mSpriteIndices.TryAdd(s.name, i);
			if (found == null && s.name == name)
			{
				found = s;
			}
		}
		return found;
	}

	public void MarkAsChanged()
	{
		if (mSpriteIndices != null)
		{
			mSpriteIndices.Clear();
		}
		foreach (UISprite sprite in FindObjectsOfType<UISprite>())
		{
			if (sprite.atlas == this)
			{
				sprite.MarkAsChanged();
			}
		}
	}
}
