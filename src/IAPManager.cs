/*
 * Buys Bank inventory items through the GoogleIAB plugin and maps item types to product ids by
 * adding or removing IAP_PREFIX. SetRealCurrencyItems stores the items and, when online, starts
 * billing if no product list is held. The billing-supported event then queries those products, and
 * QuerySucceeded fills in their prices. BuyItem queries one product: an owned copy is consumed,
 * after which the consume callback buys it, and an unowned one is bought directly. The
 * isPurchasing flag blocks overlapping purchases and is cleared on success, on failure and on a
 * failed query.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

public class IAPManager : MonoBehaviour 
{
	public const string IAP_PREFIX = "com.telnotia.mirilin1.";
	private const string PUBLIC_KEY_MOD = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

	public const string CHARS = "ABCDEFGHIJLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxy+/";
	/// <summary>
	/// Captures the first run of digits, commas and dots in a store price, e.g. "$0.99" gives
	/// "0.99".
	/// </summary>
	Regex priceFormatter = new Regex(@"([\d,.]+)");
	
	/// <summary>
	/// Set only by a price query that returns more than one product info; cleared on enable, failed
	/// query, lost connection, unbind and Clear.
	/// </summary>
	private bool haveProductList = false;
	public bool HaveProductList 
	{
		get { return haveProductList; }
	}
	
	private string checkString;
	private bool isPurchasing = false;
	public bool IsPurchasing
	{
		get { return isPurchasing; }
	}
	
	private bool billingSupported = false;
	private List<InventoryItem> realCurrencyItems;
	
	private static IAPManager instance;
	public static IAPManager Instance 
	{
		// Unlike GlobalStorage, this never searches the scene; it creates a persistent object
		// whenever instance is null, for example after ClearInstance.
		get {
			if (instance == null) {
				GameObject go = new GameObject("IAPManager");
				instance = go.AddComponent<IAPManager>();
				DontDestroyOnLoad(go);
			}
			return instance;
		}
	}
	
	public static void ClearInstance()
	{
		if(instance != null){
			Destroy(instance.gameObject);
			instance = null;
		}	
	}
	
	/// <summary>
	/// Handlers stay subscribed only while enabled, so destroying the object through ClearInstance
	/// also detaches them.
	/// </summary>
	void OnEnable()
	{
		this.haveProductList = false;
		// Listen to GoogleIABManager events
		GoogleIABManager.billingSupportedEvent += BillingSupported;
		GoogleIABManager.billingNotSupportedEvent += BillingNotSupported;
		
		GoogleIABManager.queryInventorySucceededEvent += QuerySucceeded;
		GoogleIABManager.queryInventoryFailedEvent += QueryFailed;
		
		GoogleIABManager.purchaseSucceededEvent += PurchaseSucceededAndroid;
		GoogleIABManager.purchaseFailedEvent += PurchaseFailed;
		
		GoogleIABManager.consumePurchaseSucceededEvent += ConsumePurchaseSucceeded;
		GoogleIABManager.consumePurchaseFailedEvent += ConsumePurchaseFailed;
	}
	
	void OnDisable()
	{
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= BillingSupported;
		GoogleIABManager.billingNotSupportedEvent -= BillingNotSupported;
		
		GoogleIABManager.queryInventorySucceededEvent -= QuerySucceeded;
		GoogleIABManager.queryInventoryFailedEvent -= QueryFailed;

		GoogleIABManager.purchaseSucceededEvent -= PurchaseSucceededAndroid;
		GoogleIABManager.purchaseFailedEvent -= PurchaseFailed;
		
		GoogleIABManager.consumePurchaseSucceededEvent -= ConsumePurchaseSucceeded;
		GoogleIABManager.consumePurchaseFailedEvent -= ConsumePurchaseFailed;
	}
	
	/// <summary>
	/// storeItems must not be null, or the foreach throws; BillingSupported passes
	/// realCurrencyItems, which SetRealCurrencyItems sets.
	/// </summary>
	public void RequestProductDataAndroid(List<InventoryItem> storeItems)
	{	
		Debug.Log ("starting product request");
		List<string> productIds = new List<string>();
		
		foreach(InventoryItem item in storeItems)
		{
			productIds.Add(GetIdFromItem(item));
			Debug.Log ("requesting product id: " + GetIdFromItem(item) + "; count was: " + productIds.Count);
		}
		
		if(productIds.Count > 0)
		{
			
			GoogleIAB.queryInventory( productIds.ToArray() );	
		}
	}
	
	public void RequestProductDataAndroid(string productId)
	{	
		string[] ab = new string[1];
		ab[0] = productId;
		
		// Used by BuyItem; the result arrives in QuerySucceeded, which decides whether to consume
		// or buy.
		GoogleIAB.queryInventory( ab );	
	}
	
	public void BillingSupported()
	{
		Debug.Log ("Billing supported!");
		this.billingSupported = true;
		
		// Prices are requested only once per product list, not on every billing-supported event.
		if(!this.haveProductList)
		{
			this.RequestProductDataAndroid(this.realCurrencyItems);
		}
	}
	
	public void BillingNotSupported(string error)
	{
		Debug.Log ("Billing not supported");
		this.billingSupported = false;
	}
	
	public void QuerySucceeded( List<GooglePurchase> products, List<GoogleSkuInfo> info )  
	{	
		// The branches are exclusive and chosen by counts: one owned purchase is consumed; no
		// purchases during a purchase means buying currentPurchase; otherwise more than one
		// product info is treated as a price list. A price query returning one owned item
		// therefore only consumes it.
		if(products.Count == 1)
		{
			Debug.Log ("We did own the product");
			foreach(GooglePurchase gp in products)
			{
				GoogleIAB.consumeProduct(gp.productId);
			}
		}
		else if(products.Count == 0 && this.isPurchasing)
		{
			Debug.Log ("didn't own product");
			GoogleIAB.purchaseProduct(this.currentPurchase);
		}
		else if(info.Count > 1)
		{
			Debug.Log ("We're just getting the price information");
			InventoryItem item;
			foreach(GoogleSkuInfo gp in info)
			{
				item = this.GetItemFromId(gp.productId);
				
				// e.g: $0.99

				Match m = priceFormatter.Match(gp.price);

				double val = -1;

				if (m.Success) {
					// Parsed with the current culture and stored together with the full display
					// string; without a match only the display string changes.
					val = System.Convert.ToDouble(m.Groups[1].Value);
					item.UpdatePrice (val, gp.price);
				} else {
					item.UpdateDisplayPrice (gp.price);
				}
				
				
				Debug.Log ("price value is now: " + val);
			}
			
			this.haveProductList = true;
			
			if(BankView.Instance != null)
			{
				BankView.Instance.UpdateBondDisplay();
			}
		}	
	}
	
	public void QueryFailed( string error )
	{
		Debug.Log ("IAPManager: QueryInventory Failed. Error: " + error);
		// A failed query also ends a pending purchase, so BuyItem can be tried again.
		this.EndPurchase();
		this.haveProductList = false;
		
		if(BankView.Instance != null)
		{
			BankView.Instance.UpdateBondDisplay();
		}
	}
	
	public void PurchaseSucceededAndroid( GooglePurchase purchase )
	{
		Debug.Log ("Starting purchase succeeded. purchase: " + purchase.productId);
		string typeName = GetTypeFromId(purchase.productId);
		
		// BankView.Instance must exist here and in PurchaseFailed, since neither checks it for
		// null.
		BankView.Instance.OnBondPurchase(typeName);
		
		// isPurchasing is cleared before consuming, so ConsumePurchaseSucceeded does not start a
		// second purchase of the same product.
		this.EndPurchase();
		
		GoogleIAB.consumeProduct(purchase.productId);
			
	}
	
	public void ConsumePurchaseSucceeded(GooglePurchase purchase)
	{
		Debug.Log("ConsumePurchaseSucceeded! packageName was: " + purchase.productId);
		// Only during BuyItem: an owned copy found by the query has just been consumed, so it can
		// now be bought.
		if(this.isPurchasing)
		{
			GoogleIAB.purchaseProduct(purchase.productId);
		}
	}
	
	public void ConsumePurchaseFailed(string error)
	{
		Debug.Log ("Consume purchase failed. Error: " + error);
	}
	
	public void Initialize()
	{
		// Passes a character-substituted form of the key constant to GoogleIAB.init; the outcome
		// arrives as billingSupported or billingNotSupported.
		string tmp = PUBLIC_KEY_MOD.Replace('9', 'p').Replace('[', '9');
	    GoogleIAB.init(tmp);
		
	}
	
	public void UnbindService()
	{
		haveProductList = false;
		GoogleIAB.unbindService();
	}
	
	private string GeneratePayload()
	{
		string s = string.Empty;
		// Payload length is 15 to 19 characters, each drawn from CHARS.
		int random = SecureRandomRange(15,20);
        for (int i = 0; i < random; i++)
		{
			s += CHARS[SecureRandomRange(0, CHARS.Length)];
		}
		
		return s;
    }
	
	private static int SecureRandomRange(int min, int max)
	{
		// An empty or reversed range returns min.
		if(max <= min)
		{
			return min;
		}
		
		byte[] bytes = new byte[4];
		using(RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
		{
			rng.GetBytes(bytes);
		}
		uint value = BitConverter.ToUInt32(bytes, 0);
		
		// The result lies in [min, max); for min 15 and max 20, value % 5 is added to 15, giving
		// 15 to 19.
		return min + (int)(value % (uint)(max - min));
	}
	
	public void LostConnection()
	{
		Debug.Log ("calling lost connection");
		if(BankView.Instance != null)
		{
			// The product list is dropped only when a BankView exists to show the change.
			this.haveProductList = false;
			BankView.Instance.UpdateBondDisplay();
		}
	}
	
	public InventoryItem GetItemFromId(string productId)
	{
		string typeName = GetTypeFromId(productId);
		InventoryGroup group = GlobalStorage.Instance.InventoryMaster.GetGroupByType(InventoryGroupTypes.Bank);
		
		// Looks the item up in the Bank group by the type parsed from the unprefixed product id.
		InventoryItem item = group.GetItemByType( InventoryItem.GetTypeFromString(typeName) );
		
		
		return item;
	}
	
	public string GetIdFromItem(InventoryItem item)
	{
		string id = item.Type.ToString();
		
		id = IAP_PREFIX + id;
		
		return id;
	}
	
	public string GetTypeFromId(string productId)
	{
		// Replace removes every occurrence of the prefix, not only a leading one.
		string typeName = productId.Replace(IAP_PREFIX, string.Empty);
		
		return typeName;
	}
	
	public void SetRealCurrencyItems(List<InventoryItem> itemList)
	{
		this.realCurrencyItems = itemList;
		// Offline, items are stored but no billing check is started.
		if(Application.internetReachability != NetworkReachability.NotReachable){
			this.CheckProductsGeneric();
		}
	}
	
	public void PurchaseFailed(string error)
	{
		Debug.Log ("PurchaseFailed " + error);
		
		this.EndPurchase();
		
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			this.LostConnection();
		}
		
		StartCoroutine(BankView.Instance.PurchaseFailedPopup());

	}
	
	private void EndPurchase()
	{
		Debug.Log ("setting isPurchasing false!");
		this.isPurchasing = false;
	}
	
	public bool BuyItem(string packTitle)
	{
		bool b = false;
		
		// The caller passes the unprefixed type name.
		string tmpName = packTitle;
		tmpName = IAP_PREFIX + packTitle;
		
		Debug.Log ("trying to buy " + tmpName);
		
		// A purchase starts only when billing has been reported as supported and no other purchase
		// is running.
		if(!this.isPurchasing && this.billingSupported)
		{
			Debug.Log ("billing supported and isPurchasing false! going ahead with purchase");
			this.isPurchasing = true;
			b = true;
			// QuerySucceeded reads this id to buy the product when the query finds it not owned.
			this.currentPurchase = tmpName;
			this.RequestProductDataAndroid(tmpName);
		}
		else
		{
			Debug.Log ("not proceeding! billingSupported: " + billingSupported + "; isPurchasing: " + isPurchasing);
		}
		
		return b;
	}
	
	private string currentPurchase;
	public void CheckProductsGeneric()
	{
		// Initialize restarts billing, whose supported event then requests prices; otherwise the
		// bank display is only refreshed.
		if(!Instance.HaveProductList && Application.internetReachability != NetworkReachability.NotReachable)
		{
			Initialize();
		}
		else if(BankView.Instance != null)
		{
			BankView.Instance.UpdateBondDisplay();
		}
	}
	
	public void Clear()
	{
		haveProductList = false;
	}
	
	
}
