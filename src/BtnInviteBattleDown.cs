/*
 * Opens the battle invite scene for logged-in players, or a Facebook login warning for guests.
 */
using UnityEngine;

public class BtnInviteBattleDown : MonoBehaviour {

	void OnClick ()
	{
		if (!LocalData1ToSky.instance.isGuest) {
			// The flag stops repeated clicks from loading duplicate invite scenes.
			if (!GlobalDefine.Instance.POP_UP_INVITE_BATTLE) {
				GlobalDefine.Instance.POP_UP_INVITE_BATTLE = true;
				Application.LoadLevelAdditive ("inviteBattlePlayer");
			}
		} else {

			// BtnDownClose clears this flag when the warning closes, allowing the next warning.
			if(!GlobalDefine.Instance.WARNING_OK_ROOM_CREATOR_INVITE){
				GlobalDefine.Instance.WARNING_OK_ROOM_CREATOR_INVITE = true;
				LocalData1ToSky.instance.infoWarning = "log in with facebook account to invite friends.";
				Application.LoadLevelAdditive ("WarningOkScene");
			}
		}
	}
}
