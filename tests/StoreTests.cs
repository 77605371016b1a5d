/*
 * Drives the store through taps on the menu and reads the results from the screen text, the host's
 * sound and log records, and the inventory and stat singletons. Pay puts currency and rank points
 * in place before a test taps; Focus cuts the screen text from BACK onward, so assertions on it
 * see only the focus panel. The tests cover browsing, buying weapons, powerups and rented gear,
 * refusals that offer the bank, rental expiry, the menu character's pose and first-visit guidance.
 */
using System;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
	static InventoryItem Item(InventoryItemTypes type)
	{
		return GlobalStorage.Instance.InventoryMaster.GetItemByType(type);
	}

	// The lines the focus panel shows, as one string.
	static string Focus { get { return Screen.Substring(Screen.IndexOf("BACK")); } }

	static void Pay(int nuts, int hardCurrency, int rankPoints = 0)
	{
		PlayerStats.Instance.IncTotalNuts(nuts, false);
		PlayerStats.Instance.IncTotalHardCurrency(hardCurrency, false);
		PlayerStats.Instance.IncreaseRankPoints(rankPoints, false);
	}

	[Fact]
	public void BrowsingListsStoreItemsWithPriceRankLockAndFocus()
	{
		Start();
		Assert.Contains("POWER WEAPONS", Screen);
		Pay(500, 0);
		Tap("PrimaryWeapons");
		Assert.Contains("Analytics event Opened Store Page: Category opened = PrimaryWeapons", Host.Log);
		Assert.DoesNotContain("[Blaster", Screen);
		// With 500 nuts the shotgun's 600 shows red, as does rank 2 while the player is still rank
		// 1.
		Assert.Contains("[Shotgun width 1.13]\n            [PlaceholderStoreItem(Clone)]\n          600 {red}\n          [NutIcon]\n          RANK 2 {red}", Screen);
		Assert.Contains("SHOTGUN\n        [PlaceholderStoreItem(Clone)]\n      A WIDE BLAST UP CLOSE.\n      600\n      [NutIcon]\n      REQUIRES: / RANK 2", Focus);

		// The required item is named before the rank.
		Tap("Laser");
		Assert.Contains("REQUIRES: / SHOTGUN", Focus);
		Tap("BackButton");
		Assert.DoesNotContain("[Shotgun", Screen);

		Tap("PowerWeapons");
		// SMG MK1's 300 shows black because the 500 nuts cover it.
		Assert.Contains("300 {black}", Screen);
		Tap("SMG_2");
		Assert.Contains("REQUIRES: / RANK 3\n      REPLACES: SMG MK1", Focus);
		Tap("BackButton");
		Tap("Gear");
		Assert.Contains("SLIDE INTO ROBOTS TO KNOCK THEM DOWN. / WILL LAST FOR 2 HOURS 0 MINUTES\n      400\n      [NutIcon]\n        RENT", Focus);
	}

	[Fact]
	public void BuyingTakesThePriceUnlocksTheWeaponAndAMk2GivesItsMk1()
	{
		Start();
		Pay(1600, 0, 150);
		Tap("PowerWeapons");
		Tap("SMG_2");
		Tap("BuyButton");
		// 150 points reach rank 3, which SMG MK2 needs; its price of 1500 leaves 100 of the 1600.
		Assert.Equal(100, PlayerStats.Instance.TotalNuts);
		Assert.Contains("PurchasedItem", Host.Sounds);
		Assert.Contains("[SMG_2 width 1.13]\n            [PlaceholderStoreItem(Clone)]\n          PURCHASED", Screen);
		Assert.Contains("SMG MK2\n        [PlaceholderStoreItem(Clone)]\n      FASTER, WITH A BIGGER CLIP.\n      PURCHASED", Focus);
		// Buying the Mk2 also unlocks and activates the Mk1 it replaces.
		Assert.True(Item(InventoryItemTypes.SMG_1).Activated);
		Assert.Equal(1, PlayerPrefs.GetInt("SMG_1-Unlocked"));
		Assert.Equal(1, PlayerPrefs.GetInt("SMG_2-Unlocked"));
		Tap("BackButton");
		Tap("PowerWeapons");
		// With both SMGs bought, the focus panel opens on RPG MK1.
		Assert.Contains("BACK\n      RPG MK1", Screen);
	}

	[Fact]
	public void NotEnoughCurrencyOffersTheBank()
	{
		Start();
		Tap("PowerWeapons");
		// With no nuts, Buy on the item focused by default, SMG MK1, opens the shortfall dialog.
		Tap("BuyButton");
		Assert.Contains("NOT ENOUGH NUTS", Screen);
		Tap("DialogCancel");
		Assert.DoesNotContain("NOT ENOUGH", Screen);
		Assert.Contains("SMG MK1", Screen);
		Tap("BackButton");
		Tap("Gear");
		// Dismisses the gear explanation that shows on the first Gear visit.
		Tap("DialogOk");
		Tap("GroundPound");
		Tap("BuyButton");
		Assert.Contains("NOT ENOUGH BONDS", Screen);
		// OK on the bonds dialog leaves the store for the bank page.
		Tap("DialogOk");
		Assert.Contains("Pocket of bonds", Screen);
		Assert.DoesNotContain("GROUND POUND", Screen);
	}

	[Fact]
	public void PowerupsAreBoughtAgainAndAgainAndEquipped()
	{
		Start();
		Pay(300, 0);
		Tap("Powerups");
		Tap("BuyButton");
		Tap("BuyButton");
		// Each shield costs 100, and powerups stack as a count instead of being marked purchased.
		Assert.Contains("SHIELD (2)", Focus);
		Assert.Contains("[Shield width 1.13]\n            [PlaceholderStoreItem(Clone)]\n          100 {black}\n          [NutIcon]\n          (2)", Screen);
		Tap("EquipButton");
		Assert.True(Item(InventoryItemTypes.Shield).Activated);
		Assert.Contains("(2)\n          EQUIPPED", Screen);
		Tap("UnequipButton");
		Assert.False(Item(InventoryItemTypes.Shield).Activated);
		Assert.DoesNotContain("EQUIPPED", Screen);
	}

	[Fact]
	public void GearIsRentedWornReplacedOnlyWhenConfirmedAndActivated()
	{
		Start();
		Pay(1500, 0);
		Tap("Gear");
		Tap("DialogOk");
		// Renting the slide kick, the item focused by default on the gear page, takes 400.
		Tap("BuyButton");
		Assert.Equal(1100, PlayerStats.Instance.TotalNuts);
		Assert.Contains("TIME REMAINING: 1:59:5", Screen);
		Assert.Contains("[SlideKick width 1.13]\n            [PlaceholderStoreItem(Clone)]\n          RENTED\n          ACTIVE", Screen);
		Tap("BackButton");
		Assert.Contains("[MenuCharacter] (IdleRegular)\n        [SlideKick]", Screen);

		Tap("Gear");
		Tap("GroundPound");
		Tap("BuyButton");
		// Confirming the dialog that buying other gear raises leads on to the bonds shortfall;
		// cancelling that leaves the slide kick active.
		Tap("DialogOk");
		Assert.Contains("NOT ENOUGH BONDS", Screen);
		Tap("DialogCancel");
		Assert.True(Item(InventoryItemTypes.SlideKick).Activated);
		Tap("Magnetic");
		Tap("BuyButton");
		Assert.Contains("REPLACE GEAR?", Screen);
		Tap("DialogCancel");
		Assert.Equal(1100, PlayerStats.Instance.TotalNuts);
		Assert.True(Item(InventoryItemTypes.SlideKick).Activated);
		Tap("BuyButton");
		Tap("DialogOk");
		// Once confirmed, the magnetic rental takes 700 and deactivates the slide kick.
		Assert.Equal(400, PlayerStats.Instance.TotalNuts);
		Assert.False(Item(InventoryItemTypes.SlideKick).Activated);
		Assert.True(Item(InventoryItemTypes.Magnetic).Activated);
		Tap("BackButton");
		Assert.Contains("[MenuCharacter] (IdleRegular)\n        [Magnetic]\n      1:59", Screen);
		Tap("Gear");
		Assert.Contains("BACK\n      MAGNETIC", Screen);

		Tap("SlideKick");
		// The slide kick's rental is still running, so it is activated again without paying.
		Tap("ActivateButton");
		Assert.Contains("EquipItem", Host.Sounds);
		Assert.True(Item(InventoryItemTypes.SlideKick).Activated);
		Assert.False(Item(InventoryItemTypes.Magnetic).Activated);
		Tap("BackButton");
		Assert.Contains("[MenuCharacter] (IdleRegular)\n        [SlideKick]", Screen);
		Assert.DoesNotContain("[Magnetic]", Screen);
	}

	[Fact]
	public void ExpiredGearIsNeitherOwnedNorActiveInTheStoreAndAfterARestart()
	{
		Start();
		Pay(1500, 0);
		Tap("Gear");
		Tap("DialogOk");
		Tap("BuyButton");
		Tap("Magnetic");
		Tap("BuyButton");
		Tap("DialogOk");

		// Magnetic's rental runs out while the store is open.
		SaveData.SetRentalExpiry(InventoryItemTypes.Magnetic, DateTime.UtcNow.AddSeconds(-1));
		// One frame is enough for the open store to notice the passed expiry; the 700 price then
		// shows red against the 400 nuts left.
		Host.Step();
		Assert.Equal(0, Item(InventoryItemTypes.Magnetic).Quantity);
		Assert.False(Item(InventoryItemTypes.Magnetic).Activated);
		Assert.Contains("[Magnetic width 1.13]\n            [PlaceholderStoreItem(Clone)]\n          700 {red}", Screen);
		Assert.Contains("RENT", Focus);

		// The slide kick's runs out while the game is closed.
		SaveData.SetRentalExpiry(InventoryItemTypes.SlideKick, DateTime.UtcNow.AddSeconds(-1));
		Host.Restart(prefsPath);
		// Expiry that passes while the game is closed is applied on load.
		Start();
		Assert.Equal(0, Item(InventoryItemTypes.SlideKick).Quantity);
		Assert.DoesNotContain("[SlideKick]", Screen);
	}

	[Fact]
	public void SelectedWeaponIsHeldWithTheIdlePoseForItsKind()
	{
		Start();
		Tap("PowerWeapons");
		// Each weapon kind has its own idle pose; leaving a category returns the character to the
		// regular pose with no weapon.
		Assert.Contains("[MenuCharacter] (IdleOneHanded)\n        [SMG_1]", Screen);
		Tap("RPG_1");
		Assert.Contains("[MenuCharacter] (IdleOneHandedHeavy)\n        [RPG_1]", Screen);
		Tap("Cannon_1");
		Assert.Contains("[MenuCharacter] (IdleTwoHandedCannon)\n        [Cannon_1]", Screen);
		Tap("BackButton");
		Tap("PrimaryWeapons");
		Assert.Contains("[MenuCharacter] (IdleTwoHanded)\n        [Shotgun]", Screen);
		Tap("BackButton");
		Assert.Contains("[MenuCharacter] (IdleRegular)\n", Screen);
		Assert.DoesNotContain("[Shotgun]", Screen);
	}

	[Fact]
	public void FirstVisitsGuideThePurchaseAndExplainGearOnce()
	{
		Start();
		EndRun("0", "1");
		Host.Run(20);
		Tap("ContinueButton");
		// After the first run, this dialog leaves 300 nuts, enough for SMG MK1, while Gear cannot
		// be tapped yet.
		Tap("DialogOk");
		Assert.Equal(300, PlayerStats.Instance.TotalNuts);
		Assert.False(Host.Tap("Gear"));
		Tap("PowerWeapons");
		Host.Step();
		Tap("BuyButton");
		Assert.Contains("PURCHASE COMPLETE", Screen);
		Assert.True(Item(InventoryItemTypes.SMG_1).Activated);
		Tap("DialogOk");
		Tap("BackButton");
		Tap("Gear");
		Assert.Contains("GEAR IS RENTED: IT LASTS 2 HOURS", Screen);
		Tap("DialogOk");
		Host.Restart(prefsPath);
		Start();
		Tap("Gear");
		// Whether the gear explanation was shown is saved, so it does not return after a restart.
		Assert.DoesNotContain("GEAR IS RENTED", Screen);
	}

	[Fact]
	public void RankUpAlertsShowEachUnlockedItemInTurn()
	{
		Start();
		Item(InventoryItemTypes.SMG_1).Activate();
		// 300 nuts give 150 rank points and rank 3, which unlocks four items shown one alert each.
		EndRun("300", "1");
		Host.Run(20);
		Tap("ContinueButton");
		string[] alerts = { "POWER WEAPONS UNLOCKED\n      RPG MK1 UNLOCKED!", "WEAPONS UNLOCKED\n      SHOTGUN UNLOCKED!", "POWER WEAPONS UNLOCKED\n      CANNON MK1 UNLOCKED!", "WEAPONS UNLOCKED\n      LASER UNLOCKED!" };
		foreach (string alert in alerts)
		{
			Assert.Contains(alert, Screen);
			// An alert's OK cannot be tapped at once; it becomes tappable after 1.5 seconds of
			// host time.
			Assert.False(Host.Tap("DialogOk"));
			Host.Run(1.5f);
			Tap("DialogOk");
		}
		Assert.DoesNotContain("UNLOCKED", Screen);
	}
}
