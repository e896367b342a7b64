/*
 * Shows the first n star objects and hides the others.
 */
using UnityEngine;
using System.Collections.Generic ;

public class InfoMonkeyStar : MonoBehaviour {
	
	public UISprite sprite ;
	public List<GameObject> star ;
	
	public void SetStar(int n)
	{
		// Six stars are hidden first, so only n stay lit.
		for (int i=0;i<6;i++)
		{
			star[i].SetActive(false);	
		}
		for (int i=0;i<n;i++)
		{
			star[i].SetActive(true);	
		}
	}
		
}
