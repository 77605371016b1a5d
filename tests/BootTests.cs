/*
 * Boots the game on devices set through Host.SetDevice and restarts on the same PlayerPrefs file.
 * It checks the quality level and frame rate chosen, the launch count, the rating countdown, the
 * saved inventory, and the hiding of decorations on a slow mobile.
 */
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void BootLoadsDataPicksSettingsAndCountsLaunches()
	{
		Host.SetDevice(RuntimePlatform.IPhonePlayer, 2, 2048);
		Start();
		Assert.Equal(50, GlobalStorage.Instance.GeneralData.rankPointsPerRank[0]);
		Assert.Equal(1, GlobalStorage.Instance.InventoryMaster.GetItemByType(InventoryItemTypes.Blaster).Quantity);
		Assert.Contains("Setting quality settings to Beautiful", Host.Log);
		Assert.Equal(60, Application.targetFrameRate);
		Assert.Equal(1, SaveData.GetNumOfTimesLaunched());
		Assert.Equal(5, PlayerPrefs.GetInt("NumOfTimesUntilShowRating"));

		// A second start on a slow phone keeps the save and sets the rating countdown no more.
		PlayerPrefs.SetInt("NumOfTimesUntilShowRating", 2);
		GlobalStorage.Instance.InventoryMaster.GetItemByType(InventoryItemTypes.Shield).Earn(3);
		Host.SetDevice(RuntimePlatform.Android, 1, 512);
		// Restart first saves PlayerPrefs, including the countdown of 2 set above, and the next
		// start reads the same file.
		Host.Restart(prefsPath);
		Start();
		Assert.Contains("Setting quality settings to Fast", Host.Log);
		Assert.Equal(30, Application.targetFrameRate);
		Assert.Equal(2, SaveData.GetNumOfTimesLaunched());
		Assert.Equal(2, PlayerPrefs.GetInt("NumOfTimesUntilShowRating"));
		Assert.Equal(3, GlobalStorage.Instance.InventoryMaster.GetItemByType(InventoryItemTypes.Shield).Quantity);
	}

	[Fact]
	public void LowEndTrimmingHidesDecorationsOnASlowMobileOnly()
	{
		Start();
		Assert.Contains("[Glow]", Screen);
		Assert.Contains("[GlowHalo]", Screen);
		Assert.Contains("[Sky: SkyShiny]", Screen);
		Assert.Contains("[Crate]", Screen);

		// An iPhone with one core and 512 MB is the slow mobile case.
		Host.SetDevice(RuntimePlatform.IPhonePlayer, 1, 512);
		Host.Restart(prefsPath);
		Start();
		Assert.DoesNotContain("[Glow", Screen);
		Assert.Contains("[Sky: SkyFlat]", Screen);
		Assert.DoesNotContain("[Crate]", Screen);
		Assert.DoesNotContain("[Barrel]", Screen);
	}
}
