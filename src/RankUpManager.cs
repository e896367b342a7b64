using UnityEngine;

/// <summary>
/// The RankUp scene: the player's new place among the friends and the rows below it, the friends just passed, from
/// the rankUp lists (rankUpType 1 classic, 2 infinite, 3 battle, 4 team). OK goes on where the result screen goes
/// when there is no rank-up.
/// </summary>
public class RankUpManager : MonoBehaviour {
	public RankUpComponent[] rows;
	public GameObject btnOk;

	void Start () {
		LocalData1ToSky data = LocalData1ToSky.instance;
		for (int i = 0; i < rows.Length; i++) {
			int pos = data.rankUpCurRank + i;
			rows[i].gameObject.SetActive(pos < data.rankUpTotalFriend);
			if (pos < data.rankUpTotalFriend) {
				string name = data.rankUpType == 4 ? data.rankUpName1[pos] + " & " + data.rankUpName2[pos] : data.rankUpName1[pos];
				rows[i].SetComponent(pos + 1, data.rankUpFacebookId1[pos], name, data.rankUpScore[pos], data.rankUpLeague1[pos], data.rankUpType);
			}
		}
		UIEventListener.Get(btnOk).onClick += OnOkDown;
	}

	void OnOkDown (GameObject go) {
		LocalData1ToSky.instance.canShowRankUp = false;
		if (LocalData1ToSky.instance.rankUpType == 3) {
			LocalData1ToSky.instance.backFromResult = !LocalData1ToSky.instance.TutorToResult;
			Application.LoadLevel("Loading");
		}
		else if (LocalData1ToSky.instance.rankUpType == 4) {
			LocalData1ToSky.instance.backFromTeamResult = !LocalData1ToSky.instance.TutorToResult;
			Application.LoadLevel("Loading");
		}
		else {
			Application.LoadLevel("mainMenu");
		}
	}
}
