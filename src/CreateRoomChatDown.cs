/*
 * Passes a click to RoomCreatorUI's chat handler, so that instance must already exist.
 */
using UnityEngine;

public class CreateRoomChatDown : MonoBehaviour {

	void OnClick()
	{
		RoomCreatorUI.instance.OnChatDown ();
	}
}
