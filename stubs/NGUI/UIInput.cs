// Stand-in for NGUI's UIInput (Tasharen NGUI 2.x): keeps the typed text; the console's `type` sets it (cut to
// maxChars) and calls onSubmit, as pressing Enter on the device's keyboard does.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public delegate void OnSubmit(string inputString);

	public int maxChars;
	public OnSubmit onSubmit;
	string mText = "";
	bool mSelected;

	public string text { get { return mText; } set { mText = value ?? ""; } }
	public bool selected { get { return mSelected; } set { mSelected = value; } }
}
