/*
 * Fills one leaderboard row with rank, league emblem, name, score and an optional Facebook
 * picture.
 */
using UnityEngine;

public class RankUpComponent : MonoBehaviour {
	public UISprite imgRank;
	public UISprite emblem;
	public UITexture imgPic;
	public UILabel lblRank;
	public UILabel lblName;
	public UILabel lblScore;
	
	public void SetComponent(int rank, string facebookId, string name, long score, int league, int type)
	{
		// rank
		if (rank == 1)
		{
			// Ranks 1 to 3 use a sprite and hide the number label. Other ranks hide the sprite and
			// show the number.
			imgRank.spriteName = "img_rank1";
			imgRank.MakePixelPerfect();
			
			lblRank.gameObject.SetActive(false);
		}
		else if (rank == 2)
		{
			imgRank.spriteName = "img_rank2";
			imgRank.MakePixelPerfect();
			
			lblRank.gameObject.SetActive(false);
		}
		else if (rank == 3)
		{
			imgRank.spriteName = "img_rank3";
			imgRank.MakePixelPerfect();
			
			lblRank.gameObject.SetActive(false);
		}
		else
		{
			imgRank.gameObject.SetActive(false);
			lblRank.text = rank.ToString();
		}
		
		// league
		if (league == 0)
		{
			// Leagues 0 to 5 each set an emblem sprite. Any other value leaves the emblem as it
			// was.
			emblem.spriteName = "emblem_novice";
			emblem.MakePixelPerfect();
		}
		else if (league == 1)
		{
			emblem.spriteName = "emblem_bronze";
			emblem.MakePixelPerfect();
		}
		else if (league == 2)
		{
			emblem.spriteName = "emblem_silver";
			emblem.MakePixelPerfect();
		}
		else if (league == 3)
		{
			emblem.spriteName = "emblem_gold";
			emblem.MakePixelPerfect();
		}
		else if (league == 4)
		{
			emblem.spriteName = "emblem_diamond";
			emblem.MakePixelPerfect();
		}
		else if (league == 5)
		{
			emblem.spriteName = "emblem_titanium";
			emblem.MakePixelPerfect();
		}
		
		// name
		lblName.text = name;
		
		// score
		if (type == 1) // time attack
		{
			// waktu
			float WaktuHitung = score / 1000f;
			// The score is taken as milliseconds. For example, 83456 gives 83.456 s, then 83/60 =
			// 1 minute and 83%60 = 23 seconds. The fraction 0.456 × 100 truncates to 45, so the
			// label reads "01.23.45".
			int HitungMenit = (int)WaktuHitung / 60;
			int HitungDetik = (int)WaktuHitung % 60;
			int HitungMilidetik= (int)((( WaktuHitung - (int)WaktuHitung) * 100));
			string TampilMenit= HitungMenit>=10? ""+HitungMenit : "0"+HitungMenit;
			string TampilDetik= HitungDetik>=10? ""+HitungDetik : "0"+HitungDetik;
			string TampilMilidetik= HitungMilidetik>=10? ""+HitungMilidetik : "0"+HitungMilidetik;
			lblScore.text = string.Format( "{0}.{1}.{2}", TampilMenit, TampilDetik, TampilMilidetik );
		}
		else
		{
			// N0 adds digit grouping in the current culture, so en-US shows 1234567 as
			// "1,234,567".
			lblScore.text = score.ToString("N0");
		}
		
		// The picture is set only when a texture is cached for this Facebook id. The material
		// combines that texture with a mask texture and a blend texture.
		if (LocalData1ToSky.instance.facebookRankUpCollection.ContainsKey(facebookId))
		{
			imgPic.mainTexture= null;
			imgPic.material = new Material(facebookHelper.instance.blendShader);
			
			imgPic.mainTexture = LocalData1ToSky.instance.facebookRankUpCollection[facebookId];
			imgPic.material.SetTexture("_MainTex", LocalData1ToSky.instance.facebookRankUpCollection[facebookId]);
			imgPic.material.SetTexture("_AlphaTex", facebookHelper.instance.maskTexture);
			imgPic.material.SetTexture("_BlendTex", facebookHelper.instance.blendTexture);
			imgPic.gameObject.transform.localScale= new Vector3(90,90,1);
		}
		
	}
}
