using UnityEngine;

/// <summary>
/// What kind of device the game runs on, from its platform, cores and memory.
/// </summary>
public static class Platforms
{
	public static bool IsMobile
	{
		get { return Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android; }
	}
	
	// Single-core or under 1 GB of memory.
	public static bool IsMobileSlow
	{
		get { return IsMobile && (SystemInfo.processorCount < 2 || SystemInfo.systemMemorySize < 1024); }
	}
	
	public static bool IsiOSSuperFast
	{
		get { return Application.platform == RuntimePlatform.IPhonePlayer && SystemInfo.processorCount >= 2 && SystemInfo.systemMemorySize >= 2048; }
	}
	
	public static bool IsAndroidSuperFast
	{
		get { return Application.platform == RuntimePlatform.Android && SystemInfo.processorCount >= 4 && SystemInfo.systemMemorySize >= 2048; }
	}
}
