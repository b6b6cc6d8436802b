// Stand-in for the Google Play billing plug-in; billing can't be had here. It answers unpaid:
// a purchase fails unless a test's own call sets pays. Its answers come as GoogleIABManager's
// events, queued for the engine stand-in's next frame, never inside the call.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
	public string productId;
	public string packageName;

	public override string ToString()
	{
		return "<GooglePurchase> packageName: " + packageName + ", productId: " + productId;
	}
}

public class GoogleSkuInfo
{
	public string productId;
}

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;

	internal static void billingSupported()
	{
		if (billingSupportedEvent != null)
			billingSupportedEvent();
	}

	internal static void purchaseFailed(string error)
	{
		if (purchaseFailedEvent != null)
			purchaseFailedEvent(error);
	}

	internal static void purchaseSucceeded(GooglePurchase purchase)
	{
		if (purchaseSucceededEvent != null)
			purchaseSucceededEvent(purchase);
	}

	internal static void queryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		if (queryInventorySucceededEvent != null)
			queryInventorySucceededEvent(purchases, skus);
	}

	// For the tests: unpaid, nothing owned, no listeners.
	public static void Reset()
	{
		GoogleIAB.pays = false;
		GoogleIAB.owned.Clear();
		billingSupportedEvent = null;
		purchaseFailedEvent = null;
		purchaseSucceededEvent = null;
		queryInventorySucceededEvent = null;
	}
}

public static class GoogleIAB
{
	// Set only by a test's own call: then purchases succeed and the products are owned.
	public static bool pays;
	public static HashSet<string> owned = new HashSet<string>();

	public static void init(string key)
	{
		MonoBehaviour.QueueMessage(GoogleIABManager.billingSupported);
	}

	public static void setAutoVerifySignatures(bool shouldVerify)
	{
	}

	public static void queryInventory(string[] skus)
	{
		List<GooglePurchase> purchases = new List<GooglePurchase>();
		List<GoogleSkuInfo> skuInfos = new List<GoogleSkuInfo>();
		foreach (string sku in skus)
		{
			GoogleSkuInfo skuInfo = new GoogleSkuInfo();
			skuInfo.productId = sku;
			skuInfos.Add(skuInfo);
			if (owned.Contains(sku))
				purchases.Add(Purchase(sku));
		}
		MonoBehaviour.QueueMessage(delegate { GoogleIABManager.queryInventorySucceeded(purchases, skuInfos); });
	}

	public static void purchaseProduct(string sku, string developerPayload)
	{
		if (!pays)
		{
			MonoBehaviour.QueueMessage(delegate { GoogleIABManager.purchaseFailed("The purchase of " + sku + " was not paid"); });
			return;
		}
		owned.Add(sku);
		MonoBehaviour.QueueMessage(delegate { GoogleIABManager.purchaseSucceeded(Purchase(sku)); });
	}

	private static GooglePurchase Purchase(string sku)
	{
		GooglePurchase purchase = new GooglePurchase();
		purchase.productId = sku;
		purchase.packageName = sku.Substring(0, sku.LastIndexOf('.'));
		return purchase;
	}
}
