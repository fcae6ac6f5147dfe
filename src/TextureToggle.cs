/*
 * Shows one of several textures on this mesh, with the index kept in a named tweak; Cycle advances
 * to the next, wrapping to the first, and saves it.
 */
using UnityEngine;

public class TextureToggle: MonoBehaviour {
	
	public string tweakName;
	public Texture[] textures;

	private int activeTex;

	// Use this for initialization
	void Start () {
		activeTex = Tweaks.AsInt(tweakName, 0) % textures.Length;
		GetComponent<MeshRenderer>().material.mainTexture = textures[activeTex];
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void Cycle(int playerNumber) {
		activeTex = (activeTex + 1) % textures.Length;
		Tweaks.SetInt(tweakName, activeTex);
		GetComponent<MeshRenderer>().material.mainTexture = textures[activeTex];
	}
}
