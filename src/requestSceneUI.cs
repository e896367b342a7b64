/*
 * Pages through the player's Facebook friends five at a time so a banana request can be sent to
 * each. Friend ids and names live in two parallel lists in shared local data, and when they are
 * empty GetFriendList fetches them from the Graph API first. ApplyData sets up the first page,
 * NextDown and PrevDown move startPoint by five and call RefreshPage, and loadPicture downloads
 * profile pictures into a cache keyed by friend id. Slot n always shows friend startPoint + n.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class requestSceneUI : MonoBehaviour {
	public GameObject btnClose;
	public List<GameObject> parentInfo;
	public List<GameObject> btnSend;
	public List<UITexture> infoPic;
	public List<UILabel> lblName;
	public GameObject btnNext;
	public GameObject btnPrev;
	public UILabel txtPage;

	public Shader blendShader;
	public Shader UnlitAlphaColor;
	public Texture2D maskTexture;
	public Texture2D blendTexture;
	public Texture2D defaultTexture;

	/// <summary>
	/// Profile pictures already downloaded, keyed by friend id and reused on later pages.
	/// </summary>
	private Dictionary<string,Texture2D> picture = new Dictionary<string, Texture2D>();
	private bool hadData = false;
	private int totalPage = 0;
	private int currentPage = 0;
	/// <summary>
	/// Index of the first friend on the current page, kept equal to (currentPage - 1) * 5.
	/// </summary>
	private int startPoint = 0;

	void Start () {
		UIEventListener.Get (btnClose).onClick += ClickDown;
		UIEventListener.Get (btnNext).onClick += NextDown;
		UIEventListener.Get (btnPrev).onClick += PrevDown;
		// The UI has exactly five slots, each hidden until friend data fills it.
		for(int i = 0 ; i < 5 ; ++i)
		{
			UIEventListener.Get (btnSend[i]).onClick += SendDown;
			parentInfo[i].SetActive(false);
		}

		if(LocalData1ToSky.instance.facebookFriendId.Count > 0)
		{
			ApplyData();
		}
		else
		{
			StartCoroutine(GetFriendList());
		}
	}

	void SendDown(GameObject go)
	{
		// The send button's GameObject name must be its slot number, 0 to 4; it is added to
		// startPoint to pick the friend.
		int index = int.Parse(go.name);
		facebookHelper.instance.sendBananaRequest(LocalData1ToSky.instance.facebookFriendId[startPoint+index]);
	}

	void NextDown(GameObject go)
	{
		// Moves forward only while pages remain, so with 3 pages a tap on page 3 does nothing.
		if(totalPage > currentPage)
		{
			currentPage++;
			startPoint += 5;
			RefreshPage();
		}
	}

	void PrevDown(GameObject go)
	{

		if(currentPage > 1)
		{
			currentPage--;
			startPoint -= 5;
			RefreshPage();
		}
	}

	void ClickDown(GameObject go)
	{
		Destroy(gameObject);
	}

	IEnumerator GetFriendList()
	{
		string strURL = System.Uri.EscapeUriString("https://graph.facebook.com/"+LocalData1ToSky.instance.loginId+"/friends?access_token="+facebookHelper.instance.tokenFB);
		WWW web = new WWW(strURL);
		yield return web;
		if(string.IsNullOrEmpty(web.error))
		{
			// Splits the raw response on '{' and keeps each piece that contains "name", one per
			// friend object.
			string[] spit = web.text.Split('{');
			List<string> isi = new List<string>();
			LocalData1ToSky.instance.facebookFriendId.Clear();
			LocalData1ToSky.instance.facebookFriendName.Clear();
			foreach(string each in spit)
			{
				if(each.ToString().Contains("name"))
				{
					isi.Add(each.ToString());
				}
			}

			// Every matched part is read; the last one also carries the closing ']' of the array.
			for(int n = 0; n < isi.Count ; ++n)
			{
				// For example, "name":"Ann","id":"12"}, becomes name:Ann,id:12, and splits into
				// name:Ann, id:12 and an empty field.
				string rep = isi[n].Replace("\"",string.Empty);
				rep =  rep.Replace("}",string.Empty).Replace("]",string.Empty);
				string[] separate = rep.Split(',');
				// Only the first two comma fields are read, in either order: a field counts as a
				// name if it contains "name", otherwise as an id if it contains "id".
				if(separate[0].ToString().Contains("name"))
				{
					string clearing = separate[0].ToString().Replace("name:",string.Empty);
					LocalData1ToSky.instance.facebookFriendName.Add(clearing);
				}
				else if(separate[0].ToString().Contains("id"))
				{
					string clearing = separate[0].ToString().Replace("id:",string.Empty);
					LocalData1ToSky.instance.facebookFriendId.Add(clearing);
				}
				if(separate[1].ToString().Contains("name"))
				{
					string clearing = separate[1].ToString().Replace("name:",string.Empty);
					LocalData1ToSky.instance.facebookFriendName.Add(clearing);
				}
				else if(separate[1].ToString().Contains("id"))
				{
					string clearing = separate[1].ToString().Replace("id:",string.Empty);
					LocalData1ToSky.instance.facebookFriendId.Add(clearing);
				}
			}

			// Only a successful response refills the lists and the page; on error the slots stay
			// hidden.
			ApplyData();
		}
	}

	void ApplyData()
	{
		currentPage = 1;
		totalPage = 1;
		startPoint = 0;
		int isi = LocalData1ToSky.instance.facebookFriendId.Count;
		// Pages round up: 12 friends give 12/5 = 2, and since 10 < 12 a third page. Five or fewer
		// give one page, and only the first five slots are filled.
		if(isi > 5)
		{
			totalPage = (isi/5);
			int leftover = totalPage*5;
			if(leftover<isi)
				totalPage += 1;
			isi = 5;
		}

		for(int n = 0 ; n < isi ; ++n)
		{
			parentInfo[n].SetActive(true);
			lblName[n].text = LocalData1ToSky.instance.facebookFriendName[n];
			// Cached pictures get the blend material with the mask and blend textures; others are
			// downloaded and applied by loadPicture when they arrive.
			if(picture.ContainsKey(LocalData1ToSky.instance.facebookFriendId[n]))
			{
				infoPic[n].mainTexture = null;
				infoPic[n].material = new Material(blendShader);
				infoPic[n].mainTexture = picture[LocalData1ToSky.instance.facebookFriendId[n]];
				infoPic[n].material.SetTexture ("_MainTex", picture[LocalData1ToSky.instance.facebookFriendId[n]]);
				infoPic[n].material.SetTexture ("_AlphaTex", maskTexture);
				infoPic[n].material.SetTexture ("_BlendTex", blendTexture);
				infoPic[n].gameObject.transform.localScale = new Vector3(64,64,1);
			}
			else
			{
				StartCoroutine(loadPicture(LocalData1ToSky.instance.facebookFriendId[n]));
			}
		}
		txtPage.text = currentPage+" / "+totalPage;
		hadData = true;
	}
	void RefreshPage()
	{
		// Hides all slots first, so a short last page shows nothing left over from the previous
		// page.
		for(int n = 0 ; n < 5 ; ++n)
		{
			parentInfo[n].SetActive(false);
		}

		// Slots on this page: 12 friends on page 3, with startPoint 10, give 2.
		int isi = LocalData1ToSky.instance.facebookFriendId.Count - startPoint;
		if(isi > 5)
		{
			isi = 5;
		}
		
		for(int n = 0 ; n < isi ; ++n)
		{
			parentInfo[n].SetActive(true);
			lblName[n].text = LocalData1ToSky.instance.facebookFriendName[startPoint+n];
			if(picture.ContainsKey(LocalData1ToSky.instance.facebookFriendId[startPoint+n]))
			{
				infoPic[n].mainTexture = null;
				infoPic[n].material = new Material(blendShader);
				infoPic[n].mainTexture = picture[LocalData1ToSky.instance.facebookFriendId[startPoint+n]];
				infoPic[n].material.SetTexture ("_MainTex", picture[LocalData1ToSky.instance.facebookFriendId[startPoint+n]]);
				infoPic[n].material.SetTexture ("_AlphaTex", maskTexture);
				infoPic[n].material.SetTexture ("_BlendTex", blendTexture);
				infoPic[n].gameObject.transform.localScale = new Vector3(64,64,1);
			}
			else
			{
				// Shows the default texture with the plain alpha shader until the download
				// finishes.
				infoPic[n].mainTexture = null;
				infoPic[n].material = new Material(UnlitAlphaColor);
				infoPic[n].mainTexture = defaultTexture;
				infoPic[n].gameObject.transform.localScale = new Vector3(64,64,1);
				StartCoroutine(loadPicture(LocalData1ToSky.instance.facebookFriendId[startPoint+n]));
			}
		}
		txtPage.text = currentPage+" / "+totalPage;
	}

	IEnumerator loadPicture(string facebookId)
	{
		WWW webImg = new WWW("https://graph.facebook.com/"+facebookId+"/picture?width="+64+"&height="+64);	
		yield return webImg;
		if(string.IsNullOrEmpty(webImg.error))
		{
			// Caches the picture once per id; a repeated download for the same id is still applied
			// but not stored again.
			if(webImg.texture != null && !picture.ContainsKey(facebookId))
			{
				picture.Add(facebookId,webImg.texture);
			}
			// Applies the picture only to visible slots that still show this id, so a download
			// that ends after a page change lands in the right slot or in none.
			for(int n = 0 ; n < 5 ; ++n)
			{
				if(parentInfo[n].activeSelf && facebookId.Equals(LocalData1ToSky.instance.facebookFriendId[startPoint+n]))
				{
					infoPic[n].mainTexture = null;
					infoPic[n].material = new Material(blendShader);
					infoPic[n].mainTexture = webImg.texture;
					infoPic[n].material.SetTexture ("_MainTex", webImg.texture);
					infoPic[n].material.SetTexture ("_AlphaTex", maskTexture);
					infoPic[n].material.SetTexture ("_BlendTex", blendTexture);
					infoPic[n].gameObject.transform.localScale = new Vector3(64,64,1);
				}
			}
		}
	}
}
