/*
 * Shows a countdown on one board in the skin list and removes that skin once it is nearly expired.
 * StartSetTimer must run first to set the skin ID and expiry; after that the remaining time is
 * rechecked each minute. Skin 1 is labelled "Default" and never counts down.
 */
using UnityEngine;
using Sfs2X.Entities.Data;

public class inventory_timerBoard : MonoBehaviour {
	public UILabel txTimer;
	public long thisTimer;
	private long SelisihTimerBoard;
	private float timerDown;
	private int IDSkin;
	private string IDSkinString;
	public void StartSetTimer(int id){
		IDSkin = id;
		IDSkinString = IDSkin.ToString();
		if(IDSkin == 1){
			txTimer.text ="Default";
		}else{
			// The expiry is the stored start plus the stored length.
			thisTimer =  LocalData1ToSky.instance.userSkinStart[IDSkinString] + LocalData1ToSky.instance.userSkinTime[IDSkinString];
			forSimulasi();
			timerDown = 0;
		}
	}
	void Update(){
		if(IDSkin == 1){
			return;
		}
		// Stops refreshing once the remaining time is negative.
		if(SelisihTimerBoard < 0){
			return;
		}
		timerDown += Time.deltaTime;
		if(timerDown >= 60){
			timerDown = 0;
			forSimulasi();
		}
	}
	void forSimulasi(){
		if(IDSkin == 1){
			return;
		}
		SelisihTimerBoard = thisTimer - (long)ServerTimeManager.instance.NetworkTime;
		// At 60000 or less remaining, the skin's stored data is zeroed and this board is
		// destroyed; the scene is also asked to re-arrange, which returns at once if its boards
		// are already built.
		if(SelisihTimerBoard <= 60000 ){
			LocalData1ToSky.instance.userSkinStart[IDSkinString] = 0;
			LocalData1ToSky.instance.userSkinTime[IDSkinString] = 0;
			LocalData1ToSky.instance.userSkin[IDSkinString] = 0;
			if(inventoryScene.instance != null){
				inventoryScene.instance.ArrangeBoardScroll();
			}
			Destroy(gameObject);
		}else{
			txTimer.text = facebookHelper.instance.ChangeTimeToDayHourMin(SelisihTimerBoard);
		}
	}
}
