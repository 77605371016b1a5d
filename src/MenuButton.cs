using UnityEngine;

/// <summary>
/// A tappable menu button; a tap, or SimulateClick, raises both click events.
/// </summary>
public class MenuButton : MonoBehaviour
{
	public event System.Action OnClicked;
	public event System.Action<MenuButton> OnClickedMenuButton;
	
#region MonoBehaviour
	void OnMouseUpAsButton()
	{
		if(enabled)
		{
			SimulateClick();
		}
	}
#endregion
	
#region public
	public void SimulateClick()
	{
		if(OnClicked != null)
		{
			OnClicked();
		}
		if(OnClickedMenuButton != null)
		{
			OnClickedMenuButton(this);
		}
	}
#endregion
}
