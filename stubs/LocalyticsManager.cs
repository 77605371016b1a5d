// Stand-in for the analytics plug-in (not its code): it logs each event with its attributes.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class LocalyticsManager
{
	public static void OutingCompleteEvent(Dictionary<string, string> attributes)
	{
		Log("Outing Complete", attributes);
	}

	public static void OpenedStorePageEvent(Dictionary<string, string> attributes)
	{
		Log("Opened Store Page", attributes);
	}

	static void Log(string eventName, Dictionary<string, string> attributes)
	{
		Debug.Log("Analytics event " + eventName + ": " + string.Join(", ", attributes.Select(a => a.Key + " = " + a.Value)));
	}
}
