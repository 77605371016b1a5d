using UnityEngine;

/// <summary>
/// The menu character: wears gear at its attach points, holds a weapon and plays an idle pose for it.
/// </summary>
public class PlayerCharacter : MonoBehaviour
{
	// Jet packs and hover backs go on the back; the slide kick on the feet.
	public enum AttachTypes { Back, Hand, Feet }
	
	public Transform[] attachPoints = new Transform[3];
	
	public Weapon LastAttachedWeapon { get; set; }
	
#region public
	public void EquipGear(InventoryItem gear)
	{
		AttachTypes attachType = gear.Type == InventoryItemTypes.SlideKick ? AttachTypes.Feet : AttachTypes.Back;
		UnloadGear(attachType);
		
		GameObject prefab = (GameObject)Resources.Load(gear.AssetPath) ?? (GameObject)Resources.Load("StoreItems/PlaceholderStoreItem");
		GameObject gearObj = (GameObject)Instantiate(prefab);
		gearObj.name = gear.Type.ToString();
		gearObj.transform.parent = attachPoints[(int)attachType];
	}
	
	public void UnloadGear(AttachTypes attachType)
	{
		foreach(Transform child in attachPoints[(int)attachType])
		{
			Destroy(child.gameObject);
		}
	}
	
	public void AttachWeapon(Weapon weapon, bool showPendingSpinner)
	{
		weapon.transform.parent = attachPoints[(int)AttachTypes.Hand];
		weapon.transform.localPosition = Vector3.zero;
		LastAttachedWeapon = weapon;
	}
	
	public void PlayRegularIdle()
	{
		animation.Play("IdleRegular");
	}
	
	public void PlayOneHandedIdle(bool isRPGOrSMGMK2)
	{
		animation.Play(isRPGOrSMGMK2 ? "IdleOneHandedHeavy" : "IdleOneHanded");
	}
	
	public void PlayTwoHandedIdle(bool isCannon)
	{
		animation.Play(isCannon ? "IdleTwoHandedCannon" : "IdleTwoHanded");
	}
#endregion
}
