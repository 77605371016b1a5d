/*
 * Lazily creates its own manager object, then hands out weapons by name. A pooled weapon of that
 * name is reactivated; otherwise the prefab at Resources/Weapons/<name> is instantiated and given
 * that name. Released weapons are deactivated and parented under the manager until they are reused
 * or destroyed by Empty. The primary and secondary methods share these paths.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out weapons made from Resources/Weapons, pooling released ones, and saves which weapons are
/// unlocked for play.
/// </summary>
public class WeaponManager : MonoBehaviour
{
	static WeaponManager instance;
	public static WeaponManager Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new GameObject("_WeaponManager").AddComponent<WeaponManager>();
			}
			return instance;
		}
	}
	
	List<Weapon> pool = new List<Weapon>();
	
#region public
	// Destroys the pooled weapons.
	public void Empty()
	{
		foreach(Weapon weapon in pool)
		{
			Destroy(weapon.gameObject);
		}
		pool.Clear();
	}
	
	public Weapon GetAnyPrimaryWeaponWithoutInit(string weaponName)
	{
		return GetWeapon(weaponName);
	}
	
	public Weapon GetAnySecondaryWeaponWithoutInit(string weaponName)
	{
		return GetWeapon(weaponName);
	}
	
	public void ReleaseWeaponWithoutInit(Weapon weapon)
	{
		weapon.gameObject.SetActive(false);
		// Reparenting takes the weapon off whatever held it.
		weapon.transform.parent = transform;
		pool.Add(weapon);
	}
	
	public void UnlockPrimaryWeapon(string weaponName)
	{
		SaveData.SetWeaponUnlocked(weaponName);
	}
	
	public void UnlockSecondaryWeapon(string weaponName)
	{
		SaveData.SetWeaponUnlocked(weaponName);
	}
#endregion
	
#region private
	Weapon GetWeapon(string weaponName)
	{
		// Matches on the object name set at creation, so a weapon renamed elsewhere is never
		// reused.
		Weapon weapon = pool.Find(pooled => pooled.name == weaponName);
		if(weapon != null)
		{
			pool.Remove(weapon);
			weapon.gameObject.SetActive(true);
			return weapon;
		}
		
		weapon = ((GameObject)Instantiate(Resources.Load("Weapons/" + weaponName))).GetComponent<Weapon>();
		weapon.name = weaponName;
		return weapon;
	}
#endregion
}
