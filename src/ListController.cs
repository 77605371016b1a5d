/*
 * Builds one row per data object from the prefab, stacked downward by itemSpacing, and keeps the
 * selection as the chosen row's MenuButton. Rows compare that button with their own when told to
 * toggle, and listeners hear of each click after the rows are updated.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A vertical list with a row made from listItemPrefab for each data object, and one selected row.
/// </summary>
public class ListController : MonoBehaviour
{
	public GameObject listItemPrefab;
	public float itemSpacing = 6;
	
	public event System.Action<ListController> OnListItemClickedListController;
	
	List<ListItemController> listItems = new List<ListItemController>();
	/// <summary>
	/// The selection is the row's button, not the row; GetListItemControllerFromMenuButton maps it
	/// back to the row.
	/// </summary>
	MenuButton currSelectedListItem;
	
	public List<ListItemController> ListItems { get { return listItems; } }
	public MenuButton CurrSelectedListItem { get { return currSelectedListItem; } }
	
#region public
	// Each row is named after its data object.
	public void PopulateListItems(List<object> dataObjs)
	{
		ResetList();
		
		for(int i = 0; i < dataObjs.Count; i++)
		{
			GameObject row = (GameObject)Instantiate(listItemPrefab);
			row.name = dataObjs[i].ToString();
			row.transform.parent = transform;
			// Row i sits at y = -i * itemSpacing: with the default spacing of 6, the third row (i
			// = 2) is at -12.
			row.transform.localPosition = new Vector3(0, -i * itemSpacing, 0);
			
			ListItemController listItem = row.GetComponent<ListItemController>();
			listItem.listController = this;
			listItem.PopulateData(dataObjs[i]);
			listItems.Add(listItem);
		}
	}
	
	public ListItemController GetListItemControllerFromMenuButton(MenuButton menuBtn)
	{
		return listItems.Find(listItem => listItem.menuBtn == menuBtn);
	}
	
	public void RefreshAllListItems()
	{
		foreach(ListItemController listItem in listItems)
		{
			listItem.PopulateData(listItem.DataObj);
		}
	}
	
	public void ResetList()
	{
		currSelectedListItem = null;
		foreach(ListItemController listItem in listItems)
		{
			Destroy(listItem.gameObject);
		}
		listItems.Clear();
	}
	
	public void SelectListItem(ListItemController listItem)
	{
		// This runs before the selection moves, so it finds the previously selected row.
		ListItemController prevListItem = GetListItemControllerFromMenuButton(currSelectedListItem);
		currSelectedListItem = listItem.menuBtn;
		// ToggleSelection reads the list's current button, so it must run after the assignment:
		// the old row turns off and the clicked one turns on. Clicking the selected row again only
		// refreshes that row.
		if(prevListItem != null && prevListItem != listItem)
		{
			prevListItem.ToggleSelection();
		}
		listItem.ToggleSelection();
		
		if(OnListItemClickedListController != null)
		{
			OnListItemClickedListController(this);
		}
	}
#endregion
}
