/*
 * Forwards a click to DuetCreateRoomUI.OpenRandomSlot with this object's slot pos.
 */
using UnityEngine;

public class DuetRoomRandomDown : MonoBehaviour {

	public int pos;

	void OnClick()
	{
		DuetCreateRoomUI.instance.OpenRandomSlot(pos);
	}

}
