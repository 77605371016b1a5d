using System.Collections;
using UnityEngine;

public static class GeneralUtils
{
	// Launches before the rating prompt first shows.
	public static int numTimesUntilShowRating = 5;
	
	const float SCROLL_TIME = 0.5f;
	
	public static IEnumerator ScrollNumber(int fromValue, int toValue, tk2dTextMesh textMesh, string suffix)
	{
		return ScrollNumberByTime(fromValue, toValue, textMesh, suffix, SCROLL_TIME);
	}
	
	// Counts the text mesh from one value to the other over the given time, then shows the final value.
	public static IEnumerator ScrollNumberByTime(int fromValue, int toValue, tk2dTextMesh textMesh, string suffix, float time)
	{
		for(float elapsed = 0; elapsed < time; elapsed += Time.deltaTime)
		{
			textMesh.text = Mathf.RoundToInt(Mathf.Lerp(fromValue, toValue, elapsed / time)) + suffix;
			textMesh.Commit();
			yield return null;
		}
		textMesh.text = toValue + suffix;
		textMesh.Commit();
	}
}
