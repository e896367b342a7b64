/*
 * Shows three tournament ranks in two columns, friends and world, from LocalData1ToSky's
 * progressFb and progressWd. For guests, isUpdate is set at once, so no ranks are drawn and the
 * guest view stays. For other users the ranks are drawn in Start if updateProgress is already
 * true. If it is not, Update polls it each frame and draws once when it turns true. isUpdate
 * ensures the drawing happens only once.
 */
using UnityEngine;
using System.Collections.Generic;

public class viewTournament : MonoBehaviour {

	public GameObject btnClose;
	bool isUpdate;

	public GameObject ObjProgress,ObjGuest,ObjNoFriend ;
	public List<UILabel> lblRankFb;
	public List<UILabel> lblRankWorld;
	public List<UILabel> lblStatFb;
	public List<UILabel> lblStatWorld;
	void Start () {
		UIEventListener.Get (btnClose).onClick += new UIEventListener.VoidDelegate (CloseDown);
		isUpdate = false;
		if (LocalData1ToSky.instance.isGuest == true) {
			isUpdate = true;
		} else if (LocalData1ToSky.instance.updateProgress == true) {
			ObjGuest.SetActive(false);
			ObjProgress.SetActive(true);
			for(int q =0;q<3;q++){
				int rank = LocalData1ToSky.instance.progressFb[q];
				// A rank of 0 or less hides that friend rank and its suffix and shows the
				// no-friend object.
				if(rank > 0){
					string rankString = rank.ToString();
					
					// Suffix rule: 11 to 13 take "th"; otherwise the last digit decides, so 22
					// gives "nd", 12 gives "th" and 101 gives "st".
					if ((rank >= 11) && (rank <= 13)){
						lblStatFb[q].text = "th";
					} else {
						string lastChar = rankString.Substring(rankString.Length - 1);
						if (lastChar.Equals("1")){
							lblStatFb[q].text = "st";
						}else if (lastChar.Equals("2")){
							lblStatFb[q].text = "nd";
						}else if (lastChar.Equals("3")){
							lblStatFb[q].text = "rd";
						}else{
							lblStatFb[q].text = "th";
						}
					}
					lblRankFb[q].text = rankString;
				}else{
					lblRankFb[q].gameObject.SetActive(false);
					lblStatFb[q].gameObject.SetActive(false);
					ObjNoFriend.SetActive(true);
				}
				
				// A world rank of 0 or less leaves those labels unchanged.
				rank = LocalData1ToSky.instance.progressWd[q];
				if(rank > 0){
					string rankString = rank.ToString();
					
					if ((rank >= 11) && (rank <= 13)){
						lblStatWorld[q].text = "th";
					} else {
						string lastChar = rankString.Substring(rankString.Length - 1);
						if (lastChar.Equals("1")){
							lblStatWorld[q].text = "st";
						}else if (lastChar.Equals("2")){
							lblStatWorld[q].text = "nd";
						}else if (lastChar.Equals("3")){
							lblStatWorld[q].text = "rd";
						}else{
							lblStatWorld[q].text = "th";
						}
					}
					lblRankWorld[q].text = rankString;
				}
			}
			isUpdate = true;
		}
	}

	// Update is called once per frame
	void Update () {
		// Same drawing as in Start, run on the first frame where updateProgress is true.
		if (isUpdate == false) {
			if (LocalData1ToSky.instance.updateProgress == true) {
				ObjGuest.SetActive (false);
				ObjProgress.SetActive (true);
				for (int q = 0; q < 3; q++) {
					int rank = LocalData1ToSky.instance.progressFb [q];
					if (rank > 0) {
						string rankString = rank.ToString ();
	
						if ((rank >= 11) && (rank <= 13)) {
							lblStatFb [q].text = "th";
						} else {
							string lastChar = rankString.Substring (rankString.Length - 1);
							if (lastChar.Equals ("1")) {
								lblStatFb [q].text = "st";
							} else if (lastChar.Equals ("2")) {
								lblStatFb [q].text = "nd";
							} else if (lastChar.Equals ("3")) {
								lblStatFb [q].text = "rd";
							} else {
								lblStatFb [q].text = "th";
							}
						}
						lblRankFb [q].text = rankString;
					} else {
						lblRankFb [q].gameObject.SetActive (false);
						lblStatFb [q].gameObject.SetActive (false);
						ObjNoFriend.SetActive (true);
					}
	
					rank = LocalData1ToSky.instance.progressWd [q];
					if (rank > 0) {
						string rankString = rank.ToString ();

						if ((rank >= 11) && (rank <= 13)) {
							lblStatWorld [q].text = "th";
						} else {
							string lastChar = rankString.Substring (rankString.Length - 1);
							if (lastChar.Equals ("1")) {
								lblStatWorld [q].text = "st";
							} else if (lastChar.Equals ("2")) {
								lblStatWorld [q].text = "nd";
							} else if (lastChar.Equals ("3")) {
								lblStatWorld [q].text = "rd";
							} else {
								lblStatWorld [q].text = "th";
							}
						}
						lblRankWorld [q].text = rankString;
					}
				}
				isUpdate = true;
			}
		}
	}

	void CloseDown(GameObject go){
		// Destroys only this object.
		Destroy (this.gameObject);
	}
}
