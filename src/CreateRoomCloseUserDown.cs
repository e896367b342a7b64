/*
 * Asks RoomCreatorUI to close the user in this button's seat.
 */
using UnityEngine;

public class CreateRoomCloseUserDown : MonoBehaviour {

	public int seat = 0;

	void OnClick()
	{
		RoomCreatorUI.instance.OnCloseUserDown (seat);
	}
}
