using UnityEngine;

/// <summary>
/// A page of the menu, shown by activating its object; it leads on to the page the scene names as next.
/// </summary>
public class MenuPage : MonoBehaviour
{
	public MenuPage nextPage;
	
#region public
	// Returns the time the opening takes.
	public virtual float OpenPage()
	{
		gameObject.SetActive(true);
		return 0;
	}
	
	public void GoToNextPage()
	{
		gameObject.SetActive(false);
		if(nextPage)
		{
			nextPage.OpenPage();
		}
	}
#endregion
}
