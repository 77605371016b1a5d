/*
 * End-of-outing stats page. When opened, it checks the outing's nuts and level against the saved
 * records, turns nuts into rank points, flags store unlocks on a rank change, sends analytics and
 * saves. It then passes the before and after values to StatsPageFanfare to animate. The skip
 * button speeds up time until the fanfare ends. Only after the fanfare does the continue button
 * appear, and clicking it moves to the next page and, on mobile, may show an ad limited by elapsed
 * real time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StatsPage : MenuPage
{
	public tk2dTextMesh nutTotalTextMesh;
	public tk2dTextMesh levelTotalTextMesh;
	
	public tk2dTextMesh bestNutsTotalTextMesh;//Outing record
	public tk2dTextMesh bestLevelTotalTextMesh;//Outing record
	
	public GameObject newBestNutsContainer;
	public GameObject prevBestNutsContainer;
	
	public GameObject newBestLevelContainer;
	public GameObject prevBestLevelContainer;
	
	
	public tk2dTextMesh currRankTextMesh;
	public tk2dTextMesh nextRankTextMesh;
	public Transform rankBarHighlight;
	
	
	public MenuButton continueBtn;
	public MenuButton skipStatsFanfareBtn;
	
	int rankPointsProgress;
	
	public StatsPageFanfare fanfare;
	public StorePage storePage;
	bool isFanfareComplete;
	
	bool wasSkipButtonPressed = false;
	
	/// <summary>
	/// Real time of the last ad request. CloseOut compares it with adShowInterval.
	/// </summary>
	float lastAdShowTime = 0;
	float adShowInterval;
	
	bool wasNewRankAchieved = false;
	public bool WasNewRankAchieved{get{return wasNewRankAchieved;}}
	
#region monobehaviours
	void Awake()
	{
		// Kept hidden until Init shows it when the page opens.
		skipStatsFanfareBtn.gameObject.SetActive(false);
	}
#endregion
	
#region public
	public override float OpenPage()
	{
		base.OpenPage();
		
		Init();
		
		return 0;
	}
#endregion
	
	
#region private
	void Init()
	{
		wasNewRankAchieved = false;
		GameStats.instance.StatsComplete = false;
		continueBtn.gameObject.SetActive(false);
		skipStatsFanfareBtn.gameObject.SetActive(true);
		
		//update Rank
		int recordOutingTotalNuts = SaveData.GetOutingTotalNutsRecord();
		int recordOutingLvl = SaveData.GetOutingHighestLevelRecord();
		
		int currOutingTotalNuts = GameStats.instance.NutsTotal;
		int currOutingLvl = GameStats.instance.ProgressLevel;
		
		int origRank = PlayerStats.Instance.PlayerRank;
		bool wasRecordOutingTotalNuts = false;
		bool wasRecordOutingLvl = false;
		
		
		// Defaults to a full bar when the next rank needs zero or fewer points.
		float origPercentTowardsNextRank = 1;
		int origTotalRankPointRequired = PlayerStats.Instance.GetTotalRankPointRequiredForNextRank();
		if(origTotalRankPointRequired > 0)
		{
			// Captured before rank points are added, so the fanfare can animate from the old fill
			// to the new one.
			origPercentTowardsNextRank = (float)PlayerStats.Instance.RankPointTowardsNextRank / origTotalRankPointRequired;
		}
		
		//check if new records
		if(currOutingTotalNuts > recordOutingTotalNuts)
		{
			SaveData.SetOutingTotalNutsRecord(currOutingTotalNuts);	
			wasRecordOutingTotalNuts = true;
		}
		
		if(currOutingLvl > recordOutingLvl)
		{
			SaveData.SetOutingHighestLevelRecord(currOutingLvl);
			wasRecordOutingLvl = true;
		}
		
		//calculate the rank points
		int rankPoints = 0;
		// Rank points are half the outing's nuts, truncated: 75 nuts give 37 points.
		rankPoints += (int)(currOutingTotalNuts * 0.5f);
		
		PlayerStats.Instance.IncreaseRankPoints(rankPoints, false);
		
		int currRank = PlayerStats.Instance.PlayerRank;
		
		float currPercentTowardsNextRank = 1;
		int currTotalRankPointRequired = PlayerStats.Instance.GetTotalRankPointRequiredForNextRank();
		if(currTotalRankPointRequired > 0)
		{
			currPercentTowardsNextRank = (float)PlayerStats.Instance.RankPointTowardsNextRank / currTotalRankPointRequired;
		}
		
		//show that derp
		if(currRank != origRank)
		{
			wasNewRankAchieved = true;
			// The store is told about unlocks only when the rank actually changed, and gets both
			// the old and new rank.
			storePage.FlagItemUnlocks(origRank, currRank);
		}
		
		OutingAnalytics(rankPoints);
		
		SaveData.IncPlaythroughCount();
		// Records, rank points and the playthrough count are written to disk before the fanfare
		// starts, however the page is later left.
		SaveData.ForceSaveToDisk();
		
		// The maxRank given to the fanfare is one more than TotalNumberOfRanks.
		int lastRank = PlayerStats.Instance.TotalNumberOfRanks+1;
		
		wasSkipButtonPressed = false;
		
		// These handlers are added on every open and are both removed in ContinueButtonClicked.
		continueBtn.OnClicked += ContinueButtonClicked;
		skipStatsFanfareBtn.OnClicked += SkipStatsFanfareBtnClicked;
		StartCoroutine(RunFanfare(currOutingTotalNuts, wasRecordOutingTotalNuts, recordOutingTotalNuts, currOutingLvl, wasRecordOutingLvl, recordOutingLvl, 
			origRank, origPercentTowardsNextRank, currRank, currPercentTowardsNextRank, lastRank, rankPoints));
		
	}
	
	IEnumerator RunFanfare(int currOutingTotalNuts, bool wasRecordOutingTotalNuts, int recordOutingTotalNuts, int currOutingLvl, bool wasRecordOutingLvl, int recordOutingLvl, 
		int currPlayerRank, float currPercentTowardsNextRank, int nextPlayerRank, float nextPercentTowardsNextRank, int maxRank, int rankPoints)
	{
		isFanfareComplete = false;
		yield return StartCoroutine(fanfare.RunFanfare(currOutingTotalNuts, wasRecordOutingTotalNuts, recordOutingTotalNuts, currOutingLvl, wasRecordOutingLvl, recordOutingLvl, 
			currPlayerRank, currPercentTowardsNextRank, nextPlayerRank, nextPercentTowardsNextRank, maxRank, rankPoints));
		isFanfareComplete = true;
		skipStatsFanfareBtn.gameObject.SetActive(false);
		continueBtn.gameObject.SetActive(true);
		
		// Restores normal time only when the skip button sped it up.
		if(wasSkipButtonPressed)
		{
			TimeManager.SetRegularTimeScale();
		}
	}
	
	void ContinueButtonClicked()
	{
		// Both handlers are removed here, and CloseOut runs only if the fanfare has finished.
		continueBtn.OnClicked -= ContinueButtonClicked;
		skipStatsFanfareBtn.OnClicked -= SkipStatsFanfareBtnClicked;
		
		if(isFanfareComplete)
		{
			CloseOut();
		}
	}
	
	void SkipStatsFanfareBtnClicked()
	{
		skipStatsFanfareBtn.gameObject.SetActive(false);
		
		wasSkipButtonPressed = true;
		// If the fanfare has already finished, the time scale is left as it is.
		if(!isFanfareComplete)
		{
			TimeManager.SetFastMenuTimeScale();
		}
	}
	
	void CloseOut()
	{
		GoToNextPage();
	
		if(Platforms.IsMobile)
		{
			// Uses realtimeSinceStartup, so the ad spacing does not depend on the sped-up time
			// scale.
			if(Time.realtimeSinceStartup - lastAdShowTime > adShowInterval)
			{
				Debug.Log("Show Playhaven thing when stats screen is closed");
				if(AdManager.Instance)
				{
					AdManager.Instance.StatsScreenClosed();
				}
				lastAdShowTime = Time.realtimeSinceStartup;
			}
		}
		
	}
	
	void OutingAnalytics(int rankPoints)
	{
		// Outing values are sent as strings keyed by readable event names.
		Dictionary<string,string> outingStats = new Dictionary<string, string>();
		
		outingStats.Add("Outing duration", GameStats.instance.OutingDuration.ToString());
		outingStats.Add("Level achieved", GameStats.instance.ProgressLevel.ToString());
		outingStats.Add("Rank points earned", rankPoints.ToString());
		outingStats.Add("Nuts earned", GameStats.instance.NutsTotal.ToString());
		outingStats.Add("Robots killed", GameStats.instance.RobotsKilled.ToString());
		
		LocalyticsManager.OutingCompleteEvent(outingStats);
	}
#endregion
}
