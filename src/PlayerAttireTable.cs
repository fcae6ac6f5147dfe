/*
 * Holds the shared clothing, skin and hair material lists, reached through the static inst set in
 * Awake, and paints two driver suit colours into a clothing texture.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerAttireTable : MonoBehaviour
{
	private void Awake()
	{
		PlayerAttireTable.inst = this;
	}

	public void SetDriverClothingColours(Color a, Color b, Texture2D overrideTexture = null)
	{
		if (overrideTexture == null)
		{
			overrideTexture = this.driverClothingTexture;
		}
		// Colour a fills the 4x4 block at x 0–3, y 12–15, and colour b fills x 4–7; Apply uploads
		// the change.
		for (int i = 0; i < 4; i++)
		{
			for (int j = 0; j < 4; j++)
			{
				overrideTexture.SetPixel(i, j + 12, a);
				overrideTexture.SetPixel(i + 4, j + 12, b);
			}
		}
		overrideTexture.Apply();
	}

	public static PlayerAttireTable inst;

	public List<Material> clothing;

	public List<Material> skin;

	public List<Material> hairMat;

	public Texture2D driverClothingTexture;
}
