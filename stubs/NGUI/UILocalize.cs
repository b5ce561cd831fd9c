// Stand-in for NGUI's UILocalize: puts Localization.Get(key) on the label (or sprite name) of its object
// when it starts, when it is enabled again and when the language changes.
using UnityEngine;

public class UILocalize : MonoBehaviour
{
	public string key;

	private bool mStarted;

	public string value
	{
		set
		{
			if (string.IsNullOrEmpty(value))
			{
				return;
			}
			UIWidget w = GetComponent<UIWidget>();
			// Unlike NGUI, this never sets a UIInput's defaultText in place of the label's text.
			if (w is UILabel lbl)
			{
				lbl.text = value;
			}
			else if (w is UISprite sp)
			{
				sp.spriteName = value;
			}
		}
	}

	private void OnEnable()
	{
		if (mStarted)
		{
			OnLocalize();
		}
	}

	private void Start()
	{
		mStarted = true;
		OnLocalize();
	}

	internal void OnLocalize()
	{
		if (string.IsNullOrEmpty(key))
		{
			UILabel lbl = GetComponent<UILabel>();
			if (lbl != null)
			{
				key = lbl.text;
			}
		}
		if (!string.IsNullOrEmpty(key))
		{
			value = Localization.Get(key);
		}
	}
}
