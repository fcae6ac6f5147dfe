using UnityEngine;

public class GrabReflectionTex : MonoBehaviour
{
    public Texture reflectionTex;
	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		// Reads the default reflection probe texture each frame for inspection.
		reflectionTex = ReflectionProbe.defaultTexture;
	}
}
