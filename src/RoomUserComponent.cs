/*
 * Drives one player slot of a room lobby through four display states held in status: 0 empty, 1
 * free slot, 2 waiting with an animated dots label, and 3 occupied, which shows name, placement
 * counts, league emblem and border, two cards and a win-streak bar. Each Set method switches the
 * same group of child objects. SetIdle, SetEmpty and SetOpenActive cancel the DotAnim repeat, so
 * moving to one of them stops the waiting animation. Cards are swapped by destroying the first
 * child of card1 or card2 and instantiating a replacement under it. SetOpenActive does this for
 * both cards and ChangeCard for one.
 */
using UnityEngine;

public class RoomUserComponent:MonoBehaviour {

	public int slot;

	public GameObject goctive;
	public GameObject idle;

	public GameObject btnClose;
	public GameObject btnInvite;
	public GameObject btnRandom;
	public GameObject btnChat;

	public GameObject card1;
	public GameObject card2;

	public GameObject emblem;

	public UILabel lblInfo;
	public UILabel lblName;
	public UILabel lbl1st;
	public UILabel lbl2nd;
	public UILabel lbl3rd;

	public UITexture pic;
	public UISprite border;

	public GameObject monkeyFull;
	public GameObject monkeyBar;
	public GameObject infoBar;
	public UILabel lblInfoBar;

	public GameObject prefabEmpty;
	public GameObject prefabCards;
	public Texture2D imgGuest;

	/// <summary>
	/// Current display state returned by GetStatus: 0 empty, 1 free, 2 waiting, 3 occupied. Only
	/// the Set methods write it.
	/// </summary>
	private int status;
	/// <summary>
	/// Starts at 3 so the first DotAnim tick wraps to one dot.
	/// </summary>
	private int dots = 3;
	
	public int GetStatus ()
	{
		return status;
	}

	public void SetWaitingUsers()
	{
		SetPicture("Guest");
		status = 2;
		lblInfo.text = "Waiting ...";
		lblInfo.transform.localPosition = new Vector3(-86f,0f,-6f);
		lblInfo.transform.localScale = new Vector3(60f,60f,1f);
		goctive.SetActive(false);
		idle.SetActive(false);
		infoBar.SetActive(false);
		monkeyBar.SetActive(false);
		// Calls DotAnim every half second after a half-second wait, until SetIdle, SetEmpty or
		// SetOpenActive cancels it.
		InvokeRepeating("DotAnim",0.5f,0.5f);
		SetPicture("Guest");
	}

	private void DotAnim()
	{
		// dots % 3 + 1 maps 3 to 1, 1 to 2 and 2 to 3, so the label cycles through one, two and
		// three dots.
		dots = dots % 3 + 1;
		// The text is rebuilt from the base on each tick so the dots do not pile up.
		lblInfo.text = "Waiting ";
		for(int i=0; i < dots; i++)
		{
			lblInfo.text += ".";
		}
	}
	
	public void SetIdle()
	{
		SetPicture("Guest");
		status = 1;
		lblInfo.text = "FREE SLOT";
		lblInfo.transform.localPosition = new Vector3(-75f,43f,-6f);
		lblInfo.transform.localScale = new Vector3(40f,40f,1f);
		goctive.SetActive(false);
		idle.SetActive(true);
		infoBar.SetActive(false);
		monkeyBar.SetActive(false);
		CancelInvoke("DotAnim");
	}

	public void SetEmpty()
	{
		SetPicture("Guest");
		status = 0;
		lblInfo.text = string.Empty;
		goctive.SetActive(false);
		idle.SetActive(false);
		infoBar.SetActive(false);
		monkeyBar.SetActive(false);
		CancelInvoke("DotAnim");
	}

	/// <summary>
	/// c1 and c2 are card ids: 0 picks prefabEmpty and n picks collections[n-1]. A league outside 0
	/// to 5 leaves the emblem and border from the previous call unchanged.
	/// </summary>
	public void SetOpenActive(string loginId, string loginName, long league, long c1, long c2, long n1, long n2, long n3, long winStreak)
	{
		CancelInvoke("DotAnim");
		status = 3;
		lblInfo.text = string.Empty;
		goctive.SetActive(true);
		idle.SetActive(false);
		infoBar.SetActive(false);
		monkeyBar.SetActive(true);
		
		lblName.text = loginName;
		lbl1st.text = n1.ToString();
		lbl2nd.text = n2.ToString();
		lbl3rd.text = n3.ToString();
		if(league == 0){
			emblem.GetComponent<UISprite>().spriteName = "emblem_novice";
			emblem.GetComponent<UISprite>().MakePixelPerfect();
			// Novice hides the border; leagues 1 to 5 turn it back on.
			border.gameObject.SetActive(false);
		}else if(league == 1){
			emblem.GetComponent<UISprite>().spriteName = "emblem_bronze";
			emblem.GetComponent<UISprite>().MakePixelPerfect();
			border.spriteName = "img_borderBronze";
			border.gameObject.SetActive(true);
		}else if(league == 2){
			emblem.GetComponent<UISprite>().spriteName = "emblem_silver";
			emblem.GetComponent<UISprite>().MakePixelPerfect();
			border.spriteName = "img_borderSilver";
			border.gameObject.SetActive(true);
		}else if(league == 3){
			emblem.GetComponent<UISprite>().spriteName = "emblem_gold";
			emblem.GetComponent<UISprite>().MakePixelPerfect();
			border.spriteName = "img_borderGold";
			border.gameObject.SetActive(true);
		}else if(league == 4){
			emblem.GetComponent<UISprite>().spriteName = "emblem_diamond";
			emblem.GetComponent<UISprite>().MakePixelPerfect();
			border.spriteName = "img_borderDiamond";
			border.gameObject.SetActive(true);
		}else if(league == 5){
			emblem.GetComponent<UISprite>().spriteName = "emblem_titanium";
			emblem.GetComponent<UISprite>().MakePixelPerfect();
			border.spriteName = "img_borderTitanium";
			border.gameObject.SetActive(true);
		}
		
		// GetChild(0) throws when the holder has no child, so card1 and card2 must always hold a
		// card object for this swap to work.
		GameObject cardTemp = card1.transform.GetChild(0).gameObject;
		if( cardTemp )
			Destroy(cardTemp);
		
		GameObject cardReal;
		if( c1 == 0 )
		{
			cardReal = prefabEmpty;
		}else{
			// Ids are one-based: c1 = 3 instantiates collections[2].
			cardReal = prefabCards.GetComponent<CardCollections>().collections[(int)c1-1];
		}
		GameObject _prefab1 = (GameObject)Instantiate(cardReal, Vector3.zero, Quaternion.Euler(Vector3.zero));
		_prefab1.layer = card1.layer;
		// The card is parented to the holder, then its local position and scale are reset, so it
		// sits exactly on the holder. Its layer is copied from the holder.
		_prefab1.transform.parent = card1.transform;
		_prefab1.transform.localPosition = Vector3.zero;
		_prefab1.transform.localScale = Vector3.one;
		_prefab1 = null;
		cardReal = null;
		
		
		cardTemp = card2.transform.GetChild(0).gameObject;
		if( cardTemp )
			Destroy(cardTemp);
		
		if( c2 == 0 )
		{
			cardReal = prefabEmpty;
		}else{
			cardReal = prefabCards.GetComponent<CardCollections>().collections[(int)c2-1];
		}
		GameObject _prefab2 = (GameObject)Instantiate(cardReal, Vector3.zero, Quaternion.Euler(Vector3.zero));
		_prefab2.layer = card2.layer;
		_prefab2.transform.parent = card2.transform;
		_prefab2.transform.localPosition = Vector3.zero;
		_prefab2.transform.localScale = Vector3.one;

		// The rate is (winStreak + 10) / 1000, capped at 0.3. For example, winStreak 40 gives
		// 0.05, shown as 5.0%. Any streak of 290 or more hits the 30.0% cap.
		float monkeyRate = (float)(winStreak+10)/1000f;
		if( monkeyRate > 0.3f )
			monkeyRate = 0.3f;

		lblInfoBar.text = ( monkeyRate * 100f ).ToString("N1")+"%";
		
		// Maps the 0 to 0.3 rate onto a fill of 0 to 0.65, so the cap fills 65% of the sprite. The
		// 0.05 example gives a fill of about 0.108.
		monkeyRate = monkeyRate*0.65f/0.3f;
		monkeyFull.GetComponent<UISprite>().fillAmount = monkeyRate;
	}

	/// <summary>
	/// Replaces a single card: cardSlot 1 or 2 picks the holder, and cardId 0 gives prefabEmpty,
	/// otherwise collections[cardId-1]. Any other cardSlot does nothing.
	/// </summary>
	public void ChangeCard( int cardId, int cardSlot)
	{
		if( cardSlot == 1){
			GameObject cardTemp = card1.transform.GetChild(0).gameObject;
			if( cardTemp )
				Destroy(cardTemp);
			
			GameObject cardReal;
			if( cardId == 0 )
			{
				cardReal = prefabEmpty;
			}else{
				cardReal = prefabCards.GetComponent<CardCollections>().collections[cardId-1];
			}
			GameObject _prefab1 = (GameObject)Instantiate(cardReal, Vector3.zero, Quaternion.Euler(Vector3.zero));
			_prefab1.layer = card1.layer;
			_prefab1.transform.parent = card1.transform;
			_prefab1.transform.localPosition = Vector3.zero;
			_prefab1.transform.localScale = Vector3.one;
		}else if( cardSlot == 2 ){
			GameObject cardTemp = card2.transform.GetChild(0).gameObject;
			if( cardTemp )
				Destroy(cardTemp);
			
			GameObject cardReal;
			if( cardId == 0 )
			{
				cardReal = prefabEmpty;
			}else{
				cardReal = prefabCards.GetComponent<CardCollections>().collections[cardId-1];
			}
			GameObject _prefab2 = (GameObject)Instantiate(cardReal, Vector3.zero, Quaternion.Euler(Vector3.zero));
			_prefab2.layer = card2.layer;
			_prefab2.transform.parent = card2.transform;
			_prefab2.transform.localPosition = Vector3.zero;
			_prefab2.transform.localScale = Vector3.one;
		}
	}

	public void SetPicture(string loginId)
	{
		// Runs the profile-picture coroutine on pic at size 140, passing imgGuest. The state
		// methods call it with "Guest" as the id.
		StartCoroutine(facebookHelper.instance.SetFacebookProfilePicture(pic, loginId, 140, imgGuest));
	}
}
