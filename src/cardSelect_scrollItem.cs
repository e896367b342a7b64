/*
 * Drives one card in the picker's scroll row: ApplyValue shows its image and count badge, and a
 * click passes its ID to the single-slot picker. A press starts a timer that Update turns into the
 * info panel after 0.2 seconds. A drag that starts mostly vertical lifts the item out of the grid;
 * on release, Drop puts it back and, if it was lifted and released over a DragDropContainer, adds
 * or swaps the card in the slot. Most callbacks try cardSelect first and fall back to
 * cardSelectSingle.
 */
using UnityEngine;
using System.Collections;

public class cardSelect_scrollItem : MonoBehaviour {
	public BoxCollider thisCollider;
	GameObject goCard;
	public GameObject goYellow;
	public UILabel txSum;
	public int typeMonkeyCard;
	public int amountMonkeyCard;

	public GameObject bigCardPrefab;

	//DragDrop
	float absXPoint;
	float absYPoint;
	Vector3 posBeforeDrag;

	/// <summary>
	/// dragDropStr is countDrag from press until the first drag decides the gesture, then startDrag
	/// once the item is lifted. A non-empty iSayClick marks a release that must not count as a
	/// click.
	/// </summary>
	string dragDropStr = string.Empty;
	string iSayClick = string.Empty;

	float timerPress = 0;
	// Use this for initialization
	void Start () {
		UIEventListener.Get(gameObject).onClick += ClikToSlot;
	}

	public void ApplyValue(int typeCard, int sumCard){
		typeMonkeyCard = typeCard;
		amountMonkeyCard = sumCard;

		// The count badge appears only for two or more copies.
		if(amountMonkeyCard <= 1){
			goYellow.SetActive(false);
			txSum.gameObject.SetActive(false);
		}else{
			goYellow.SetActive(true);
			txSum.gameObject.SetActive(true);
			txSum.text = amountMonkeyCard.ToString();
		}

		
		// IDs are 1-based, so ID n uses collections[n-1].
		GameObject cardPrefab = bigCardPrefab.GetComponent<CardCollections>().collections[typeMonkeyCard-1];
		goCard = NGUITools.AddChild(gameObject,cardPrefab);
		goCard.transform.localScale = new Vector3(0.7f,0.7f,1);
		goCard.transform.localPosition = new Vector3(0,0,0);

	}
	
	void ClikToSlot(GameObject go){
		if(cardSelectSingle.instance!=null)
			cardSelectSingle.instance.AddToSlotCard(typeMonkeyCard,false);
	}
	
	#region DRAG_DROP
	void OnDrag (Vector2 delta){

		timerPress = 0;
		// Only the first drag event decides. A move more vertical than horizontal lifts the item;
		// otherwise the gesture stays a scroll and is marked as not a click.
		if(dragDropStr == "countDrag"){
			absXPoint = Mathf.Abs(delta.x);
			absYPoint = Mathf.Abs(delta.y);
			if(absYPoint > absXPoint){
				gameObject.transform.parent = DragDropRoot.root;
				Vector3 temp = gameObject.transform.localPosition;
				temp.z = -1;
				gameObject.transform.localPosition = temp;
				
				// With its own collider off, the ray at release hits whatever lies under the item,
				// which Drop reads from UICamera.lastHit.
				gameObject.GetComponent<BoxCollider>().enabled = false;
				NGUITools.MarkParentAsChanged(gameObject);
				
				dragDropStr = "startDrag";
			}else{
				iSayClick="click";
			}
		}else if(dragDropStr=="startDrag"){
			iSayClick="click";
			gameObject.transform.localPosition += (Vector3)delta;
		}
	}
	
	void OnPress(bool isPressed){
		
		if(isPressed){
			dragDropStr = "countDrag";
			posBeforeDrag = transform.localPosition;

			// Any value above 0 starts the long-press count in Update; OnDrag resets it to 0, so a
			// drag never opens the info panel.
			timerPress += Time.deltaTime;
		}else{
			if(cardSelect.instance!=null){
				if(string.IsNullOrEmpty(iSayClick))
					cardSelect.instance.AddToSlotCard(typeMonkeyCard,false);
			}

			// Unity cannot start a coroutine on an inactive object.
			if(gameObject.activeSelf)
				StartCoroutine(EnableColliderAgain());
			timerPress = 0;
			Drop();
		}
	}

	void Update(){//info untuk long press
		if(timerPress > 0){
			timerPress += Time.deltaTime;
			if(timerPress >= 0.2f){

				if(cardSelect.instance!=null){
					iSayClick="click";
					// Turning off the collider and removing the click handler keep the release
					// from also picking the card; EnableColliderAgain restores both.
					thisCollider.enabled = false;
					UIEventListener.Get(gameObject).onClick -= ClikToSlot;
					cardSelect.instance.ShowInfoCard(typeMonkeyCard, transform.position);
					timerPress = 0;
				}else if(cardSelectSingle.instance!=null){
					thisCollider.enabled = false;
					UIEventListener.Get(gameObject).onClick -= ClikToSlot;
					cardSelectSingle.instance.ShowInfoCard(typeMonkeyCard, transform.position);
					timerPress = 0;
				}
				
			}
		}

	}

	IEnumerator EnableColliderAgain(){
		yield return new WaitForEndOfFrame();
		thisCollider.enabled = true;
		// Removing before adding leaves exactly one ClikToSlot subscription, whether or not Update
		// removed it.
		UIEventListener.Get(gameObject).onClick -= ClikToSlot;
		UIEventListener.Get(gameObject).onClick += ClikToSlot;
		iSayClick=string.Empty;

		if(cardSelect.instance!=null){
			cardSelect.instance.HideInfoCard();
		}else if(cardSelectSingle.instance!=null){
			cardSelectSingle.instance.HideInfoCard();
		}
	}

	void Drop(){
		// Read before BackToPosition turns this collider back on.
		Collider colliderDrop = UICamera.lastHit.collider;

		DragDropContainer ddc = colliderDrop != null ? colliderDrop.gameObject.GetComponent<DragDropContainer>() : null;
		BackToPosition();
		
		if(dragDropStr == "startDrag" && ddc != null){
			
			// A drop on the empty-slot marker adds the card; a drop on a card already in the slot
			// replaces it.
			if(ddc.name.Contains("EmptyCard")){
				
				if(cardSelect.instance!=null){
					iSayClick=string.Empty;
					cardSelect.instance.AddToSlotCard(typeMonkeyCard,false);
				}else if(cardSelectSingle.instance!=null){
					cardSelectSingle.instance.AddToSlotCard(typeMonkeyCard,false);
				}
			}else if(ddc.name.Contains("cardSlot_")){
				if(cardSelect.instance!=null){
					cardSelect.instance.UpdateCardSlotMonkeyCard(typeMonkeyCard, ddc.name);
				}else if(cardSelectSingle.instance!=null){
					cardSelectSingle.instance.UpdateCardSlotMonkeyCard(typeMonkeyCard, ddc.name);
				}
			}
		}
		if(cardSelect.instance!=null){
			cardSelect.instance.HideInfoCard();
		}else if(cardSelectSingle.instance!=null){
			cardSelectSingle.instance.HideInfoCard();
		}
	}
	
	
	void BackToPosition(){
		
		gameObject.GetComponent<BoxCollider>().enabled = true;

		if(cardSelect.instance!=null){
			transform.parent = cardSelect.instance.gridParent.transform;
		}else if(cardSelectSingle.instance!=null){
			transform.parent =  cardSelectSingle.instance.gridParent.transform;
		}

		gameObject.transform.localPosition = posBeforeDrag;
		NGUITools.MarkParentAsChanged(gameObject);
	}
	
	
	
	#endregion
}
