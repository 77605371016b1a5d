/// <summary>
/// The results of the run that just ended, filled by play and read by the stats page.
/// </summary>
public class GameStats
{
	public static GameStats instance;
	
	public int NutsTotal;
	public int ProgressLevel;
	public int[] EnemyKillCounts = new int[Enemy.NUM_OF_ENEMY_TYPES];
	public float OutingDuration;
	public int RobotsKilled;
	public bool StatsComplete;
}
