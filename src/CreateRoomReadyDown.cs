/*
 * Sends a ready request through RoomCreatorUI, which must already exist.
 */
using UnityEngine;

public class CreateRoomReadyDown : MonoBehaviour {


	void OnClick()
	{
		RoomCreatorUI.instance.RequestReady ();
	}
}
