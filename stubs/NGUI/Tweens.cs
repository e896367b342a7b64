// Stand-in for NGUI's TweenPosition, TweenScale and TweenAlpha (Tasharen NGUI 2.x): tween the local position,
// the local scale, or the alpha of the widget on the same GameObject, from `from` to `to`.
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Apply(float factor) { transform.localPosition = from + (to - from) * factor; }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = go.GetComponent<TweenPosition>();
		if (comp == null) comp = go.AddComponent<TweenPosition>();
		comp.from = comp.transform.localPosition;
		comp.to = pos;
		comp.duration = duration;
		comp.style = Style.Once;
		comp.onFinished = null;
		comp.Play(true);
		return comp;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Apply(float factor) { transform.localScale = from + (to - from) * factor; }
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void Apply(float factor)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.alpha = from + (to - from) * factor;
	}
}
