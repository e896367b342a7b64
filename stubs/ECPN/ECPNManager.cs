// Stand-in for the ECPN push plug-in's ECPNManager (Easy Cross Platform Notifications), as the game's
// copy has it (instance, isDeviceTokenReady): the device token is ready one frame after it is asked for.
using System;
using System.Collections;
using UnityEngine;

public class ECPNManager : MonoBehaviour
{
	public static ECPNManager instance;

	public bool isDeviceTokenReady;

	string devToken;

	void Awake()
	{
		instance = this;
	}

	public void RequestDeviceToken()
	{
		StartCoroutine(RegisterDevice());
	}

	IEnumerator RegisterDevice()
	{
		yield return null;
		if (devToken == null)
			devToken = Guid.NewGuid().ToString("N");
		isDeviceTokenReady = true;
	}

	public string GetDevToken()
	{
		return devToken;
	}
}
