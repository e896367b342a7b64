// Stand-in for NGUI's UISlider (Tasharen NGUI 2.x): keeps its value between 0 and 1; no bar is drawn.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	float mValue = 1f;

	public float sliderValue { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}
