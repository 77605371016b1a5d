using System;
using UnityEngine;

/// <summary>
/// One item of the inventory, as set in Resources/Data/Inventory. Quantity, activation and the end of a
/// gear rental are kept in SaveData; the data gives their values before anything is saved.
/// </summary>
[Serializable]
public class InventoryItem
{
	public InventoryItemTypes type;
	public float price;
	public bool currencyIsSoft;
	public int unlockRank;
	public string itemRequirement = string.Empty;
	public bool canConsume;
	public bool storeEnabled = true;
	public int startingQuantity;
	public bool startingActivated;
	public int rentalHours;
	public int hardCurrencyAmount;
	
	InventoryGroupTypes groupType;
	string priceStr;
	
#region properties
	public InventoryItemTypes Type { get { return type; } }
	public InventoryGroupTypes GroupType { get { return groupType; } }
	public float Price { get { return price; } }
	public string PriceStr { get { return priceStr ?? ((int)price).ToString(); } }
	public bool CurrencyIsSoft { get { return currencyIsSoft; } }
	public int UnlockRank { get { return unlockRank; } }
	public bool CanConsume { get { return canConsume; } }
	public bool IsStoreEnabled { get { return storeEnabled; } }
	public int HardCurrencyAmount { get { return hardCurrencyAmount; } }
	public string AssetPath { get { return "StoreItems/" + type; } }
	public TimeSpan RentedTimeSpan { get { return TimeSpan.FromHours(rentalHours); } }
	
	public string Title { get { return LocalizationManager.GetText(groupType.ToString(), type + "_Title"); } }
	public string Description { get { return LocalizationManager.GetText(groupType.ToString(), type + "_Description"); } }
	
	// The marks of one batch share it: "SMG" for SMG_1 and SMG_2. Empty for items outside a batch.
	public string BatchID
	{
		get
		{
			string typeStr = type.ToString();
			int split = typeStr.LastIndexOf('_');
			return split > 0 ? typeStr.Substring(0, split) : string.Empty;
		}
	}
	
	public InventoryItem ItemRequirement
	{
		get { return itemRequirement == string.Empty ? null : GlobalStorage.Instance.InventoryMaster.GetItemByType(GetTypeFromString(itemRequirement)); }
	}
	
	public int Quantity
	{
		get { return SaveData.GetItemQuantity(type, startingQuantity); }
	}
	
	public bool Activated
	{
		get { return SaveData.GetItemActivated(type, startingActivated); }
	}
	
	public TimeSpan RentalTimeRemaining
	{
		get { return SaveData.GetRentalExpiry(type) - DateTime.UtcNow; }
	}
#endregion
	
#region public
	public static InventoryItemTypes GetTypeFromString(string typeName)
	{
		return (InventoryItemTypes)Enum.Parse(typeof(InventoryItemTypes), typeName);
	}
	
	public void SetGroupType(InventoryGroupTypes groupType)
	{
		this.groupType = groupType;
	}
	
	public bool IsRankUnlocked()
	{
		return PlayerStats.Instance.PlayerRank >= unlockRank;
	}
	
	public bool IsItemRequirementUnlocked()
	{
		InventoryItem requirement = ItemRequirement;
		return requirement == null || requirement.Quantity > 0;
	}
	
	public bool DoesHaveEnoughCurrency()
	{
		return (currencyIsSoft ? PlayerStats.Instance.TotalNuts : PlayerStats.Instance.TotalHardCurrency) >= price;
	}
	
	// Takes the price and adds one; an item that can't be consumed is active at once, and gear is rented
	// from now for its rental time. Fails on an owned item that can't be consumed, a locked item, or too
	// little currency.
	public bool Purchase()
	{
		if((Quantity > 0 && !canConsume) || !IsRankUnlocked() || !IsItemRequirementUnlocked() || !DoesHaveEnoughCurrency())
		{
			return false;
		}
		
		if(groupType == InventoryGroupTypes.Gear)
		{
			SaveData.SetRentalExpiry(type, DateTime.UtcNow + RentedTimeSpan);
		}
		Earn(1);
		if(!canConsume)
		{
			Activate();
		}
		
		if(currencyIsSoft)
		{
			PlayerStats.Instance.IncTotalNuts(-(int)price, true);
		}
		else
		{
			PlayerStats.Instance.IncTotalHardCurrency(-(int)price, true);
		}
		return true;
	}
	
	public void Earn(int amount)
	{
		SaveData.SetItemQuantity(type, Quantity + amount);
	}
	
	public void Activate()
	{
		SaveData.SetItemActivated(type, true);
	}
	
	public void Deactivate()
	{
		SaveData.SetItemActivated(type, false);
	}
	
	// Ends a gear rental whose time has run out: the gear is no longer owned or active.
	public bool CheckIfExpired()
	{
		if(groupType != InventoryGroupTypes.Gear || Quantity <= 0 || RentalTimeRemaining > TimeSpan.Zero)
		{
			return false;
		}
		SaveData.SetItemQuantity(type, 0);
		Deactivate();
		return true;
	}
	
	// The price the store answers with, e.g. 0.99 and "$0.99".
	public void UpdatePrice(double price, string priceStr)
	{
		this.price = (float)price;
		this.priceStr = priceStr;
	}
	
	public void UpdateDisplayPrice(string priceStr)
	{
		this.priceStr = priceStr;
	}
	
	public override string ToString()
	{
		return type.ToString();
	}
#endregion
}
