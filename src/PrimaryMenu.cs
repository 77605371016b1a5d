using UnityEngine;

/// <summary>
/// Root of the menu scene.
/// </summary>
public class PrimaryMenu : MonoBehaviour
{
	public RankCurrencyDisplay rankCurrencyDisplay;
	
#region MonoBehaviour
	void Start()
	{
		rankCurrencyDisplay.Init();
	}
#endregion
}
