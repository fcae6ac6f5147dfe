/*
 * Keeps the HANDLING and TOP SPEED readouts under this object in step with the two wing settings
 * every frame. It also provides step handlers that nudge each wing. Both readouts use a 0 to 15
 * scale; handling rises and top speed falls as the total wing grows.
 */
using UnityEngine;

public class BodyShellAdjuster : MonoBehaviour 
{
	BarReadout handlingReadout;
	BarReadout topSpeedReadout;
	BodyshellSettings settings;
	void Start()
	{
		// get label
		handlingReadout = MyExtensions.FindInChildren(transform, "HANDLING").GetComponentInChildren<BarReadout>();
		topSpeedReadout = MyExtensions.FindInChildren(transform, "TOP SPEED").GetComponentInChildren<BarReadout>();

		handlingReadout.maxScaleValue = 15;
		topSpeedReadout.maxScaleValue = 15;

		Refresh();
	}

	void Update()
	{
		Refresh();
	}

	void Refresh()
	{
		var v = TWK.PreviewBodyShell;
		settings = UpgradeTree.inst.bodyshellSettings;

		// Total wing over 30, the sum of both 0 to 15 ranges; for example, front 6 and rear 9 give
		// 0.5, halfway along each range.
		float blend = (TWK.FrontWing + TWK.RearWing) / 30f;

		handlingReadout.visibleScaleValue = 15;

		float newHandling = Mathf.Lerp(settings.handlingRange.x, settings.handlingRange.y, blend);
		// The change is tested before fillValue is overwritten, so the comparison is against the
		// previous frame's handling.
		if(newHandling != handlingReadout.fillValue) BarSFX.play = true;
		handlingReadout.fillValue = newHandling;

		topSpeedReadout.visibleScaleValue = 15;
		topSpeedReadout.fillValue = Mathf.Lerp(settings.topSpeedRange.y, settings.topSpeedRange.x, blend);

		settings.UpdateAeroSummary();
	}


	public void UpdateFrontWingSlider(int value)
	{
		var previous = TWK.FrontWing;
		// The goal counter advances only when the clamp let the value change, so pressing at 0 or
		// 15 counts nothing.
		TWK.FrontWing = Mathf.Clamp(TWK.FrontWing + value, 0, 15);
		if(previous != TWK.FrontWing) CONT.Goals.IncCustomWing();
		UpgradeTree.inst.RefreshTweaks();
	}

	public void UpdateRearWingSlider(int value)
	{
		var previous = TWK.RearWing;
		TWK.RearWing = Mathf.Clamp(TWK.RearWing + value, 0, 15);
		if(previous != TWK.RearWing) CONT.Goals.IncCustomWing();
		UpgradeTree.inst.RefreshTweaks();
	}
}
