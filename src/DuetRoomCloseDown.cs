/*
 * Forwards a click to DuetCreateRoomUI.OnCloseDown with this object's slot pos.
 */
using UnityEngine;

public class DuetRoomCloseDown : MonoBehaviour {

	public int pos;

	void OnClick()
	{
		DuetCreateRoomUI.instance.OnCloseDown(pos);
	}

}
