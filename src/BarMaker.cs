/*
 * Editor-time tool that, when generate is ticked in the Inspector, builds a texture of
 * BarReadout_BarCount bars side by side, assigns it to barMaterial and writes it as a PNG. Each
 * bar's colour comes from the gradient. Alpha separates interior from the one-pixel outline, and
 * blue encodes the bar index in the same 17/255 steps that BarReadout packs into its colour.
 */
using UnityEngine;
using System.IO;

[ExecuteInEditMode]
public class BarMaker : MonoBehaviour 
{
	public static int BarReadout_BarCount = 15;

	public int barWidth;
	public int barHeight;
	public int barSpacing;
	public Gradient barGradient;
	public int leftPad;
	public int rightPad;
	public int topPad;
	public int bottomPad;
	public Material barMaterial;
	public string filename;
	public bool generate;
	void OnValidate()
	{
		if(generate) 
		{
			generate = false;
			Generate();
		}
	}

	public static Texture2D barTexture;

	// layout is one row of pixels per bar
	void Generate()
	{
		// The texture is static, so once it is built, later requests return here without
		// rebuilding.
		if(barTexture != null) return;

		// Width example: barWidth 10, barSpacing 2 and no padding give (10+2)*15-2 = 178 pixels,
		// because the last bar has no trailing gap.
		barTexture = new Texture2D(leftPad + rightPad + (barWidth + barSpacing) * BarReadout_BarCount - barSpacing, topPad + bottomPad + barHeight);
		barTexture.wrapMode = TextureWrapMode.Repeat;
		
		int x;
		int y;

		for(x = 0; x < barTexture.width; x++)
		{
			for(y = 0; y < barTexture.height; y++)
			{
				barTexture.SetPixel(x, y, Color.clear);
			}
		}

		const float innerGlowSize = 16f;

		for(int b = 0; b < BarReadout_BarCount; b++)
		{
			Color col = barGradient.Evaluate(b / (float)(BarReadout_BarCount-1));

			for(x = 0; x < barWidth; x++)
			{
				for(y = 0; y < barHeight; y++)
				{
					if(x > 0 && x < barWidth-1 && y > 0 && y < barHeight-1) col.a = 1; //bar
					else 
						col.a = 0; //outline


					// Blue is b*17/255 plus a glow of up to 16/255 rising with y, so bar 14 spans
					// 238 to 254 and never reaches the next index step.
					col.b = ((float)(b*17) + innerGlowSize * Mathf.Clamp01((y-1)/(float)(barHeight-2)))/255f;


					barTexture.SetPixel(leftPad + x + b*(barWidth + barSpacing),  y + topPad, col);
				}
			}
		}

		barTexture.Apply();
		barMaterial.mainTexture = barTexture;
		File.WriteAllBytes(filename + ".png", barTexture.EncodeToPNG());
	}
}
