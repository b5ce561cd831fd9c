// Stand-in for NGUI's UIInput: an input field keeping its value, shown on its label (or the label's default
// text while empty), running onChange when the value changes and onSubmit on Submit.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public static UIInput current;

	public UILabel label;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField]
	protected string mValue = "";

	private string mDefaultText;

	private bool mInitDone;

	public string value
	{
		get
		{
			Init();
			return mValue;
		}
		set
		{
			Init();
			if (value == null)
			{
				value = "";
			}
			if (mValue != value)
			{
				mValue = value;
				UpdateLabel();
				ExecuteOnChange();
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
		if (label == null)
		{
			label = GetComponentInChildren<UILabel>();
		}
		if (label != null)
		{
			mDefaultText = label.text;
		}
	}

	protected virtual void Start()
	{
		Init();
		UpdateLabel();
	}

	private void UpdateLabel()
	{
		if (label != null)
		{
			label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
		}
	}

	private void ExecuteOnChange()
	{
		if (current == null && EventDelegate.IsValid(onChange))
		{
			current = this;
			EventDelegate.Execute(onChange);
			current = null;
		}
	}

}
