/*
 * Shows one inbox message row: its text, an optional sender photo and an accept button.
 * messageScene creates one row per message and calls SetValue with the row's index into the
 * LocalData1ToSky message lists. Clicking accept sends a SmartFox extension request that carries
 * messageIdx.
 */
using UnityEngine;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Util;
using System.Text.RegularExpressions;

public class messageContent : MonoBehaviour {

	#region Variable
	public BoxCollider btAccept;
	public UILabel txMessage;
	
	public UITexture spPhoto;
	bool isSenderGuest = false;
	
	public long messageIdx =0;
	
	int lengthLoop;
	
	public string senderID = "-100";
	#endregion
	
	void Start () {
		UIEventListener.Get(btAccept.gameObject).onClick += ClickToAccept;
	}
	
	/// <summary>
	/// Renaming with idxGo gives each row and its button a distinct name; index 3 becomes content_3
	/// and accept_3.
	/// </summary>
	public void SetValue(int idxGo){
		
		base.name = "content_" + idxGo;
		btAccept.name = "accept_" + idxGo;
		
		senderID = LocalData1ToSky.instance.MessageSenderID[idxGo];
		isSenderGuest = LocalData1ToSky.instance.MessageIsSenderGuest[idxGo];
		messageIdx = LocalData1ToSky.instance.MessageIndex[idxGo];
		
		// cari dulu yang di kirim dari sistem
		if(senderID == "-5"){
			
			// sembunyikan spPhoto!
			spPhoto.gameObject.SetActive(false);
			
			// Rows with sender ID "-5" show only the message text, without a sender name.
			ApplyText(LocalData1ToSky.instance.MessageText[idxGo]);
			return;
		}
		
		if(isSenderGuest == false){
						
		lengthLoop = -5;
		
		// A non-negative result indexes a photo already in PhotoLeaderboardID. Otherwise the photo
		// stays unset here, and messageScene.ApplyFriendPhoto can apply it later by matching
		// senderID.
		lengthLoop = facebookHelper.instance.AddFBIDToQueue(senderID);
		
		// jika ada perlu di ganti dengan default misal id kosong tidak akan masuk kesini!
		if (lengthLoop >= 0) {
			SetPhoto (facebookHelper.instance.PhotoLeaderboardID [lengthLoop]);
		}
		
		} 
		
		ApplyText(LocalData1ToSky.instance.MessageSenderName[idxGo] + " " + LocalData1ToSky.instance.MessageText[idxGo]);
		
	}
	
	public void SetPhoto(Texture photo){
	
				spPhoto.material = new Material (facebookHelper.instance.blendShader);
				spPhoto.mainTexture = photo;
				
				spPhoto.material.SetTexture ("_MainTex", photo);
				spPhoto.material.SetTexture ("_AlphaTex", facebookHelper.instance.maskTexture);
				spPhoto.material.SetTexture ("_BlendTex", facebookHelper.instance.blendTexture);
	}
	
	void ApplyText (string Str)
	{
		string myString = Regex.Unescape(Str);
		
		txMessage.text = myString;
	}
	
	public void ClickToAccept (GameObject go){
		
		// Disabling the collider stops a second click from sending the same request again.
		btAccept.enabled = false;
		
		// fungsinya ambil berry
		SFSObject dt = new SFSObject();
		
		dt.PutUtfString("1","500");
		// messageIdx identifies the message; messageScene.UpdateTheMessageFromServer removes the
		// row holding the same value.
		dt.PutLong("501",messageIdx);
		
		SmartFoxManager.instance.smartFox.Send (new ExtensionRequest ("1", dt));
	}
	
}
