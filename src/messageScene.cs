/*
 * Runs the message pop-up. It builds one messageContent row per message counted by
 * LocalData1ToSky.instance.totalMessage, stacks the rows down the grid, and toggles the accept-all
 * button and the empty-inbox sprite. A static instance lets other code rebuild all rows, remove
 * one row by message index, or push a sender photo into a matching row. Closing destroys the
 * pop-up's parent objects, and OnDestroy clears the main menu's pop-up flag and the static
 * reference.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class messageScene : MonoBehaviour {

	#region Variable
	public static messageScene instance;

	public GameObject btClose;
	public GameObject parentDestroy;
	public GameObject parentGUIDestroy;
	
	public UIGrid gridParent;
	
	public BoxCollider btAcceptAll;
	
	public GameObject spNoMessage;
	
	string pathResources = "messageScene/";
	List<messageContent> msgContent = new List<messageContent>();
	#endregion
	
	void Awake(){
		// The instance is set in Awake so it is available before Start runs.
		instance = this;
	}
	
	void Start () {
		UIEventListener.Get(btClose).onClick += DestroyThis;
		UIEventListener.Get(btAcceptAll.gameObject).onClick+= AcceptAllMessage;
		
		if(LocalData1ToSky.instance.totalMessage > 0){
			spNoMessage.SetActive(false);
			btAcceptAll.gameObject.SetActive(true);
		}else{
			btAcceptAll.gameObject.SetActive(false);
		}
		
		gridParent.Reposition ();
		for(int loop = 0;loop < LocalData1ToSky.instance.totalMessage; loop++){
			msgContent.Add (Instantiate(Resources.Load(pathResources + "content",typeof(messageContent)))as messageContent);
			
			msgContent[loop].transform.parent = gridParent.transform;
			msgContent[loop].transform.localScale = new Vector3(1,1,1);
			// Rows are loaded from the Resources prefab messageScene/content and stacked by cell
			// height; with a cellHeight of 80, row 2 sits at y = -160.
			msgContent[loop].transform.localPosition = new Vector3(0,-(loop * gridParent.cellHeight),0);
			msgContent[loop].SetValue(loop);
		}
		
		// The empty-inbox sprite is positioned after the frame ends, and only if it is still
		// active.
		StartCoroutine(PlaceNoMessageAtCenter());
	}
	
	IEnumerator PlaceNoMessageAtCenter(){
			yield return new WaitForEndOfFrame();
			if(spNoMessage.activeSelf){
				spNoMessage.transform.localPosition = new Vector3(0,10f,-1f);
			}
	}
	
	// skenario ini di pakai untuk mereload ulang olahan theSFSObject kenapa? karena di case kesepakatan juga di arahkan kesini!
	public void UpdateMessageContentReceivedBanana(){
		
		// Every row is destroyed and rebuilt from the current LocalData1ToSky lists, because each
		// row's index is tied to its list position.
		for(int loop = 0,total = msgContent.Count;loop < total; loop++){
			
			// hapus msgContent
			Destroy(msgContent[loop].gameObject);
		}
		
		//reset and repopulate
		msgContent.Clear();
		gridParent.Reposition();
		
		if(LocalData1ToSky.instance.totalMessage > 0){
			btAcceptAll.gameObject.SetActive(true);
			// jika ada message sembunyikan spNoMessage
			spNoMessage.SetActive(false);
		}else{
			btAcceptAll.gameObject.SetActive(false);
			// jika message tidak ada spNoMessage gak usah di tampilin ulang!
		}
		
		for(int loop = 0;loop < LocalData1ToSky.instance.totalMessage; loop++){
			msgContent.Add (Instantiate(Resources.Load(pathResources + "content",typeof(messageContent)))as messageContent);
			
			msgContent[loop].transform.parent = gridParent.transform;
			msgContent[loop].transform.localScale = new Vector3(1,1,1);
			// ini starting message di paling atas!
			msgContent[loop].transform.localPosition = new Vector3(0,-(loop * gridParent.cellHeight),0);
			msgContent[loop].SetValue(loop);
		}
		
		Resources.UnloadUnusedAssets();
		
	}
	
	// ini kita update untuk lebih ringan, pada saat receive message "UI" akan load dari server saja tidak full update dari awal!
	public void UpdateTheMessageFromServer(long removeThisMessage){
		
		int total = msgContent.Count;
		
		// loop msgContent dlu
		for (int loop = 0; loop < total; loop++) {
			
			// Only the first row with a matching messageIdx is removed, and the break ends the
			// loop before the list shrinks under it.
			if(msgContent[loop].messageIdx == removeThisMessage){
				
				Destroy (msgContent [loop].gameObject);
				msgContent.RemoveAt (loop);
				break;
			}
		}
		
		// update grid position ke Awal
		gridParent.transform.localPosition = new Vector3 (10,145,0);
		
		total = msgContent.Count;
		
		for (int loop = 0; loop < total; loop++) {
			
			msgContent [loop].transform.localPosition = new Vector3 (0, -(loop * gridParent.cellHeight), 0);
		}
		
		// The empty or non-empty choice reads totalMessage from LocalData1ToSky rather than the
		// row count, so that count must already reflect the removal.
		if(LocalData1ToSky.instance.totalMessage > 0){
			btAcceptAll.gameObject.SetActive(true);
			//jika msg 0 sembunyikan spNoMessage
			if(spNoMessage.activeSelf){
				spNoMessage.SetActive(false);
			}
		}else{
			
			//jika msg 0 show spNoMessage
			if(!spNoMessage.activeSelf){
				spNoMessage.transform.localPosition = new Vector3(0,10f,-1f);
				spNoMessage.SetActive(true);
			}
			
			// When the inbox is empty, the accept-all collider and its button sprite color are
			// reset before the button is hidden, so it works again when messages return.
			btAcceptAll.enabled = true;
			btAcceptAll.gameObject.SetActive(false);
            UISprite spBtAccept = btAcceptAll.GetComponent<UIButton>().tweenTarget.GetComponent<UISprite>();
            spBtAccept.color = new Color(1f, 1f, 1f, 1f);
		}
		
		Resources.UnloadUnusedAssets();
	}
	
	void DestroyThis(GameObject go){
		Destroy(parentGUIDestroy);
		Destroy(parentDestroy);
		Resources.UnloadUnusedAssets();
	}

	//cari foto yang sama menggunakan senderID
	public void ApplyFriendPhoto(string friendId, Texture friendPhoto){
	
		// Only the first row with that senderID gets the photo.
		for(int loop = 0, total = msgContent.Count;loop < total; loop++){

			if(msgContent[loop].senderID == friendId){
				
				// terapkan photonya
				msgContent[loop].SetPhoto(friendPhoto);
				break;
			}
		}
	}
	
	/// <summary>
	/// Sends one accept request per row through each row's ClickToAccept, which also disables that
	/// row's button.
	/// </summary>
	void AcceptAllMessage(GameObject go){
		btAcceptAll.enabled = false;
		for(int loop = 0, total = msgContent.Count;loop < total; loop++){
			msgContent[loop].ClickToAccept(msgContent[loop].btAccept.gameObject);
		}
	}

	void OnDestroy(){
		
		// The pop-up flag is cleared only when a mainMenu instance exists.
		if(mainMenu.instance != null){
			mainMenu.instance.lagiPopUpScene = false;
		}
		
		instance = null;
	}
}
