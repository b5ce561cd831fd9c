// Stand-in for NGUI's UIButton: keeps whether it is enabled, its state colours (applied to the widget of
// its tween target) and its onClick list, which an OnClick message executes.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public static UIButton current;

	public GameObject tweenTarget;

	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);

	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);

	public Color disabledColor = Color.grey;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	[SerializeField]
	private bool mIsEnabled = true;

	private bool mInitDone;

	private Color mDefaultColor = Color.white;

	private UIWidget mWidget;

	public Color defaultColor
	{
		get
		{
			Init();
			return mDefaultColor;
		}
		set
		{
			Init();
			mDefaultColor = value;
			if (isEnabled)
			{
				ApplyColor(value);
			}
		}
	}

	public bool isEnabled
	{
		get { return enabled && mIsEnabled; }
		set
		{
			if (mIsEnabled != value)
			{
				Init();
				mIsEnabled = value;
				ApplyColor(value ? mDefaultColor : disabledColor);
			}
		}
	}

	private void Init()
	{
		if (mInitDone)
		{
			return;
		}
		mInitDone = true;
		if (tweenTarget == null)
		{
			tweenTarget = gameObject;
		}
		mWidget = tweenTarget.GetComponent<UIWidget>();
		if (mWidget != null)
		{
			mDefaultColor = mWidget.color;
		}
	}

	/// <summary>
	/// The colour is set at once here, whereas NGUI's UIButton fades the tween target to it with a
	/// TweenColor over its duration.
	/// </summary>
	private void ApplyColor(Color c)
	{
		if (mWidget != null)
		{
			mWidget.color = c;
		}
	}

	protected virtual void Awake()
	{
		Init();
		if (!mIsEnabled)
		{
			ApplyColor(disabledColor);
		}
	}

	protected virtual void OnHover(bool isOver)
	{
		if (isEnabled)
		{
			Init();
			ApplyColor(isOver ? hover : mDefaultColor);
		}
	}

	protected virtual void OnPress(bool isPressed)
	{
		if (isEnabled)
		{
			Init();
			ApplyColor(isPressed ? pressed : mDefaultColor);
		}
	}

	protected virtual void OnClick()
	{
		if (current == null && isEnabled)
		{
			current = this;
			EventDelegate.Execute(onClick);
			current = null;
		}
	}
}
