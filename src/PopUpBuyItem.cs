/*
 * Maps the purchase type and day read from GlobalDefine to an animation clip number and plays that
 * clip on one of two animators, hiding the other.
 */
using UnityEngine;

public class PopUpBuyItem : MonoBehaviour
{
	public My2dAnimasi anim0,anim1;
	int fromServerType, fromServerDay;
	int animClient;
	
	void Start () 
	{
		fromServerType = GlobalDefine.Instance.POP_UP_BUY_ITEM;
		fromServerDay = GlobalDefine.Instance.POP_UP_BUY_ITEM_DAY;
		// A type/day pair not matched below leaves animClient at its default 0, so clip "0" plays.
		if(fromServerType == 0)
		{
			animClient = 6;
		}
		else if(fromServerType == 1)
		{
			animClient = 7;
		}
		else if(fromServerType == 2)
		{
			if(fromServerDay == 0)
			{
				animClient = 0;
			}
			else if(fromServerDay == 1)
			{
				animClient = 1;
			}
			else if(fromServerDay == 2)
			{
				animClient = 2;
			}
		}
		else if(fromServerType == 3)
		{
			if(fromServerDay == 0)
			{
				animClient = 3;
			}
			else if(fromServerDay == 1)
			{
				animClient = 4;
			}
			else if(fromServerDay == 2)
			{
				animClient = 5;
			}
		}
		else if(fromServerType == 4)
		{
			if(fromServerDay == 0)
			{
				animClient = 30;
			}
			else if(fromServerDay == 1)
			{
				animClient = 31;
			}
			else if(fromServerDay == 2)
			{
				animClient = 32;
			}
		}
		else if(fromServerType == 5)
		{
			animClient = 70;
		}
		else if(fromServerType >= 6 && fromServerType <= 21) animClient = fromServerType + 46;
		else if(fromServerType >= 30 && fromServerType <= 35) animClient = fromServerType - 18;
		else if(fromServerType >= 36 && fromServerType <= 41) animClient = fromServerType - 18;
		else if(fromServerType >= 42 && fromServerType <= 47) animClient = fromServerType - 18;
				
		// Clips 12 to 29 play on anim1 and all others on anim0; only types 30 to 47 land in this
		// range.
		if(animClient >= 12 && animClient <= 29) //animasi bentuk board set
		{
			anim0.gameObject.SetActive(false);
			anim1.gameObject.SetActive(true);
			anim1.PlayAnimasi(animClient.ToString());
		}
		else
		{
			anim1.gameObject.SetActive(false);
			anim0.gameObject.SetActive(true);
			anim0.PlayAnimasi(animClient.ToString());
		}
	}
}
