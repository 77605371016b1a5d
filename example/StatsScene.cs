/*
 * Builds the stats page and the fanfare of kill bars, and drives a finished run from the console.
 * BuildStatsPage returns the page hidden; Build stores it in statsPage. Command fills a GameStats
 * from the words, credits the nuts, hides the store page and opens the stats page. Because Command
 * uses both statsPage and storePage, it only works after Build has run.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// The stats page of the menu scene, hidden until a run ends, and the `run` command that stands in for
/// the gameplay.
/// </summary>
public static partial class MenuScene
{
	public static StatsPage statsPage;

	static StatsPage BuildStatsPage(Transform parent, RankCurrencyDisplay hud)
	{
		StatsPage page = Add<StatsPage>("StatsPage", parent, 0, 0);
		// The rows sit at y 35 for nuts, 28 for level and 20 for rank. Each row has a fixed label
		// at x -40 and a value at x -25.
		Text("NutsLabel", page.transform, -40, 35, "NUTS");
		page.nutTotalTextMesh = Text("NutTotal", page.transform, -25, 35, string.Empty);
		page.newBestNutsContainer = BestContainer("NewBestNuts", page.transform, 35, "NEW BEST!");
		// The new-best and previous-best containers share one position. The best value's text is a
		// child of the previous-best container, so it shows and hides along with that container.
		page.prevBestNutsContainer = BestContainer("PrevBestNuts", page.transform, 35, "BEST");
		page.bestNutsTotalTextMesh = Text("BestNuts", page.prevBestNutsContainer.transform, 10, 0, string.Empty);
		Text("LevelLabel", page.transform, -40, 28, "LEVEL");
		page.levelTotalTextMesh = Text("LevelTotal", page.transform, -25, 28, string.Empty);
		page.newBestLevelContainer = BestContainer("NewBestLevel", page.transform, 28, "NEW BEST!");
		page.prevBestLevelContainer = BestContainer("PrevBestLevel", page.transform, 28, "BEST");
		page.bestLevelTotalTextMesh = Text("BestLevel", page.prevBestLevelContainer.transform, 10, 0, string.Empty);
		page.currRankTextMesh = Text("CurrRank", page.transform, -40, 20, string.Empty);
		page.rankBarHighlight = Add<Renderer>("RankProgress", page.transform, -25, 20).transform;
		page.nextRankTextMesh = Text("NextRank", page.transform, -10, 20, string.Empty);

		// The fanfare and the page refer to each other, so either one can reach the other.
		StatsPageFanfare fanfare = page.fanfare = Add<StatsPageFanfare>("Fanfare", page.transform, 0, 0);
		fanfare.statsPage = page;
		fanfare.challengeCongrats = Text("ChallengeCongrats", fanfare.transform, 0, 0, "CHALLENGE COMPLETE!").gameObject;
		// At 44100 Hz these mono clips last half a second and one second.
		fanfare.robotBarComplete = AudioClip.Create("RobotBarComplete", 22050, 1, 44100, false);
		fanfare.robotBarAppear = AudioClip.Create("RobotBarAppear", 44100, 1, 44100, false);
		// There is one bar per enemy type, indexed by the enum's value.
		fanfare.robotStatsBars = new RobotStatsBar[Enemy.NUM_OF_ENEMY_TYPES];
		for (int i = 0; i < Enemy.NUM_OF_ENEMY_TYPES; i++)
		{
			Enemy.EnemyTypes type = (Enemy.EnemyTypes)i;
			// Bars step down 8 units from y 10: Walker at 10, Hopper at 2, Flyer at -6 and Tank at
			// -14. Each bar is named after its type, as in WalkerBar.
			RobotStatsBar robotStatsBar = fanfare.robotStatsBars[i] = Add<RobotStatsBar>(type + "Bar", fanfare.transform, -40, 10 - 8 * i);
			robotStatsBar.enemyType = type;
			robotStatsBar.statsPageFanfare = fanfare;
			// Each bar points at the HUD's hard-currency text, which is why the HUD has to be
			// built before this page.
			robotStatsBar.playersHardCurrencyInHUD = hud.hardCurrencyCountTextMesh.transform;
			Text(type + "Label", robotStatsBar.transform, 0, 0, type.ToString().ToUpper());
			robotStatsBar.bar = Add<Renderer>(type + "Progress", robotStatsBar.transform, 12, 0).transform;
			robotStatsBar.ratioTextMesh = Text(type + "Ratio", robotStatsBar.transform, 24, 0, string.Empty);
			robotStatsBar.rewardSplat = Add<Renderer>(type + "RewardSplat", robotStatsBar.transform, 36, 0).gameObject;
			// The reward text is a child of the splat, so hiding the splat hides the text too.
			robotStatsBar.rewardTextMesh = Text(type + "Reward", robotStatsBar.rewardSplat.transform, 3, 0, string.Empty);
		}

		page.continueBtn = Button("ContinueButton", page.transform, 30, -30, "CONTINUE");
		// Continue and Skip share one position.
		page.skipStatsFanfareBtn = Button("SkipButton", page.transform, 30, -30, "SKIP");
		// The page starts hidden. Command opens it through OpenPage.
		page.gameObject.SetActive(false);
		return page;
	}

	// A container of the best value, shown beside the run's value, with its label.
	static GameObject BestContainer(string name, Transform parent, float y, string label)
	{
		GameObject container = Obj(name, parent, -10, y);
		Text(name + "Label", container.transform, 0, 0, label);
		return container;
	}

	// run NUTS LEVEL KILLS...: a game run ends with these results (kills per enemy type in enum order)
	// and the stats page opens.
	public static bool Command(string[] words)
	{
		// False for any other command, or for run with fewer than two numbers, so the caller
		// prints the usage line instead.
		if (words[0] != "run" || words.Length < 3) return false;
		GameStats stats = new GameStats { NutsTotal = int.Parse(words[1]), ProgressLevel = int.Parse(words[2]) };
		// Extra numbers past the enemy count are ignored, and missing ones stay 0. For example,
		// run 120 3 5 2 gives Walker 5, Hopper 2, Flyer 0 and Tank 0, so RobotsKilled is 7.
		for (int i = 0; i < Enemy.NUM_OF_ENEMY_TYPES && i + 3 < words.Length; i++) stats.EnemyKillCounts[i] = int.Parse(words[i + 3]);
		stats.RobotsKilled = stats.EnemyKillCounts.Sum();
		GameStats.instance = stats;
		PlayerStats.Instance.IncTotalNuts(stats.NutsTotal, false);
		// The store page is hidden before the stats page opens over the same area.
		storePage.gameObject.SetActive(false);
		statsPage.OpenPage();
		return true;
	}
}
