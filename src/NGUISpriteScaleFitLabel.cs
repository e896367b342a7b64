/*
 * Scales its own object to the printed size of a label plus offset on each side, and recomputes
 * whenever the label text changes.
 */
using UnityEngine;


public class NGUISpriteScaleFitLabel : MonoBehaviour {
	
	public UILabel label;
	private string savedText;
	public Vector2 offset = Vector2.zero;

	// Use this for initialization
	void Start () {
		CalculateSize();
	}
	
	// Update is called once per frame
	void Update () {
		if(!savedText.Equals(label.text)) {
			CalculateSize();
		}
	}

	private void CalculateSize() {

		UIFont font = label.font;
		Vector2 size = font.CalculatePrintedSize(label.processedText, true, UIFont.SymbolStyle.Colored);

		Vector3 scale = Vector3.one;
		scale.x = size.x * label.transform.localScale.x + offset.x * 2;
		scale.y = size.y * label.transform.localScale.y + offset.y * 2;

		// A positive lineWidth caps the width; for example lineWidth 200 and offset.x 10 cap it at
		// 220.
		float max = label.lineWidth + offset.x * 2;

		if(label.lineWidth > 0 && scale.x > max) {
			scale.x = max;
		}

		base.gameObject.transform.localScale = scale;
		
		savedText = label.text;
	}
}
