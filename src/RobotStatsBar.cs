/*
 * Animates one enemy type's kill-challenge bar on the stats page. The kills from this outing are
 * added to the saved progress. Each reward rank that gets completed fills the bar, shows a
 * congrats popup, flies a reward splat to the HUD hard currency and grants the reward. Then the
 * leftover kills are animated and the new progress is saved. Init must run before RunFanfare: it
 * captures the bar's resting position, slides the bar off to the side, loads the saved kill count
 * and rank, and looks up the thresholds and rewards for each rank. CompleteBar marks a type that
 * has no ranks left.
 */
using UnityEngine;
using System.Collections;

public class RobotStatsBar : MonoBehaviour
{
	public Enemy.EnemyTypes enemyType;
	public Transform bar;
	public tk2dTextMesh rewardTextMesh;
	public tk2dTextMesh ratioTextMesh;
	public GameObject rewardSplat;
	public Transform playersHardCurrencyInHUD;
	public StatsPageFanfare statsPageFanfare;
	
	Vector3 barStartingPos;
	/// <summary>
	/// Kill threshold of the current rank. It is set to 0 once every rank is done.
	/// </summary>
	int numOfKillsToCompleteRank;
	int totalEnemyKillsAtCurrentKillRank;
	/// <summary>
	/// Count the ratio text scrolls from on the next fill. It is reset to 0 after each completed
	/// rank.
	/// </summary>
	int previousEnemyKillsAtCurrentKillRank;
	EnemyKillsRewardsObject enemyInfoObj;
	int enemyKillRank;
	Vector3 originalRewardSplatPos;
	
#region public
	public void Init()
	{
		rewardSplat.gameObject.SetActive(true);
		
		originalRewardSplatPos = rewardSplat.transform.position;
		barStartingPos = transform.localPosition;
		Vector3 tempPos = barStartingPos;
		// Moves the bar to x = 3 so RunFanfare can tween it back to barStartingPos.
		tempPos.x = 3;
		transform.localPosition = tempPos;
		
		totalEnemyKillsAtCurrentKillRank = SaveData.GetTotalEnemyKillsAtCurrentKillRank(enemyType);
		previousEnemyKillsAtCurrentKillRank = totalEnemyKillsAtCurrentKillRank; //store this to animate to new total
		enemyKillRank = SaveData.GetEnemyKillRank(enemyType);
		
		enemyInfoObj = GlobalStorage.Instance.GeneralData.GetEnemyKillsRewardsObjectByEnemyType(enemyType);
		numOfKillsToCompleteRank = 0;
		// A kill rank at or past the length of the thresholds array means every reward rank has
		// already been earned.
		if(enemyKillRank < enemyInfoObj.killsPerRewardRank.Length)
		{
			numOfKillsToCompleteRank = enemyInfoObj.killsPerRewardRank[enemyKillRank];
			// Example: 7 saved kills against a threshold of 20 sets the bar to 0.35 and the text
			// to "7/20".
			ManualSetInfo((float)totalEnemyKillsAtCurrentKillRank / numOfKillsToCompleteRank, totalEnemyKillsAtCurrentKillRank + "/" + numOfKillsToCompleteRank, string.Empty + enemyInfoObj.rewardsPerRewardRank[enemyKillRank].value);
		}
		else
		{
			CompleteBar();
		}
	}
	
	public IEnumerator RunFanfare()
	{
		Go.to(transform,0.1f, new TweenConfig().localPosition(barStartingPos, false).setEaseType(EaseType.BackInOut));
		
		yield return new WaitForSeconds(0.1f);
		
		
		// Outing kills are indexed by the enemy type's integer value.
		totalEnemyKillsAtCurrentKillRank += GameStats.instance.EnemyKillCounts[(int)enemyType];
		if(enemyKillRank < enemyInfoObj.killsPerRewardRank.Length)
		{
			numOfKillsToCompleteRank = enemyInfoObj.killsPerRewardRank[enemyKillRank];
			// Runs once per completed rank. Example: 18 saved kills plus 25 this outing, with
			// thresholds of 20 and then 30, gives 43. That completes rank one and leaves 23, which
			// is under 30, so the loop ends and the remainder animates to 23/30.
			while(totalEnemyKillsAtCurrentKillRank >= numOfKillsToCompleteRank)
			{
				totalEnemyKillsAtCurrentKillRank -= numOfKillsToCompleteRank;
				// The kills have already been reduced at this point, so the full threshold shown
				// as the scroll target depends on passing percent 1.
				yield return StartCoroutine(SetPercentComplete(1));
				previousEnemyKillsAtCurrentKillRank = 0; //set to 0 because the next bar starting at 0
				
				//here's where we put the challenge complete stuff
				statsPageFanfare.challengeCongrats.SetActive(true);
				Vector3 newPos = transform.localPosition;
				newPos.z -= 0.5f;//make it appear above the status bar
				statsPageFanfare.challengeCongrats.transform.localPosition = newPos;
				statsPageFanfare.challengeCongrats.transform.localScale = Vector3.zero;
				AudioManager.Instance.Play(statsPageFanfare.robotBarComplete);
				Go.to(statsPageFanfare.challengeCongrats.transform, 0.3f, new TweenConfig().scale(1, false).setEaseType(EaseType.QuadOut));
				yield return new WaitForSeconds(1);
				Go.to(statsPageFanfare.challengeCongrats.transform, 0.1f, new TweenConfig().scale(0, false).setEaseType(EaseType.QuadIn));
				
				//pop out the reward
				Go.to(rewardSplat.transform, 0.3f, new TweenConfig().scale(1.5f, false).setEaseType(EaseType.QuadOut));
				yield return new WaitForSeconds(0.3f);
				Go.to(rewardSplat.transform, 0.3f, new TweenConfig().scale(0.2f, false).setEaseType(EaseType.BackIn));
				Vector3 hardCurrencyHudPosition = playersHardCurrencyInHUD.position;
				hardCurrencyHudPosition.z -=0.2f; //make it appear above the hard currency
				Go.to(rewardSplat.transform, 0.3f, new TweenConfig().position(hardCurrencyHudPosition, false).setEaseType(EaseType.QuadIn));
				yield return new WaitForSeconds(0.35f);
				statsPageFanfare.challengeCongrats.gameObject.SetActive(false);
				rewardSplat.transform.position = originalRewardSplatPos;
				rewardSplat.transform.localScale = Vector3.one;
				
				// Grants the reward of the rank just completed, before the rank index moves on.
				PlayerStats.Instance.IncTotalHardCurrency((int)(enemyInfoObj.rewardsPerRewardRank[enemyKillRank].value), false);
				
				enemyKillRank ++;
				if(enemyKillRank < enemyInfoObj.killsPerRewardRank.Length)
				{
					numOfKillsToCompleteRank = enemyInfoObj.killsPerRewardRank[enemyKillRank];
				}
				else
				{
					// No rank is left. The loop exits and CompleteBar runs below.
					numOfKillsToCompleteRank = 0;
					break;
				}
				
				// Empties the bar and both texts so the next rank fills from zero.
				ManualSetInfo(0, string.Empty, string.Empty);
				
			}
			
			//animate the remainder bar
			if(enemyKillRank < enemyInfoObj.killsPerRewardRank.Length)
			{
				yield return StartCoroutine(SetPercentComplete((float)totalEnemyKillsAtCurrentKillRank/numOfKillsToCompleteRank));
				AudioManager.Instance.Play(statsPageFanfare.robotBarAppear);
			}
			else
			{
				CompleteBar();
			}
		}
		else
		{
			CompleteBar();
		}
		
		//save to disk
		SaveData.SetEnemyKillRank(enemyType, enemyKillRank);
		SaveData.SetTotalEnemyKillsAtCurrentKillRank(enemyType, totalEnemyKillsAtCurrentKillRank);
		
		yield return new WaitForSeconds(0.1f);
	}
	
	void CompleteBar()
	{
		ManualSetInfo(1, LocalizationManager.GetText("General-CompleteMessage").ToUpper(), string.Empty);
		rewardSplat.gameObject.SetActive(false);
	}
	
	public void ManualSetInfo(float percent, string ratioText, string rewardText)
	{
		bar.localScale = new Vector3(percent, bar.localScale.y,bar.localScale.z);
		ratioTextMesh.text = ratioText;
		ratioTextMesh.Commit();
		rewardTextMesh.text = rewardText;
		rewardTextMesh.Commit();
	}
#endregion


#region private
	IEnumerator SetPercentComplete(float percent)
	{
		int destValue = totalEnemyKillsAtCurrentKillRank;
		// The scroll target never goes above the current threshold.
		if(destValue > numOfKillsToCompleteRank)
		{
			destValue = numOfKillsToCompleteRank;
		}
		else if(percent >= 1)
		{
			destValue = numOfKillsToCompleteRank;
		}
		if(previousEnemyKillsAtCurrentKillRank != destValue)
		{
			// The ratio text scrolls over the bar-appear sound's length minus 0.4 seconds. The
			// scroll is not awaited, so it runs alongside the bar fill below.
			StartCoroutine(GeneralUtils.ScrollNumberByTime(previousEnemyKillsAtCurrentKillRank, destValue, ratioTextMesh, "/" + numOfKillsToCompleteRank, statsPageFanfare.robotBarAppear.length-0.4f));
			rewardTextMesh.text = string.Empty + enemyInfoObj.rewardsPerRewardRank[enemyKillRank].value;
			rewardTextMesh.Commit();
		}
		else
		{
			ManualSetInfo(percent, destValue + "/" + numOfKillsToCompleteRank, string.Empty + enemyInfoObj.rewardsPerRewardRank[enemyKillRank].value);
		}
		
		// Lerps the bar's x scale toward percent at a rate of 12 per second. It stops once within
		// 0.01 of the target, because Lerp only approaches the target. If the bar is already at or
		// past percent, nothing animates.
		while(bar.localScale.x < percent)
		{
			if(bar.localScale.x >= percent - 0.01f)
			{
				yield break;
			}
			Vector3 newScale = new Vector3(percent, 1,1);
			bar.localScale = Vector3.Lerp(bar.localScale, newScale, 12 * Time.deltaTime);
			yield return null;
		}
	}
#endregion

}
