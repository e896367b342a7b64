/*
 * Drives one player slot in a two-player room display, switching it among idle, active and waiting
 * looks kept in status as 0, 1 and 2. SetActiveData moves the slot to active and fills in name,
 * win percentage, card model, league border and a streak bar, while ChangeCard swaps only the card
 * model. While waiting, a repeating DotAnim call animates the label until SetIdle or SetActive
 * cancels it.
 */
using UnityEngine;

public class DuetRoomUserComponent : MonoBehaviour {
	
	public GameObject goActive;
	public GameObject goIdle;
	public GameObject labelInfo;
	public GameObject btnClose;
	public GameObject btnInvite;
	public GameObject btnRandom;
	public GameObject btnChat;
	
	public GameObject card;
	public GameObject border;

	public UITexture picture;
	
	public UILabel txtName;
	public UILabel txtWin;
	
	public GameObject monkeyEmpty;
	public GameObject monkeyFull;
	
	public GameObject infoBar;
	public UILabel lblInfo;
	
	public GameObject prefabEmpty;
	public GameObject prefabCards;
	
	public Texture2D imgGuest;
	
	public int status;
	
	void Start() {
		// onPress fires with true on press and false on release, so the info bar stays visible
		// only while the press is held.
		UIEventListener.Get(monkeyEmpty).onPress += OnInfoBar;
		infoBar.SetActive(false);
	}
	
	void OnInfoBar(GameObject go, bool state) {
		infoBar.SetActive(state);
	}
	
	public void SetIdle() {
		status = 0;
		goActive.SetActive(false);
		labelInfo.SetActive(false);
		goIdle.SetActive(true);
		monkeyEmpty.SetActive(false);
		monkeyFull.SetActive(false);
		border.SetActive(false);
		
		infoBar.SetActive(false);
		
		CancelInvoke("DotAnim");
	}
	
	public void SetActive() {
		status = 1;
		goActive.SetActive(true);
		labelInfo.SetActive(false);
		goIdle.SetActive(false);
		monkeyEmpty.SetActive(true);
		monkeyFull.SetActive(true);
		border.SetActive(true);
		
		infoBar.SetActive(false);
		
		CancelInvoke("DotAnim");
	}
	
	public void SetWait() {
		status = 2;
		goActive.SetActive(false);
		goIdle.SetActive(false);
		labelInfo.SetActive(true);
		monkeyEmpty.SetActive(false);
		monkeyFull.SetActive(false);
		border.SetActive(false);
		InvokeRepeating("DotAnim", 0.5f, 0.5f);
	}
	
	int dots = 3;
	
	void DotAnim() {
		// dots runs 3 → 1 → 2 → 3, so the label reads "Waiting .", then "Waiting ..", then
		// "Waiting ..." and repeats; starting at 3 makes the first tick show one dot.
		dots = (dots % 3) + 1;
		labelInfo.GetComponent<UILabel>().text = "Waiting ";
		for(int i=0; i<dots; i++) {
			labelInfo.GetComponent<UILabel>().text = labelInfo.GetComponent<UILabel>().text + "."; 
		}
	}
	
	public void SetActiveData(string loginId, string loginName, int persen, int cardId, int league, long winStreak)
	{
		SetActive();
		
		txtName.text = loginName;
		txtWin.text = persen + "%";
		
		GameObject cardToDestroy = null;
		// Object.Destroy is deferred to the end of the frame, so the old card still exists while
		// the new one is attached below it.
		cardToDestroy = card.transform.GetChild(0).gameObject;
		if(cardToDestroy) {
			GameObject.Destroy(cardToDestroy);
		}
		
		GameObject cardPrefab;
		// cardId 0 means no card; other ids are one-based into collections, so cardId 1 loads
		// collections[0].
		if(cardId == 0) {
			cardPrefab = prefabEmpty;
		} else {
			cardPrefab = prefabCards.GetComponent<CardCollections>().collections[cardId - 1];
		}

		GameObject tempCard = (GameObject) Instantiate(cardPrefab, Vector3.zero,
		                                              	Quaternion.Euler(Vector3.zero));
		tempCard.layer = card.layer;
		tempCard.transform.parent = card.transform;
		tempCard.transform.localPosition = Vector3.zero;
		tempCard.transform.localScale = Vector3.one;
		

		// Leagues 1 to 5 only change the sprite on the border that SetActive just enabled; any
		// other value keeps the border visible with its previous sprite.
		if(league == 0) {
			border.SetActive(false);
		} else if(league == 1) {
			border.GetComponent<UISprite>().spriteName = "img_borderBronze";
		} else if(league == 2) {
			border.GetComponent<UISprite>().spriteName = "img_borderSilver";
		} else if(league == 3) {
			border.GetComponent<UISprite>().spriteName = "img_borderGold";
		} else if(league == 4) {
			border.GetComponent<UISprite>().spriteName = "img_borderDiamond";
		} else if(league == 5) {
			border.GetComponent<UISprite>().spriteName = "img_borderTitanium";
		}
		
		// Streak share is (winStreak + 10) / 1000 capped at 0.3, shown as a percent and rescaled
		// so the cap fills 0.65 of the bar. Example: winStreak 40 gives 0.05, label 5.0% and fill
		// about 0.108; winStreak 290 or more gives 30.0% and fill 0.65.
		float i = winStreak + 10;
		i /= 1000;
		if(i > 0.3f) {
			i = 0.3f;
		}
		lblInfo.text = (i*100).ToString("N1") + "%";
		i = i * 0.65f / 0.3f;
		monkeyFull.GetComponent<UISprite>().fillAmount = i;
		
		// Ids containing Professor or Assistant skip the profile picture request, so the picture
		// is left as it was.
		if(!loginId.Contains("Professor") && !loginId.Contains("Assistant")) {
			StartCoroutine(facebookHelper.instance.SetFacebookProfilePicture(picture, loginId, 100, imgGuest));
		}
	}
	
	public void ChangeCard(int cardId)
	{
		GameObject cardToDestroy = null;
		cardToDestroy = card.transform.GetChild(0).gameObject;
		if(cardToDestroy) {
			GameObject.Destroy(cardToDestroy);
		}
		
		GameObject cardPrefab;
		if(cardId == 0) {
			cardPrefab = prefabEmpty;
		} else {
			cardPrefab = prefabCards.GetComponent<CardCollections>().collections[cardId - 1];
		}
		
		GameObject tempCard = (GameObject) Instantiate(cardPrefab, Vector3.zero,
		                                              	Quaternion.Euler(Vector3.zero));
		tempCard.layer = card.layer;
		tempCard.transform.parent = card.transform;
		tempCard.transform.localPosition = Vector3.zero;
		tempCard.transform.localScale = Vector3.one;
	}
	
}
