/*
 * Holds the items of one inventory group and finds an item by enum type or by name. When more than
 * one item is activated, GetSelectedInventoryItem keeps the first and deactivates the rest through
 * SaveData.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class InventoryGroup
{
	public InventoryGroupTypes type;
	public List<InventoryItem> items = new List<InventoryItem>();
	
	public InventoryGroupTypes Type { get { return type; } }
	public List<InventoryItem> Items { get { return items; } }
	
	public InventoryItem GetItemByType(InventoryItemTypes itemType)
	{
		return items.Find(item => item.Type == itemType);
	}
	
	public InventoryItem GetItemByTypeStr(string typeName)
	{
		InventoryItemTypes itemType;
		// A name that doesn't parse gives null, as does a parsed type that is not in the group.
		return Enum.TryParse(typeName, out itemType) ? GetItemByType(itemType) : null;
	}
	
	// The first activated item; any other activated item is deactivated.
	public InventoryItem GetSelectedInventoryItem()
	{
		InventoryItem selected = null;
		foreach(InventoryItem item in items)
		{
			if(item.Activated)
			{
				if(selected == null)
				{
					selected = item;
				}
				else
				{
					// This writes to SaveData, so a read also cleans up any extra activations.
					item.Deactivate();
				}
			}
		}
		return selected;
	}
}
