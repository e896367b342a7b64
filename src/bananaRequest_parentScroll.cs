/*
 * Fills one scroll row of up to four slots from consecutive entries of IdFBBananaRequest, looking
 * each ID up in the leaderboard lists for its name and photo. Clicking a slot toggles its glow and
 * its udAdd flag, and adds or removes the user with the open bananaRequest. SetParentKe toggles
 * each filled slot once, so the people it finds start out selected.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class bananaRequest_parentScroll : MonoBehaviour {	
	public UITexture[] spPhoto=new UITexture[4];
	private string[] fbID=new string[4];
	private int[] userID=new int[4];
	public UILabel[] txName=new UILabel[4];
	private int[] refToMain=new int[4];
	
	public BoxCollider[] boxContent=new BoxCollider[4];
	
	public GameObject[] spGlow=new GameObject[4];
	
	private bool[] udAdd=new bool[4];
	

	
	void Start(){
		for(int i=0;i<4;i++){
			boxContent[i].name="content_"+i;
			UIEventListener.Get(boxContent[i].gameObject).onClick      += ChooseToSendBanana;
			udAdd[i]=false;
		}
	}
	
	private void ChooseToSendBanana(GameObject go){
		// The slot index comes from a collider name of the form content_N. If no number parses,
		// TryParse leaves indexStt at 0.
		string stt=go.name.Replace("content_",string.Empty);
		int indexStt=0;
		int.TryParse(stt,out indexStt);
		if(!udAdd[indexStt]){
			spGlow[indexStt].SetActive(true);
			bananaRequest.instance.AddPerson(userID[indexStt]);			
		}
		else{
			spGlow[indexStt].SetActive(false);
			bananaRequest.instance.RemovePerson(userID[indexStt]);
		}
		udAdd[indexStt]=!udAdd[indexStt];
	}
	
	public void SetParentKe(int parentKe){
		name="parent_"+parentKe;
		// Row parentKe covers request indices parentKe*4 through parentKe*4+3, so row 2 uses
		// indices 8 to 11.
		int indUserID=parentKe*4;
		int tempPool=LocalData1ToSky.instance.allFBIDLeaderBoard.Count;
		for(int i=0;i<4;i++){
			// Slots past the end of the list are hidden. An ID that is not in the leaderboard
			// leaves its slot visible but unfilled.
			if(indUserID<LocalData1ToSky.instance.IdFBBananaRequest.Count){
				for(int j=0;j<tempPool;j++){
					if(LocalData1ToSky.instance.IdFBBananaRequest[indUserID]==LocalData1ToSky.instance.allIDLeaderBoard[j]){
						refToMain[i]=j;
						fbID[i]=LocalData1ToSky.instance.allFBIDLeaderBoard[j];						
						userID[i]=LocalData1ToSky.instance.IdFBBananaRequest[indUserID];
						txName[i].text=ApplyName(LocalData1ToSky.instance.allNameLeaderBoard[j]);						
						UpdatePhoto(fbID[i]);
						ChooseToSendBanana(boxContent[i].gameObject);
						break;
					}
				}
			}
			else{
				boxContent[i].gameObject.SetActive(false);
			}
			indUserID++;
		}	
	}
	
	public void UpdatePhoto(string IDPhoto){
		
		for(int i=0;i<4;i++){
			if(fbID[i]==IDPhoto){
				int tempHolderPicInArray=facebookHelper.instance.AddFBIDToQueue(IDPhoto);
				// A negative index leaves the slot's texture unchanged.
				if(tempHolderPicInArray>=0){
					spPhoto[i].mainTexture=null;
					spPhoto[i].material=new Material (facebookHelper.instance.blendShader);
					spPhoto[i].mainTexture = facebookHelper.instance.PhotoLeaderboardID[tempHolderPicInArray];
					spPhoto[i].material.SetTexture("_MainTex",facebookHelper.instance.PhotoLeaderboardID[tempHolderPicInArray]);
					spPhoto[i].material.SetTexture("_AlphaTex",facebookHelper.instance.maskTexture);
					spPhoto[i].material.SetTexture("_BlendTex",facebookHelper.instance.blendTexture);				
				}
			}	
		}
	}	
	private string ApplyName(string name){	
		string st=Regex.Unescape(name);		
		return st;
	}
}
