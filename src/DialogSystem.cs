using System.Collections;
using UnityEngine;

/// <summary>
/// The menu's one dialog: a box over a background that blocks taps on everything behind it. Both stay
/// hidden until a dialog is displayed.
/// </summary>
public class DialogSystem : MonoBehaviour
{
	public static DialogSystem Instance { get; private set; }
	
	public GameObject background;
	public DialogBox dialogBox;
	
#region MonoBehaviour
	void Awake()
	{
		Instance = this;
	}
#endregion
	
#region public
	public DialogBox DisplayDialog(string title, string text, string ok)
	{
		return DisplayDialog(title, text, ok, null);
	}
	
	// A null cancel shows OK alone.
	public DialogBox DisplayDialog(string title, string text, string ok, string cancel)
	{
		StopAllCoroutines();
		background.SetActive(true);
		dialogBox.Show(title, text, ok, cancel);
		return dialogBox;
	}
	
	// The OK button shows only after okDelay seconds.
	public DialogBox DisplayDialog(string title, string text, string ok, float okDelay)
	{
		DisplayDialog(title, text, ok);
		dialogBox.okBtn.gameObject.SetActive(false);
		StartCoroutine(ShowOkAfter(okDelay));
		return dialogBox;
	}
	
	public void EnableBackgroundOnly()
	{
		background.SetActive(true);
		dialogBox.gameObject.SetActive(false);
	}
	
	public void Close()
	{
		background.SetActive(false);
		dialogBox.gameObject.SetActive(false);
	}
#endregion
	
#region private
	IEnumerator ShowOkAfter(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		dialogBox.okBtn.gameObject.SetActive(true);
	}
#endregion
}
