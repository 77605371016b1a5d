/*
 * Builds the store page and the parts it drives: the menu character, the active gear countdown,
 * the category buttons, the item list, the top bar, the focus panel and the bank. BuildStorePage
 * builds these in order, sets storePage and returns it hidden. The store rows are not built here;
 * BuildStoreRow is handed to Host.MakePrefab, and the list controller uses the prefab it returns.
 * BuildTimeRemaining is shared by the active gear countdown and the focus panel's rental time. In
 * both cases the countdown text starts hidden.
 */
using UnityEngine;

public static partial class MenuScene
{
	public static StorePage storePage;

	static StorePage BuildStorePage(Transform parent)
	{
		StorePage store = Add<StorePage>("StorePage", parent, 0, 0);
		// The page is made inactive right away and stays hidden until something activates it.
		store.gameObject.SetActive(false);
		store.menuCamera = store.gameObject.AddComponent<Camera>();
		store.playerCharacter = BuildPlayerCharacter(store.transform);
		store.activeGearTimeRemaining = BuildTimeRemaining("ActiveGearTime", store.transform, 35, -5);
		// The label is a child of the countdown text, so it shows and hides along with the
		// countdown.
		Text("ActiveGearLabel", store.activeGearTimeRemaining.timeTextMesh.transform, 0, 2, "ACTIVE GEAR");

		store.primaryView = Obj("Categories", store.transform, 0, 0);
		// The buttons step down 8 units from y 20, with PrimaryWeapons at 20 and Bank at -12. Each
		// button is named after its category.
		InventoryGroupTypes[] categories = { InventoryGroupTypes.PrimaryWeapons, InventoryGroupTypes.PowerWeapons, InventoryGroupTypes.Gear, InventoryGroupTypes.Powerups, InventoryGroupTypes.Bank };
		store.listSelectionBtns = new MenuButton[categories.Length];
		for (int i = 0; i < categories.Length; i++)
		{
			// Built with Add rather than Button, so the title and its shadow are its only text
			// children.
			MenuButton button = Add<MenuButton>(categories[i].ToString(), store.primaryView.transform, 0, 20 - i * 8);
			StoreListSelectionBtn selection = button.gameObject.AddComponent<StoreListSelectionBtn>();
			selection.type = categories[i];
			selection.title = Text("Title", button.transform, 0, 0, string.Empty);
			selection.titleDropShadow = Text("TitleShadow", button.transform, 0, 0, string.Empty);
			selection.titleDropShadow.color = Color.black;
			store.listSelectionBtns[i] = button;
		}

		store.listView = Obj("ListView", store.transform, -35, 0);
		store.listController = Add<ListController>("List", store.listView.transform, 0, 25);
		// List rows come from BuildStoreRow through the prefab rather than being built here.
		store.listController.listItemPrefab = Host.MakePrefab(BuildStoreRow);

		store.categoryTopBar = Add<CategoryTopBar>("TopBar", store.transform, 0, 35);
		store.categoryTopBar.titleTextMesh = Text("CategoryTitle", store.categoryTopBar.transform, 0, 0, string.Empty);
		store.categoryTopBar.backBtn = Button("BackButton", store.categoryTopBar.transform, -40, 0, "BACK");

		store.storeFocusItem = BuildFocusItem(store.transform);
		// The bank was built earlier under the menu root. Moving it under the store page makes it
		// hide and show with the store.
		store.bankView = bankView;
		bankView.transform.parent = store.transform;
		// Also sets the static field that Command reads.
		return storePage = store;
	}

	static PlayerCharacter BuildPlayerCharacter(Transform parent)
	{
		PlayerCharacter player = Add<PlayerCharacter>("MenuCharacter", parent, 35, -20);
		player.gameObject.AddComponent<Renderer>();
		player.gameObject.AddComponent<Animation>();
		// The attach points are in a fixed order: Back at index 0, Hand at 1 and Feet at 2.
		player.attachPoints = new[] { Obj("Back", player.transform, 0, 2).transform, Obj("Hand", player.transform, 2, 0).transform, Obj("Feet", player.transform, 0, -3).transform };
		return player;
	}

	static ActiveGearTimeRemaining BuildTimeRemaining(string name, Transform parent, float x, float y)
	{
		ActiveGearTimeRemaining timer = Add<ActiveGearTimeRemaining>(name, parent, x, y);
		timer.timeTextMesh = Text(name + "Text", timer.transform, 0, 0, string.Empty);
		// The countdown text starts hidden, and SetActiveGear through ShowIfActive only shows it
		// while a gear is set.
		timer.timeTextMesh.gameObject.SetActive(false);
		return timer;
	}

	// A row is named after its item and its background sprite prints under that name.
	static GameObject BuildStoreRow()
	{
		// The row has no parent here, because rows are made from the prefab rather than placed in
		// the scene.
		StoreListItemController row = Add<StoreListItemController>("Row", null, 0, 0);
		row.gameObject.AddComponent<Renderer>();
		row.menuBtn = row.gameObject.AddComponent<MenuButton>();
		row.itemContainer = Obj("Preview", row.transform, -3, 0).transform;
		row.valueTextMesh = Text("Price", row.transform, 2, 0, string.Empty);
		row.nutGraphic = Add<Renderer>("NutIcon", row.transform, 5, 0).gameObject;
		// Both currency icons share one spot, and so do the rank and quantity texts and each group
		// of status messages below.
		row.hardCurrencyGraphic = Add<Renderer>("BondIcon", row.transform, 5, 0).gameObject;
		row.rankTextMesh = Text("Rank", row.transform, 8, 0, string.Empty);
		row.quanityTextMesh = Text("Quantity", row.transform, 8, 0, string.Empty);
		row.purchasedMessage = Text("Purchased", row.transform, 2, -1, "PURCHASED").gameObject;
		row.rentedMessage = Text("Rented", row.transform, 2, -1, "RENTED").gameObject;
		row.disabledMessage = Text("Disabled", row.transform, 2, -1, "UNAVAILABLE").gameObject;
		row.activatedMessage = Text("Activated", row.transform, 2, -2, "ACTIVE").gameObject;
		row.isEquippedMessage = Text("Equipped", row.transform, 2, -2, "EQUIPPED").gameObject;
		return row.gameObject;
	}

	static StoreFocusItem BuildFocusItem(Transform parent)
	{
		StoreFocusItem focus = Add<StoreFocusItem>("FocusPanel", parent, 5, 0);
		Transform panel = focus.transform;
		focus.titleTextMesh = Text("FocusTitle", panel, 0, 25, string.Empty);
		focus.itemContainer = Obj("Preview", panel, 0, 18).transform;
		focus.descriptionTextMesh = Text("Description", panel, 0, 10, string.Empty);
		focus.valueTextMesh = Text("Price", panel, 0, 4, string.Empty);
		focus.softCurrencyIcon = Add<Renderer>("NutIcon", panel, 5, 4).gameObject;
		focus.hardCurrencyIcon = Add<Renderer>("BondIcon", panel, 5, 4).gameObject;
		focus.lockedMessage = Text("Locked", panel, 0, 0, string.Empty);
		focus.replacesMessage = Text("Replaces", panel, 0, -3, string.Empty);
		focus.purchasedMessage = Text("Purchased", panel, 0, -8, "PURCHASED").gameObject;
		// The buy button is built with Add, so it holds two text children: a label and a black
		// shadow at the same spot.
		focus.buyBtn = Add<MenuButton>("BuyButton", panel, 0, -8);
		focus.buyBtnTextMesh = Text("BuyLabel", focus.buyBtn.transform, 0, 0, string.Empty);
		focus.buyBtnTextMesh2 = Text("BuyLabelShadow", focus.buyBtn.transform, 0, 0, string.Empty);
		focus.buyBtnTextMesh2.color = Color.black;
		focus.equipBtn = Button("EquipButton", panel, -5, -12, "EQUIP");
		focus.unequipBtn = Button("UnequipButton", panel, 5, -12, "UNEQUIP");
		// Activate and the ACTIVE message share (0, -12), between Equip at x -5 and Unequip at x
		// 5.
		focus.activateBtn = Button("ActivateButton", panel, 0, -12, "ACTIVATE");
		focus.activatedMessage = Text("Activated", panel, 0, -12, "ACTIVE").gameObject;
		// The rental countdown is made like the active gear one, so its text also starts hidden.
		focus.rentalTimePeriod = BuildTimeRemaining("RentalTime", panel, 0, -16);
		return focus;
	}
}
