using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Store menu page: switches between the category view, item list and bank by moving panels off
/// screen, previews items on the menu character, and handles purchases, gear rental, tutorials and
/// rank-up unlock alerts.
/// </summary>
public class StorePage : MenuPage
{
	public const int GEAR_RENTAL_TIME_IN_HOURS = 2;
	
	public ListController listController;
	public MenuButton[] listSelectionBtns;
	public GameObject primaryView;
	public GameObject listView;
	public BankView bankView;
	
	public CategoryTopBar categoryTopBar;
	public StoreFocusItem storeFocusItem;
	
	public Camera menuCamera;
	public PlayerCharacter playerCharacter;
	
	public ActiveGearTimeRemaining activeGearTimeRemaining;
	
	/// <summary>
	/// The off screen during anim for various components
	/// </summary>
	private float categoryTopBarOriginalLocalX;
	private float storeFocusItemOriginalLocalX;
	private float listViewOriginalLocalX; 
	/// <summary>
	/// Panels are hidden by shifting them to this local x rather than deactivating them.
	/// </summary>
	private float offScreenX = -1000;
	
	private bool isGearTutorialComplete;
	
	private DialogBox tutorialDialogBox;
	private DialogBox dialogBox;
	
	
	/// <summary>
	/// Data structure to track what the current "look" is of the player's gear
	/// </summary>
	private InventoryItem[] defaultEquipment = new InventoryItem[3];
	
	private InventoryItem inProgressPurchaseInventoryItem;	// For attempts that notify the user, as opposed to simply failing, this stored the attempted purchase
	
	/// <summary>
	/// Used for in-game rank up alerts for items only
	/// </summary>
	List<InventoryItem> newlyUnlockedItems = new List<InventoryItem>();
	
	
	// --------------------------------------------
	// Unity callbacks
	// --------------------------------------------
	void Start () 
	{
		// Cache original position values for the different components...
		categoryTopBarOriginalLocalX = categoryTopBar.transform.localPosition.x;
		storeFocusItemOriginalLocalX = storeFocusItem.transform.localPosition.x;
		
		
		// Set position predefined off screen values to the UI components	
		primaryView.transform.SetLocalPositionX(0);
		
		listViewOriginalLocalX = listView.transform.localPosition.x;
		listView.transform.SetLocalPositionX(offScreenX);
		
		bankView.transform.SetLocalPositionX(offScreenX);
		
		categoryTopBar.transform.SetLocalPositionX(offScreenX);
		
		storeFocusItem.transform.SetLocalPositionX(offScreenX);	// hide on start, since there will be nothing selected
		
		// Clears the weapon pool so previews start from an empty manager.
		WeaponManager.Instance.Empty();	// Clear out unused weapons
		
		isGearTutorialComplete = SaveData.GetIsGearTutorialComplete();
	}
	
	// --------------------------------------------
	// 
	// --------------------------------------------
	private void OnEnable()
	{
		// Listeners for UI elements
		foreach (MenuButton listBtn in listSelectionBtns)
		{
			// Each subscription here has a matching removal in OnDisable; keep them paired or
			// handlers fire twice after re-enabling.
			listBtn.OnClickedMenuButton += ListSelected; 
		}
		
		categoryTopBar.backBtn.OnClicked += CloseListView;
		listController.OnListItemClickedListController += ListItemClicked;
		
		storeFocusItem.OnBuyItemSelected += BuyItem;
		storeFocusItem.OnItemToggleActivated += ItemToggleActivated;
		
		activeGearTimeRemaining.OnGearTimeExpired += ActiveGearExpired;
	}
	
	// --------------------------------------------
	// 
	// --------------------------------------------
	private void OnDisable()
	{
		foreach (MenuButton listBtn in listSelectionBtns)
		{
			listBtn.OnClickedMenuButton -= ListSelected; 
		}
		
		categoryTopBar.backBtn.OnClicked -= CloseListView;
		listController.OnListItemClickedListController -= ListItemClicked;
		
		storeFocusItem.OnBuyItemSelected -= BuyItem;
		storeFocusItem.OnItemToggleActivated -= ItemToggleActivated;
		
		activeGearTimeRemaining.OnGearTimeExpired -= ActiveGearExpired;
	}
	
	// --------------------------------------------
	// Page interface methods
	// --------------------------------------------
	public override float OpenPage()
	{
		// The first-visit tutorial runs only on the first playthrough while SMG_1 is still
		// inactive, and it takes precedence over unlock alerts.
		if (SaveData.GetPlaythroughCount() == 1 && // First playthrough...
			GlobalStorage.Instance.InventoryMaster.GetItemByType(InventoryItemTypes.SMG_1).Activated == false) // ...and Can't pass the initial tutorial, fail safe
		{
			InitTutorial1();
			
			newlyUnlockedItems.Clear();	// This should be redundant initialization, but jic...
		}
		else if (newlyUnlockedItems != null && newlyUnlockedItems.Count > 0)
		{
			BeginUnlockedItemsAlert();		
		}
		
		return base.OpenPage();
	}
	
	// --------------------------------------------
	// Event callbacks
	// --------------------------------------------
	
	
	// --------------------------------------------
	// 
	// --------------------------------------------
	private void ListSelected(MenuButton menuBtn)
	{
		OpenListView(menuBtn.GetComponent<StoreListSelectionBtn>().type);
	}
	
	// --------------------------------------------
	// 
	// --------------------------------------------
	private void OpenListView(InventoryGroupTypes type)
	{
		// ANALYTICS
		Dictionary<string, string> attributes = new Dictionary<string, string>();
		attributes.Add("Category opened", type.ToString());
		LocalyticsManager.OpenedStorePageEvent(attributes);
		
		
		InventoryGroup invGroup = GlobalStorage.Instance.InventoryMaster.GetGroupByType(type);
		
		categoryTopBar.SetTitle(LocalizationManager.GetText(type.ToString(), type.ToString() + "_Title").ToUpper());
		
		categoryTopBar.transform.SetLocalPositionX(categoryTopBarOriginalLocalX);
		
		if (type == InventoryGroupTypes.Bank)
		{	
			bankView.transform.SetLocalPositionX(0);
			
			bankView.Init();
			
			// Don't display timer remaining for active gear when viewing the bank
			activeGearTimeRemaining.HideIfActive();
		}
		else
		{
			// Show remaining time for active gear when NOT viewing the bank
			activeGearTimeRemaining.ShowIfActive();
		
			if (invGroup != null)
			{
				// Get the selected gear while also clearing all other items
				if (type == InventoryGroupTypes.Gear)
				{
					// Called for its side effect on the gear group; the return value is ignored
					// here.
					invGroup.GetSelectedInventoryItem();
				}
				
				List<object> items = invGroup.Items.Cast<object>().ToList();
				
				// Stepping i back after RemoveAt keeps the next element from being skipped, since
				// the list shifts left.
				for (int i = 0; i < items.Count; i++)
				{
					// Don't display disabled items
					if (((InventoryItem)items[i]).IsStoreEnabled == false)
					{
						items.RemoveAt(i);
						i--;
					}
				}
				
				listController.PopulateListItems(items);
			}
			
			listView.transform.SetLocalPositionX(listViewOriginalLocalX);
		}
		
		
		primaryView.transform.SetLocalPositionX(offScreenX);
		
		if (listController.ListItems != null && listController.ListItems.Count > 0)
		{
			MenuButton btnToClick = null;
			
			if (type == InventoryGroupTypes.Gear)
			{
				// invGroup is non-null here only if the group lookup succeeded; list items come
				// from the last populated group.
				InventoryItem activeItem = invGroup.GetSelectedInventoryItem();
				
				if (activeItem != null)
				{
					btnToClick = GetListMenuButtonOfInventoryType(invGroup.GetSelectedInventoryItem().Type);
					
					if (btnToClick != null)
					{
						btnToClick.SimulateClick();
					}
				}
				
				if (btnToClick == null)		// Default to showing the first item
				{
					listController.ListItems[0].menuBtn.SimulateClick();
				}
			}
			else if (type == InventoryGroupTypes.PowerWeapons || type == InventoryGroupTypes.PrimaryWeapons)
			{
				// For weapon categories the first unowned item is focused, so the player lands on
				// something buyable.
				btnToClick = GetListMenuButtonFirstNotPurchased();
				
				if (btnToClick != null)
				{
					btnToClick.SimulateClick();
				}
				else
				{
					listController.ListItems[0].menuBtn.SimulateClick();
				}
			}
			else	// Default to showing the first item
			{
				listController.ListItems[0].menuBtn.SimulateClick();
			}
		}
		
		// Initial tutorial prompt for gear
		if (type == InventoryGroupTypes.Gear && isGearTutorialComplete == false)
		{
			DialogSystem.Instance.DisplayDialog(LocalizationManager.GetText("General-GearTutorialTitle").ToUpper(),
											LocalizationManager.GetText("General-GearTutorialDescription").Replace("[0]", "" + GEAR_RENTAL_TIME_IN_HOURS).ToUpper(), 
											LocalizationManager.GetText("General-OkBtn").ToUpper());
			// Saved at once so the gear explanation appears only on the first gear visit.
			SaveData.SetIsGearTutorialComplete();
			isGearTutorialComplete = true;
		}
	}
	
	// --------------------------------------------
	// 
	// --------------------------------------------
	private void CloseListView()
	{
		listController.ResetList();
		
		primaryView.transform.SetLocalPositionX(0);
		
		listView.transform.SetLocalPositionX(offScreenX);
		storeFocusItem.transform.SetLocalPositionX(offScreenX);
		bankView.transform.SetLocalPositionX(offScreenX);
		
		categoryTopBar.transform.SetLocalPositionX(offScreenX);
		
		// Leaving a list restores the character's real gear and drops any previewed weapon.
		RevertToDefaultGear();
		RemoveWeaponIfEquipped();
		
		activeGearTimeRemaining.ShowIfActive();
	}
	
	// --------------------------------------------
	// 
	// --------------------------------------------
	private void ListItemClicked(ListController controller)
	{
		if (controller.CurrSelectedListItem == null)
		{
			storeFocusItem.transform.SetLocalPositionX(offScreenX);
		}
		else
		{
			// Show storefocus item, since someone has actually been selected
			storeFocusItem.transform.SetLocalPositionX(storeFocusItemOriginalLocalX);
	
			// Update store focus item
			StoreListItemController storeListItemController = controller.GetListItemControllerFromMenuButton(controller.CurrSelectedListItem) as StoreListItemController;
			
			if (storeListItemController != null)
			{
				storeFocusItem.UpdateInventoryItem(storeListItemController.InventoryItem, storeListItemController);
				
				// Update player visual
				if (storeListItemController.InventoryItem.GroupType == InventoryGroupTypes.Gear)
				{
					// All gear is unloaded before equipping the preview so only the selected piece
					// shows.
					RemoveAllGear();
					
					PlayNewIdleAnimation(null, false, false);
					
					playerCharacter.EquipGear(storeListItemController.InventoryItem);
				}
				else if (storeListItemController.InventoryItem.GroupType == InventoryGroupTypes.PowerWeapons)
				{
					RemoveWeaponIfEquipped();
					
					Weapon weapon = WeaponManager.Instance.GetAnySecondaryWeaponWithoutInit(storeListItemController.InventoryItem.Type.ToString());
					
					// These types use a different one-handed idle pose; cannons use a different
					// two-handed pose.
					bool isRPGOrSMGMK2 = storeListItemController.InventoryItem.Type == InventoryItemTypes.RPG_1 || storeListItemController.InventoryItem.Type == InventoryItemTypes.RPG_2 || storeListItemController.InventoryItem.Type == InventoryItemTypes.SMG_2;
					bool isCannon = storeListItemController.InventoryItem.Type == InventoryItemTypes.Cannon_1 || storeListItemController.InventoryItem.Type == InventoryItemTypes.Cannon_2;
					
					PlayNewIdleAnimation(weapon, isRPGOrSMGMK2, isCannon);
					
					playerCharacter.AttachWeapon(weapon, showPendingSpinner : true);
				}
				else if (storeListItemController.InventoryItem.GroupType == InventoryGroupTypes.PrimaryWeapons)
				{
					RemoveWeaponIfEquipped();
					
					Weapon weapon = WeaponManager.Instance.GetAnyPrimaryWeaponWithoutInit(storeListItemController.InventoryItem.Type.ToString());
					
					PlayNewIdleAnimation(weapon, false, false);
					
					playerCharacter.AttachWeapon(weapon, showPendingSpinner : true);
				}
			}
		}
	}
	
	private void PlayNewIdleAnimation(Weapon weapon, bool isRPGOrSMGMK2, bool isCannon)
	{
		// A null weapon plays the plain idle.
		if (weapon)
		{
			if (weapon.isTwoHanded)
			{
				PrimaryMenu.menuPlayer.PlayTwoHandedIdle(isCannon);
			}
			else
			{
				PrimaryMenu.menuPlayer.PlayOneHandedIdle(isRPGOrSMGMK2);
			}
		}
		else
		{
			PrimaryMenu.menuPlayer.PlayRegularIdle();
		}
	}
	
	// --------------------------------------------
	// 
	// --------------------------------------------
	private void BuyItem(InventoryItem invItem)
	{
		bool purchaseSucceeded = false;
		// Cleared when a gear is already active, so the purchase waits for the confirmation dialog
		// instead of running now.
		bool checkExistingGear = true;	// We don't want to allow this check if the purchase was confirmed in the dialog
		
		if (invItem.GroupType == InventoryGroupTypes.Gear)
		{
			InventoryItem activeGear = GlobalStorage.Instance.InventoryMaster.GetGroupByType(InventoryGroupTypes.Gear).GetSelectedInventoryItem();
			
				if (activeGear != null && invItem != inProgressPurchaseInventoryItem)
				{
					checkExistingGear = false;
					
					// Don't make the user waste nuts by stomping on currently rented gear...notify and give them the option
					NotifyOfDeactivatingExistingGear(invItem, activeGear);
				}
		}
		
		if (checkExistingGear)
		{
			// Try to buy the item; Will fail if there is not enough currency; Consumable items can be bought multiple times
			purchaseSucceeded = invItem.Purchase();
		
			if (purchaseSucceeded)
			{
				AudioManager.Instance.Play(MenuSounds.Instance.purchasedItem);
		
				// Adjust flags for unlockable items
				if (invItem.GroupType == InventoryGroupTypes.PrimaryWeapons)
				{
					WeaponManager.Instance.UnlockPrimaryWeapon(invItem.Type.ToString());
				}
				else if (invItem.GroupType == InventoryGroupTypes.PowerWeapons)
				{
					// If the item is 'Mk1' and we have 'Mk2's in inventory, then unlock those too
					if (invItem.Type.ToString().EndsWith("_2"))
					{
						InventoryItem weaponMk1 = GlobalStorage.Instance.InventoryMaster.GetGroupByType(InventoryGroupTypes.PowerWeapons).GetItemByTypeStr(invItem.BatchID + "_1");
						
						// GROSS...money for nothing!
						if (weaponMk1 != null && weaponMk1.Quantity <= 0)
						{
							weaponMk1.Earn(1);
							weaponMk1.Activate();
							
							WeaponManager.Instance.UnlockSecondaryWeapon(weaponMk1.Type.ToString());
						}
					}
					
					WeaponManager.Instance.UnlockSecondaryWeapon(invItem.Type.ToString());
				}
				else if (invItem.GroupType == InventoryGroupTypes.Gear)	// Buy = activate gear...probably always true since only inventory-enabled items are displayed
				{
					// Only one gear can be active at a time; the new one is activated and all
					// others switched off.
					invItem.Activate();
					DisableAllOtherGear(invItem);
					
					activeGearTimeRemaining.SetActiveGear(invItem);
				}
				
				// Store active gear now that the purchase may have altered which is active
				SetupDefaultGear();
			
				storeFocusItem.UpdateInfo(false);
			
				// Refresh the list
				MenuButton listBtn = listController.CurrSelectedListItem;
			
				listController.RefreshAllListItems();
			
				listController.GetListItemControllerFromMenuButton(listBtn).ButtonClicked();
			}
			else // Not enough currency; Notify the user of a way to earn more
			{
				if (invItem.CurrencyIsSoft)
				{
					dialogBox = DialogSystem.Instance.DisplayDialog(	LocalizationManager.GetText("General-NotEnoughNuts").ToUpper(),
													LocalizationManager.GetText("General-BuyMoreNuts").ToUpper(), 
													LocalizationManager.GetText("General-OkBtn").ToUpper(), 
													LocalizationManager.GetText("General-CancelBtn").ToUpper());
				}
				else
				{
					dialogBox = DialogSystem.Instance.DisplayDialog(	LocalizationManager.GetText("Bank-NotEnoughHardCurrency").ToUpper(),
													LocalizationManager.GetText("Bank-BuyHardCurrency").ToUpper(), 
													LocalizationManager.GetText("General-OkBtn").ToUpper(), 
													LocalizationManager.GetText("General-CancelBtn").ToUpper());
				}
				// The handler removes itself on selection; OK opens the bank.
				dialogBox.OnSelection += BuyMoreNutsDialogSelection;
			}
		}
	}
	
	// --------------------------------------------
	// 
	// --------------------------------------------
	private void NotifyOfDeactivatingExistingGear(InventoryItem gearForPurchase, InventoryItem currActiveGear)
	{
		// Kept until the user answers, because the dialog callback has no item argument.
		inProgressPurchaseInventoryItem = gearForPurchase;
		
		dialogBox = DialogSystem.Instance.DisplayDialog(LocalizationManager.GetText("General-DeactivatingExistingGearByRentingNewGearTitle").ToUpper(),
													LocalizationManager.GetText("General-DeactivatingExistingGearByRentingNewGearDescription").ToUpper(), 
													LocalizationManager.GetText("General-OkBtn").ToUpper(), 
													LocalizationManager.GetText("General-CancelBtn").ToUpper());
		dialogBox.OnSelection += DeactivateExistingGearDialogSelection;
	}
	
	// --------------------------------------------
	// Activate an item choice made by the user
	// --------------------------------------------
	private void ItemToggleActivated(InventoryItem invItem)
	{
		// Only gear needs to be handled in this way,
		// Weapons rolled over, since there allowed to be multiple activated weapons at a given time, per inventory group
		if (invItem.GroupType == InventoryGroupTypes.Gear)
		{
			AudioManager.Instance.Play(MenuSounds.Instance.equipItem);
			
			SetupDefaultGear();
			
			RevertToDefaultGear();
			
			// Refresh the list
			MenuButton listBtn = listController.CurrSelectedListItem;
			
			listController.RefreshAllListItems();
			
			// The selected row is clicked again after refreshing to redraw its state.
			listController.GetListItemControllerFromMenuButton(listBtn).ButtonClicked();
			
			activeGearTimeRemaining.SetActiveGear(invItem);
		}
	}
	
	// --------------------------------------------
	// 
	// --------------------------------------------
	private void DisableAllOtherGear(InventoryItem selectedGear)
	{
		InventoryGroup gearGrp = GlobalStorage.Instance.InventoryMaster.GetGroupByType(InventoryGroupTypes.Gear);
		
		foreach (InventoryItem gear in gearGrp.Items)
		{
			if (gear.Activated && gear != selectedGear)
			{
				gear.Deactivate();	
			}
		}
	}
	
	// --------------------------------------------
	// 
	// --------------------------------------------
	private void BuyMoreNutsDialogSelection(bool buyMoreNuts)
	{
		dialogBox.OnSelection -= BuyMoreNutsDialogSelection;
		
		if (buyMoreNuts)
		{
			Debug.Log("buyMoreNuts " + Time.time);
			
			OpenBank();
		}
	}
	
	// --------------------------------------------
	// 
	// --------------------------------------------
	private void DeactivateExistingGearDialogSelection(bool proceedWithPurchase)
	{
		dialogBox.OnSelection -= DeactivateExistingGearDialogSelection;
		
		if (proceedWithPurchase)
		{
			// BuyItem buys the confirmed item directly instead of asking again; other gear is
			// disabled only once the purchase succeeds.
			BuyItem(inProgressPurchaseInventoryItem);
		}
		
		inProgressPurchaseInventoryItem = null;
	}
	
	// --------------------------------------------
	// 
	// --------------------------------------------
	public void OpenBank()
	{
		// Closing the list first hides it and restores gear before the bank panel is shown.
		CloseListView();
		OpenListView(InventoryGroupTypes.Bank);
	}
	
	// --------------------------------------------
	// 
	// --------------------------------------------
	public void SetupDefaultGear()
	{
		// Slots are cleared so gear no longer active doesn't linger in the snapshot.
		for (int i = 0; i < defaultEquipment.Length; i++)
		{
			defaultEquipment[i] = null;
		}
		
		InventoryGroup gearGrp = GlobalStorage.Instance.InventoryMaster.GetGroupByType(InventoryGroupTypes.Gear);
		
		foreach (InventoryItem invItem in gearGrp.Items)
		{
			if (invItem.Activated == false)
			{
				continue;
			}
			
			// HMMM...Maybe should make more of a data driven approach, but wouldn't hurt to Enumerate to see if we can't
			// Either A) configure all default equipment to one item, probably an empty item (not possible) or B) universal indices for all gear
			if (invItem.Type == InventoryItemTypes.SlideKick)
			{
				// Slot indices must match PlayerCharacter.AttachTypes, because RevertToDefaultGear
				// casts the index to that enum.
				defaultEquipment[(int)PlayerCharacter.AttachTypes.Feet] = invItem;	// Special case, slide has no jet pack/hover back equiped
			}
			// Jet Pack/Hover back Slots
			else if (invItem.Type == InventoryItemTypes.GroundPound)
			{
				defaultEquipment[(int)PlayerCharacter.AttachTypes.Back] = invItem;
			}
			else if (invItem.Type == InventoryItemTypes.Diamonds)
			{
				defaultEquipment[(int)PlayerCharacter.AttachTypes.Back] = invItem;
			}
			else if (invItem.Type == InventoryItemTypes.Magnetic)
			{
				defaultEquipment[(int)PlayerCharacter.AttachTypes.Back] = invItem;
			}
			else if (invItem.Type == InventoryItemTypes.MajorTom)
			{
				defaultEquipment[(int)PlayerCharacter.AttachTypes.Back] = invItem;
			}
			else if (invItem.Type == InventoryItemTypes.Hermes)
			{
				defaultEquipment[(int)PlayerCharacter.AttachTypes.Back] = invItem;
			}
			// Don't throw an error here since, this will throw an error for otherwise working code
			else
			{
				// Unknown gear types only log, so adding a type doesn't break the store but also
				// won't be restored.
				Debug.LogWarning("Missing Logic for Gear Type:" + invItem.Type);
			}
		}
	}
	
	// --------------------------------------------
	// Logic for loading and unloading the pertinent gear
	// --------------------------------------------
	public void RevertToDefaultGear()
	{
		for (int i = 0; i < defaultEquipment.Length; i++)
		{
			if (defaultEquipment[i] != null)
			{
				playerCharacter.EquipGear(defaultEquipment[i]);
			}
			else
			{
				// An empty slot is unloaded so preview gear isn't left attached.
				playerCharacter.UnloadGear((PlayerCharacter.AttachTypes)i);
			}
		}
	}
	
	// --------------------------------------------
	// 
	// --------------------------------------------
	public void RemoveAllGear()
	{
		for (int i = 0; i < defaultEquipment.Length; i++)
		{
			playerCharacter.UnloadGear((PlayerCharacter.AttachTypes)i);
		}
	}
	
	// --------------------------------------------
	// 
	// --------------------------------------------
	private void RemoveWeaponIfEquipped()
	{
		if (playerCharacter.LastAttachedWeapon != null)
		{
			// The previewed weapon goes back to the manager before the reference is cleared.
			WeaponManager.Instance.ReleaseWeaponWithoutInit(playerCharacter.LastAttachedWeapon);
			
			playerCharacter.LastAttachedWeapon = null;
		}
		
		PlayNewIdleAnimation(null, false, false);
	}
	
	// --------------------------------------------
	// Gross, Hard-Coded Tutorial Stuffs
	// --------------------------------------------
	private void InitTutorial1()
	{
		tutorialDialogBox = DialogSystem.Instance.DisplayDialog(LocalizationManager.GetText("Tutorials-WelcomeStore").ToUpper(),
													LocalizationManager.GetText("Tutorials-FirstExtraMoney").ToUpper(), 
													LocalizationManager.GetText("General-OkBtn").ToUpper());
		
		tutorialDialogBox.OnSelection += Tutorial1Step1Complete;
	}
	
	// --------------------------------------------
	// 
	// --------------------------------------------
	private void Tutorial1Step1Complete(bool selection)
	{
		// Lame, Cheat Money for your troubles
		PlayerStats.Instance.IncTotalNuts((int)GlobalStorage.Instance.InventoryMaster.GetItemByType(InventoryItemTypes.SMG_1).Price, false);
		
		tutorialDialogBox.OnSelection -= Tutorial1Step1Complete;
		tutorialDialogBox = null;
		
		DialogSystem.Instance.EnableBackgroundOnly();
		
		foreach (MenuButton listBtn in listSelectionBtns)
		{
			if (listBtn.GetComponent<StoreListSelectionBtn>().type == InventoryGroupTypes.PowerWeapons)
			{
				// Pulling the button forward in z puts it in front of the dialog background so it
				// alone is clickable.
				listBtn.transform.SetLocalPositionZ(-8);
				listBtn.OnClickedMenuButton += Tutorial1Step2Complete;	// Another hackish Zee-Workaround
				break;
			}
		}
	}
	
	// --------------------------------------------
	// 
	// --------------------------------------------
	private void Tutorial1Step2Complete(MenuButton menuBtn)
	{
		menuBtn.OnClickedMenuButton -= Tutorial1Step2Complete;
		menuBtn.transform.SetLocalPositionZ(0);
		
		// Waits a frame so the list opened by this click is populated before looking up SMG_1.
		StartCoroutine(WaitFrameAndInitTutorial1Step3());
	}
	
	// --------------------------------------------
	// 
	// --------------------------------------------
	private IEnumerator WaitFrameAndInitTutorial1Step3()
	{
		yield return null;
		
		MenuButton firstCrateWeaponToPuchaseMenuButton = GetListMenuButtonOfInventoryType(InventoryItemTypes.SMG_1);
		
		firstCrateWeaponToPuchaseMenuButton.SimulateClick();
		firstCrateWeaponToPuchaseMenuButton.transform.parent.SetLocalPositionZ(-8);
		storeFocusItem.transform.SetLocalPositionZ(-8);
		
		storeFocusItem.buyBtn.OnClickedMenuButton += Tutorial1Step4Complete;
	}
	
	// --------------------------------------------
	// 
	// --------------------------------------------
	private void Tutorial1Step4Complete(MenuButton menuBtn)
	{
		GetListMenuButtonOfInventoryType(InventoryItemTypes.SMG_1).transform.parent.SetLocalPositionZ(0);
		storeFocusItem.transform.SetLocalPositionZ(0);
		
		storeFocusItem.buyBtn.OnClickedMenuButton -= Tutorial1Step4Complete;
		
		DialogSystem.Instance.DisplayDialog(LocalizationManager.GetText("Tutorials-PurchaseComplete").ToUpper(),
													LocalizationManager.GetText("Tutorials-CrateWeaponUseDescription").ToUpper(), 
													LocalizationManager.GetText("General-OkBtn").ToUpper());
	}
	
	// --------------------------------------------
	// 
	// --------------------------------------------
	private MenuButton GetListMenuButtonOfInventoryType(InventoryItemTypes type)
	{
		InventoryItem currInvItem;
		
		MenuButton menuBtn = null;
		
		foreach (ListItemController listItmCtrl in listController.ListItems)
		{
			currInvItem = listItmCtrl.DataObj as InventoryItem;
			
			if (currInvItem != null)
			{
				if (currInvItem.Type == type)
				{
					menuBtn = listItmCtrl.menuBtn;
					
					break;
				}
			}
		}
		
		return menuBtn;
	}
	
	// --------------------------------------------
	// 
	// --------------------------------------------
	private MenuButton GetListMenuButtonFirstNotPurchased()
	{
		InventoryItem currInvItem;
		
		MenuButton menuBtn = null;
		
		foreach (ListItemController listItmCtrl in listController.ListItems)
		{
			currInvItem = listItmCtrl.DataObj as InventoryItem;
			
			// Assumes every list row holds an InventoryItem; any other data would throw here.
			if (currInvItem.Quantity <= 0)
			{
				menuBtn = listItmCtrl.menuBtn;
				
				break;
			}
		}
		
		// If every item has already been purchased, default to the last item
		if (menuBtn == null)
		{
			// Only called when the list has rows, so Last() has an element.
			menuBtn = listController.ListItems.Last().menuBtn;
		}
		
		return menuBtn;
	}
	
	// --------------------------------------------
	// 
	// --------------------------------------------
	private void ActiveGearExpired(InventoryItem gearItem)
	{
		SetupDefaultGear();
		RevertToDefaultGear();
		
		listController.RefreshAllListItems();
		storeFocusItem.UpdateInfo(false);
	}
	
	// --------------------------------------------
	// 
	// --------------------------------------------
	public void CheckAllGearForExpired()
	{
		InventoryGroup gearGrp = GlobalStorage.Instance.InventoryMaster.GetGroupByType(InventoryGroupTypes.Gear);
		
		foreach (InventoryItem gear in gearGrp.Items)
		{
			gear.CheckIfExpired();
		}
	}
	
	// --------------------------------------------
	// 
	// --------------------------------------------
	private void BeginUnlockedItemsAlert()
	{
		// Shows one alert per call; further ones are chained from the dialog's selection handler.
		InventoryItem itemToDisplay = newlyUnlockedItems[0];
		newlyUnlockedItems.RemoveAt(0);
		
		string itemGroupStr = LocalizationManager.GetText(itemToDisplay.GroupType.ToString(), itemToDisplay.GroupType.ToString() + "_Title");
		string title = LocalizationManager.GetText("General-ItemUnlockTitle").Replace("[0]", itemGroupStr).ToUpper();	// "[0] UNLOCKED";
		string description = LocalizationManager.GetText("General-ItemUnlockedMessage").Replace("[0]", itemToDisplay.Title).ToUpper();	// "[0] UNLOCKED!"
		
		dialogBox = DialogSystem.Instance.DisplayDialog(title,
													description,
													LocalizationManager.GetText("General-OkBtn").ToUpper(), 
													1.3f);
		
		// The handler is attached only while items remain, so the last dialog ends the chain.
		if (newlyUnlockedItems.Count > 0)
		{
			dialogBox.OnSelection += UnlockedItemsDialogComplete;	// So that multiple dialogs can display they must take place one after the other
		}
		
	}
	
	// --------------------------------------------
	// 
	// --------------------------------------------
	private void UnlockedItemsDialogComplete(bool result)
	{
		dialogBox.OnSelection -= UnlockedItemsDialogComplete;
		
		BeginUnlockedItemsAlert();
	}
	
	// --------------------------------------------
	// 
	// --------------------------------------------
	public void FlagItemUnlocks(int prevRank, int newRank)
	{
		Debug.Log("FlagItemUnlocks!!!");
		
		// Clear the last batch of items
		newlyUnlockedItems.Clear();
		
		InventoryMaster invMstr = GlobalStorage.Instance.InventoryMaster;
		
		InventoryGroup primaryWeapons = invMstr.GetGroupByType(InventoryGroupTypes.PrimaryWeapons);
		InventoryGroup powerWeapons = invMstr.GetGroupByType(InventoryGroupTypes.PowerWeapons);
		
		// Specifies that only items that are unlocked if they're not already purchased
		for (int i = prevRank + 1; i <= newRank; i++)
		{
			//gear...no-ops
			
			// power weapons...check for MKIIs
			foreach (InventoryItem invItm in powerWeapons.Items)
			{
				// Mk2 items and power weapons that are already active are left out of the alerts.
				if (invItm.UnlockRank == i && 
					invItm.Type.ToString().EndsWith("_2") == false && 
					invItm.Activated == false)
				{
					newlyUnlockedItems.Add(invItm);
				}
			}
			
			// primary weapons...allow for none purchased since they are aren't explicitly handled through the purchase mechanism
			foreach (InventoryItem invItm in primaryWeapons.Items)
			{
				if (invItm.UnlockRank == i)
				{
					newlyUnlockedItems.Add(invItm);
				}
			}
		}
	}
	
}
