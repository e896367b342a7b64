/*
 * Shows one division's leaderboard popup, five entries per page, for the division in GlobalDefine
 * SHOW_DIVISION. Start sizes the pager from refDivisionLeaderboard, fills the first page, plays
 * the emblem animations, and keeps only that division's border and matching shine decorations. The
 * pager buttons move currentViewPage, and ArrangeFriendView gives each of the five content rows
 * its entry index. UpdateContentPhoto refreshes rows whose fbID matches.
 */
using UnityEngine;

public class divisionLeaderboard : MonoBehaviour {
	public static divisionLeaderboard instance;

	public GameObject btClosePopUp;
	public GameObject parentDestroy;
	
	public My2dAnimasi animEmblem;
	public My2dAnimasi animTextEmblem;

	public UILabel txPage;
	public BoxCollider btNext;
	public BoxCollider btPrev;
	int maxPage;
	int tempCurrentViewPage;
	int currentViewPage;
	int startIdxFriendToView;

	public division_content[] contentDivision;
	public GameObject[] borderDivision;
	public GameObject[] shineDivision;

	void Awake(){
		instance = this;
	}

	// Use this for initialization
	void Start () {
		int totalFriend = LocalData1ToSky.instance.refDivisionLeaderboard.Count;
		// Integer division already truncates, so CeilToInt changes nothing. For example, 12
		// entries give 2 + 1 = 3 pages, 10 entries give 3 - 1 = 2, and 0 entries give 0, which
		// later blanks the page label.
		maxPage = Mathf.CeilToInt(totalFriend/5) + 1;
		if(totalFriend%5==0)
			maxPage-=1;

		tempCurrentViewPage = 0;
		currentViewPage = 0;

		if(maxPage <= 1){
			btNext.gameObject.SetActive(false);
			btPrev.gameObject.SetActive(false);
		}

		ArrangeFriendView();


		UIEventListener.Get(btClosePopUp).onClick += ClickToClosePopUp;
		UIEventListener.Get(btNext.gameObject).onClick += ClickNextPage;
		UIEventListener.Get(btPrev.gameObject).onClick += ClickPrevPage;


		animEmblem.PlayAnimasi(GlobalDefine.Instance.SHOW_DIVISION.ToString());
		animTextEmblem.PlayAnimasi(GlobalDefine.Instance.SHOW_DIVISION.ToString());

		int iLenthOfBorder = borderDivision.Length;
		for(int i=0; i<iLenthOfBorder; i++){

			// Division numbers are 1-based, so division 3 keeps border 2.
			if(i != (GlobalDefine.Instance.SHOW_DIVISION - 1)){
				Destroy(borderDivision[i].gameObject);
			}
		}

		// Division 6 or higher destroys shine 0, divisions 4 and 5 destroy shine 1, and anything
		// lower destroys both.
		if (GlobalDefine.Instance.SHOW_DIVISION >= 6) {
			Destroy (shineDivision [0]);
		} else if (GlobalDefine.Instance.SHOW_DIVISION >= 4 && GlobalDefine.Instance.SHOW_DIVISION < 6) {
			Destroy (shineDivision [1]);
		} else {
			Destroy(shineDivision[0]);
			Destroy(shineDivision[1]);
		}


		// ini buat inisialisasi content
		int lengthLoop = contentDivision.Length;
		for(int i=0; i<lengthLoop; i++){
			contentDivision[i].SetValue(i);
		}
	}

	void ClickNextPage(GameObject go){
		// An empty label means there are no pages.
		if(string.IsNullOrEmpty(txPage.text))return;

		tempCurrentViewPage = currentViewPage + 1;
		if(tempCurrentViewPage >= maxPage - 1)
			tempCurrentViewPage = maxPage - 1;

		if(tempCurrentViewPage != currentViewPage)
			ArrangeFriendView();
	}

	void ClickPrevPage(GameObject go){
		if(string.IsNullOrEmpty(txPage.text))return;

		tempCurrentViewPage = currentViewPage-1;

		if(tempCurrentViewPage < 0)
			tempCurrentViewPage =0;
		
		if(tempCurrentViewPage != currentViewPage)
			ArrangeFriendView();
	}

	void ArrangeFriendView(){
		currentViewPage = tempCurrentViewPage;
		txPage.text = (currentViewPage+1) + " / " + maxPage;
		if(maxPage<=0)
			txPage.text = string.Empty;

		// Page p shows entries 5p to 5p+4, so contentDivision needs at least five rows.
		startIdxFriendToView = currentViewPage * 5;

		for(int i=0;i<5;i++){
			contentDivision[i].SetValue(startIdxFriendToView);
			startIdxFriendToView++;
		}
	}

	void ClickToClosePopUp(GameObject go){
		Destroy(parentDestroy);
		Resources.UnloadUnusedAssets();

	}
	
	public void UpdateContentPhoto(string fbID){
		int totalContent = contentDivision.Length;
		for(int i=0;i<totalContent;i++){
			if(contentDivision[i].fbID == fbID){
				contentDivision[i].JustUpdatePhoto();
			}
		}
	}
	void OnDestroy(){
		instance = null;
	}
}
