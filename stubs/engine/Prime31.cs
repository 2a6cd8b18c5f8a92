// Stand-in of the Prime31 billing (Google in-app billing) and AdMob plug-ins. Billing answers unpaid:
// a purchase fails unless a test's own call marked that product paid. Ads only record what was asked.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GooglePurchase
{
	public string productId;
	public override string ToString() { return "<GooglePurchase> productId: " + productId; }
}

public class GoogleSkuInfo
{
	public string productId;
	public override string ToString() { return "<GoogleSkuInfo> productId: " + productId; }
}

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static void BillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }

	internal static void Inventory(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus);
	}

	internal static void Purchased(GooglePurchase purchase) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(purchase); }

	internal static void PurchaseFailed(string error) { if (purchaseFailedEvent != null) purchaseFailedEvent(error); }
}

public static class GoogleIAB
{
	static readonly HashSet<string> paid = new HashSet<string>();

	// Only a test's own call may use this: the product's next purchase succeeds.
	public static void markPaidForTest(string sku) { paid.Add(sku); }

	/// <summary>
	/// Ignores the key and reports billing supported at once; the real plug-in reports through its
	/// events only after it connects to Google Play.
	/// </summary>
	public static void init(string publicKey) { GoogleIABManager.BillingSupported(); }

	public static void queryInventory(string[] skus)
	{
		GoogleIABManager.Inventory(skus.Where(paid.Contains).Select(s => new GooglePurchase { productId = s }).ToList(),
			skus.Select(s => new GoogleSkuInfo { productId = s }).ToList());
	}

	public static void purchaseProduct(string sku)
	{
		if (paid.Remove(sku)) GoogleIABManager.Purchased(new GooglePurchase { productId = sku });
		else GoogleIABManager.PurchaseFailed("billing stand-in: " + sku + " was not paid");
	}
}

public enum AdMobAndroidAd { smartBanner }

public enum AdMobAdPlacement { BottomCenter }

public static class AdMobAndroid
{
	public static string publisherId { get; private set; }
	public static int bannersRequested { get; private set; }

	public static void init(string publisherId) { AdMobAndroid.publisherId = publisherId; }

	/// <summary>
	/// Only counts and logs the request; no banner is shown, unlike the real plug-in.
	/// </summary>
	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		bannersRequested++;
		Debug.Log("AdMob banner requested: " + type + " at " + placement);
	}
}

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			Debug.Log(obj is System.Collections.IEnumerable list ? string.Join(", ", list.Cast<object>()) : obj);
		}
	}
}
