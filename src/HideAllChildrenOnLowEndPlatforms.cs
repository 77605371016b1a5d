/*
 * On slow mobile platforms, Awake deactivates every direct child of this object.
 */
using UnityEngine;

public class HideAllChildrenOnLowEndPlatforms : MonoBehaviour {
	void Awake() {
		if( Platforms.IsMobileSlow ) {
			foreach(Transform child in transform) {
				child.gameObject.SetActive(false);
			}
		}
	}
}
