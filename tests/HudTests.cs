/*
 * Checks the menu's rank and currency display against player stats: nut totals count up over
 * frames instead of jumping, bond totals and the rank bar follow the stats, and the bank button
 * opens the bank page.
 */
using UnityEngine;
using Xunit;

public class HudTests : GameTest
{
	[Fact]
	public void HudShowsTotalsScrollsToNewOnesAndFollowsRank()
	{
		PrimaryMenu menu = Start();
		RankCurrencyDisplay hud = menu.rankCurrencyDisplay;
		Assert.Equal("0", hud.hardCurrencyCountTextMesh.text);
		Assert.Contains("RANK: 1", Screen);

		PlayerStats.Instance.IncTotalNuts(300, false);
		PlayerStats.Instance.IncTotalHardCurrency(40, false);
		Host.Step();
		Assert.InRange(int.Parse(hud.softCurrencyCountTextMesh.text), 1, 299);
		Host.Run(1);
		Assert.Equal("300", hud.softCurrencyCountTextMesh.text);
		Assert.Equal("40", hud.hardCurrencyCountTextMesh.text);

		PlayerStats.Instance.IncreaseRankPoints(25, false);
		// 25 of the 50 points rank 1 needs gives a half-full bar.
		Assert.Equal(0.5f, hud.progressBarTransform.localScale.x);
		PlayerStats.Instance.IncreaseRankPoints(100000, false);
		Assert.Contains("RANK: 10", Screen);
		Assert.Equal(1f, hud.progressBarTransform.localScale.x);

		Tap("HudBankButton");
		Assert.Contains("Pocket of bonds", Screen);
	}
}
