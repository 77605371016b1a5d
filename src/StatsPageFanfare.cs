using UnityEngine;
using System.Collections;

/// <summary>
/// Shows the run on the stats page step by step: nuts and level against the records, the rank bar
/// through each rank-up, then each robot kill challenge bar in turn.
/// </summary>
public class StatsPageFanfare : MonoBehaviour
{
	const float PAUSE_TIME = 0.3f;
	const float RANK_BAR_FILL_TIME = 0.5f;
	
	public StatsPage statsPage;
	public GameObject challengeCongrats;
	public AudioClip robotBarComplete;
	public AudioClip robotBarAppear;
	public RobotStatsBar[] robotStatsBars;
	
#region public
	public IEnumerator RunFanfare(int currOutingTotalNuts, bool wasRecordOutingTotalNuts, int recordOutingTotalNuts, int currOutingLvl, bool wasRecordOutingLvl, int recordOutingLvl, 
		int currPlayerRank, float currPercentTowardsNextRank, int nextPlayerRank, float nextPercentTowardsNextRank, int maxRank, int rankPoints)
	{
		challengeCongrats.SetActive(false);
		ShowBest(false, false, statsPage.newBestNutsContainer, statsPage.prevBestNutsContainer, statsPage.bestNutsTotalTextMesh, recordOutingTotalNuts);
		ShowBest(false, false, statsPage.newBestLevelContainer, statsPage.prevBestLevelContainer, statsPage.bestLevelTotalTextMesh, recordOutingLvl);
		SetRank(currPlayerRank, currPercentTowardsNextRank, maxRank);
		foreach(RobotStatsBar robotStatsBar in robotStatsBars)
		{
			robotStatsBar.Init();
		}
		
		StartCoroutine(GeneralUtils.ScrollNumber(0, currOutingLvl, statsPage.levelTotalTextMesh, string.Empty));
		yield return StartCoroutine(GeneralUtils.ScrollNumber(0, currOutingTotalNuts, statsPage.nutTotalTextMesh, string.Empty));
		ShowBest(true, wasRecordOutingTotalNuts, statsPage.newBestNutsContainer, statsPage.prevBestNutsContainer, statsPage.bestNutsTotalTextMesh, recordOutingTotalNuts);
		ShowBest(true, wasRecordOutingLvl, statsPage.newBestLevelContainer, statsPage.prevBestLevelContainer, statsPage.bestLevelTotalTextMesh, recordOutingLvl);
		yield return new WaitForSeconds(PAUSE_TIME);
		
		// Each rank-up fills the bar, then the next rank starts from empty.
		for(int rank = currPlayerRank; rank < nextPlayerRank; rank++)
		{
			yield return StartCoroutine(FillRankBar(1));
			SetRank(rank + 1, 0, maxRank);
		}
		yield return StartCoroutine(FillRankBar(nextPercentTowardsNextRank));
		yield return new WaitForSeconds(PAUSE_TIME);
		
		foreach(RobotStatsBar robotStatsBar in robotStatsBars)
		{
			yield return StartCoroutine(robotStatsBar.RunFanfare());
		}
	}
#endregion
	
#region private
	// Shows the new-best container when the record was beaten, else the previous best beside it.
	void ShowBest(bool show, bool wasRecord, GameObject newBestContainer, GameObject prevBestContainer, tk2dTextMesh bestTextMesh, int prevRecord)
	{
		newBestContainer.SetActive(show && wasRecord);
		prevBestContainer.SetActive(show && !wasRecord);
		bestTextMesh.text = prevRecord.ToString();
		bestTextMesh.Commit();
	}
	
	// At the last rank there is no next rank to show.
	void SetRank(int rank, float percent, int maxRank)
	{
		string rankStr = LocalizationManager.GetText("General-Rank").ToUpper() + " ";
		statsPage.currRankTextMesh.text = rankStr + rank;
		statsPage.currRankTextMesh.Commit();
		statsPage.nextRankTextMesh.text = rank < maxRank ? rankStr + (rank + 1) : string.Empty;
		statsPage.nextRankTextMesh.Commit();
		SetRankBar(percent);
	}
	
	IEnumerator FillRankBar(float percent)
	{
		float startPercent = statsPage.rankBarHighlight.localScale.x;
		for(float elapsed = 0; elapsed < RANK_BAR_FILL_TIME; elapsed += Time.deltaTime)
		{
			SetRankBar(Mathf.Lerp(startPercent, percent, elapsed / RANK_BAR_FILL_TIME));
			yield return null;
		}
		SetRankBar(percent);
	}
	
	void SetRankBar(float percent)
	{
		Vector3 scale = statsPage.rankBarHighlight.localScale;
		scale.x = percent;
		statsPage.rankBarHighlight.localScale = scale;
	}
#endregion
}
