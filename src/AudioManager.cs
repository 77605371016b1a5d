using UnityEngine;

/// <summary>
/// Plays the menu's sounds through one AudioSource, made on first use.
/// </summary>
public class AudioManager : MonoBehaviour
{
	static AudioManager instance;
	public static AudioManager Instance
	{
		get
		{
			if(!instance)
			{
				GameObject go = new GameObject("_AudioManager");
				go.AddComponent<AudioSource>();
				instance = go.AddComponent<AudioManager>();
			}
			return instance;
		}
	}
	
#region public
	public void Play(AudioClip clip)
	{
		GetComponent<AudioSource>().PlayOneShot(clip);
	}
#endregion
}
