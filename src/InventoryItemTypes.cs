/// <summary>
/// Every item in the inventory. Names ending in "_1", "_2" are the marks of one batch.
/// </summary>
public enum InventoryItemTypes
{
	// Primary weapons
	Blaster,
	Shotgun,
	Laser,
	
	// Power weapons
	SMG_1,
	SMG_2,
	RPG_1,
	RPG_2,
	Cannon_1,
	Cannon_2,
	
	// Gear
	SlideKick,
	GroundPound,
	Diamonds,
	Magnetic,
	MajorTom,
	Hermes,
	
	// Powerups
	Shield,
	DoubleNuts,
	ExtraLife,
	
	// Bank
	BondsSmall,
	BondsMedium,
	BondsLarge
}
