/*
 * Lets the player type a joker text into up to 10 letter slots. maxLength comes from
 * GlobalDefine.Instance.CHOOSE_JOKER_CARD and decides how many slots stay in place. Update redraws
 * the slots whenever the input text changes. Submitting cuts the text to maxLength, uppercases it
 * and sends it to the server through SmartFox.
 */
using UnityEngine;
using System.Collections;

public class PopUpJokerSaid : MonoBehaviour {
	
	public static PopUpJokerSaid instance;
	public UILabel[] txJoke = new UILabel[10];
	public GameObject[] parentText = new GameObject[10];
	public BoxCollider btOk;
	public GameObject parentDestroy;
	public UILabel labelMessage;
	public UIInput input;
	string saveText;
	int maxLength, currText;
	
	void Awake()
	{
		instance = this;
	}
			
	
	// Use this for initialization
	void Start () {
		input.text= LocalData1ToSky.instance.jokerChar;
		input.maxChars = 10;
		currText = 0;
		saveText = string.Empty;
		input.onSubmit += SubmitText;
		// 12, 24, 34, 44 and 54 give 5, 6, 7, 8 and 10 slots. Any other value leaves maxLength at
		// 0, which moves every slot away.
		switch(GlobalDefine.Instance.CHOOSE_JOKER_CARD)
		{
		case 12:
			maxLength= 5;
			break;
		case 24:
			maxLength= 6;
			break;
		case 34:
			maxLength= 7;
			break;
		case 44:
			maxLength= 8;
			break;
		case 54:
			maxLength= 10;
			break;
		}
		// The value has already been read into maxLength by this point.
		GlobalDefine.Instance.CHOOSE_JOKER_CARD=-5;
		for(int a=parentText.Length,i=0;i<a;i++)
		{
		if(i<maxLength)
			{
				if(input.text.Length>i)
				{
					txJoke[i].text= input.text.Substring(i,1).ToUpper();
				}
				
			}else
			{
				// Slots past maxLength are moved to (5000,5000,0) instead of being deactivated.
				parentText[i].transform.localPosition=new Vector3(5000f,5000f,0);
			}
		}
		saveText = input.text;
		
		UIEventListener.Get(btOk.gameObject).onClick+=ClickSubmitText;
		StartCoroutine(WaitAwhileThenBringKeyboard());
	}
	
	IEnumerator WaitAwhileThenBringKeyboard(){
		// The input is focused one frame after Start.
		yield return new WaitForEndOfFrame();
		
		input.selected=true;
	}
	
	// Update is called once per frame
	void Update () {		
		// Checking against saveText means the slots are only rebuilt when the text changes. For
		// example, "ab" fills slot 0 with "A" and slot 1 with "B", and slots 2 to 9 are cleared.
		if(saveText!= input.text)
		{
			currText = input.text.Length;
			for(int i=0;i<10;i++)
			{
				if(i<currText)
				{
					txJoke[i].text= input.text.Substring(i,1).ToUpper();
				}else
				{
					txJoke[i].text= string.Empty;
				}
			}
			saveText = input.text;
		}
	}
	
	
	void SubmitText(string text)
	{		
		ClickSubmitText(btOk.gameObject);
	}
	
	void ClickSubmitText(GameObject go)
	{
		// Disabling the collider stops further clicks while the request is pending.
		btOk.enabled = false;
			
		string TempStr= string.Empty;
		
		// With maxLength 5, "hello world" is sent as "HELLO".
		if(input.text.Length>maxLength)
		{
			TempStr = input.text.Substring(0,maxLength).ToUpper();
		}else{
			TempStr = input.text.ToUpper();
		}
		
		Sfs2X.Entities.Data.SFSObject data= new Sfs2X.Entities.Data.SFSObject();
		data.PutUtfString("1","612");
		data.PutUtfString("611",TempStr);
		SmartFoxManager.instance.smartFox.Send( new Sfs2X.Requests.ExtensionRequest( "1", data ) );
	}
	
	IEnumerator BackToNormalMessage(){
		
		yield return new WaitForSeconds(2f);		
		
		labelMessage.text = "Fill up the slots with your own words to mock enemies up!";
		
		btOk.enabled = true;
		input.selected=true;
	}
	
	public void DestroyPopUp()
	{		
		Destroy(parentDestroy);
		Resources.UnloadUnusedAssets();
	}
	
	
	void OnDestroy()
	{
		GlobalDefine.Instance.SHOW_POP_UP_JOKER=false;
		instance = null;
	}
}
