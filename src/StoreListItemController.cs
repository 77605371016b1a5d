/*
 * Fills one store list row from the InventoryItem passed to PopulateData, which calls Setup only
 * when the data really is an InventoryItem. Setup shows or hides the price, rank, purchased,
 * rented, quantity and equipped labels based on price, quantity, whether the item is consumable,
 * and rank. It then rebuilds the item's preview model under itemContainer and reapplies selection
 * scaling. SetSelectionStateVisual is shared by Setup and ToggleSelection, so a selected row is
 * always enlarged.
 */
using UnityEngine;

public class StoreListItemController : ListItemController 
{	
	// Components
	private InventoryItem invItem;
	
	public tk2dTextMesh rankTextMesh;
	public tk2dTextMesh valueTextMesh;
	public Transform itemContainer;
	public GameObject purchasedMessage;
	public GameObject rentedMessage;
	public GameObject disabledMessage;
	public GameObject activatedMessage;
	public tk2dTextMesh quanityTextMesh;
	public GameObject isEquippedMessage;
	public GameObject nutGraphic;
	public GameObject hardCurrencyGraphic;
	
	// Data-Driven Membervars
	private string langSpecificRank;
	/// <summary>
	/// Dark red used for the price or rank when the player lacks the currency or rank, about 0.404
	/// on the red channel (103/255).
	/// </summary>
	private Color redColor = new Color(103/255f, 0, 0);
	
	// --------------------------------------------
	// 
	// --------------------------------------------
	private void Awake()
	{
		// Cached once here, then Setup appends a space and the unlock rank, so rank 5 gives the
		// upper-cased text followed by " 5".
		langSpecificRank = LocalizationManager.GetText("General-Rank").ToUpper();
	}

	public InventoryItem InventoryItem 
	{
		get { return invItem; }
	}
	
	// --------------------------------------------
	// 
	// --------------------------------------------
	public override void PopulateData(object dataObj)
	{
		base.PopulateData(dataObj);
		
		invItem = dataObj as InventoryItem;
		
		if (invItem != null)
		{
			Setup(); 	
		}
	}
	
	// --------------------------------------------
	// 
	// --------------------------------------------
	private void Setup()
	{
		// Value
		if ( (invItem.Price > 0) && (invItem.CanConsume || invItem.Quantity <= 0) )
		{
			// Price is shown only for a priced item that is consumable or not yet owned; a
			// non-consumable with quantity 1 hides it.
			valueTextMesh.gameObject.SetActive(true);
			if (invItem.DoesHaveEnoughCurrency())
			{
				valueTextMesh.color = Color.black;
			}
			else
			{
				valueTextMesh.color = redColor;
			}
			valueTextMesh.text = invItem.PriceStr;
			valueTextMesh.Commit();
			
			// Exactly one currency icon is active, chosen by CurrencyIsSoft.
			nutGraphic.SetActive(invItem.CurrencyIsSoft);
			hardCurrencyGraphic.SetActive(!invItem.CurrencyIsSoft);
		}
		else
		{
			valueTextMesh.gameObject.SetActive(false);
			nutGraphic.SetActive(false);
			hardCurrencyGraphic.SetActive(false);
		}
		
		// Disabled
		disabledMessage.SetActive(!invItem.IsStoreEnabled);
		
		// Activated
		if (invItem.GroupType == InventoryGroupTypes.Gear && invItem.Activated)
		{
			activatedMessage.SetActive(true);
		}
		else
		{
			activatedMessage.SetActive(false);
		}
		
		// Rank
		if (invItem.UnlockRank <= 0 || 
			(!invItem.CanConsume && invItem.Quantity > 0) )
		{
			// Hidden when there is no rank requirement, or when the item is an owned
			// non-consumable, which mirrors the price condition.
			rankTextMesh.gameObject.SetActive(false);
		}
		else
		{
			rankTextMesh.gameObject.SetActive(true);
			rankTextMesh.text = langSpecificRank + ' ' + invItem.UnlockRank;
			if (invItem.IsRankUnlocked())
			{
				rankTextMesh.color = Color.black;
			}
			else
			{
				rankTextMesh.color = redColor;
			}
			
			rankTextMesh.Commit();
		}
		
		// "Purchased" message for non-consumable items
		if (invItem.Quantity >= 1 && 
			invItem.CanConsume == false)
		{
			
			// Owned gear shows the rented message in place of purchased.
			if (invItem.GroupType == InventoryGroupTypes.Gear)
			{
				purchasedMessage.SetActive(false);
				rentedMessage.SetActive(true);
			}
			else
			{
				purchasedMessage.SetActive(true);
				rentedMessage.SetActive(false);
			}
		}
		else
		{
			purchasedMessage.SetActive(false);
			rentedMessage.SetActive(false);
		}
		
		// Quantity label, acts as a "Purchased" message only for consumable items
		if (invItem.CanConsume && invItem.Quantity > 0)
		{
			// A quantity of 3 displays "(3)".
			quanityTextMesh.text = "(" + invItem.Quantity + ")";
			quanityTextMesh.Commit();
			quanityTextMesh.gameObject.SetActive(true);
			
			isEquippedMessage.SetActive(invItem.Activated);
		}
		else
		{
			quanityTextMesh.gameObject.SetActive(false);
			isEquippedMessage.SetActive(false);
		}
		
		foreach (Transform child in itemContainer)
		{
			// Clears the previous preview so repopulating a reused row does not stack models.
			GameObject.Destroy(child.gameObject);
		}
		
		GameObject prefab = (GameObject)Resources.Load(invItem.AssetPath);
		
		if (prefab == null)
		{
			Debug.LogWarning("Item Asset Not Found at path:" + invItem.AssetPath);
			
			// If the placeholder also fails to load, the row simply has no preview.
			prefab = (GameObject)Resources.Load("StoreItems/PlaceholderStoreItem");
		}
		
		if (prefab != null)
		{
			// Read from the prefab before parenting, because assigning the parent keeps world
			// placement and would alter these local values.
			Vector3 prefabPos = prefab.transform.localPosition;
			Vector3 prefabScale = prefab.transform.localScale;
			
			GameObject itemObj = (GameObject)Instantiate(prefab);
			itemObj.transform.parent = itemContainer;
			itemObj.transform.localPosition = prefabPos;
			itemObj.transform.localScale = prefabScale;
		}
		
		// Disabled items cannot be clicked.
		menuBtn.enabled = invItem.IsStoreEnabled;
		
		if (IsSelected)
		{
			ToggleSelection();
		}
		else
		{
			SetSelectionStateVisual();
		}
	}
	
	// --------------------------------------------
	// 
	// --------------------------------------------
	public override void ToggleSelection()
	{
		base.ToggleSelection();
		
		SetSelectionStateVisual();
	}
	
	// --------------------------------------------
	// 
	// --------------------------------------------
	private void SetSelectionStateVisual()
	{
		if (IsSelected)
		{
			// Selected rows are drawn 12.5% larger.
			menuBtn.transform.localScale = Vector3.one * 1.125f;
		}
		else
		{
			menuBtn.transform.localScale = Vector3.one;
		}
	}
	
}
