// Stand-in for NGUI's UIPanel, UIDraggablePanel and SpringPanel (Tasharen NGUI 2.x): a panel keeps its clip
// range; a draggable panel goes back to where it started; a spring moves its panel toward a target by the clock.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	Vector4 mClipRange;

	public Vector4 clipRange { get { return mClipRange; } set { mClipRange = value; } }
}

public class UIDraggablePanel : MonoBehaviour
{
	Vector3 mStart;

	void Awake() { mStart = transform.localPosition; }

	public void ResetPosition() { transform.localPosition = mStart; }
}

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	void Update()
	{
		Vector3 pos = transform.localPosition;
		pos = pos + (target - pos) * (1f - (float)System.Math.Exp(-strength * Time.deltaTime));
		bool arrived = (target - pos).magnitude < 0.1f;
		transform.localPosition = arrived ? target : pos;
		if (!arrived) return;
		enabled = false;
		if (onFinished != null) onFinished();
	}
}
