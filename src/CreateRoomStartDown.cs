/*
 * Sends a start request through RoomCreatorUI, which must already exist.
 */
using UnityEngine;

public class CreateRoomStartDown : MonoBehaviour {

	void OnClick()
	{
		RoomCreatorUI.instance.RequestStart ();
	}
}
