/*
 * Shows a 1-based attire number from the feed content by putting the matching PlayerAttireTable
 * clothing material into one slot of a mesh renderer. It can also publish the localized attire
 * name.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PlayerAttireFeed : Feed
{
	private void OnValidate()
	{
		if (this.meshRend == null)
		{
			this.meshRend = base.GetComponent<MeshRenderer>();
		}
	}

	public override void Refresh()
	{
		int num = this.content.AsInt();
		if (num != this.currentAttire)
		{
			this.currentAttire = num;
			// Renderer.materials returns a copy, so the edited array has to be assigned back to
			// take effect.
			Material[] materials = this.meshRend.materials;
			materials[this.clothingMaterialIndex] = PlayerAttireTable.inst.clothing[num - 1];
			this.meshRend.materials = materials;
			if (this.feedStrings)
			{
				TWK.ProfileAttireString = Locale.Get("[ATTIRE" + num.ToString() + "]", false);
			}
		}
	}

	public MeshRenderer meshRend;

	private int currentAttire = -1;

	public int clothingMaterialIndex = -1;

	public bool feedStrings;
}
