/*
 * Shows the result of a monkey card combine, taken from the front of
 * LocalData1ToSky.instance.GotTypeMonkeyCard. A positive entry puts that card under
 * parentMonkeyCard, and any other value shows a failure text. Each Ok click removes the front
 * entry of both lists and then either refills the same popup or destroys it.
 */
using UnityEngine;

public class PopUpGotMonkeyCard : MonoBehaviour {
	
	public static PopUpGotMonkeyCard instance;
	public GameObject btOk, btShare, parentDestroy, parentMonkeyCard;
	GameObject monkeyCard;
	public UILabel txLabelKet;
	public GameObject bigCardPrefab;
	
	void Awake()
	{
		instance=this;
	}
	
	// Use this for initialization
	void Start () {
		fillBoard();
		UIEventListener.Get(btOk).onClick+=DestroyThis;
		UIEventListener.Get(btShare).onClick+=ShareThisMonkeyCard;
	}
	
	void fillBoard()
	{
		// Removes the card from the previous entry so that a refill keeps a single card.
		if(monkeyCard!=null)
		{
			Destroy(monkeyCard);
		}
		if(LocalData1ToSky.instance.GotTypeMonkeyCard[0]>0)
		{
			// Entries are one-based, so an entry of 3 picks collections[2].
			GameObject objectTarget= bigCardPrefab.GetComponent<CardCollections>().collections[LocalData1ToSky.instance.GotTypeMonkeyCard[0]-1] as GameObject;
			monkeyCard= (GameObject) Instantiate(objectTarget, Vector3.zero, Quaternion.Euler(Vector3.zero));
			monkeyCard.transform.parent=parentMonkeyCard.transform;
			monkeyCard.transform.localPosition = new Vector3( 0, 0, -1 );
			monkeyCard.transform.localScale = new Vector3(1,1,1);
					
			txLabelKet.text="You got new monkey card !!";
		}else
		{
			txLabelKet.text="You failed combine monkey card!!";
		}
	}
	
	void ShareThisMonkeyCard(GameObject go)
	{
		if(LocalData1ToSky.instance.GotTypeMonkeyCard[0]>0 )
		{
			if(!LocalData1ToSky.instance.isGuest)
				facebookHelper.instance.shareMonkeyCardRequest();
		}
	}
	
	void DestroyThis(GameObject go)
	{
		// Both lists need an entry here. showOnceMonkeyCard[0] still belongs to the removed card,
		// because that list shifts only below.
		LocalData1ToSky.instance.GotTypeMonkeyCard.RemoveAt(0);
		if(LocalData1ToSky.instance.showOnceMonkeyCard[0]==true)
		{
			LocalData1ToSky.instance.showOnceMonkeyCard.RemoveAt(0);
			Destroy(parentDestroy);
			Resources.UnloadUnusedAssets();
		}else{
			LocalData1ToSky.instance.showOnceMonkeyCard.RemoveAt(0);
			if(LocalData1ToSky.instance.GotTypeMonkeyCard.Count>0)
			{
				fillBoard();
			}else
			{
				Destroy(parentDestroy);
				Resources.UnloadUnusedAssets();
			}
		}
	}
	
	void OnDestroy()
	{
		instance=null;
	}
}
