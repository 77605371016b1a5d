/*
 * Empty MonoBehaviour whose Start and Update contain no code, so it currently has no effect.
 */
using UnityEngine;

public class StoreListToggleButtonsController : MonoBehaviour 
{
	// --------------------------------------------
	// 
	// --------------------------------------------
	private void Start() 
	{	
	}
	
	// --------------------------------------------
	// 
	// --------------------------------------------
	private void Update() 
	{
	}
}
