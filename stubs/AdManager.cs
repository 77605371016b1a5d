// Stand-in for the ads plug-in (not its code): it logs the ad it would show.
using UnityEngine;

public class AdManager : MonoBehaviour
{
	static AdManager instance;
	public static AdManager Instance
	{
		get
		{
			if (!instance) instance = new GameObject("_AdManager").AddComponent<AdManager>();
			return instance;
		}
	}

	public void StatsScreenClosed() { Debug.Log("Ad shown: stats screen closed"); }
}
