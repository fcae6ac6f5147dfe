using UnityEngine;

/// <summary>
/// A car's scrape sound. A contact starts the loop, each physics step of sliding contact sets its
/// level (full at fullScrapeSpeed), and once contact ends it fades out and stops.
/// </summary>
public class CarNoises : MonoBehaviour
{
	public string scrapeNoise = "Scrape";
	public float fullScrapeSpeed = 10f;

	NoiseHandle scrape;
	float scrapeLevel;
	float scrapeVolume;
	bool contact;

	void Start()
	{
		scrape = NoiseHandle.Obtain(gameObject, scrapeNoise).Track(transform).Volume(0f);
	}

	public void StartScrape()
	{
		contact = true;
		if (!scrape.Playing())
		{
			scrape.Play();
		}
	}

	public void ContinueScrape(float slide)
	{
		scrapeLevel = Mathf.Max(scrapeLevel, slide / fullScrapeSpeed);
		StartScrape();
	}

	void FixedUpdate()
	{
		// Contacts report after this step's FixedUpdate, so each step eases toward the level of the
		// step before and then clears it.
		scrapeVolume = Mathf.Lerp(scrapeVolume, scrapeLevel, 0.3f);
		scrape.Volume(scrapeVolume);
		if (!contact && scrapeVolume < 0.01f && scrape.Playing())
		{
			scrape.Stop();
		}
		scrapeLevel = 0f;
		contact = false;
	}
}
