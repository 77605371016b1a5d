using UnityEngine;

/// <summary>
/// Holds the level layout. Zones 1 to ZONE_COUNT take per-difficulty level counts from their own
/// arrays. Every later zone is a looping zone with numOfDifficultsInLoopingZones difficulties of
/// numOfLvlPerDifficultyInLoopingZones levels each.
/// </summary>
public class GeneralData : MonoBehaviour {
	
	public const int  ZONE_COUNT = 2;
	
	//EXP per rank per zone. Must be changed when adding new zones or new ranks
	public int[] rankPointsPerRank;
	public int[] lvlsPerDifficultyZone1;
	public int[] lvlsPerDifficultyZone2;
	public int numOfDifficultsInLoopingZones;
	public int startingDifficultyInLoopingZones;
	public int numOfLvlPerDifficultyInLoopingZones;
	public RewardObject[] dailyRewards;
	public EnemyKillsRewardsObject[] enemyKillsRewards = new EnemyKillsRewardsObject[ Enemy.NUM_OF_ENEMY_TYPES];
	
	//Returns the lvls per difficuly for the givin zone (1 or 2)
	public int[] GetLvlsPerDifficultyByWorld(int worldNum){
		// worldNum is 1-based; any value other than 1 or 2 returns null.
		if(worldNum == 1){
			return lvlsPerDifficultyZone1;
		} else if(worldNum == 2){
			return lvlsPerDifficultyZone2;
		}
		
		return null;
		
		
	}
	
	//Returns the total lvls per difficuly for the givin zone (e.g) if world 3 has 3 levels - it will return 3.
	//Used in the lvl tracker.
	public int GetTotalLvlsPerDifficultyByTotalZoneCount(int totalZoneCount){
		if(totalZoneCount == 1){
			return this.lvlsPerDifficultyZone1.Length;
		} else if (totalZoneCount == 2){
			return this.lvlsPerDifficultyZone2.Length;
		}
		return this.numOfLvlPerDifficultyInLoopingZones;
	}
	
	public int GetNumOfDifficultiesByTotalZone(int totalZone){
		if(totalZone > ZONE_COUNT){
			return this.numOfDifficultsInLoopingZones;
		} else {
			return this.GetLvlsPerDifficultyByWorld(totalZone).Length;
		}
	}
	
	//Returns how many lvls a spesific difficulty has in the given total zone count.
	//This is used by the level select screen to check how many lvls it needs to loop.
	public int GetLvlsPerDifficultyPerTotalZoneCount(int totalZoneCount, int difficulty){
		int total = 0;
		if(totalZoneCount <= ZONE_COUNT){
			int[] total_vals = GetLvlsPerDifficultyByWorld(totalZoneCount);
			// difficulty is 1-based; a difficulty past the end of the zone's array gives 0.
			if(difficulty-1 < total_vals.Length){
				total = total_vals[difficulty-1];
			}
		} else {
			total = this.numOfLvlPerDifficultyInLoopingZones;
		}
		return total;
	}
	
	//Coverts a lvl to a total progress value - e.g lvl 43 -> 13. This uses a progress bar for all levels so its like 
	//progressing from the forest to the castle to the mine.
	public int GetTotalDifficultyFromLvl(int lvl){
		int total = 0;
		int world = 1;
		int current_diff = 1;
		int[] lvls;
		
		lvls = GetLvlsPerDifficultyByWorld(world);
		
		while(lvl > lvls[total]){
			lvl -= lvls[total];
			current_diff++;
			total++;
			if(total >= lvls.Length){
				world++;
				
					
				if(world <= ZONE_COUNT){
					lvls = GetLvlsPerDifficultyByWorld(world);
					total = 0;
				} else {
					total = 0;
					lvls = new int[this.numOfDifficultsInLoopingZones];
					for(int i = 0; i < lvls.Length; ++i){
						lvls[i] = this.numOfLvlPerDifficultyInLoopingZones;
					}
				}
			}
		}
		
		return current_diff;
	}
	
	/// <summary>
	/// Same walk, but the difficulty restarts per zone and the result is the fraction through the
	/// current difficulty, (lvl-1)/count clamped to 0..1. E.g. 5 left of 10 gives 0.4.
	/// </summary>
	public float GetProgressToNextDifficulty(int lvl){
		int total = 0;
		int world = 1;
		int current_diff = 1;
		int[] lvls;
		
		lvls = GetLvlsPerDifficultyByWorld(world);
		
		while(lvl > lvls[total]){
			lvl -= lvls[total];
			current_diff ++;
			total++;
			if(total >= lvls.Length){
				world++;
				
					
				if(world <= ZONE_COUNT){
					lvls = GetLvlsPerDifficultyByWorld(world);
					total = 0;
					current_diff = 1;
				} else {
					total = 0;
					current_diff = this.startingDifficultyInLoopingZones;
					lvls = new int[this.numOfDifficultsInLoopingZones];
					for(int i = 0; i < lvls.Length; ++i){
						lvls[i] = this.numOfLvlPerDifficultyInLoopingZones;
					}
				}
			}
		}
		
		return Mathf.Clamp((float)(lvl-1)/lvls[total],0f,1f);
	}
	
	public int ConvertTotalDifficultyToZoneSpecificDifficulty(int totalDifficulty){
		int worldNum = 1;
		int[] lvls = GetLvlsPerDifficultyByWorld(worldNum);
		
		// Only Length is used here, so the looping-zone array is allocated just to carry
		// numOfDifficultsInLoopingZones.
		while(totalDifficulty > lvls.Length){
			totalDifficulty -= lvls.Length;
			worldNum ++;
			if(worldNum <= ZONE_COUNT){
				lvls = GetLvlsPerDifficultyByWorld(worldNum);
			} else {
				lvls = new int[this.numOfDifficultsInLoopingZones];
			}
			
		}
		if(worldNum>ZONE_COUNT){
			// Looping zones number difficulties from startingDifficultyInLoopingZones. E.g. start
			// 5: the first looping difficulty 1 becomes 5.
			totalDifficulty += this.startingDifficultyInLoopingZones-1;
		}
		
		return totalDifficulty;
	}
	
		public int GetTotalZoneNumFromTotalDifficulty(int totalDifficulty){
		int worldNum = 1;
		int[] lvls = GetLvlsPerDifficultyByWorld(worldNum);
		
		while(totalDifficulty > lvls.Length){
			totalDifficulty -= lvls.Length;
			worldNum ++;
			if(worldNum <= ZONE_COUNT){
				lvls = GetLvlsPerDifficultyByWorld(worldNum);
			} else {
				lvls = new int[this.numOfDifficultsInLoopingZones];
			}
			
		}

		
		return worldNum;
	}
	
	public int HighestDifficultyByZone(int totalZone){
		if(totalZone <= ZONE_COUNT){
			return this.GetLvlsPerDifficultyByWorld(totalZone).Length;
		} else {
			// E.g. start 5 with 3 difficulties spans 5 to 7.
			return this.startingDifficultyInLoopingZones + this.numOfDifficultsInLoopingZones -1; 
		}
	}
	
	public int LowestDifficultyByZone(int totalZone){
		if(totalZone <= ZONE_COUNT){
			return 1;
		} else {
			return this.startingDifficultyInLoopingZones;
		}
	}
	
	public EnemyKillsRewardsObject GetEnemyKillsRewardsObjectByEnemyType(Enemy.EnemyTypes enemyType){
		EnemyKillsRewardsObject enemyKillsObject = null;
		
		// The first entry with a matching type wins; null if none matches.
		foreach(EnemyKillsRewardsObject eko in this.enemyKillsRewards){
			if(eko.enemyType == enemyType){
				enemyKillsObject = eko;
				break;
			}
		}
		
		return enemyKillsObject;
	}
}
