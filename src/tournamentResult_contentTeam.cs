/*
 * Fills one team tournament row with two players' names, emblems and photos and one shared score.
 * It mirrors the solo row but stores two leaderboard indexes, one per player. JustUpdatePhoto
 * checks each of them separately against a loaded photo id.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class tournamentResult_contentTeam : MonoBehaviour {
	public UILabel txNameUser0;
	public UITexture spPhotoUser0;
	public My2dAnimasi spEmblem0;
	public UILabel txNameUser1;
	public UITexture spPhotoUser1;
	public My2dAnimasi spEmblem1;
	public UILabel txScore;
	
	private int IdModeContent;
	private int IdTypeFriend;
	private int crrRank;
	private int idUserWin0;
	private int idUserWin1;
	private int ScoreWin;
	private int refToMainLeaderboard0;
	private int refToMainLeaderboard1;
	/// <summary>
	/// Only mode 3 shows this row; modes 0 to 2 hide it. Friend keys join rank plus one with the
	/// player slot, so rank 0 reads "friendTeam11", "friendTeam12" and "valueTeam1". The world tab
	/// reads two id arrays and one score array at index rank.
	/// </summary>
	public void SetValue(int mode, int tab, int rank){//apply in the beggining
		if(!this.gameObject.activeSelf){
			this.gameObject.SetActive(true);
		}
		IdModeContent=mode;
		IdTypeFriend=tab;
		crrRank=rank;
		//set id user win
		switch(IdModeContent){
		case 0:
			this.gameObject.SetActive(false);
			break;
		case 1:
			this.gameObject.SetActive(false);
			break;
		case 2:
			this.gameObject.SetActive(false);
			break;
		case 3:
			switch(IdTypeFriend){
			case 0:
				idUserWin0=(int)LocalData1ToSky.instance.userData["friendTeam"+(crrRank+1)+"1"];
				idUserWin1=(int)LocalData1ToSky.instance.userData["friendTeam"+(crrRank+1)+"2"];
				ScoreWin=(int)LocalData1ToSky.instance.userData["valueTeam"+(crrRank+1)];
				break;
			case 1:
				idUserWin0=LocalData1ToSky.instance.idWorldBattleTeam1Tournament[crrRank];
				idUserWin1=LocalData1ToSky.instance.idWorldBattleTeam2Tournament[crrRank];
				ScoreWin=LocalData1ToSky.instance.ScoreWorldBattleTeamTournament[crrRank];
				break;
			}
			break;
		}
		int a = LocalData1ToSky.instance.allIDLeaderBoard.Count;
		// One scan checks both ids against each entry, so the two players may be found at any
		// positions. An id that is not found leaves that slot's fields unchanged.
		for(int i=0;i<a;i++){
			if(idUserWin0==LocalData1ToSky.instance.allIDLeaderBoard[i]){
				txNameUser0.text = ApplyText(LocalData1ToSky.instance.allNameLeaderBoard[i]);
				// The score is written only when the first player is found.
				if(IdModeContent==1){
					txScore.text=facebookHelper.instance.changeMiliSecondToMinSecMsSeparateByColon(ScoreWin);
				}else{
					txScore.text=facebookHelper.instance.FormatNominal(ScoreWin);
				}
				spEmblem0.PlayAnimasi(LocalData1ToSky.instance.allLeagueLeaderBoard[i].ToString());
				refToMainLeaderboard0=i;
				// Guests, and ids whose queue index is negative, get the default texture;
				// otherwise JustUpdatePhoto applies the photo now.
				if(!LocalData1ToSky.instance.allIsGuestLeaderBoard[refToMainLeaderboard0]){
					int idOnList0 = facebookHelper.instance.AddFBIDToQueue(LocalData1ToSky.instance.allFBIDLeaderBoard[refToMainLeaderboard0]);
					if(idOnList0>=0){
						JustUpdatePhoto(LocalData1ToSky.instance.allFBIDLeaderBoard[refToMainLeaderboard0]);
					}else{
						spPhotoUser0.mainTexture=facebookHelper.instance.defaultTexture;
					}
				}else{
					spPhotoUser0.mainTexture=facebookHelper.instance.defaultTexture;
				}
			}
			// The second player gets a name, emblem and photo but never writes the score.
			if(idUserWin1==LocalData1ToSky.instance.allIDLeaderBoard[i]){
				txNameUser1.text = ApplyText(LocalData1ToSky.instance.allNameLeaderBoard[i]);
				spEmblem1.PlayAnimasi(LocalData1ToSky.instance.allLeagueLeaderBoard[i].ToString());
				refToMainLeaderboard1=i;
				// Same photo rule as the first slot, applied to the second photo.
				if(!LocalData1ToSky.instance.allIsGuestLeaderBoard[refToMainLeaderboard1]){
					int idOnList1 = facebookHelper.instance.AddFBIDToQueue(LocalData1ToSky.instance.allFBIDLeaderBoard[refToMainLeaderboard1]);
					if(idOnList1>=0){
						JustUpdatePhoto(LocalData1ToSky.instance.allFBIDLeaderBoard[refToMainLeaderboard1]);
					}else{
						spPhotoUser1.mainTexture=facebookHelper.instance.defaultTexture;
					}
				}else{
					spPhotoUser1.mainTexture=facebookHelper.instance.defaultTexture;
				}
			}
		}
	}
	
	/// <summary>
	/// The two slots are tested independently, so an id that matches both stored entries updates
	/// both photos. Each match builds a new material from blendShader with the photo, mask and
	/// blend textures.
	/// </summary>
	public void JustUpdatePhoto(string idPhoto){
		if(LocalData1ToSky.instance.allFBIDLeaderBoard[refToMainLeaderboard0]==idPhoto){
			int idOnList = facebookHelper.instance.AddFBIDToQueue(LocalData1ToSky.instance.allFBIDLeaderBoard[refToMainLeaderboard0]);
			spPhotoUser0.mainTexture=null;
			spPhotoUser0.material = new Material (facebookHelper.instance.blendShader);
			spPhotoUser0.mainTexture=facebookHelper.instance.PhotoLeaderboardID[idOnList];
			spPhotoUser0.material.SetTexture ("_MainTex", facebookHelper.instance.PhotoLeaderboardID[idOnList]);
			spPhotoUser0.material.SetTexture("_AlphaTex",facebookHelper.instance.maskTexture);
			spPhotoUser0.material.SetTexture("_BlendTex",facebookHelper.instance.blendTexture);
		}
		
		if(LocalData1ToSky.instance.allFBIDLeaderBoard[refToMainLeaderboard1]==idPhoto){
			int idOnList = facebookHelper.instance.AddFBIDToQueue(LocalData1ToSky.instance.allFBIDLeaderBoard[refToMainLeaderboard1]);
			spPhotoUser1.mainTexture=null;
			spPhotoUser1.material = new Material (facebookHelper.instance.blendShader);
			spPhotoUser1.mainTexture=facebookHelper.instance.PhotoLeaderboardID[idOnList];
			spPhotoUser1.material.SetTexture ("_MainTex", facebookHelper.instance.PhotoLeaderboardID[idOnList]);
			spPhotoUser1.material.SetTexture("_AlphaTex",facebookHelper.instance.maskTexture);
			spPhotoUser1.material.SetTexture("_BlendTex",facebookHelper.instance.blendTexture);
		}
	}
	
	private string ApplyText(string Str){
		Str=Regex.Unescape(Str);
		return Str;
	}	
}
