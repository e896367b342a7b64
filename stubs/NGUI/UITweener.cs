// Stand-in for NGUI's UITweener (Tasharen NGUI 2.x): the base of the Tween* components. Update moves the
// tween by the clock after its delay and applies the value; Once stops at the end and calls onFinished,
// Loop starts over, PingPong turns back; Play restarts it forward or backward.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn }
	public enum Style { Once, Loop, PingPong }
	public delegate void OnFinished(UITweener tween);

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float delay;
	public float duration = 1f;
	public OnFinished onFinished;

	float mTime;
	float mFactor;
	float mDirection = 1f;

	protected abstract void Apply(float factor);

	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		mFactor = forward ? 0f : 1f;
		mTime = 0f;
		enabled = true;
	}

	void Update()
	{
		mTime += Time.deltaTime;
		if (mTime <= delay) return;
		mFactor += duration > 0f ? mDirection * Time.deltaTime / duration : mDirection;
		if (style == Style.Once && (mFactor >= 1f || mFactor <= 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Apply(Ease(mFactor));
			enabled = false;
			if (onFinished != null) onFinished(this);
			return;
		}
		if (style == Style.Loop && (mFactor > 1f || mFactor < 0f)) mFactor -= Mathf.Floor(mFactor);
		if (style == Style.PingPong && mFactor > 1f) { mFactor = 2f - mFactor; mDirection = -1f; }
		if (style == Style.PingPong && mFactor < 0f) { mFactor = -mFactor; mDirection = 1f; }
		Apply(Ease(mFactor));
	}

	float Ease(float f) { return method == Method.EaseIn ? 1f - Mathf.Cos(0.5f * Mathf.PI * f) : f; }
}
