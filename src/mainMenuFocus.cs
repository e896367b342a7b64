/*
 * Swaps menu items once this object passes a height limit (y at or below 1 when isBottom is false,
 * at or above -1 when true), passing its own name to the mainMenu component found in Start.
 */
using UnityEngine;
using System.Collections;

public class mainMenuFocus : MonoBehaviour 
{
	public bool isBottom;
	private mainMenu mainScript;
	public string status = string.Empty;
	private float savePos;
	
	// Use this for initialization
	void Start () 
	{
		mainScript = GameObject.Find ("ScriptMainMenu").GetComponent<mainMenu>();	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!isBottom)
		{
			// Status goes empty, then wait, then callCorotine; checking wait first stops one frame
			// from doing both steps, so the repeat call comes a frame later plus 0.5 s, and only
			// if status is unchanged by then.
			if(transform.position.y <= 1 && status == "wait")
			{
				status = "callCorotine";
				StartCoroutine(CallMainScriptTop());
			}
			if(transform.position.y <= 1 && status == string.Empty)
			{
				mainScript.addAboveandRemoveBottom(name);
				status = "wait";
			}	
		}
		else if(isBottom)
		{
			if(transform.position.y >= -1 && status == "wait")
			{
				status = "callCorotine";
				StartCoroutine(CallMainScript());
			}
			if(transform.position.y >= -1 && status == string.Empty)
			{
				mainScript.addBottomandRemoveAbove(name);
				status = "wait";
			}
		}
	}
	
	IEnumerator CallMainScript()
	{
		yield return new WaitForSeconds(0.5f);
		if(status == "callCorotine")
		{
			mainScript.addBottomandRemoveAbove(name);
		}
		
	}
	
	IEnumerator CallMainScriptTop()
	{
		yield return new WaitForSeconds(0.5f);
		if(status == "callCorotine")
		{
			mainScript.addAboveandRemoveBottom(name);
		}
		
	}
}
