using UnityEngine;

/// <summary>
/// One row of a ListController: holds its data object and takes on the list's selection.
/// </summary>
public class ListItemController : MonoBehaviour
{
	public MenuButton menuBtn;
	public ListController listController;
	
	object dataObj;
	bool isSelected;
	
	public object DataObj { get { return dataObj; } }
	public bool IsSelected { get { return isSelected; } }
	
#region MonoBehaviour
	void OnEnable()
	{
		menuBtn.OnClicked += ButtonClicked;
	}
	
	void OnDisable()
	{
		menuBtn.OnClicked -= ButtonClicked;
	}
#endregion
	
#region public
	public virtual void PopulateData(object dataObj)
	{
		this.dataObj = dataObj;
	}
	
	// Takes on the selection the list holds: selected while this row is the list's current one.
	public virtual void ToggleSelection()
	{
		isSelected = listController.CurrSelectedListItem == menuBtn;
	}
	
	public void ButtonClicked()
	{
		listController.SelectListItem(this);
	}
#endregion
}
