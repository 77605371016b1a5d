/// <summary>
/// The kill challenge of one enemy type: kills needed for each kill rank and what each rank pays.
/// </summary>
[System.Serializable]
public class EnemyKillsRewardsObject
{
	public Enemy.EnemyTypes enemyType;
	public int[] killsPerRewardRank;
	public RewardObject[] rewardsPerRewardRank;
}
