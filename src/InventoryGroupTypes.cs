/// <summary>
/// The inventory groups. The store's category buttons and the bank's packs are keyed by these.
/// </summary>
public enum InventoryGroupTypes
{
	PrimaryWeapons,
	PowerWeapons,
	Gear,
	Powerups,
	Bank
}
