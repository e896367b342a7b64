/*
 * Shows the shared warning text in a label and stretches the dialog to fit it.
 */
using UnityEngine;

public class WarnMessageLabel : MonoBehaviour {
	public UIFont fontCount;
	public UILabel txLabel;
	public GameObject goFront;
	public GameObject goBack;
	public GameObject goOK;
	// Use this for initialization
	void Start () {
		string updateReason = LocalData1ToSky.instance.infoWarning;
		txLabel.text = updateReason;
		txLabel.transform.localPosition = new Vector3(0,10,txLabel.transform.localPosition.z);
		// The printed height drives the layout: above 3, each extra unit adds 40 to both panel
		// heights and moves OK 40 lower, so 5 gives front 280, back 330 and OK at y -110-80 =
		// -190.
		int count = (int) fontCount.CalculatePrintedSize(txLabel.processedText,true,UIFont.SymbolStyle.None).y;
		if(count > 3)
		{
			goFront.transform.localScale = new Vector3(goFront.transform.localScale.x,200+((count - 3)*40),goFront.transform.localScale.z);
			goBack.transform.localScale = new Vector3(goBack.transform.localScale.x,250+((count - 3)*40),goBack.transform.localScale.z);
			goOK.transform.localPosition = new Vector3(goOK.transform.localPosition.x,(-110-((count - 3)*40)),goOK.transform.localPosition.z);
		}
	}	
}
