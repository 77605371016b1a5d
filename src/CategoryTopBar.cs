using UnityEngine;

/// <summary>
/// The store's bar above an open category: its title and the back button.
/// </summary>
public class CategoryTopBar : MonoBehaviour
{
	public MenuButton backBtn;
	public tk2dTextMesh titleTextMesh;
	
	public void SetTitle(string title)
	{
		titleTextMesh.text = title;
		titleTextMesh.Commit();
	}
}
