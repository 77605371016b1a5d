using UnityEngine;

/// <summary>
/// Root of the menu scene: starts the HUD and the store's gear, opens the first page, and leads the
/// HUD's bank button to the store's bank.
/// </summary>
public class PrimaryMenu : MonoBehaviour
{
	public static PlayerCharacter menuPlayer;
	
	public RankCurrencyDisplay rankCurrencyDisplay;
	public StorePage storePage;
	public MenuPage firstPage;
	
#region MonoBehaviour
	void Awake()
	{
		menuPlayer = storePage.playerCharacter;
	}
	
	void OnEnable()
	{
		rankCurrencyDisplay.openBankBtn.OnClicked += storePage.OpenBank;
	}
	
	void OnDisable()
	{
		rankCurrencyDisplay.openBankBtn.OnClicked -= storePage.OpenBank;
	}
	
	void Start()
	{
		rankCurrencyDisplay.Init();
		
		// Rentals that ran out while the game was closed end before the character puts on the active gear.
		storePage.CheckAllGearForExpired();
		storePage.SetupDefaultGear();
		storePage.RevertToDefaultGear();
		
		firstPage.OpenPage();
	}
#endregion
}
