using UnityEngine;

/// <summary>
/// Category button on the store's main view; its type picks which inventory group opens.
/// </summary>
public class StoreListSelectionBtn : MonoBehaviour 
{

	public InventoryGroupTypes type;
	public tk2dTextMesh title;
	public tk2dTextMesh titleDropShadow;
	
	
	// --------------------------------------------
	// 
	// --------------------------------------------
	private void Start() 
	{
		title.text = LocalizationManager.GetText(type.ToString(), type.ToString() + "_Title").ToUpper();
		title.Commit();
		
		// IMPORTANT: Drop shadow string must be an exact match of title, to stay within character limit
		titleDropShadow.text = title.text;
		titleDropShadow.Commit();
	}
}
