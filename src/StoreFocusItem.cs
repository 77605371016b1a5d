/*
 * Detail panel for the store item selected in a list. UpdateInventoryItem stores the item and its
 * list row. UpdateInfo then rebuilds the title, price, description and lock state, decides which
 * buy, equip, unequip or activate controls are visible, and can reload the spinning showcase
 * model. Buy presses go out through OnBuyItemSelected. Equip and unequip change the item's
 * activated state and refresh the list row. Activating gear also deactivates every other activated
 * item in its group and raises OnItemToggleActivated. Button handlers are bound only while the
 * panel is enabled.
 */
using UnityEngine;

public class StoreFocusItem : MonoBehaviour
{	
	public tk2dTextMesh titleTextMesh;
	public tk2dTextMesh valueTextMesh;
	public tk2dTextMesh descriptionTextMesh;
	public MenuButton buyBtn;	
	public tk2dTextMesh buyBtnTextMesh;
	public tk2dTextMesh buyBtnTextMesh2;
	public GameObject purchasedMessage;
	public Transform itemContainer;
	public tk2dTextMesh lockedMessage;
	
	public GameObject hardCurrencyIcon;
	public GameObject softCurrencyIcon;
	
	public MenuButton equipBtn;
	public MenuButton unequipBtn;
	
	public GameObject activatedMessage;
	public MenuButton activateBtn;
	

	
	public ActiveGearTimeRemaining rentalTimePeriod;
	public tk2dTextMesh replacesMessage;
	
	public event System.Action<InventoryItem> OnBuyItemSelected;
	public event System.Action<InventoryItem> OnItemToggleActivated;
	
	/// <summary>
	/// List row for the shown item, refreshed after an equip or unequip.
	/// </summary>
	StoreListItemController selectedListItem;
	InventoryItem currInvItem;
	
	string buyTextString = string.Empty;
	string rentTextString = string.Empty;
	string willLastForTimePeriodString = string.Empty;
	
	string replacesString = string.Empty;
	
	/// <summary>
	/// Spin rate in degrees per second.
	/// </summary>
	float itemSpinSpeed = 80;

#region MonoBehaviour
	void Awake()
	{
		buyTextString = LocalizationManager.GetText("General-BuyBtn").ToUpper();
		rentTextString = LocalizationManager.GetText("General-Rent").ToUpper();
		// The gear text is used with [0] replaced by hours and [1] replaced by minutes in
		// UpdateInfo.
		willLastForTimePeriodString = LocalizationManager.GetText("General-WillLastForTimePeriod").ToUpper();
		rentalTimePeriod.SetLeadingText(LocalizationManager.GetText("General-TimeRemaining").ToUpper() + ": ");
		replacesString = LocalizationManager.GetText("General-Replaces").ToUpper()+": ";
	}
	void OnEnable()
	{
		buyBtn.OnClicked += BuyButtonClicked;
		
		equipBtn.OnClicked += EquipItem;
		unequipBtn.OnClicked += UnequipItem;
		activateBtn.OnClicked += ActivateItem;
	}
	
	void OnDisable()
	{
		buyBtn.OnClicked -= BuyButtonClicked;
		
		equipBtn.OnClicked -= EquipItem;
		unequipBtn.OnClicked -= UnequipItem;
		activateBtn.OnClicked -= ActivateItem;
	}
	
	void Update()
	{
		// Powerups are not spun. Every other item turns around y at itemSpinSpeed degrees per
		// second.
		if(currInvItem != null && currInvItem.GroupType != InventoryGroupTypes.Powerups)
		{
			itemContainer.eulerAngles = new Vector3(0,itemContainer.eulerAngles.y - (Time.deltaTime * itemSpinSpeed),0);
		}
	}
#endregion
	
#region Public
	public void UpdateInventoryItem(InventoryItem invItem, StoreListItemController listItemController)
	{
		currInvItem = invItem;
		selectedListItem = listItemController;
		
		UpdateInfo(true);
	}

	public void UpdateInfo(bool includingAsset)
	{
		// Nothing changes while no item is selected.
		if(currInvItem != null)
		{
			string title = currInvItem.Title;
			
			if(currInvItem.CanConsume)
			{
				title += " ("+currInvItem.Quantity+")";
			}
			
			titleTextMesh.text = title.ToUpper();
			titleTextMesh.Commit();
			
			if(currInvItem.GroupType == InventoryGroupTypes.Gear)
			{
				// The hours include whole days: a span of 1 day, 3 hours and 15 minutes fills [0]
				// with 27 and [1] with 15.
				descriptionTextMesh.text = currInvItem.Description.ToUpper() + "\n" + willLastForTimePeriodString.Replace("[0]", string.Empty + (currInvItem.RentedTimeSpan.Hours + (currInvItem.RentedTimeSpan.Days*24))).Replace("[1]", string.Empty + currInvItem.RentedTimeSpan.Minutes);
			}
			else
			{
				descriptionTextMesh.text = currInvItem.Description.ToUpper();
			}
			descriptionTextMesh.Commit();
			
			// Price and currency icon show when the item is not owned or is consumable. Exactly
			// one of the two icons is then visible.
			if(currInvItem.Quantity <= 0 || currInvItem.CanConsume)//if we don't have it or if it's something we can consume, show the price
			{
				valueTextMesh.text = currInvItem.PriceStr;
				valueTextMesh.Commit();
				valueTextMesh.gameObject.SetActive(true);
				
				
				softCurrencyIcon.SetActive(currInvItem.CurrencyIsSoft);
				hardCurrencyIcon.SetActive(!currInvItem.CurrencyIsSoft);
			}	
			else
			{
				valueTextMesh.gameObject.SetActive(false);
				
				softCurrencyIcon.SetActive(false);
				hardCurrencyIcon.SetActive(false);
			}
			
			activateBtn.gameObject.SetActive(false);
			activatedMessage.gameObject.SetActive(false);
			// The replaces line shows only for an unowned item in a batch whose type does not end
			// in "_1". It names the batch's "_1" entry through its localization key.
			if(currInvItem.BatchID == string.Empty || currInvItem.Type.ToString().EndsWith("_1") || currInvItem.Quantity > 0)
			{
				replacesMessage.gameObject.SetActive(false);
			}
			else
			{
				replacesMessage.gameObject.SetActive(true);
				replacesMessage.text = replacesString + LocalizationManager.GetText(LocalizationManager.BuildKey(currInvItem.GroupType.ToString(), currInvItem.BatchID + "_1_Title")).ToUpper();
				replacesMessage.Commit();
			}
			
			// The item-requirement lock is checked before the rank lock, so an item failing both
			// shows the item requirement. Owned items skip both locks.
			if(!currInvItem.IsItemRequirementUnlocked() && currInvItem.Quantity <= 0)
			{
				//lock the ability to buy
				lockedMessage.gameObject.SetActive(true);
				lockedMessage.text = LocalizationManager.GetText("General-Requires").ToUpper() + ":\n" + currInvItem.ItemRequirement.Title.ToUpper();
				lockedMessage.Commit();
				buyBtn.gameObject.SetActive(false);
				purchasedMessage.SetActive(false);
			}
			//if the rank required is higher than the player, lock it! if we don't already have it
			else if(!currInvItem.IsRankUnlocked() && currInvItem.Quantity <= 0)
			{
				//lock the ability to buy
				lockedMessage.text = LocalizationManager.GetText("General-Requires").ToUpper() + ":\n" + LocalizationManager.GetText("General-Rank").ToUpper() + " " + currInvItem.UnlockRank;
				lockedMessage.Commit();
				lockedMessage.gameObject.SetActive(true);
				buyBtn.gameObject.SetActive(false);
				purchasedMessage.SetActive(false);
			}
			else if(currInvItem.Quantity >= 1 && !currInvItem.CanConsume)
			{
				if(currInvItem.GroupType == InventoryGroupTypes.Gear)
				{
					purchasedMessage.SetActive(false);
					if(currInvItem.Activated)
					{
						activatedMessage.gameObject.SetActive(true);
					}
					else
					{
						activateBtn.gameObject.SetActive(true);
					}
				}
				else
				{
					purchasedMessage.SetActive(true);
				}
				
				buyBtn.gameObject.SetActive(false);
				lockedMessage.gameObject.SetActive(false);
			}
			else
			{
				buyBtn.gameObject.SetActive(true);
				
				purchasedMessage.SetActive(false);
				lockedMessage.gameObject.SetActive(false);
			}
			
			// Only owned consumables get the equip and unequip toggles.
			if(currInvItem.CanConsume && currInvItem.Quantity > 0)
			{
				ToggleEquipUnEquipButtons();
			}
			else
			{
				equipBtn.gameObject.SetActive(false);
				unequipBtn.gameObject.SetActive(false);
			}
			
			// Gear is rented, so its button says rent. The label is copied to a second text mesh.
			if(currInvItem.GroupType == InventoryGroupTypes.Gear)
			{
				buyBtnTextMesh.text = rentTextString;
			}
			else
			{
				buyBtnTextMesh.text = buyTextString;
			}
			buyBtnTextMesh2.text = buyBtnTextMesh.text;
			buyBtnTextMesh.Commit();
			buyBtnTextMesh2.Commit();
			
			// Time remaining shows only for owned gear. Passing null clears it.
			if(currInvItem.GroupType == InventoryGroupTypes.Gear && currInvItem.Quantity > 0)
			{
				rentalTimePeriod.SetActiveGear(currInvItem);
			}
			else
			{
				rentalTimePeriod.SetActiveGear(null);
			}
			
			if(includingAsset)
			{
				//clean out any previous item
				foreach(Transform child in itemContainer)
				{
					Destroy(child.gameObject);
				}
				
				//load the showcase asset for selected item
				GameObject showcaseAsset = Resources.Load(currInvItem.AssetPath) as GameObject;
				// A missing asset logs an error and falls back to a placeholder prefab.
				if(showcaseAsset == null)
				{
					Debug.LogError("Item Asset Not Found at path:"+currInvItem.AssetPath);
					showcaseAsset = Resources.Load("StoreItems/PlaceholderStoreItem") as GameObject;
				}
				if(showcaseAsset != null)
				{
					// The prefab's local transform is saved and applied again after parenting,
					// because setting transform.parent keeps the world transform and would change
					// these values.
					Vector3 templocalPos = showcaseAsset.transform.localPosition;
					Quaternion templocalRot = showcaseAsset.transform.localRotation;
					Vector3 templocalScale = showcaseAsset.transform.localScale;
					
					GameObject newAsset = Instantiate(showcaseAsset) as GameObject;
					
					newAsset.transform.parent = itemContainer;
					newAsset.transform.localPosition = templocalPos;
					newAsset.transform.localRotation = templocalRot;
					newAsset.transform.localScale = templocalScale;
					
					// Resets the spin so each newly shown item starts from the identity rotation.
					itemContainer.rotation = Quaternion.identity;
				}
			}
			
		}
	}
#endregion
	
	
#region Private
	void BuyButtonClicked()
	{
		if(OnBuyItemSelected != null)
		{
			OnBuyItemSelected(currInvItem);
		}
	}
	
	void EquipItem()
	{
		// Unlike ActivateItem, equipping does not deactivate other items in the group.
		currInvItem.Activate();
		
		ToggleEquipUnEquipButtons();
		
		RefreshSelectedListItem();
	}
	
	void UnequipItem()
	{
		currInvItem.Deactivate();
		
		ToggleEquipUnEquipButtons();
		
		RefreshSelectedListItem();
	}
	
	void ActivateItem()
	{
		currInvItem.Activate();
		
		activateBtn.gameObject.SetActive(false);
		activatedMessage.gameObject.SetActive(true);
		
		if(currInvItem.GroupType == InventoryGroupTypes.Gear)
		{
			// Only gear is exclusive within its group.
			DisableAllOthers(currInvItem);
		}
		
		
		if(OnItemToggleActivated != null)
		{
			OnItemToggleActivated(currInvItem);
		}
	}
	
	void DisableAllOthers(InventoryItem selectedInvItem)
	{
		InventoryGroup invGroup = GlobalStorage.Instance.InventoryMaster.GetGroupByType(selectedInvItem.GroupType);
		foreach(InventoryItem invItem in invGroup.Items)
		{
			// The reference comparison keeps the selected item active.
			if(invItem.Activated && invItem != selectedInvItem)
			{
				invItem.Deactivate();
			}
		}
	}
	void ToggleEquipUnEquipButtons()
	{
		equipBtn.gameObject.SetActive(!currInvItem.Activated);
		unequipBtn.gameObject.SetActive(currInvItem.Activated);
	}
	
	
	void RefreshSelectedListItem()
	{
		//refresh the selected list item
		if(selectedListItem != null && selectedListItem.InventoryItem == currInvItem)
		{
			selectedListItem.PopulateData(currInvItem);
		}
	}
#endregion
}
