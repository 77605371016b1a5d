using UnityEngine;

/// <summary>
/// The player's currencies and rank, read from and written to SaveData. Rank runs from 1 to
/// TotalNumberOfRanks + 1; GeneralData.rankPointsPerRank[rank - 1] points lead to the next one.
/// </summary>
public class PlayerStats
{
	public static event System.Action OnTotalCurrencyChange;
	public static event System.Action OnRankProgressChange;
	
	static PlayerStats instance;
	public static PlayerStats Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new PlayerStats();
			}
			return instance;
		}
	}
	
	public int TotalNuts { get { return SaveData.GetTotalNuts(); } }
	public int TotalHardCurrency { get { return SaveData.GetTotalHardCurrency(); } }
	public int PlayerRank { get { return SaveData.GetPlayerRank(); } }
	public int RankPointTowardsNextRank { get { return SaveData.GetRankPointTowardsNextRank(); } }
	
	public int TotalNumberOfRanks
	{
		get { return RankPointsPerRank.Length; }
	}
	
	int[] RankPointsPerRank
	{
		get { return GlobalStorage.Instance.GeneralData.rankPointsPerRank; }
	}
	
#region public
	// Zero at the last rank.
	public int GetTotalRankPointRequiredForNextRank()
	{
		return PlayerRank <= TotalNumberOfRanks ? RankPointsPerRank[PlayerRank - 1] : 0;
	}
	
	public void IncTotalNuts(int amount, bool forceSaveToDisk)
	{
		SaveData.SetTotalNuts(TotalNuts + amount);
		Changed(OnTotalCurrencyChange, forceSaveToDisk);
	}
	
	public void IncTotalHardCurrency(int amount, bool forceSaveToDisk)
	{
		SaveData.SetTotalHardCurrency(TotalHardCurrency + amount);
		Changed(OnTotalCurrencyChange, forceSaveToDisk);
	}
	
	// Ranks up as many times as the points reach; at the last rank no points are kept.
	public void IncreaseRankPoints(int points, bool forceSaveToDisk)
	{
		int rank = PlayerRank;
		points += RankPointTowardsNextRank;
		while(rank <= TotalNumberOfRanks && points >= RankPointsPerRank[rank - 1])
		{
			points -= RankPointsPerRank[rank - 1];
			rank++;
		}
		SaveData.SetPlayerRank(rank);
		SaveData.SetRankPointTowardsNextRank(rank > TotalNumberOfRanks ? 0 : points);
		Changed(OnRankProgressChange, forceSaveToDisk);
	}
#endregion
	
#region private
	void Changed(System.Action changeEvent, bool forceSaveToDisk)
	{
		if(forceSaveToDisk)
		{
			SaveData.ForceSaveToDisk();
		}
		if(changeEvent != null)
		{
			changeEvent();
		}
	}
#endregion
}
