/*
 * Drives a tournament result screen that loads data from a SmartFox server in stages and then
 * shows the top three entries per game mode on solo or team rows. Update walks the stageLoadData
 * counter. It sends one extension request per stage, then idles on the value plus one until a
 * public Finish callback moves it on. FinishGetFriendLeaderBoard triggers StartToFillContent,
 * which sets the flag that lets tab and mode clicks refill rows and may load a prize scene. Mode,
 * tab and battle buttons all end in SetContentTournament, which pushes the current mode and tab
 * into every row.
 */
using UnityEngine;
using System;

using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;
using Sfs2X.Logging;

public class tournamentResult : MonoBehaviour {
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so other code can reach the live screen, for example
	/// to forward loaded photos.
	/// </summary>
	public static tournamentResult instance;
	/// <summary>
	/// Solo rows, one per rank; each hides itself in mode 3.
	/// </summary>
	public tournamentResult_content[] contentTournament = new tournamentResult_content[3];
	/// <summary>
	/// Team rows, one per rank; each hides itself in modes 0 to 2.
	/// </summary>
	public tournamentResult_contentTeam[] contentTournamentTeam = new tournamentResult_contentTeam[3];
	/// <summary>
	/// Indexed by the number parsed from "bt_mode_N"; slot 0 stands for whichever battle mode was
	/// picked with bt_mode_battle.
	/// </summary>
	public BoxCollider[] btMode=new BoxCollider[3];
	public BoxCollider[] btFriend=new BoxCollider[2];
	public GameObject inactiveTab;
	public GameObject activeTab;
	/// <summary>
	/// 0 selects the friend tab and 1 the world tab; passed to the rows as their tab argument.
	/// </summary>
	private int currentChooseFriend;
	/// <summary>
	/// 0, 1 and 2 fill solo rows; 3 fills team rows.
	/// </summary>
	private int currentChooseMode;
	public GameObject goGlow;
	public BoxCollider btOk;
	
	/// <summary>
	/// False until StartToFillContent runs. Before then, tab clicks only flip the tab graphic and
	/// mode clicks only move the glow.
	/// </summary>
	private bool StartFillContentTournamentResult;
	
	public mainMenu_dropDown menuDropDown;
	public BoxCollider[] bt_mode_battle=new BoxCollider[2];
	/// <summary>
	/// Holds solo (0) or team (3), so pressing mode button 0 reopens the last picked battle mode.
	/// </summary>
	private int chooseBattleMode;
	void Awake () {
		instance = this;
	}

	/// <summary>
	/// Loading stage: a multiple of ten means the next request is due, and that value plus one
	/// means its Finish callback is awaited.
	/// </summary>
	private int stageLoadData;

	void Start(){
		// Starting at 5 makes the first Update send the initial request.
		stageLoadData=5;
		int i=0, a=0;
		a=btFriend.Length;
		for(i=0;i<a;i++){
			UIEventListener.Get(btFriend[i].gameObject).onClick += ChooseTabFriend;
		}
		a=btMode.Length;
		for(i=0;i<a;i++){
			UIEventListener.Get(btMode[i].gameObject).onClick += ChooseMode;
		}
		a = contentTournament.Length;
		for(i=0;i<a;i++){
			// Rows stay hidden until SetContentTournament first activates them.
			contentTournament[i].gameObject.SetActive(false);
		}

		a = bt_mode_battle.Length;
		for(i=0;i<a;i++){
			UIEventListener.Get(bt_mode_battle[i].gameObject).onClick += chooseModeBattle;
		}
		currentChooseFriend=0;
		currentChooseMode=0;
		chooseBattleMode=0;
		UIEventListener.Get(btOk.gameObject).onClick += ClickOK;
	}

	/// <summary>
	/// The index is parsed from names like "bt_tab_1"; an unparsable name leaves 0. Tab 0 forces
	/// activeTab's x scale and inactiveTab's x position positive, and tab 1 forces both negative,
	/// which mirrors the graphic.
	/// </summary>
	private void ChooseTabFriend(GameObject go){
		int i=0;
		Int32.TryParse(go.name.Replace("bt_tab_",string.Empty),out i);
		if(i!=currentChooseFriend){
			float valX=0;
			float scaleX=1f;
			switch(i){
			case 0:
				valX=activeTab.transform.localScale.x;
				if(valX<=0){
					valX*=-1;
				}
				scaleX=inactiveTab.transform.localPosition.x;
				if(scaleX<=0){
					scaleX*=-1;
				}
				break;
			case 1:
				valX=activeTab.transform.localScale.x;
				if(valX>0){
					valX*=-1;
				}
				scaleX=inactiveTab.transform.localPosition.x;
				if(scaleX>0){
					scaleX*=-1;
				}
				break;
			}
			inactiveTab.transform.localPosition = new Vector3(scaleX,inactiveTab.transform.localPosition.y,inactiveTab.transform.localPosition.z);
			activeTab.transform.localScale = new Vector3(valX,activeTab.transform.localScale.y,activeTab.transform.localScale.z);
			// The selected tab and the rows change only after filling has started; earlier clicks
			// flip the graphic alone.
			if(StartFillContentTournamentResult){
				currentChooseFriend=i;
				SetContentTournament();
			}
		}
	}

	/// <summary>
	/// A name "bt_mode_N" gives N. An N of 0 is replaced by chooseBattleMode, so it becomes 0 or 3,
	/// and it also toggles the drop-down through CallFilled.
	/// </summary>
	private void ChooseMode(GameObject go){
		int i=0;
		Int32.TryParse(go.name.Replace("bt_mode_",string.Empty),out i);
		if(i==0){
			i=chooseBattleMode;
			menuDropDown.CallFilled();
		}
		if(i!=currentChooseMode){
			// btMode holds three buttons, so mode 3 puts the glow over slot 0, the shared battle
			// button. The z minus 2 places the glow in front.
			if(i<3){
				goGlow.transform.localPosition = new Vector3(btMode[i].transform.localPosition.x,btMode[i].transform.localPosition.y,btMode[i].transform.localPosition.z-2);
			}else{
				goGlow.transform.localPosition = new Vector3(btMode[0].transform.localPosition.x,btMode[0].transform.localPosition.y,btMode[0].transform.localPosition.z-2);
			}
			if(StartFillContentTournamentResult){
				int j=0;
				// In every mode, a friend first-place value of 0 or less disables the friend tab
				// button and forces the world tab (j = 1).
				switch(i){
				case 0:
					if(LocalData1ToSky.instance.userData["friendBattle1"]<=0){
						btFriend[0].enabled=false;
						j=1;
					}else{
						btFriend[0].enabled=true;
						j=0;
					}
					break;
				case 1:
					if(LocalData1ToSky.instance.userData["friendClassic1"]<=0){
						btFriend[0].enabled=false;
						j=1;
					}else{
						btFriend[0].enabled=true;
						j=0;
					}
					// Modes 1 and 2 close the drop-down if it is open.
					if(menuDropDown.showPanel){
						menuDropDown.CallFilled();
					}
					break;
				case 2:
					if(LocalData1ToSky.instance.userData["friendInfinite1"]<=0){
						btFriend[0].enabled=false;
						j=1;
					}else{
						btFriend[0].enabled=true;
						j=0;
					}
					if(menuDropDown.showPanel){
						menuDropDown.CallFilled();
					}
					break;
				case 3:
					if(LocalData1ToSky.instance.userData["friendTeam11"]<=0){
						btFriend[0].enabled=false;
						j=1;
					}else{
						btFriend[0].enabled=true;
						j=0;
					}
					break;
				}
				currentChooseMode=i;
				// Switching tab through ChooseTabFriend already refreshes the rows, so
				// SetContentTournament is called directly only when the tab stays the same.
				if(j!=currentChooseFriend){
					ChooseTabFriend(btFriend[j].gameObject);
				}else{
					SetContentTournament();
				}
			}
		}
	}

	/// <summary>
	/// btSolo selects mode 0 and btTeam mode 3; any other name yields mode 0 without changing
	/// chooseBattleMode. Rows refresh only when the mode changes, and this path does not wait for
	/// StartFillContentTournamentResult.
	/// </summary>
	private void chooseModeBattle(GameObject go){
		int i=0;
		if(go.name=="btSolo"){
			i=0;
			chooseBattleMode=0;
		}else if(go.name=="btTeam"){
			i=3;
			chooseBattleMode=3;
		}
		
		if(menuDropDown.showPanel){
			menuDropDown.CallFilled();
		}
		if(i!=currentChooseMode){
			currentChooseMode=i;
			SetContentTournament();
		}				
	}

	/// <summary>
	/// Chooses the starting tab the same way ChooseMode does. For example, mode 0 with
	/// userData["friendBattle1"] at 0 disables the friend tab and goes through ChooseTabFriend(1),
	/// which refreshes the rows.
	/// </summary>
	private void StartToFillContent(){
		StartFillContentTournamentResult=true;
		int j=0;
		switch(currentChooseMode){
		case 0:
			if(LocalData1ToSky.instance.userData["friendBattle1"]<=0){
				btFriend[0].enabled=false;
				j=1;
			}else{
				btFriend[0].enabled=true;
				j=0;
			}
			break;
		case 1:
			if(LocalData1ToSky.instance.userData["friendClassic1"]<=0){
				btFriend[0].enabled=false;
				j=1;
			}else{
				btFriend[0].enabled=true;
				j=0;
			}
			break;
		case 2:
			if(LocalData1ToSky.instance.userData["friendInfinite1"]<=0){
				btFriend[0].enabled=false;
				j=1;
			}else{
				btFriend[0].enabled=true;
				j=0;
			}
			break;
		case 3:
			if(LocalData1ToSky.instance.userData["friendTeam11"]<=0){
				btFriend[0].enabled=false;
				j=1;
			}else{
				btFriend[0].enabled=true;
				j=0;
			}
			break;
		}
		if(j>=1){
			ChooseTabFriend(btFriend[j].gameObject);
		}else{
			SetContentTournament();			
		}

		// FinishGetFriendLeaderBoard sets the stage to 20 before calling this method, so the check
		// passes on that path.
		if(stageLoadData>=20){
			// A signed-in user with any prize flag at 1 or more gets the winningTournament scene
			// loaded on top. Guests have every prize flag reset to 0 instead.
			if(!LocalData1ToSky.instance.isGuest){
				if(LocalData1ToSky.instance.userData["hasWorldInfinitePrize"]>=1 || 
				   LocalData1ToSky.instance.userData["hasWorldClassicPrize"]>=1 || 
				   LocalData1ToSky.instance.userData["hasWorldBattlePrize"]>=1 || 
				   LocalData1ToSky.instance.userData["hasFriendInfinitePrize"]>=1 || 
				   LocalData1ToSky.instance.userData["hasFriendClassicPrize"]>=1 || 
				   LocalData1ToSky.instance.userData["hasFriendBattlePrize"]>=1 || 
				   LocalData1ToSky.instance.userData["hasWorldTeamPrize"]>=1 || 
				   LocalData1ToSky.instance.userData["hasFriendTeamPrize"]>=1 ){

					Application.LoadLevelAdditive("winningTournament");}
			}else{
				LocalData1ToSky.instance.userData["hasWorldInfinitePrize"]=0;
				LocalData1ToSky.instance.userData["hasWorldClassicPrize"]=0;
				LocalData1ToSky.instance.userData["hasWorldBattlePrize"]=0;
				LocalData1ToSky.instance.userData["hasWorldTeamPrize"]=0;
				LocalData1ToSky.instance.userData["hasFriendTeamPrize"]=0;
				LocalData1ToSky.instance.userData["hasFriendInfinitePrize"]=0;
				LocalData1ToSky.instance.userData["hasFriendClassicPrize"]=0;
				LocalData1ToSky.instance.userData["hasFriendBattlePrize"]=0;
			}
		}
	}

	/// <summary>
	/// Activates every row and passes the row index as rank, where 0 is first place. Each row reads
	/// its own data and may hide itself again for modes it does not handle.
	/// </summary>
	private void SetContentTournament(){
		int i=0, a=0;
		a = contentTournament.Length;
		for(i=0;i<a;i++){
			if(!contentTournament[i].gameObject.activeSelf){
				contentTournament[i].gameObject.SetActive(true);
			}
			contentTournament[i].SetValue(currentChooseMode,currentChooseFriend,i);
		}
		a = contentTournamentTeam.Length;
		for(i=0;i<a;i++){
			if(!contentTournamentTeam[i].gameObject.activeSelf){
				contentTournamentTeam[i].gameObject.SetActive(true);
			}
			contentTournamentTeam[i].SetValue(currentChooseMode,currentChooseFriend,i);
		}
	}
	#region update photo
	/// <summary>
	/// Each row compares idPhoto with its own stored leaderboard entry, so only rows that match
	/// swap in the photo.
	/// </summary>
	public void CallContentToUpdatePhoto(string idPhoto){
		int i=0, a=0;
		a = contentTournament.Length;
		for(i=0;i<a;i++){
			contentTournament[i].JustUpdatePhoto(idPhoto);
		}
		a = contentTournamentTeam.Length;
		for(i=0;i<a;i++){
			contentTournamentTeam[i].JustUpdatePhoto(idPhoto);
		}
	}
	#endregion

	/// <summary>
	/// Sends request "615", sets viewTournamentResult to 1 in userData, then loads the mainMenu
	/// scene.
	/// </summary>
	private void ClickOK(GameObject go){
		SFSObject objOut = new SFSObject();
		objOut.PutUtfString("1", "615");
		SmartFoxManager.instance.smartFox.Send(new ExtensionRequest("1", objOut));
		LocalData1ToSky.instance.userData["viewTournamentResult"]=1;
		Application.LoadLevel("mainMenu");
	}
	
	#region pinging
	/// <summary>
	/// Each multiple-of-ten case sends at most one request and moves to a waiting value. Values not
	/// listed, such as 6, 11, 21, 41 or 90, do nothing, so the screen idles until a callback
	/// advances the stage.
	/// </summary>
	void Update () {
		switch(stageLoadData){
		case 5:
			SFSObject objOut = new SFSObject();
			objOut.PutUtfString("1", "42");
			SmartFoxManager.instance.smartFox.Send(new ExtensionRequest("1", objOut));
			stageLoadData=6;
			break;
		case 10:
			SFSObject objOut1 = new SFSObject();
			objOut1.PutUtfString("1", "530");
			SmartFoxManager.instance.smartFox.Send(new ExtensionRequest("1", objOut1));
			stageLoadData=11;
			break;
		case 20:
			SFSObject objOut2 = new SFSObject();
			objOut2.PutUtfString("1", "625");
			SmartFoxManager.instance.smartFox.Send(new ExtensionRequest("1", objOut2));
			if(!LocalData1ToSky.instance.isGuest){
				facebookHelper.instance.CallFromMainMenu();
			}
			stageLoadData=21;
			break;
		// Stage 30 needs no request and moves straight to 40.
		case 30:
			stageLoadData=40;
			break;
		case 40:
			// Signed-in users wait here each frame until facebookHelper has the list of friends
			// who installed the app. That list is then sent as a string array under key "551".
			// Guests skip to 50.
			if(!LocalData1ToSky.instance.isGuest){
				if(facebookHelper.instance.hasGetFriendWhoInstalledApp){
					SFSObject objOut3 = new SFSObject();
					objOut3.PutUtfString("1","550");
					objOut3.PutUtfStringArray("551",facebookHelper.instance.IDFriendInstalledGame.ToArray());
					SmartFoxManager.instance.smartFox.Send(new ExtensionRequest("1", objOut3));
					stageLoadData=41;
				}
			}else{
				stageLoadData=50;
			}
			break;
		case 50:
			// Stages 50 to 80 send requests only while FIRST_COME_FROM_MAINSCENE is true, and
			// otherwise skip ten ahead. Stage 80 clears the flag, so a later pass skips them
			// unless the flag is set again.
			if(GlobalDefine.Instance.FIRST_COME_FROM_MAINSCENE){
				//claimWelcomeBackMessage
				SFSObject objOut5 = new SFSObject();
				objOut5.PutUtfString("1", "54");
				SmartFoxManager.instance.smartFox.Send(new ExtensionRequest("1", objOut5));
				stageLoadData=51;
			}else{
				stageLoadData=60;
			}
			break;
		case 60:
			if(GlobalDefine.Instance.FIRST_COME_FROM_MAINSCENE){
				//get mission
				SFSObject objOut7 = new SFSObject();
				objOut7.PutUtfString("1", "55");
				SmartFoxManager.instance.smartFox.Send(new ExtensionRequest("1", objOut7));
				stageLoadData=61;
			}else{
				stageLoadData=70;
			}
			break;
		case 70:
			if(GlobalDefine.Instance.FIRST_COME_FROM_MAINSCENE){
				//get message
				SFSObject objOut8 = new SFSObject();
				objOut8.PutUtfString("1", "605");
				SmartFoxManager.instance.smartFox.Send(new ExtensionRequest("1", objOut8));
				stageLoadData=71;
			}else{
				stageLoadData=80;
			}
			break;
		case 80:
			if(GlobalDefine.Instance.FIRST_COME_FROM_MAINSCENE){
				//get skin
				SFSObject objOut9 = new SFSObject();
				objOut9.PutUtfString("1", "610");
				SmartFoxManager.instance.smartFox.Send(new ExtensionRequest("1", objOut9));
				GlobalDefine.Instance.FIRST_COME_FROM_MAINSCENE=false;
				stageLoadData=81;
			}else{
				stageLoadData=90;
			}
			break;
		}
	}
	
	/// <summary>
	/// Sets the stage to 10 whatever its value, so the next Update sends the following request.
	/// </summary>
	public void FinishGetWorldRanking(){
		stageLoadData=10;
	}
	/// <summary>
	/// Ignored before stage 10; otherwise advances to 20 and starts filling the rows.
	/// </summary>
	public void FinishGetFriendLeaderBoard(){
		if(stageLoadData>=10){
			stageLoadData=20;
			StartToFillContent();
		}
	}
	
	/// <summary>
	/// This and the other callbacks that test the stage only ever raise it, so a late reply cannot
	/// move it backward.
	/// </summary>
	public void FinishGetResetTime(){
		if(stageLoadData<30){
			stageLoadData=30;
		}
	}

	/// <summary>
	/// Moves the stage to 40 whatever its current value.
	/// </summary>
	public void FinishClaimWelcomeBack(){
		stageLoadData=40;
	}
	
	public void FinishSendFriendInstalledApp(){
		stageLoadData=50;
	}

	public void FinishGetMission(){
		if(stageLoadData<60){
			stageLoadData=60;
		}
	}

	public void FinishGetMessage(){
		if(stageLoadData<70){
			stageLoadData=70;
		}	
	}
	
	public void FinishGetSkin(){
		if(stageLoadData<80){
			stageLoadData=80;
		}	
	}

	public void FinishGetJokerChar(){
		if(stageLoadData<90){
			stageLoadData=90;
		}		
	}
	#endregion
	/// <summary>
	/// Clears the static reference so it does not point at a destroyed object.
	/// </summary>
	void OnDestroy () {
		instance = null;
	}
}
