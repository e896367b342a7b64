// Stand-in for Prime31's Google IAB plug-in for Android (GoogleIAB, GooglePurchase, GoogleSkuInfo):
// billing is supported and the inventory answers, but a purchase answers unpaid (purchaseFailedEvent)
// unless a test has set GoogleIAB.testPayNext, which pays the next purchase only.
using System;
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public class GoogleIAB
{
	public static bool testPayNext;

	static List<GooglePurchase> owned = new List<GooglePurchase>();
	static int orders;

	/// <summary>
	/// publicKey is ignored and billing is always supported in this stub, unlike the Prime31
	/// plug-in, which binds to Google Play billing and may report it unsupported.
	/// </summary>
	public static void init(string publicKey)
	{
		EventQueue.Post(GoogleIABManager.onBillingSupported);
	}

	public static void unbindService()
	{
	}

	/// <summary>
	/// Every SKU asked for is listed as known here, unlike Google Play, which answers only for SKUs
	/// that are defined.
	/// </summary>
	public static void queryInventory(string[] skus)
	{
		List<GooglePurchase> purchases = new List<GooglePurchase>(owned);
		List<GoogleSkuInfo> skuInfos = new List<GoogleSkuInfo>();
		foreach (string sku in skus)
			skuInfos.Add(new GoogleSkuInfo(sku));
		EventQueue.Post(delegate { GoogleIABManager.onQueryInventorySucceeded(purchases, skuInfos); });
	}

	public static void purchaseProduct(string sku, string developerPayload)
	{
		if (!testPayNext)
		{
			EventQueue.Post(delegate { GoogleIABManager.onPurchaseFailed("purchase of " + sku + " not paid"); });
			return;
		}
		testPayNext = false;
		orders++;
		long now = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds;
		GooglePurchase purchase = new GooglePurchase("test-order-" + orders, sku, now, developerPayload);
		owned.Add(purchase);
		EventQueue.Post(delegate { GoogleIABManager.onPurchaseSucceeded(purchase); });
	}

	public static void consumeProduct(string sku)
	{
		GooglePurchase purchase = owned.Find(p => p.productId == sku);
		if (purchase == null)
		{
			EventQueue.Post(delegate { GoogleIABManager.onConsumePurchaseFailed("item not owned: " + sku); });
			return;
		}
		owned.Remove(purchase);
		EventQueue.Post(delegate { GoogleIABManager.onConsumePurchaseSucceeded(purchase); });
	}
}

public class GooglePurchase
{
	public string orderId { get; private set; }
	public string productId { get; private set; }
	public long purchaseTime { get; private set; }
	public string developerPayload { get; private set; }

	internal GooglePurchase(string orderId, string productId, long purchaseTime, string developerPayload)
	{
		this.orderId = orderId;
		this.productId = productId;
		this.purchaseTime = purchaseTime;
		this.developerPayload = developerPayload;
	}
}

public class GoogleSkuInfo
{
	public string productId { get; private set; }

	internal GoogleSkuInfo(string productId)
	{
		this.productId = productId;
	}
}
