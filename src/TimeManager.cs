using UnityEngine;

/// <summary>
/// The game's time scales.
/// </summary>
public static class TimeManager
{
	// How much faster time runs while the menu skips through an animation.
	const float FAST_MENU_TIME_SCALE = 4;
	
	public static void SetRegularTimeScale()
	{
		Time.timeScale = 1;
	}
	
	public static void SetFastMenuTimeScale()
	{
		Time.timeScale = FAST_MENU_TIME_SCALE;
	}
}
