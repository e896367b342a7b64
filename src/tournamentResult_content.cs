/*
 * Fills one solo tournament row with a winner's name, score, league emblem and photo. SetValue
 * picks the winner id and score from LocalData1ToSky by mode, tab and rank. It then finds that id
 * in the shared leaderboard lists and stores its index, which JustUpdatePhoto later uses to match
 * a loaded photo.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class tournamentResult_content : MonoBehaviour {
	public UILabel txNameUser;
	public UITexture spPhotoUser;
	public My2dAnimasi spEmblem;
	public UILabel txScore;

	private int IdModeContent;
	private int IdTypeFriend;
	private int crrRank;
	private int idUserWin;
	private int ScoreWin;
	private int refToMainLeaderboard;
	/// <summary>
	/// Friend tab keys use rank plus one: rank 0 reads "friendBattle1" and "valueBattle1". The
	/// world tab reads arrays at index rank. Mode 3 hides the row, since team rows cover that mode.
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
			switch(IdTypeFriend){
			case 0:
				idUserWin=(int)LocalData1ToSky.instance.userData["friendBattle"+(crrRank+1)];
				ScoreWin=(int)LocalData1ToSky.instance.userData["valueBattle"+(crrRank+1)];
				break;
			case 1:
				idUserWin=LocalData1ToSky.instance.idWorldBattleTournament[crrRank];
				ScoreWin=LocalData1ToSky.instance.ScoreWorldBattleTournament[crrRank];
				break;
			}
			break;
		case 1:
			switch(IdTypeFriend){
			case 0:
				idUserWin=(int)LocalData1ToSky.instance.userData["friendClassic"+(crrRank+1)];
				ScoreWin=(int)LocalData1ToSky.instance.userData["valueClassic"+(crrRank+1)];
				break;
			case 1:
				idUserWin=LocalData1ToSky.instance.idWorldClassicTournament[crrRank];
				ScoreWin=LocalData1ToSky.instance.ScoreWorldClassicTournament[crrRank];
				break;
			}
			break;
		case 2:
			switch(IdTypeFriend){
			case 0:
				idUserWin=(int)LocalData1ToSky.instance.userData["friendInfinite"+(crrRank+1)];
				ScoreWin=(int)LocalData1ToSky.instance.userData["valueInfinite"+(crrRank+1)];
				break;
			case 1:
				idUserWin=LocalData1ToSky.instance.idWorldInfiniteTournament[crrRank];
				ScoreWin=LocalData1ToSky.instance.ScoreWorldInfiniteTournament[crrRank];
				break;
			}
			break;
		case 3:
			this.gameObject.SetActive(false);
			break;
		}
		int a = LocalData1ToSky.instance.allIDLeaderBoard.Count;
		// Linear scan; an id missing from allIDLeaderBoard leaves the text, emblem and photo as
		// they were.
		for(int i=0;i<a;i++){
			if(idUserWin==LocalData1ToSky.instance.allIDLeaderBoard[i]){
				ApplyText(LocalData1ToSky.instance.allNameLeaderBoard[i]);
				// Mode 1 scores are shown as a time, other modes as formatted numbers.
				if(IdModeContent==1){
					TextTimer(ScoreWin);
				}else{
					txScore.text=facebookHelper.instance.FormatNominal(ScoreWin);
				}
				spEmblem.PlayAnimasi(LocalData1ToSky.instance.allLeagueLeaderBoard[i].ToString());
				refToMainLeaderboard=i;
				// Guests, and ids whose queue index is negative, get the default texture.
				// Otherwise the photo is applied at once through JustUpdatePhoto.
				if(!LocalData1ToSky.instance.allIsGuestLeaderBoard[refToMainLeaderboard]){
					int idOnList = facebookHelper.instance.AddFBIDToQueue(LocalData1ToSky.instance.allFBIDLeaderBoard[refToMainLeaderboard]);
					if(idOnList>=0){
						JustUpdatePhoto(LocalData1ToSky.instance.allFBIDLeaderBoard[refToMainLeaderboard]);
					}else{
						spPhotoUser.mainTexture=facebookHelper.instance.defaultTexture;
					}
				}else{
					spPhotoUser.mainTexture=facebookHelper.instance.defaultTexture;
				}
			}
		}
	}
	
	/// <summary>
	/// Acts only when idPhoto equals the Facebook id of the stored leaderboard entry. A fresh
	/// material built from blendShader then gets the photo as its main texture, plus the mask and
	/// blend textures.
	/// </summary>
	public void JustUpdatePhoto(string idPhoto){
		if(LocalData1ToSky.instance.allFBIDLeaderBoard[refToMainLeaderboard]==idPhoto){
			int idOnList = facebookHelper.instance.AddFBIDToQueue(LocalData1ToSky.instance.allFBIDLeaderBoard[refToMainLeaderboard]);
			spPhotoUser.mainTexture=null;
			spPhotoUser.material = new Material (facebookHelper.instance.blendShader);
			spPhotoUser.mainTexture=facebookHelper.instance.PhotoLeaderboardID[idOnList];
			spPhotoUser.material.SetTexture ("_MainTex", facebookHelper.instance.PhotoLeaderboardID[idOnList]);
			spPhotoUser.material.SetTexture("_AlphaTex",facebookHelper.instance.maskTexture);
			spPhotoUser.material.SetTexture("_BlendTex",facebookHelper.instance.blendTexture);
		}
	}
	
	private void ApplyText(string Str){
		Str=Regex.Unescape(Str);
		txNameUser.text = Str;
	}
	
	/// <summary>
	/// Treats time as milliseconds and shows minutes, seconds and the first two digits of the
	/// millisecond remainder. For 83456: 83 s gives Min 1 with 23 s left, and the remainder is 456,
	/// so the output is "01:23:45".
	/// </summary>
	private void TextTimer(int time){
		int intTime = time/1000;
		int TimeSecToMin = 1*60;
		int TimeHourToMin = 60 * 60;
		
		int Hour=0;
		int Min =0;
		
		if (intTime >= TimeHourToMin) {
			Hour =Mathf.FloorToInt( intTime / (TimeHourToMin));						
			intTime = intTime - Hour * TimeHourToMin;
		}

		if (intTime >= TimeSecToMin) {
			Min = Mathf.FloorToInt (intTime / TimeSecToMin);			
			intTime = intTime - Min * TimeSecToMin;			
		}
		
		long MiliSec = time-((Hour*60*60*1000)+(Min*60*1000)+(intTime*1000));
		
		// Adding 100 (or 1000) and dropping the first digit pads to two places, so 101 gives "01".
		string txHour = (100 + Min).ToString().Substring(1, 2);		
		txScore.text= txHour +":";
		
		txHour = (100 + intTime).ToString().Substring(1, 2);
		txScore.text += txHour +":";
		
		txHour = (1000 + MiliSec).ToString().Substring(1, 2);
		txScore.text += txHour;
	}
}
