/*
 * Shows the player's hard and soft currency totals and their rank with a progress bar, all read
 * from PlayerStats. Init writes every value at once. While the component is enabled, PlayerStats
 * change events call UpdateCurrency, which scrolls each counter from its displayed value to the
 * new total, and UpdateRank, which rescales the bar and rewrites the rank label.
 */
using UnityEngine;

public class RankCurrencyDisplay : MonoBehaviour
{
	public tk2dTextMesh hardCurrencyCountTextMesh;
	public tk2dTextMesh softCurrencyCountTextMesh;
	public tk2dTextMesh rankTextMesh;
	public Transform progressBarTransform;
	public MenuButton openBankBtn;
	
	string rankStr;
	
#region MonoBehaviour
	void Awake()
	{
		// The localized label is cached once, so UpdateRank only has to join it with the rank
		// number.
		rankStr = LocalizationManager.GetText("General-Rank").ToUpper();
	}
#endregion
	
	
#region public
	public void Init()
	{
		ManualUpdateCurrency();	
		UpdateRank();
	}
#endregion

#region events
	void OnEnable()
	{
		PlayerStats.OnTotalCurrencyChange += UpdateCurrency;	
		PlayerStats.OnRankProgressChange += UpdateRank;
	}
	void OnDisable()
	{
		PlayerStats.OnTotalCurrencyChange -= UpdateCurrency;
		PlayerStats.OnRankProgressChange -= UpdateRank;
	}
#endregion

#region private
	void ManualUpdateCurrency()
	{
		// Stops any scroll coroutines started by UpdateCurrency, so a running scroll cannot
		// overwrite the totals written here.
		StopAllCoroutines();
		
		hardCurrencyCountTextMesh.text = PlayerStats.Instance.TotalHardCurrency.ToString();
		hardCurrencyCountTextMesh.Commit();
		 
		softCurrencyCountTextMesh.text = PlayerStats.Instance.TotalNuts.ToString();
		softCurrencyCountTextMesh.Commit();
	}
	
	void UpdateCurrency()
	{
		
		int newVal = 0;
		
		// The displayed text is parsed as the scroll's start value, so it must hold a plain
		// integer. An empty mesh gets the total written directly instead.
		if(hardCurrencyCountTextMesh.text != string.Empty)
		{
			newVal = int.Parse(hardCurrencyCountTextMesh.text);
			StartCoroutine(GeneralUtils.ScrollNumber(newVal, PlayerStats.Instance.TotalHardCurrency, hardCurrencyCountTextMesh, string.Empty));
		}
		else
		{
			hardCurrencyCountTextMesh.text = string.Empty + PlayerStats.Instance.TotalHardCurrency;
			hardCurrencyCountTextMesh.Commit();
		}
		
		if(softCurrencyCountTextMesh.text != string.Empty)
		{
			newVal = int.Parse(softCurrencyCountTextMesh.text);
			StartCoroutine(GeneralUtils.ScrollNumber(newVal, PlayerStats.Instance.TotalNuts, softCurrencyCountTextMesh, string.Empty));
		}
		else
		{
			softCurrencyCountTextMesh.text = string.Empty + PlayerStats.Instance.TotalNuts;
			softCurrencyCountTextMesh.Commit();
		}
		
	}

	void UpdateRank()
	{
		float totalRankPointRequired = PlayerStats.Instance.GetTotalRankPointRequiredForNextRank();
		if(totalRankPointRequired > 0)
		{
			// Example: 30 points toward a rank that needs 120 gives 0.25, so the bar shows a
			// quarter of its full x scale. A requirement of zero or less shows the bar full.
			float percentComplete = PlayerStats.Instance.RankPointTowardsNextRank / totalRankPointRequired;
			progressBarTransform.localScale = new Vector3(percentComplete,1,1);
		}
		else
		{
			progressBarTransform.localScale = new Vector3(1,1,1);
		}	
		
		rankTextMesh.text = rankStr + ": " + PlayerStats.Instance.PlayerRank;
		rankTextMesh.Commit();
	}	
#endregion
}
