/*
 * Forwards a click to DuetCreateRoomUI.OnCardDown with this object's seat and side.
 */
using UnityEngine;

public class DuetRoomCardDown : MonoBehaviour {

	public int seat;
	public int side;

	void OnClick()
	{
		DuetCreateRoomUI.instance.OnCardDown(seat, side);
	}

}
