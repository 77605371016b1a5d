using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bank: a row per hard-currency pack of the Bank group, in its order, with the store's price while
/// IAPManager has the product list and a can't-reach text while it has not. A pack's button buys it
/// through IAPManager; a paid pack credits its hard currency.
/// </summary>
public class BankView : MonoBehaviour
{
	public static BankView Instance { get; private set; }
	
	public MenuButton[] packButtons;
	public tk2dTextMesh[] packTitleTextMeshes;
	public tk2dTextMesh[] packPriceTextMeshes;
	public tk2dTextMesh storeUnavailableTextMesh;
	
	List<InventoryItem> Packs
	{
		get { return GlobalStorage.Instance.InventoryMaster.GetGroupByType(InventoryGroupTypes.Bank).Items; }
	}
	
#region MonoBehaviour
	void Awake()
	{
		Instance = this;
		storeUnavailableTextMesh.text = LocalizationManager.GetText("Bank-StoreUnavailable");
		storeUnavailableTextMesh.Commit();
	}
	
	void OnEnable()
	{
		foreach(MenuButton packButton in packButtons)
		{
			packButton.OnClickedMenuButton += PackClicked;
		}
	}
	
	void OnDisable()
	{
		foreach(MenuButton packButton in packButtons)
		{
			packButton.OnClickedMenuButton -= PackClicked;
		}
	}
#endregion
	
#region public
	public void Init()
	{
		IAPManager.Instance.SetRealCurrencyItems(Packs);
		for(int i = 0; i < packTitleTextMeshes.Length; i++)
		{
			packTitleTextMeshes[i].text = Packs[i].Title;
			packTitleTextMeshes[i].Commit();
		}
		UpdateBondDisplay();
	}
	
	public void UpdateBondDisplay()
	{
		bool havePrices = IAPManager.Instance.HaveProductList;
		for(int i = 0; i < packPriceTextMeshes.Length; i++)
		{
			packPriceTextMeshes[i].text = Packs[i].PriceStr;
			packPriceTextMeshes[i].Commit();
			packPriceTextMeshes[i].gameObject.SetActive(havePrices);
		}
		storeUnavailableTextMesh.gameObject.SetActive(!havePrices);
	}
	
	public void OnBondPurchase(string typeName)
	{
		InventoryItem pack = GlobalStorage.Instance.InventoryMaster.GetGroupByType(InventoryGroupTypes.Bank).GetItemByTypeStr(typeName);
		PlayerStats.Instance.IncTotalHardCurrency(pack.HardCurrencyAmount, true);
	}
	
	public IEnumerator PurchaseFailedPopup()
	{
		DialogSystem.Instance.DisplayDialog(LocalizationManager.GetText("Bank-PurchaseFailedTitle").ToUpper(),
											LocalizationManager.GetText("Bank-PurchaseFailedDescription").ToUpper(),
											LocalizationManager.GetText("General-OkBtn").ToUpper());
		yield break;
	}
#endregion
	
#region private
	void PackClicked(MenuButton packButton)
	{
		IAPManager.Instance.BuyItem(Packs[System.Array.IndexOf(packButtons, packButton)].Type.ToString());
	}
#endregion
}
