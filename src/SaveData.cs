/*
 * Wraps PlayerPrefs with a getter and setter for each saved value, stored under a fixed key or one
 * built from an enum value or name plus a suffix. Counters increment by reading and then writing;
 * booleans are stored as 1 or 0, and rental expiries as tick strings. ForceSaveToDisk writes the
 * pending values through PlayerPrefs.Save.
 */
using System;
using UnityEngine;

/// <summary>
/// The player's saved progress, kept in PlayerPrefs.
/// </summary>
public static class SaveData
{
#region launches
	/// <summary>
	/// An unset key reads 0, so the count is 0 before the first increment.
	/// </summary>
	public static int GetNumOfTimesLaunched() { return PlayerPrefs.GetInt("NumOfTimesLaunched"); }
	public static void IncNumOfTimesLaunched() { PlayerPrefs.SetInt("NumOfTimesLaunched", GetNumOfTimesLaunched() + 1); }
	public static void SetNumOfTimesUntilShowRating(int num) { PlayerPrefs.SetInt("NumOfTimesUntilShowRating", num); }
#endregion
	
#region player stats
	public static int GetTotalNuts() { return PlayerPrefs.GetInt("TotalNuts"); }
	public static void SetTotalNuts(int nuts) { PlayerPrefs.SetInt("TotalNuts", nuts); }
	public static int GetTotalHardCurrency() { return PlayerPrefs.GetInt("TotalHardCurrency"); }
	public static void SetTotalHardCurrency(int hardCurrency) { PlayerPrefs.SetInt("TotalHardCurrency", hardCurrency); }
	/// <summary>
	/// Defaults to 1 because PlayerStats indexes rankPointsPerRank with rank - 1; a default of 0
	/// would read index -1.
	/// </summary>
	public static int GetPlayerRank() { return PlayerPrefs.GetInt("PlayerRank", 1); }
	public static void SetPlayerRank(int rank) { PlayerPrefs.SetInt("PlayerRank", rank); }
	public static int GetRankPointTowardsNextRank() { return PlayerPrefs.GetInt("RankPointTowardsNextRank"); }
	public static void SetRankPointTowardsNextRank(int points) { PlayerPrefs.SetInt("RankPointTowardsNextRank", points); }
#endregion
	
#region outings
	public static int GetOutingTotalNutsRecord() { return PlayerPrefs.GetInt("OutingTotalNutsRecord"); }
	public static void SetOutingTotalNutsRecord(int nuts) { PlayerPrefs.SetInt("OutingTotalNutsRecord", nuts); }
	public static int GetOutingHighestLevelRecord() { return PlayerPrefs.GetInt("OutingHighestLevelRecord"); }
	public static void SetOutingHighestLevelRecord(int level) { PlayerPrefs.SetInt("OutingHighestLevelRecord", level); }
	public static int GetPlaythroughCount() { return PlayerPrefs.GetInt("PlaythroughCount"); }
	public static void IncPlaythroughCount() { PlayerPrefs.SetInt("PlaythroughCount", GetPlaythroughCount() + 1); }
	/// <summary>
	/// The key is the enum value's name plus a suffix, so renaming an enum member loses its saved
	/// value.
	/// </summary>
	public static int GetEnemyKillRank(Enemy.EnemyTypes type) { return PlayerPrefs.GetInt(type + "-KillRank"); }
	public static void SetEnemyKillRank(Enemy.EnemyTypes type, int rank) { PlayerPrefs.SetInt(type + "-KillRank", rank); }
	public static int GetTotalEnemyKillsAtCurrentKillRank(Enemy.EnemyTypes type) { return PlayerPrefs.GetInt(type + "-KillsAtKillRank"); }
	public static void SetTotalEnemyKillsAtCurrentKillRank(Enemy.EnemyTypes type, int kills) { PlayerPrefs.SetInt(type + "-KillsAtKillRank", kills); }
#endregion
	
#region inventory
	/// <summary>
	/// For Shotgun the key is "Shotgun-Quantity"; the caller's default comes back until a quantity
	/// is set.
	/// </summary>
	public static int GetItemQuantity(InventoryItemTypes type, int defaultQuantity) { return PlayerPrefs.GetInt(type + "-Quantity", defaultQuantity); }
	public static void SetItemQuantity(InventoryItemTypes type, int quantity) { PlayerPrefs.SetInt(type + "-Quantity", quantity); }
	/// <summary>
	/// Only a stored 1 reads as true; an unset key falls back to defaultActivated.
	/// </summary>
	public static bool GetItemActivated(InventoryItemTypes type, bool defaultActivated) { return PlayerPrefs.GetInt(type + "-Activated", defaultActivated ? 1 : 0) == 1; }
	public static void SetItemActivated(InventoryItemTypes type, bool activated) { PlayerPrefs.SetInt(type + "-Activated", activated ? 1 : 0); }
	
	// The UTC time a gear rental ends.
	public static DateTime GetRentalExpiry(InventoryItemTypes type) { return new DateTime(long.Parse(PlayerPrefs.GetString(type + "-RentalExpiry", "0")), DateTimeKind.Utc); }
	/// <summary>
	/// Only Ticks is saved, so the DateTimeKind is lost and the getter reads it back as UTC; pass a
	/// UTC time. An unset key parses "0", which gives DateTime.MinValue.
	/// </summary>
	public static void SetRentalExpiry(InventoryItemTypes type, DateTime expiry) { PlayerPrefs.SetString(type + "-RentalExpiry", expiry.Ticks.ToString()); }
	
	public static void SetWeaponUnlocked(string weaponName) { PlayerPrefs.SetInt(weaponName + "-Unlocked", 1); }
	/// <summary>
	/// The setter only ever writes 1, so once set the flag stays set.
	/// </summary>
	public static bool GetIsGearTutorialComplete() { return PlayerPrefs.GetInt("GearTutorialComplete") == 1; }
	public static void SetIsGearTutorialComplete() { PlayerPrefs.SetInt("GearTutorialComplete", 1); }
#endregion
	
	public static void ForceSaveToDisk()
	{
		PlayerPrefs.Save();
	}
}
