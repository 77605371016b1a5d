using System;
using UnityEngine;

/// <summary>
/// Counts down the rental of a gear; when it runs out the rental ends and OnGearTimeExpired is raised.
/// </summary>
public class ActiveGearTimeRemaining : MonoBehaviour
{
	public tk2dTextMesh timeTextMesh;
	
	public event Action<InventoryItem> OnGearTimeExpired;
	
	string leadingText = string.Empty;
	InventoryItem activeGear;
	
#region MonoBehaviour
	void Update()
	{
		if(activeGear == null)
		{
			return;
		}
		
		// A rental ended elsewhere counts as run out here too.
		if(activeGear.CheckIfExpired() || activeGear.Quantity <= 0)
		{
			InventoryItem expiredGear = activeGear;
			SetActiveGear(null);
			if(OnGearTimeExpired != null)
			{
				OnGearTimeExpired(expiredGear);
			}
		}
		else
		{
			TimeSpan remaining = activeGear.RentalTimeRemaining;
			timeTextMesh.text = leadingText + (int)remaining.TotalHours + remaining.ToString(@"\:mm\:ss");
			timeTextMesh.Commit();
		}
	}
#endregion
	
#region public
	public void SetLeadingText(string text)
	{
		leadingText = text;
	}
	
	// Null hides the countdown.
	public void SetActiveGear(InventoryItem gear)
	{
		activeGear = gear;
		ShowIfActive();
		Update();
	}
	
	public void ShowIfActive()
	{
		timeTextMesh.gameObject.SetActive(activeGear != null);
	}
	
	public void HideIfActive()
	{
		timeTextMesh.gameObject.SetActive(false);
	}
#endregion
}
