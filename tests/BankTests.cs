/*
 * Drives the bank screen through the Host stub and the static fields of GoogleIAB to check four
 * things: the prices shown, unpaid and paid purchases, consuming an owned product, and the store
 * shown as unavailable when there is no network, no billing or no bound service. xUnit builds a
 * new instance for each test. So the constructor sets the three-product catalogue before every
 * test, and Dispose afterwards puts the GoogleIAB statics back, since statics would otherwise
 * carry into the next test.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BankTests : GameTest, IDisposable
{
	const string Small = IAPManager.IAP_PREFIX + "BondsSmall";
	static readonly string Unavailable = LocalizationManager.GetText("Bank-StoreUnavailable");

	public BankTests()
	{
		GoogleIAB.catalogue = new Dictionary<string, string> { { Small, "$1.99" }, { IAPManager.IAP_PREFIX + "BondsMedium", "$4.99" }, { IAPManager.IAP_PREFIX + "BondsLarge", "$9.99" } };
	}

	public void Dispose()
	{
		GoogleIAB.purchasesPay = false;
		GoogleIAB.billingSupported = true;
		GoogleIAB.owned.Clear();
	}

	PrimaryMenu OpenBank()
	{
		PrimaryMenu menu = Start();
		Tap("Bank");
		return menu;
	}

	static int HardCurrency { get { return PlayerStats.Instance.TotalHardCurrency; } }

	[Fact]
	public void BankShowsPricesAndAnUnpaidPurchaseFailsWithAPopup()
	{
		OpenBank();
		Assert.Contains("$1.99", Screen);
		Assert.Contains("$9.99", Screen);
		Assert.DoesNotContain(Unavailable, Screen);
		Assert.Equal(1.99f, GlobalStorage.Instance.InventoryMaster.GetItemByType(InventoryItemTypes.BondsSmall).Price);

		Tap("BondsSmall");
		Assert.Contains("PURCHASE FAILED", Screen);
		Assert.Equal(0, HardCurrency);
		// Host.Tap gives false when the button is inactive, off screen or behind a nearer
		// collider, so with the popup up the button cannot be reached.
		Assert.False(Host.Tap("BondsSmall"));
		Tap("DialogOk");
		Assert.DoesNotContain("PURCHASE FAILED", Screen);
		Tap("BondsLarge");
		Assert.Contains("PURCHASE FAILED", Screen);
	}

	[Fact]
	public void PaidPurchaseCreditsOnceAndIsConsumed()
	{
		PrimaryMenu menu = OpenBank();
		GoogleIAB.purchasesPay = true;
		Tap("BondsSmall");
		// A small bond credits 20, and the second paid tap below raises the total from 20 to 40.
		Assert.Equal(20, HardCurrency);
		// One second is about 30 frames of Host.FrameTime, which gives the menu's display frames
		// in which to show the new total.
		Host.Run(1);
		Assert.Equal("20", menu.rankCurrencyDisplay.hardCurrencyCountTextMesh.text);
		Assert.Empty(GoogleIAB.owned);
		Tap("BondsSmall");
		Assert.Equal(40, HardCurrency);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void WithoutNetworkOrBillingNoPurchaseStarts(bool noNetwork)
	{
		if (noNetwork) Host.SetReachability(NetworkReachability.NotReachable);
		else GoogleIAB.billingSupported = false;
		OpenBank();
		Assert.Contains(Unavailable, Screen);
		Assert.DoesNotContain("$", Screen);
		Tap("BondsSmall");
		Assert.Contains(Host.Log, line => line.StartsWith("not proceeding!"));
		Assert.DoesNotContain("PURCHASE FAILED", Screen);
	}

	[Fact]
	public void OwnedProductIsConsumedBeforeThePurchase()
	{
		OpenBank();
		GoogleIAB.owned.Add(Small);
		GoogleIAB.purchasesPay = true;
		Tap("BondsSmall");
		Assert.Contains("We did own the product", Host.Log);
		Assert.Equal(20, HardCurrency);
		Assert.Empty(GoogleIAB.owned);
	}

	[Fact]
	public void FailedQueryOrLostNetworkShowsTheStoreUnreachable()
	{
		OpenBank();
		IAPManager.Instance.UnbindService();
		Tap("BondsSmall");
		Assert.Contains(Unavailable, Screen);
		Assert.False(IAPManager.Instance.IsPurchasing);
		MenuScene.bankView.Init();
		Assert.Contains("$1.99", Screen);

		Host.SetReachability(NetworkReachability.NotReachable);
		Tap("BondsSmall");
		Assert.Contains("PURCHASE FAILED", Screen);
		Assert.Contains(Unavailable, Screen);
		Assert.DoesNotContain("$1.99", Screen);
	}
}
