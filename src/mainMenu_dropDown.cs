/*
 * Slides a drop-down panel open or closed by moving its clip region's y between 155 and 0 in timed
 * steps run from LateUpdate. urutShow holds the state: 50 and 60 open the panel, 100 and 110 close
 * it, and 0 is idle. The solo and team colliders are enabled only once the panel is fully open.
 */
using UnityEngine;

public class mainMenu_dropDown : MonoBehaviour {

	#region Varible
	public UIPanel panelDrop;
	public BoxCollider boxSolo;
	public BoxCollider boxTeam;
	public UISprite spSolo;
	public UISprite spTeam;
	
	public bool showPanel = false;
	
	int urutShow = 0;
	float yFilled;
	
	float timeShow = 0.005f;
	
	float deltaFilled = 30f;
	#endregion
	
	void Start () {
		spSolo.color = new Color (1f,1f,1f,1f);
		spTeam.color = new Color (1f,1f,1f,1f);
		
		yFilled = 155f;
	}
	
	/// <summary>
	/// showPanel records the state being left: true starts closing and false starts opening, then
	/// the flag flips.
	/// </summary>
	public void CallFilled(){
		if (showPanel) {
			urutShow = 100;		
		}else if(!showPanel){
			urutShow = 50;
		}
		
		showPanel = !showPanel;
	}
	
	void LateUpdate () {
		switch (urutShow) {
		case 50:
			
			timeShow = 0.005f;
			urutShow = 60;
			
			break;
		// Each step moves 30 units once the 0.005 s timer runs out, so at usual frame rates one
		// step runs per frame: 155, 125, 95, 65, 35, 5, then -25 is clamped to 0.
		case 60 :
			timeShow -= Time.deltaTime;
			if (timeShow <= 0) {
				timeShow = 0.005f;
				yFilled -= deltaFilled;
				panelDrop.clipRange = new Vector4 (panelDrop.clipRange.x, yFilled, panelDrop.clipRange.z, panelDrop.clipRange.w);
				
				if (yFilled <= 0) {
					
					yFilled = 0;
					panelDrop.clipRange = new Vector4 (panelDrop.clipRange.x, yFilled, panelDrop.clipRange.z, panelDrop.clipRange.w);
					
					boxSolo.enabled = true;
					boxTeam.enabled = true;
					
					urutShow = 0;
				}
			}
			
			break;
		case 100:
			
			// The colliders are disabled before closing starts, so entries in the hidden panel
			// cannot be clicked.
			boxSolo.enabled = false;
			boxTeam.enabled = false;
			
			timeShow = 0.005f;
			urutShow = 110;
			
			break;
		case 110:
			
			timeShow -= Time.deltaTime;
			if (timeShow <= 0) {
				timeShow = 0.005f;
				yFilled += deltaFilled;
				panelDrop.clipRange = new Vector4 (panelDrop.clipRange.x, yFilled, panelDrop.clipRange.z, panelDrop.clipRange.w);
				
				if (yFilled >= 155f) {
					
					yFilled =  155;
					panelDrop.clipRange = new Vector4 (panelDrop.clipRange.x, yFilled, panelDrop.clipRange.z, panelDrop.clipRange.w);
					
					urutShow = 0;
				}
			}
			
			break;
		}
	}
}
