/*
 * A weapon object whose only data is the isTwoHanded flag.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{
	public bool isTwoHanded;
}
