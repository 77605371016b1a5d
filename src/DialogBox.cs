using UnityEngine;

/// <summary>
/// The box of the dialog: title, text, OK and an optional Cancel. A selection closes the dialog, then
/// raises OnSelection (true for OK), so a handler may display the next dialog in the same box.
/// </summary>
public class DialogBox : MonoBehaviour
{
	public event System.Action<bool> OnSelection;
	
	public tk2dTextMesh titleTextMesh;
	public tk2dTextMesh descriptionTextMesh;
	public MenuButton okBtn;
	public tk2dTextMesh okTextMesh;
	public MenuButton cancelBtn;
	public tk2dTextMesh cancelTextMesh;
	
#region MonoBehaviour
	void Awake()
	{
		okBtn.OnClicked += () => Select(true);
		cancelBtn.OnClicked += () => Select(false);
	}
#endregion
	
#region public
	public void Show(string title, string text, string ok, string cancel)
	{
		SetText(titleTextMesh, title);
		SetText(descriptionTextMesh, text);
		SetText(okTextMesh, ok);
		SetText(cancelTextMesh, cancel ?? string.Empty);
		okBtn.gameObject.SetActive(true);
		cancelBtn.gameObject.SetActive(cancel != null);
		gameObject.SetActive(true);
	}
#endregion
	
#region private
	void Select(bool ok)
	{
		DialogSystem.Instance.Close();
		if(OnSelection != null)
		{
			OnSelection(ok);
		}
	}
	
	void SetText(tk2dTextMesh textMesh, string text)
	{
		textMesh.text = text;
		textMesh.Commit();
	}
#endregion
}
