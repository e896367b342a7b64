// Stand-in for NGUI's UIFont (Tasharen NGUI 2.x): no glyphs here, so the printed size is an estimate in
// units of the font size: half a unit per character of the longest line wide, one unit per line high.
using UnityEngine;

public class UIFont : MonoBehaviour
{
	public enum SymbolStyle { None, Uncolored, Colored }

	public Vector2 CalculatePrintedSize(string text, bool encoding, SymbolStyle symbolStyle)
	{
		if (string.IsNullOrEmpty(text)) return Vector2.zero;
		string[] lines = text.Split('\n');
		int longest = 0;
		foreach (string line in lines) longest = Mathf.Max(longest, line.Length);
		return new Vector2(longest * 0.5f, lines.Length);
	}
}
