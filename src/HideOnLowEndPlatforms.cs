using UnityEngine;

/// <summary>
/// Attached this script to a mesh that you want to hide on low-end devices
/// </summary>
public class HideOnLowEndPlatforms : MonoBehaviour {
	public Renderer optionalSecondaryRenderer;
	
	public Material[] optionalMaterialReplacements;
	
	void Awake ()
	{
		if( Platforms.IsMobileSlow ) {
			// With replacements set, the mesh stays visible with those materials; otherwise it is
			// hidden. The secondary renderer is disabled in both cases.
			if( optionalMaterialReplacements.Length > 0 ) {
				renderer.sharedMaterials = optionalMaterialReplacements;
			} else {
				if(renderer) renderer.enabled = false;
			}
			
			if (optionalSecondaryRenderer) {
				optionalSecondaryRenderer.enabled = false;
			}
		}
	}
}
