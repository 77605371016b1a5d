using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Localized strings, read from Resources/Localization/English: one "Group-Key=Text" a line, "\n" for a
/// line break. A missing key returns the key itself.
/// </summary>
public static class LocalizationManager
{
	static Dictionary<string, string> strings;
	
	public static string GetText(string key)
	{
		if(strings == null)
		{
			strings = new Dictionary<string, string>();
			foreach(string line in ((TextAsset)Resources.Load("Localization/English")).text.Split('\n'))
			{
				int split = line.IndexOf('=');
				if(split > 0)
				{
					strings[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim().Replace("\\n", "\n");
				}
			}
		}
		
		string text;
		return strings.TryGetValue(key, out text) ? text : key;
	}
	
	public static string GetText(string group, string key)
	{
		return GetText(BuildKey(group, key));
	}
	
	public static string BuildKey(string group, string key)
	{
		return group + "-" + key;
	}
}
