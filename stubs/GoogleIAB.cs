// Stand-in for the Google Play billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase, GoogleSkuInfo;
// not its code). It answers at once, from a local store: the prices of its catalogue, set by whoever sets
// up the store, and the products owned. A purchase fails without network, and unless purchasesPay is set,
// which only a test does.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class GoogleIAB
{
	/// <summary>Product id to price text, e.g. "$0.99".</summary>
	public static Dictionary<string, string> catalogue = new Dictionary<string, string>();
	public static bool billingSupported = true;
	public static bool purchasesPay;
	public static readonly HashSet<string> owned = new HashSet<string>();

	public static void init(string publicKey) { GoogleIABManager.Init(); }
	public static void queryInventory(string[] skus) { GoogleIABManager.Query(skus); }
	public static void purchaseProduct(string sku) { GoogleIABManager.Purchase(sku); }
	public static void consumeProduct(string sku) { GoogleIABManager.Consume(sku); }
	public static void unbindService() { GoogleIABManager.bound = false; }
}

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static bool bound;

	internal static void Init()
	{
		bound = GoogleIAB.billingSupported;
		if (bound) billingSupportedEvent?.Invoke();
		else billingNotSupportedEvent?.Invoke("Billing service unavailable on device");
	}

	internal static void Query(string[] skus)
	{
		if (!bound)
		{
			queryInventoryFailedEvent?.Invoke("Billing service not bound");
			return;
		}
		queryInventorySucceededEvent?.Invoke(skus.Where(GoogleIAB.owned.Contains).Select(id => new GooglePurchase { productId = id }).ToList(),
			skus.Where(GoogleIAB.catalogue.ContainsKey).Select(id => new GoogleSkuInfo { productId = id, price = GoogleIAB.catalogue[id] }).ToList());
	}

	internal static void Purchase(string sku)
	{
		if (Application.internetReachability == NetworkReachability.NotReachable || !GoogleIAB.purchasesPay)
		{
			purchaseFailedEvent?.Invoke(Application.internetReachability == NetworkReachability.NotReachable ? "No network" : "Payment declined");
			return;
		}
		GoogleIAB.owned.Add(sku);
		purchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
	}

	internal static void Consume(string sku)
	{
		if (GoogleIAB.owned.Remove(sku)) consumePurchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
		else consumePurchaseFailedEvent?.Invoke("Item not owned");
	}
}

public class GooglePurchase
{
	public string productId;
}

public class GoogleSkuInfo
{
	public string productId;
	public string price;
}
