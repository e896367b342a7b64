/*
 * Calls RoomCreatorUI.OpenRandomSlot with this button's slot index.
 */
using UnityEngine;

public class CreateRoomRandomDown : MonoBehaviour {

	public int slot = 0;
	void OnClick()
	{
		RoomCreatorUI.instance.OpenRandomSlot (slot);
	}
}
