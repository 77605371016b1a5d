using UnityEngine;

/// <summary>
/// A robot the player fights; its type keys the kill counts and the kill challenges.
/// </summary>
public class Enemy : MonoBehaviour
{
	public enum EnemyTypes { Walker, Hopper, Flyer, Tank }
	
	public const int NUM_OF_ENEMY_TYPES = 4;
}
