using UnityEngine;

public class HideAllChildrenOnLowEndPlatforms : MonoBehaviour {
	void Awake() {
	}
}
