using UnityEngine;

/// <summary>
/// The menu's sound clips, set in the scene.
/// </summary>
public class MenuSounds : MonoBehaviour
{
	public static MenuSounds Instance { get; private set; }
	
	public AudioClip equipItem;
	public AudioClip purchasedItem;
	
	void Awake()
	{
		Instance = this;
	}
}
