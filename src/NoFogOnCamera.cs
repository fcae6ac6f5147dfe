using UnityEngine;

[RequireComponent(typeof(Camera))]
public class NoFogOnCamera : MonoBehaviour {
	public bool AllowFog;
	private bool FogOn;
	
	void OnPreRender(){ // if we're rendering shadow cameras, we need to fix a bug where fog goes crazy
		// RenderSettings.fog is global, so the setting is captured here and put back after this
		// camera renders.
		FogOn = RenderSettings.fog; // store fog setting for next time
		RenderSettings.fog = AllowFog;
	}
	
	void OnPostRender(){
		RenderSettings.fog = FogOn;
	}
}
