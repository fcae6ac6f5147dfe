using UnityEngine;

public class AppearanceFeed : Feed
{
	// the instantiated version of the appearance will have the layer changed as configured by this component


	public bool applyLayer;
	public bool showShoulders;
	public bool showHelmet;
	GameObject cache;

	public override void Refresh()
	{
		if(content.boxedContext.unboxed == null) return;
		var appearance = content["Appearance"] as GameObject;
		
		// Missing appearance clears the children and the cache, so a later appearance is rebuilt
		// from scratch.
		if(appearance == null) // destroy all children
		{
			cache = null;
			foreach(Transform t in transform)
			{
				// Destroy is deferred to the end of the frame, so the old children are still
				// present while the new instance is created.
				Object.Destroy(t.gameObject);
			}
			return;
		}
		
		if(appearance != cache)
		{
			foreach(Transform t in transform)
			{
				Object.Destroy(t.gameObject);
			}

			
			cache = appearance;
			var inst = BaseCharacter.InstantiateAppearance(content.boxedContext.unboxed, showHelmet, showShoulders, transform);
			if(applyLayer) inst.SetLayerRecursively(gameObject.layer);
			inst.SetActive(true);

		}
	}
}
