/*
 * Leaves room creation, cancelling the server wait first when either room creator UI exists.
 */
using UnityEngine;

public class CreateRoomBackDown : MonoBehaviour {


	void OnClick()
	{
		if (RoomCreatorUI.instance != null ||DuetCreateRoomUI.instance != null) {
			SmartFoxManager.instance.RequestCancelWaiting ();
			Application.LoadLevel ("PopupCreateBattle");
		}else{
			// With neither creator UI present, nothing is waiting, so return to the main menu.
			Application.LoadLevel ("mainMenu");
		}
	}
}
