/*
 * Shows hint objects one at a time, starting at numbers.waitNumber and counting up every 0.1
 * seconds, with each number turned into a list index by numbers.findPosition. ShowBorder or
 * ReCheckHint shows the first hint at once, and Update shows the rest until showCounter reaches
 * totalBorder. NotifyClick hides one hint and lowers totalBorder.
 */
using UnityEngine;
using System.Collections.Generic;

public class HintCollection : MonoBehaviour
{
	
	public BattleNumberCollection numbers ;
	public List<GameObject> arrayObject = new List<GameObject>() ;
	
	bool 	isShowingBorder  	= false ;
	float 	showingTime 		= 0 ;
	int 	totalBorder = 0 ;
	int 	nextShowing = 0 ;
	int 	showCounter = 0 ;
	
	// Update is called once per frame
	void Update ()
	{
		if (isShowingBorder)
		{
			showingTime += Time.deltaTime;
			// Example: ShowBorder(3) with waitNumber 5 shows 5 at once, 6 after 0.1 s and 7 after
			// 0.2 s, then stops.
			if (showingTime >= 0.1f)
			{
				showingTime = 0;
				int pos = numbers.findPosition(nextShowing);
				arrayObject[pos].SetActive(true) ;
				nextShowing ++;
				showCounter ++;
				if (showCounter >= totalBorder)
				{
					isShowingBorder = false;
				}
			}
		}
	}
	
	public void ClearAllHint()
	{
		if (isShowingBorder)
		{
			isShowingBorder = false ;
		}
		for (int i=0;i<25;i++) {
			arrayObject[i].SetActive(false);	
		}
	}
	
	public void NotifyClick(int n, int p)
	{
		arrayObject[p].SetActive(false);
		totalBorder = Mathf.Max(0, totalBorder-1) ;
	}
	
	public void ShowBorder(int n)
	{
		isShowingBorder = true ;
		totalBorder = n;
		nextShowing = numbers.waitNumber;
		int pos = numbers.findPosition(nextShowing);
		arrayObject[pos].SetActive(true) ;
		nextShowing ++ ;
		showCounter = 1 ;
		showingTime = 0 ;
			
	}
	
	public void ReCheckHint()
	{
		if (!GameBattleManager.instance.isGameStart) return ;
		
		if (totalBorder > 0)
		{
			nextShowing = numbers.waitNumber;
			int pos = numbers.findPosition(nextShowing);
			arrayObject[pos].SetActive(true) ;
			nextShowing ++ ;
			showingTime = 0 ;
			isShowingBorder = true ;
		
			showCounter = 1 ;
		}

	}
}
