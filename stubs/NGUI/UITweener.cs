// Stand-in for NGUI's UITweener: the base of the tweens; moves a factor from 0 to 1 (or back) over
// `duration` seconds after `delay`, samples the subclass' value each frame, and when a one-shot
// tween reaches its end it disables itself and calls onFinished.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once,
		Loop,
		PingPong
	}

	public static UITweener current;

	public Style style;

	public bool ignoreTimeScale = true;

	public float delay;

	public float duration = 1f;

	public List<EventDelegate> onFinished = new List<EventDelegate>();

	private bool mStarted;

	private float mStartTime;

	private float mDuration;

	private float mAmountPerDelta = 1000f;

	private float mFactor;

	private int mLastFrame = -1;

	public float amountPerDelta
	{
		get
		{
			if (duration == 0f)
			{
				return 1000f;
			}
			if (mDuration != duration)
			{
				mDuration = duration;
				mAmountPerDelta = Mathf.Abs(1f / duration) * Mathf.Sign(mAmountPerDelta);
			}
			return mAmountPerDelta;
		}
	}

	public float tweenFactor
	{
		get { return mFactor; }
		set { mFactor = Mathf.Clamp01(value); }
	}

	protected virtual void Start()
	{
		Update();
	}

	protected void Update()
	{
		if (mLastFrame == Time.frameCount && mStarted)
		{
			return;
		}
		mLastFrame = Time.frameCount;
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		float time = ignoreTimeScale ? Time.unscaledTime : Time.time;
		if (!mStarted)
		{
			delta = 0f;
			mStarted = true;
			mStartTime = time + delay;
		}
		if (time < mStartTime)
		{
			return;
		}
		mFactor += duration == 0f ? 1f : amountPerDelta * delta;
		if (style == Style.Loop)
		{
			if (mFactor > 1f)
			{
				mFactor -= Mathf.Floor(mFactor);
			}
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
				mAmountPerDelta = -mAmountPerDelta;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mFactor -= Mathf.Floor(mFactor);
				mAmountPerDelta = -mAmountPerDelta;
			}
		}
		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			if (current != this)
			{
				UITweener before = current;
				current = this;
				foreach (EventDelegate del in onFinished.ToArray())
				{
					if (del == null)
					{
						continue;
					}
					try
					{
						del.Execute();
					}
					catch (Exception e)
					{
						Debug.LogException(e);
					}
					if (del.oneShot)
					{
						onFinished.Remove(del);
					}
				}
				current = before;
			}
		}
		else
		{
			Sample(mFactor, false);
		}
	}

	public void Sample(float factor, bool isFinished)
	{
		// The factor reaches OnUpdate unchanged here, whereas NGUI's UITweener first shapes it
		// with its easing method and animation curve.
		OnUpdate(Mathf.Clamp01(factor), isFinished);
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	public void Play(bool forward)
	{
		mAmountPerDelta = Mathf.Abs(amountPerDelta);
		if (!forward)
		{
			mAmountPerDelta = -mAmountPerDelta;
		}
		if (!enabled)
		{
			enabled = true;
			mStarted = false;
		}
		Update();
	}

	protected abstract void OnUpdate(float factor, bool isFinished);
}
