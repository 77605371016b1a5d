/*
 * Exercises game rules directly, without taps: rank point carry-over, level-to-difficulty-to-zone
 * arithmetic, inventory reloaded by a restart on the same prefs file, and refused purchases. Each
 * test calls Start before it reaches the singletons.
 */
using System;
using UnityEngine;
using Xunit;

public class RulesTests : GameTest
{
	[Fact]
	public void RankPointsCarryOverRankUpsAndStopAtTheLastRank()
	{
		Start();
		PlayerStats stats = PlayerStats.Instance;
		stats.IncreaseRankPoints(40, false);
		Assert.Equal(1, stats.PlayerRank);
		stats.IncreaseRankPoints(130, false);
		// Rank 1 needs 50 points and rank 2 needs 100, so 170 in total reaches rank 3 with 20 left
		// over toward its 200.
		Assert.Equal(3, stats.PlayerRank);
		Assert.Equal(20, stats.RankPointTowardsNextRank);
		Assert.Equal(200, stats.GetTotalRankPointRequiredForNextRank());

		stats.IncreaseRankPoints(25530 - 20, false);
		Assert.Equal(10, stats.PlayerRank);
		// Rank 10 is one past TotalNumberOfRanks; there nothing more is required and no points
		// count toward a next rank.
		Assert.Equal(stats.TotalNumberOfRanks + 1, stats.PlayerRank);
		Assert.Equal(0, stats.GetTotalRankPointRequiredForNextRank());
		Assert.Equal(0, stats.RankPointTowardsNextRank);
	}

	[Fact]
	public void LevelProgressionAcrossZonesAndLoopingZones()
	{
		Start();
		GeneralData data = GlobalStorage.Instance.GeneralData;
		// Zone 1 is 3, 4 and 5 levels; zone 2 is 5, 5, 6 and 6; looping zones have 3 difficulties of 8.
		Assert.Equal(1, data.GetTotalDifficultyFromLvl(3));
		Assert.Equal(2, data.GetTotalDifficultyFromLvl(4));
		Assert.Equal(4, data.GetTotalDifficultyFromLvl(13));
		Assert.Equal(7, data.GetTotalDifficultyFromLvl(34));
		Assert.Equal(8, data.GetTotalDifficultyFromLvl(35));
		// Level 14 is the second of difficulty 4's five levels (13 to 17), so one level done gives
		// 1/5; level 39 is four levels into difficulty 8's levels 35 to 42, so 4/8.
		Assert.Equal(0.2f, data.GetProgressToNextDifficulty(14));
		Assert.Equal(0.5f, data.GetProgressToNextDifficulty(39));
		Assert.Equal(1, data.ConvertTotalDifficultyToZoneSpecificDifficulty(4));
		// Looping zones number their own difficulties 3 to 5, so total difficulty 8, the first of
		// zone 3, maps to 3.
		Assert.Equal(3, data.ConvertTotalDifficultyToZoneSpecificDifficulty(8));
		Assert.Equal(2, data.GetTotalZoneNumFromTotalDifficulty(7));
		Assert.Equal(3, data.GetTotalZoneNumFromTotalDifficulty(8));
		Assert.Equal(4, data.GetTotalZoneNumFromTotalDifficulty(11));
		Assert.Equal(1, data.LowestDifficultyByZone(2));
		Assert.Equal(3, data.LowestDifficultyByZone(3));
		Assert.Equal(4, data.HighestDifficultyByZone(2));
		Assert.Equal(5, data.HighestDifficultyByZone(3));
		Assert.Equal(3, data.GetNumOfDifficultiesByTotalZone(1));
		Assert.Equal(3, data.GetNumOfDifficultiesByTotalZone(5));
		Assert.Equal(6, data.GetLvlsPerDifficultyPerTotalZoneCount(2, 3));
		Assert.Equal(8, data.GetLvlsPerDifficultyPerTotalZoneCount(3, 2));
		Assert.Equal(4, data.GetTotalLvlsPerDifficultyByTotalZoneCount(2));
		Assert.Equal(new[] { 8, 20, 40 }, data.GetEnemyKillsRewardsObjectByEnemyType(Enemy.EnemyTypes.Hopper).killsPerRewardRank);
	}

	[Fact]
	public void InventoryStateIsSavedAndLoadedAgain()
	{
		Start();
		PlayerStats.Instance.IncTotalNuts(1000, false);
		InventoryMaster inventory = GlobalStorage.Instance.InventoryMaster;
		Assert.True(inventory.GetItemByType(InventoryItemTypes.SlideKick).Purchase());
		inventory.GetItemByType(InventoryItemTypes.SlideKick).Activate();
		Assert.True(inventory.GetItemByType(InventoryItemTypes.Shield).Purchase());
		Assert.True(inventory.GetItemByType(InventoryItemTypes.Shield).Purchase());
		// 1000 nuts less 400 for the slide kick rental and 100 for each shield leaves 400.
		Assert.Equal(400, PlayerStats.Instance.TotalNuts);

		Host.Restart(prefsPath);
		Start();
		inventory = GlobalStorage.Instance.InventoryMaster;
		InventoryItem slideKick = inventory.GetItemByType(InventoryItemTypes.SlideKick);
		Assert.Equal(1, slideKick.Quantity);
		Assert.True(slideKick.Activated);
		// The rental's expiry survives the restart, so barely any of its two hours has passed.
		Assert.InRange(slideKick.RentalTimeRemaining.TotalMinutes, 119, 120);
		Assert.Equal(2, inventory.GetItemByType(InventoryItemTypes.Shield).Quantity);
		Assert.Equal(400, PlayerStats.Instance.TotalNuts);
	}

	[Fact]
	public void PurchaseIsRefusedWhenLockedOwnedOrTooDear()
	{
		Start();
		InventoryMaster inventory = GlobalStorage.Instance.InventoryMaster;
		PlayerStats.Instance.IncTotalNuts(100, false);
		PlayerStats.Instance.IncTotalHardCurrency(100, false);
		Assert.False(inventory.GetItemByType(InventoryItemTypes.SMG_1).Purchase());
		Assert.False(inventory.GetItemByType(InventoryItemTypes.Blaster).Purchase());
		Assert.False(inventory.GetItemByType(InventoryItemTypes.MajorTom).Purchase());
		// 150 points lift the player to rank 3, so the laser is held back by needing the shotgun,
		// not by rank.
		PlayerStats.Instance.IncreaseRankPoints(150, false);
		Assert.False(inventory.GetItemByType(InventoryItemTypes.Laser).Purchase());
		// No refused purchase takes any currency.
		Assert.Equal(100, PlayerStats.Instance.TotalNuts);
		Assert.Equal(100, PlayerStats.Instance.TotalHardCurrency);
	}
}
