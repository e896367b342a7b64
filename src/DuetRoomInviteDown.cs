/*
 * Handles an invite click for slot pos: non-guests open the invite popup through DuetCreateRoomUI,
 * and guests get a warning shown while a global flag is unset.
 */
using UnityEngine;

public class DuetRoomInviteDown : MonoBehaviour {

	public int pos;
	
	void OnClick()
	{
		if(!LocalData1ToSky.instance.isGuest) {
			DuetCreateRoomUI.instance.OpenInviteFriend(pos);
		}
		else {
			if (!GlobalDefine.Instance.WARNING_OK_ROOM_CREATOR_INVITE) {
				GlobalDefine.Instance.WARNING_OK_ROOM_CREATOR_INVITE = true;
				LocalData1ToSky.instance.infoWarning = "log in with facebook account to invite friends.";
				Application.LoadLevelAdditive ("WarningOkScene");
			}
		}
	}

}
