// Stand-in for NGUI's UIInput (Tasharen NGUI 2.x): keeps the typed text; the console's `type` sends it (OnInput),
// cut to maxChars, and onSubmit is called, as pressing Enter on the device's keyboard does.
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

	void OnInput(string typed)
	{
		text = maxChars > 0 && typed.Length > maxChars ? typed.Substring(0, maxChars) : typed;
		if (onSubmit != null) onSubmit(text);
	}
}
