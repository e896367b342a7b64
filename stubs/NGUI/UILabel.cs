// Stand-in for NGUI's UILabel (Tasharen NGUI 2.x): keeps its text (what the console's `show` prints),
// line width and font; the printed text is the text itself, as nothing is laid out.
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField] UIFont mFont;
	string mText = "";
	int mLineWidth;
	bool mEncoding = true;

	public UIFont font { get { return mFont; } }
	public string text { get { return mText; } set { mText = value ?? ""; } }
	public string processedText { get { return mText; } }
	public int lineWidth { get { return mLineWidth; } set { mLineWidth = value; } }
	public bool supportEncoding { get { return mEncoding; } set { mEncoding = value; } }
}
