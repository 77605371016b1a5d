/*
 * Ends runs from the menu and checks the stats page that follows: while the host runs on, the
 * fanfare shows records, rank progress and per-robot kill bars, and their bond rewards are paid
 * and saved. Run results are passed as nuts, level, then kill counts per robot type.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StatsTests : GameTest
{
	[Fact]
	public void StatsPageShowsTheRunRanksUpSavesAndContinueClosesItWithAnAd()
	{
		Start();
		EndRun("120", "14");
		Assert.Contains("SKIP", Screen);
		Assert.DoesNotContain("CONTINUE", Screen);
		// Rank points earned are half the nuts: 120 gives 60.
		Assert.Contains("Analytics event Outing Complete: Outing duration = 0, Level achieved = 14, Rank points earned = 60, Nuts earned = 120, Robots killed = 0", Host.Log);
		Assert.Equal(1, SaveData.GetPlaythroughCount());
		Assert.Contains("\"OutingTotalNutsRecord\":\"120\"", File.ReadAllText(prefsPath));
		Assert.Contains("\"PlaythroughCount\":\"1\"", File.ReadAllText(prefsPath));

		Host.Run(20);
		// 60 points finish rank 1's 50 and leave 10 of rank 2's 100, a bar width of 0.10.
		Assert.Contains("NUTS\n    120\n      NEW BEST!\n    LEVEL\n    14\n      NEW BEST!\n    RANK 2\n    [RankProgress width 0.10]\n    RANK 3", Screen);
		Assert.Contains("RANK: 2", Screen);
		Assert.DoesNotContain("SKIP", Screen);
		Tap("ContinueButton");
		Assert.False(MenuScene.statsPage.gameObject.activeSelf);
		Assert.Contains("WELCOME TO THE STORE", Screen);
		Assert.Contains("Ad shown: stats screen closed", Host.Log);
	}

	[Fact]
	public void RobotBarFillsPaysHardCurrencyToTheHudAndIsSavedForTheNextRun()
	{
		PrimaryMenu menu = Start();
		EndRun("10", "2", "12");
		// The third result is walker kills: the bar starts at 0 of 10 and shows the 2-bond reward.
		Assert.Contains("WALKER\n        [WalkerProgress width 0.00]\n        0/10\n        [WalkerRewardSplat]\n          2", Screen);
		Host.Run(20);
		// 12 kills fill the first bar of 10 and carry 2 into the next bar of 25.
		Assert.Contains("2/25", Screen);
		Assert.Contains("RobotBarComplete", Host.Sounds);
		Assert.Equal(2, PlayerStats.Instance.TotalHardCurrency);
		Assert.Equal("2", menu.rankCurrencyDisplay.hardCurrencyCountTextMesh.text);

		Host.Restart(prefsPath);
		Start();
		EndRun("0", "1");
		Assert.Contains("2/25", Screen);
		// Kill rank and progress are read back from the save after the restart; a run with no
		// kills leaves them as they were.
		Assert.Equal(1, SaveData.GetEnemyKillRank(Enemy.EnemyTypes.Walker));
		Assert.Equal(2, SaveData.GetTotalEnemyKillsAtCurrentKillRank(Enemy.EnemyTypes.Walker));
	}

	[Fact]
	public void RecordsOnlyWhenBeatenAndRankPointsAreHalfTheNutsRoundedDown()
	{
		Start();
		EndRun("120", "14");
		Host.Run(20);
		EndRun("25", "9");
		Host.Run(20);
		Assert.Contains("NUTS\n    25\n      BEST\n      120\n    LEVEL\n    9\n      BEST\n      14", Screen);
		Assert.Equal(120, SaveData.GetOutingTotalNutsRecord());
		Assert.Equal(14, SaveData.GetOutingHighestLevelRecord());
		// Rank points are now 60 plus 12 from 25 nuts rounded down, 72 in all, which is 22 past
		// rank 1's 50.
		Assert.Equal(22, PlayerStats.Instance.RankPointTowardsNextRank);

		// 350 more points fill rank 2 (100) and rank 3 (200): rank 4 with 72 of 400.
		EndRun("700", "15");
		Host.Run(20);
		Assert.Contains("RANK 4\n    [RankProgress width 0.18]\n    RANK 5", Screen);
	}

	[Fact]
	public void SeveralKillRanksInOneRunCarryTheRestAndTheLastShowsComplete()
	{
		Start();
		EndRun("0", "1", "40", "0", "0", "13");
		Host.Run(20);
		// 40 walker kills fill bars of 10 and 25 and carry 5 into a bar of 50.
		Assert.Contains("5/50", Screen);
		Assert.Contains("TANK\n        [TankProgress]\n        COMPLETE\n", Screen);
		Assert.Equal(2 + 5 + 5 + 15, PlayerStats.Instance.TotalHardCurrency);
		Assert.Equal(2, SaveData.GetEnemyKillRank(Enemy.EnemyTypes.Walker));
		Assert.Equal(5, SaveData.GetTotalEnemyKillsAtCurrentKillRank(Enemy.EnemyTypes.Walker));
		Assert.Equal(2, SaveData.GetEnemyKillRank(Enemy.EnemyTypes.Tank));
	}

	[Fact]
	public void SkipRunsTheFanfareFastAndRegularTimeReturnsAtItsEnd()
	{
		Start();
		EndRun("120", "14", "12");
		Tap("SkipButton");
		// Skip makes game time run four times faster until the fanfare ends.
		Assert.Equal(4, Time.timeScale);
		Assert.DoesNotContain("SKIP", Screen);
		Host.Run(3);
		Assert.Contains("CONTINUE", Screen);
		Assert.Equal(1, Time.timeScale);
	}
}
