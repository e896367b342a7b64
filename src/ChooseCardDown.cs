/*
 * Reports this button's slot and row to RoomCreatorUI when that instance exists.
 */
using UnityEngine;

public class ChooseCardDown : MonoBehaviour {


	public int slot = 0;
	public int row = 0;
	void OnClick()
	{
		if (RoomCreatorUI.instance != null) {
			RoomCreatorUI.instance.OnCardDown (slot,row);
		} 
	}
		
}
