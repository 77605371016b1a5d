/*
 * Loads the inventory from its JSON resource, then gives each item its group's type, which
 * JsonUtility leaves unset on the private field.
 */
using UnityEngine;

public static class InventoryLoader
{
	// Reads Resources/Data/Inventory; saved progress is read through each item.
	public static InventoryMaster LoadInventory()
	{
		InventoryMaster inventoryMaster = JsonUtility.FromJson<InventoryMaster>(((TextAsset)Resources.Load("Data/Inventory")).text);
		foreach(InventoryGroup group in inventoryMaster.groups)
		{
			foreach(InventoryItem item in group.Items)
			{
				// Gear rentals, expiry checks and localized titles all read this group type.
				item.SetGroupType(group.Type);
			}
		}
		return inventoryMaster;
	}
}
