/*
 * Fills one division leaderboard row from the shared leaderboard data in LocalData1ToSky. SetValue
 * maps the zero-based row rank through refDivisionLeaderboard to an index into the all* arrays,
 * then sets the name, rank, score and status animation. It hides rows past the end of the list.
 * JustUpdatePhoto reads the stored rank, so SetValue must run first.
 */
using UnityEngine;

public class division_content : MonoBehaviour {
	public UILabel txRank;
	public UILabel txScore;
	public UITexture spPhoto;
	public UILabel txName;
	public My2dAnimasi animSign;
	public string fbID;
	/// <summary>
	/// Kept so JustUpdatePhoto can refresh the photo later without being given the rank again.
	/// </summary>
	int crrRank;
	public void SetValue(int rank){
		crrRank=rank;
		// Rank is zero-based, so a rank equal to the count is already past the end.
		if(rank>=LocalData1ToSky.instance.refDivisionLeaderboard.Count){
			gameObject.SetActive(false);
			fbID=string.Empty;
		}else{
			if(!gameObject.activeSelf){
				gameObject.SetActive(true);
			}
			// Rank 0 reads whichever all* entry refDivisionLeaderboard[0] points to, not entry 0.
			ApplyText(LocalData1ToSky.instance.allNameLeaderBoard[LocalData1ToSky.instance.refDivisionLeaderboard[rank]]);
			fbID=LocalData1ToSky.instance.allFBIDLeaderBoard[LocalData1ToSky.instance.refDivisionLeaderboard[rank]];

			JustUpdatePhoto();
		
			// Shown one-based, so rank 0 displays "1".
			txRank.text=(rank+1).ToString();
			// Score uses the separate refDivisionScore mapping, not refDivisionLeaderboard.
			txScore.text=facebookHelper.instance.FormatNominal(LocalData1ToSky.instance.scoreBest[LocalData1ToSky.instance.refDivisionScore[rank]]);
			animSign.PlayAnimasi(LocalData1ToSky.instance.allRankStatus[LocalData1ToSky.instance.refDivisionLeaderboard[rank]].ToString());
		}
	}
	public void JustUpdatePhoto(){
		if(!LocalData1ToSky.instance.allIsGuestLeaderBoard[LocalData1ToSky.instance.refDivisionLeaderboard[crrRank]]){
			// A non-negative result indexes PhotoLeaderboardID; a negative one falls back to the
			// default texture.
			int idnya=facebookHelper.instance.AddFBIDToQueue(fbID);
			if(idnya>=0){
				spPhoto.mainTexture=null;
				// Each refresh builds a new material that combines the photo with the mask and
				// blend textures.
				spPhoto.material=new Material(facebookHelper.instance.blendShader);
				spPhoto.mainTexture=facebookHelper.instance.PhotoLeaderboardID[idnya];
				spPhoto.material.SetTexture("_MainTex", facebookHelper.instance.PhotoLeaderboardID[idnya]);
				spPhoto.material.SetTexture("_AlphaTex",(Texture) facebookHelper.instance.maskTexture);
				spPhoto.material.SetTexture("_BlendTex",(Texture) facebookHelper.instance.blendTexture);
				
			}else{
				spPhoto.mainTexture=null;
				spPhoto.material=new Material(facebookHelper.instance.UnlitAlphaColor);
				spPhoto.mainTexture=facebookHelper.instance.defaultTexture;
			}
		}else if(!string.IsNullOrEmpty(fbID)){
			int idnya=facebookHelper.instance.AddFBIDToQueue(fbID);
			if(idnya>=0){
				spPhoto.mainTexture=null;
				spPhoto.material=new Material(facebookHelper.instance.blendShader);
				spPhoto.mainTexture=facebookHelper.instance.PhotoLeaderboardID[idnya];
				spPhoto.material.SetTexture("_MainTex", facebookHelper.instance.PhotoLeaderboardID[idnya]);
				spPhoto.material.SetTexture("_AlphaTex",(Texture) facebookHelper.instance.maskTexture);
				spPhoto.material.SetTexture("_BlendTex",(Texture) facebookHelper.instance.blendTexture);
			}else{
				spPhoto.mainTexture=null;
				spPhoto.material=new Material(facebookHelper.instance.UnlitAlphaColor);
				spPhoto.mainTexture=facebookHelper.instance.defaultTexture;
			}
		}else{
			spPhoto.mainTexture=null;
			spPhoto.material=new Material(facebookHelper.instance.UnlitAlphaColor);
			spPhoto.mainTexture=facebookHelper.instance.defaultTexture;
		}
	}
	void ApplyText(string Str){
		string s ;
		// Turns escape sequences into characters, so an escaped "\n" becomes a real newline.
		s=System.Text.RegularExpressions.Regex.Unescape(Str); 
		txName.text=s;
	}
}
