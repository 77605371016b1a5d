/*
 * Sets one axis of a transform's local position; the Vector3 struct has to be copied out, edited
 * and assigned back.
 */
using UnityEngine;

public static class TransformExtensions
{
	public static void SetLocalPositionX(this Transform transform, float x)
	{
		Vector3 pos = transform.localPosition;
		pos.x = x;
		transform.localPosition = pos;
	}
	
	public static void SetLocalPositionZ(this Transform transform, float z)
	{
		Vector3 pos = transform.localPosition;
		pos.z = z;
		transform.localPosition = pos;
	}
}
