/*
 * Holds the inventory groups; an item lookup asks each group in list order and returns the first
 * match, or null if none holds it.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class InventoryMaster
{
	public List<InventoryGroup> groups = new List<InventoryGroup>();
	
	public InventoryGroup GetGroupByType(InventoryGroupTypes groupType)
	{
		return groups.Find(group => group.Type == groupType);
	}
	
	public InventoryItem GetItemByType(InventoryItemTypes itemType)
	{
		foreach(InventoryGroup group in groups)
		{
			InventoryItem item = group.GetItemByType(itemType);
			if(item != null)
			{
				return item;
			}
		}
		return null;
	}
}
