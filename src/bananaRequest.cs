/*
 * Shows pending requests from LocalData1ToSky.instance.IdFBBananaRequest as rows of four people,
 * each row built by bananaRequest_parentScroll. Rows reach this popup through the static instance
 * and call AddPerson and RemovePerson, which fill userIDSentBanana. SendBanana sends the selected
 * IDs in one SmartFox extension request. DestroyThis sends another request, clears the pending
 * list and tears the popup down.
 */
using UnityEngine;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

public class bananaRequest : MonoBehaviour {
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so rows reach only the open popup.
	/// </summary>
	public static bananaRequest instance;
	public GameObject btClose;
	public GameObject parentDestroyMain;
	public GameObject parentDestroySecond;
	public UIGrid gridScroll;
	public bananaRequest_parentScroll prefabParentItem;
	private List<bananaRequest_parentScroll> parentScroll = new List<bananaRequest_parentScroll>();
	private List<int> userIDSentBanana = new List<int>();
	public BoxCollider btSendBanana;
	

	void Awake(){
		GlobalDefine.Instance.LOAD_LEVEL_BANANA_REQUEST=true;
		instance=this;
	}
	void Start(){
		UIEventListener.Get(btClose).onClick      +=DestroyThis;
		UIEventListener.Get(btSendBanana.gameObject).onClick      +=SendBanana;
		ArrangeScrollItem();
	}



	public void ArrangeScrollItem(){
		// This rounds up: 9 IDs give 9/4 = 2 with remainder 1, so 3 rows.
		int totalParent=LocalData1ToSky.instance.IdFBBananaRequest.Count/4;
		if((LocalData1ToSky.instance.IdFBBananaRequest.Count%4)>0){
			totalParent++;
		}
		int tempPool=parentScroll.Count;
		for(int i=0;i<tempPool;i++){
			Destroy(parentScroll[i].gameObject);
		}
		parentScroll.Clear();
		// Old rows are destroyed and the grid is reset before rebuilding, so a repeated call does
		// not stack rows.
		gridScroll.transform.localPosition=new Vector3(0,145,0);
		if(LocalData1ToSky.instance.IdFBBananaRequest.Count>0){
			for(int i=0;i<totalParent;i++){
				parentScroll.Add(NGUITools.AddChild(gridScroll.gameObject, prefabParentItem.gameObject).GetComponent<bananaRequest_parentScroll>());
				parentScroll[i].SetParentKe(i);
				// Row i sits i cell heights down, so with a cellHeight of 100, row 2 sits at y =
				// -200.
				parentScroll[i].transform.localPosition=new Vector3(0, -(i*gridScroll.cellHeight), -1f); 
			}
			btSendBanana.enabled=true;
		}
		else{
			// With nothing pending, the popup closes at once.
			DestroyThis(btClose);
		}
	}
	private void DestroyThis(GameObject go){
		SFSObject data = new SFSObject();
		data.PutUtfString("1","663");
		SmartFoxManager.instance.smartFox.Send(new ExtensionRequest("1",data));
		LocalData1ToSky.instance.IdFBBananaRequest.Clear();
		if(mainMenu.instance!=null){
			mainMenu.instance.ShowOTherPopUpFirst();
		}
		GlobalDefine.Instance.LOAD_LEVEL_BANANA_REQUEST=false;
		Destroy(parentDestroySecond);
		Destroy(parentDestroyMain);			
		Resources.UnloadUnusedAssets();
	}
	public void CallUpdatePhoto(string IDPhoto){
		int tempPool=parentScroll.Count;
		for(int i=0;i<tempPool;i++){
			parentScroll[i].UpdatePhoto(IDPhoto);
		}
	}
	public void AddPerson(int userID){
		userIDSentBanana.Add(userID);
	}
	public void RemovePerson(int userID){
		int tempPool=userIDSentBanana.Count;
		// Only the first matching ID is removed, and the break stops the loop before it reads the
		// shortened list.
		for(int i=0;i<tempPool;i++){
			if(userIDSentBanana[i]==userID){
				userIDSentBanana.RemoveAt(i);
				break;
			}
		}
	}
	private void SendBanana(GameObject go){
		if(userIDSentBanana.Count>0){
			SFSObject data = new SFSObject();
			data.PutUtfString("1", "654");
			data.PutIntArray("541", userIDSentBanana.ToArray());
			SmartFoxManager.instance.smartFox.Send(new ExtensionRequest("1",data));
			// The button stays off until ArrangeScrollItem runs again with pending requests.
			btSendBanana.enabled=false;
		}
	}
	
	
	void OnDestroy(){
		instance=null;
	}
}
