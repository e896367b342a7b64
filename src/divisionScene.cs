/*
 * Shows the division emblems and opens a leaderboard for the one clicked. A click parses the
 * division index from the button name, builds in LocalData1ToSky the entry list for that division,
 * sets SHOW_DIVISION, and loads the divisionLeaderboard scene additively, which pages through
 * refDivisionLeaderboard.
 */
using UnityEngine;
using System.Collections;

public class divisionScene : MonoBehaviour {

	public GameObject btClosePopUp;
	public GameObject parentDestroy;


	public BoxCollider[] btDivision = new BoxCollider[6];

	int lengthLoop;
	// Use this for initialization
	void Start () {
		UIEventListener.Get(btClosePopUp).onClick += ClickToClosePopUp;

		lengthLoop = btDivision.Length;
		for(int i=0;i<lengthLoop;i++){
			UIEventListener.Get(btDivision[i].gameObject).onClick += ClickToBringInPopUpLeaderBoard;
		}
	}

	void ClickToBringInPopUpLeaderBoard(GameObject go){
		// Button names end with the index, so emblem_2 gives index 2 and division 3, and a name
		// that fails to parse gives 0. lengthLoop is reused to hold the index, so btDivision must
		// be ordered by it.
		string name = go.name.Replace("emblem_", string.Empty);
		int.TryParse(name, out lengthLoop);

		int lengthArr=0;
		// refScoreBest is built only once. Indices 0..n-1 are reordered along with allRankLeague
		// by swapping whenever entry i exceeds entry j, over all pairs. Ranks end largest first,
		// so 1, 3, 2 becomes 3, 2, 1, and each index stays with its rank.
		if (lengthLoop+1 != GlobalDefine.Instance.SHOW_DIVISION && LocalData1ToSky.instance.refScoreBest.Count<=0) {
			//sortir untuk league
			lengthArr = LocalData1ToSky.instance.allRankLeague.Count;
			
			for(int i=0; i<lengthArr; i++){
				LocalData1ToSky.instance.refScoreBest.Add(i);
			}
			
			long tempRank = 0;
			int tempBest = 0;
			for(int i=0; i<lengthArr;i++){
				for(int j=0; j<lengthArr; j++){
					
					if(LocalData1ToSky.instance.allRankLeague[i]>LocalData1ToSky.instance.allRankLeague[j]){
						tempRank = LocalData1ToSky.instance.allRankLeague[i];
						tempBest = LocalData1ToSky.instance.refScoreBest[i];
						
						LocalData1ToSky.instance.allRankLeague[i] = LocalData1ToSky.instance.allRankLeague[j];
						LocalData1ToSky.instance.refScoreBest[i] = LocalData1ToSky.instance.refScoreBest[j];
						
						LocalData1ToSky.instance.allRankLeague[j] = tempRank;
						LocalData1ToSky.instance.refScoreBest[j] = tempBest;
					}
				}
			}
		}






		LocalData1ToSky.instance.refDivisionLeaderboard.Clear();
		LocalData1ToSky.instance.refDivisionScore.Clear();

		

		lengthArr = LocalData1ToSky.instance.refScoreBest.Count;
		for(int i=0; i<lengthArr; i++){
			// Keeps, in rank order, the entries whose league value equals the clicked index,
			// storing both the original index and its position in the sorted list.
			if(LocalData1ToSky.instance.allLeagueLeaderBoard[LocalData1ToSky.instance.refScoreBest[i]] == lengthLoop){
				LocalData1ToSky.instance.refDivisionLeaderboard.Add(LocalData1ToSky.instance.refScoreBest[i]);
				LocalData1ToSky.instance.refDivisionScore.Add(i);
			}
		}

		GlobalDefine.Instance.SHOW_DIVISION = lengthLoop + 1;

		// The clicked emblem ignores clicks for 3 seconds, so a second click in that time does not
		// load the scene again.
		btDivision[lengthLoop].enabled = false;

		StartCoroutine(EnableCollider(btDivision[lengthLoop]));

		Application.LoadLevelAdditive("divisionLeaderboard");
	}


	IEnumerator EnableCollider(BoxCollider go){
		yield return new WaitForSeconds(3f);
		go.enabled = true;
	}
	void ClickToClosePopUp(GameObject go){
		// Clears the main menu's popup flag before destroying the popup root.
		if(mainMenu.instance!=null)
			mainMenu.instance.lagiPopUpScene = false;

		Destroy(parentDestroy);
		Resources.UnloadUnusedAssets();
		
	}
}
