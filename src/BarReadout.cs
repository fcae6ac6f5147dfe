/*
 * Packs three readings into an Image's colour. Red carries the visible bar count, green the fill
 * and blue the glow, each scaled against maxScaleValue. The values come from inspector fields or,
 * when tweak names are given, from ContextQuery lookups that are re-read on enable and every
 * LateUpdate. A rise or fall in glow between refreshes restarts the matching particle effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class BarReadout : MonoBehaviour 
{

	
	public ParticleSystem fillIncreasePFX;
	public ParticleSystem fillDecreasePFX;
	Image image;

	public bool wholeBarsOnly;
	public bool fractionalBlack;

	public float maxScaleValue = 100;

	public float visibleScaleValue = 50;
	public float fillValue = 25;
	public float glowValue = 1000000;

	public string visibleScaleTweak;
	public string fillTweak;
	public string glowTweak;
	ContextQuery visibleScale;
	ContextQuery fill;
	ContextQuery glow;
	float cachedGlowValue;
	bool firstUpdate;
	
	void Awake()
	{

	}

	void OnEnable()
	{
		firstUpdate = true;
		Refresh();
	}
	
	void Start()
	{
		
	}
	void LateUpdate()
	{
		Refresh();
	}

	void Refresh()
	{
		// Lookups are built once, on the first refresh, with image doubling as the marker, so
		// tweak names changed after that are ignored.
		if(image == null) 
		{
			image = GetComponent<Image>();
			if(visibleScaleTweak != "") visibleScale = new ContextQuery(visibleScaleTweak);
			if(fillTweak != "") fill = new ContextQuery(fillTweak);
			if(glowTweak != "") glow = new ContextQuery(glowTweak);
		}
		if(visibleScale != null) visibleScaleValue = visibleScale.AsFloat();
		if(fill != null) fillValue = fill.AsFloat();
		if(glow != null) glowValue = glow.AsFloat();


		// firstUpdate, set in OnEnable, keeps the particles from reacting to the jump away from
		// the stale cached value.
		if(!firstUpdate)
		{
			if(cachedGlowValue < glowValue) 
			{
				if(fillIncreasePFX)
				{
					fillIncreasePFX.Stop();
					fillIncreasePFX.Play();
				}
			}
			else if(cachedGlowValue > glowValue)
			{
				if(fillDecreasePFX)
				{
					fillDecreasePFX.Stop();
					fillDecreasePFX.Play();
				}
			}
		}
		firstUpdate = false;

		
		cachedGlowValue = glowValue;

		Color col = Color.white;
		// Example: visible 50 of 100 over 15 bars gives 7.5, truncated to 7, so red is 119/255;
		// fractionalBlack keeps 7.5 and gives 127.5/255.
		int barsAtInt = (int)(BarMaker.BarReadout_BarCount * visibleScaleValue/maxScaleValue);
		

		if(fractionalBlack)
		{
			col.r = BarMaker.BarReadout_BarCount * visibleScaleValue/maxScaleValue * 17 / 255f;
		}
		else
		{
			col.r = barsAtInt * 17 / 255f;
		}

		if(wholeBarsOnly)
		{
			int fillBarsAtInt = (int)(BarMaker.BarReadout_BarCount * fillValue/maxScaleValue);
			int glowBarsAtInt = (int)(BarMaker.BarReadout_BarCount * glowValue/maxScaleValue);
			col.g = fillBarsAtInt * 17 / 255f;
			col.b = glowBarsAtInt * 17 / 255f;
		}
		else
		{
			// Unquantised: a fill of 25 against a maximum of 100 sets green to 0.25.
			col.g = fillValue / maxScaleValue;
			col.b = glowValue / maxScaleValue;
		}

		image.color = col;

	}
}
