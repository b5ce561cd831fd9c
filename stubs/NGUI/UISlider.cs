// Stand-in for NGUI's UIProgressBar and UISlider: a value between 0 and 1 whose changes run onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public static UIProgressBar current;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField]
	protected float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set { Set(value, true); }
	}

	protected void Set(float input, bool notify)
	{
		float v = Mathf.Clamp01(input);
		if (mValue == v)
		{
			return;
		}
		mValue = v;
		if (notify && current == null && EventDelegate.IsValid(onChange))
		{
			current = this;
			EventDelegate.Execute(onChange);
			current = null;
		}
	}
}

public class UISlider : UIProgressBar
{
}
