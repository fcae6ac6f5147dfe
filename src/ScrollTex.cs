/*
 * Scrolls a texture by giving the renderer's chosen material, or a UI Image's material, a
 * per-object copy. Each frame it sets the copy's main texture offset to time times speed, so
 * ScrollX 0.5 at four seconds gives an offset of 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollTex : MonoBehaviour
{
	public float ScrollX = 0.5f;
	public float ScrollY = 0.5f;

	public int materialIndex = 1;

	public Renderer renderer;

	public Image image;

	private Material matClone;

	private void Awake()
	{
		renderer = GetComponent<Renderer>();
		image = GetComponent<Image>();
		if ((bool)renderer)
		{
			Material[] materials = renderer.materials;
			matClone = new Material(materials[materialIndex]);
			materials[materialIndex] = matClone;
			renderer.materials = materials;
		}
		if ((bool)image)
		{
			matClone = new Material(image.material);
			image.material = matClone;
		}
	}

	private void Update()
	{
		float x = Time.time * ScrollX;
		float y = Time.time * ScrollY;
		matClone.mainTextureOffset = new Vector2(x, y);
	}
}
