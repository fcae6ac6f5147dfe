// Stand-in for TMPro.TMP_SpriteAsset and TMP_Settings: the sprite sheet asset that text draws icons from, and the default one.
using UnityEngine;

namespace TMPro
{
	public class TMP_SpriteAsset : Object
	{
	}

	public class TMP_Settings
	{
		public static TMP_SpriteAsset defaultSpriteAsset { get; set; }
	}
}
