/*
 * Puts the skin material matching the feed's 1-based skin number into one mesh renderer slot.
 * currentSkin starts at -1 so the first Refresh applies it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PlayerSkinFeed : Feed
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
		if (num != this.currentSkin)
		{
			this.currentSkin = num;
			Material[] materials = this.meshRend.materials;
			materials[this.skinMaterialIndex] = PlayerAttireTable.inst.skin[num - 1];
			this.meshRend.materials = materials;
		}
	}

	public MeshRenderer meshRend;

	private int currentSkin = -1;

	public int skinMaterialIndex = -1;
}
