/*
 * Types text into the sibling label one character every speed seconds after delay seconds.
 * Backslash-n pairs become line breaks. StartAnimate resets the state and begins, and ForceFinish
 * shows the whole text at once.
 */
using UnityEngine;

public class TextAnimated : MonoBehaviour {
	
	public string text;
	public float speed = 0.3f;
	public float delay;
	public bool isLoop;
	
	public bool isAnimated;
	
	private UILabel label;
	
	private float beforeDelay;
	private float counter;
	
	private int nText;
	private int pos;
	private string displayText;
	
	// Use this for initialization
	void Start () {
		label = gameObject.GetComponent<UILabel>();
		label.supportEncoding = true;
	}
	
	public void StartAnimate()
	{
		displayText = string.Empty;
		label.text = displayText;
		
		beforeDelay = 0f;
		nText = text.Length;
		pos = 0;
		
		isAnimated = true;
	}
	
	// Update is called once per frame
	void Update () {
		
		if( isAnimated )
		{
			if( beforeDelay < delay )
			{
				beforeDelay += Time.deltaTime;
			}else{
				counter += Time.deltaTime;
				
				if( counter >= speed )
				{
					counter = 0;
					// Steps past a backslash so a backslash-n pair appears in one step and a lone
					// backslash is never shown.
					if( text.Substring(pos,1).Equals("\\") )
					{
						pos++;
					}
					displayText = text.Substring(0, pos+1);
					
					label.text = displayText.Replace("\\n","\n");
					
					pos++;
					// After the last character, looping restarts after the delay. Otherwise
					// isAnimated is cleared, and other scripts read that flag.
					if( pos == nText )
					{
						if( isLoop ){
							pos = 0;
							beforeDelay = 0f;
						}else{
							isAnimated = false;
						}
					}
				}
			}
		}
	}
	
	public void ForceFinish()
	{
		label.text = text.Replace("\\n","\n");
		isAnimated = false;
	}
}
