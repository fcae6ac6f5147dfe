/*
 * Animates decorative lines that slide horizontally across a canvas rect. Awake makes count copies
 * of the template and scatters them across the spawn range. Update moves each line by its own
 * speed and respawns it at its entry edge once it leaves the range. Spawn draws random size,
 * length, speed and colour values in 0..1, blends them by the link sliders and skews them toward
 * small or large, then applies them to scale, speed and colour.
 */
using UnityEngine;

[RequireComponent(typeof(Canvas))]
public class SpeedlinesEffect : MonoBehaviour
{
	[Header("Dimensions")]
	public Vector2 length;
	public Vector2 height;
	[Range(0.0f, 1.0f)] public float linkLengthAndHeight = 0.0f;
	[Range(0.0f, 1.0f)] public float favourSmallOrLarge = 0.5f;

	[Header("Spawn Padding")]
	public Vector2 padding;

	Vector2 spawnRangeX;
	Vector2 spawnRangeY;

	[Header("Motion")]
	public Vector2 speed;
	public bool bidirectional;
	[Range(0.0f, 1.0f)] public float linkSizeAndSpeed = 0.0f;

	[Header("Appearance")]
	public Gradient colours;
	[Range(0.0f, 1.0f)] public float linkSizeAndColour = 0.0f;
	[Range(0.0f, 1.0f)] public float linkSpeedAndColour = 0.0f;

	[Header("Template Sprite")]
	public GameObject template;

	[Header("Other Settings")]
	public int count;

	[Tooltip("If ticked, sizes will be set once on Awake.")]
	public bool linkSizeAndRenderOrder = false;

	RectTransform[] locators;
	UnityEngine.UI.Image[] images;
	float[] speeds;

	RectTransform rect;

	void Awake()
	{
		rect = (RectTransform)transform;
		CalcSpawnRanges();

		locators = new RectTransform[count];
		speeds = new float[count];
		images = new UnityEngine.UI.Image[count];

		for (int i = 0; i < count; ++i)
		{
			locators[i] = Instantiate(template, transform).GetComponent<RectTransform>();
			images[i] = locators[i].GetComponent<UnityEngine.UI.Image>();
			Spawn(i);

			Vector3 pos = locators[i].localPosition;
			// Spawn places each line at an edge, so randomizing x afterward keeps all lines from
			// starting on one side.
			pos.x = Random.Range(spawnRangeX.x, spawnRangeX.y);
			locators[i].localPosition = pos;
		}
	}

	void CalcSpawnRanges()
	{
		// The local edges follow the pivot: left is -width*pivot and right is width*(1-pivot),
		// each widened by padding; width 100, pivot 0.5 and padding 10 give -60 to 60.
		spawnRangeX.x = Mathf.LerpUnclamped(0.0f, -rect.rect.width, rect.pivot.x) - padding.x;
		spawnRangeX.y = Mathf.LerpUnclamped(rect.rect.width, 0.0f, rect.pivot.x) + padding.x;

		spawnRangeY.x = Mathf.LerpUnclamped(0.0f, -rect.rect.height, rect.pivot.y) - padding.y;
		spawnRangeY.y = Mathf.LerpUnclamped(rect.rect.height, 0.0f, rect.pivot.y) + padding.y;

	}

	void Spawn(int i)
	{
		float lineSize = Random.Range(0.0f, 1.0f);
		float lineLength = Random.Range(0.0f, 1.0f);
		float lineSpeed = Random.Range(0.0f, 1.0f);
		float lineColour = Random.Range(0.0f, 1.0f);

		if (linkSizeAndRenderOrder)
			lineSize = Mathf.InverseLerp(0.0f, count - 1, i);

		// Each link slider blends one random value toward another: 0 keeps it independent and 1
		// copies it; colour follows size first, then speed.
		lineLength = Mathf.Lerp(lineLength, lineSize, linkLengthAndHeight);
		lineSpeed = Mathf.Lerp(lineSpeed,   lineSize, linkSizeAndSpeed);

		lineColour = Mathf.Lerp(lineColour, lineSize, linkSizeAndColour);
		lineColour = Mathf.Lerp(lineColour, lineSpeed, linkSpeedAndColour);

		{
			// x² pulls values toward 0 and 1-(1-x)² pulls them toward 1; for x = 0.5 these give
			// 0.25 and 0.75, and a favourSmallOrLarge of 0.5 returns 0.5.
			float smallSkew = lineSize     *        lineSize;
			float bigSkew =   1.0f - (1.0f-lineSize) * (1.0f-lineSize);

			lineSize = Mathf.Lerp(smallSkew, bigSkew, favourSmallOrLarge);
		}
		{
			float smallSkew = lineLength * lineLength;
			float bigSkew = 1.0f - (1.0f - lineLength) * (1.0f - lineLength);

			lineLength = Mathf.Lerp(smallSkew, bigSkew, favourSmallOrLarge);
		}

		speeds[i] = lineSpeed.Lerp(speed);
		locators[i].localScale = new Vector3(lineSize.Lerp(length), lineLength.Lerp(height), 1.0f);

		if (bidirectional && Random.Range(0, 2) == 0)
			speeds[i] = -speeds[i];

		// A line enters on the side it moves away from: positive speed starts at the left edge,
		// otherwise at the right.
		if (speeds[i] > 0.0f)
			locators[i].localPosition = new Vector3(spawnRangeX.x, Random.Range(spawnRangeY.x, spawnRangeY.y), 0.0f);
		else
			locators[i].localPosition = new Vector3(spawnRangeX.y, Random.Range(spawnRangeY.x, spawnRangeY.y), 0.0f);

		images[i].color = colours.Evaluate(lineColour);
	}

	void Start()
	{

	}

	void Update()
	{
		// Recomputed every frame so that a resized rect moves the spawn and exit edges.
		CalcSpawnRanges();
		for (int i = 0; i < count; ++i)
		{
			Vector3 pos = locators[i].localPosition;
			pos.x += speeds[i] * Time.deltaTime;

			if (pos.x > spawnRangeX.y || pos.x < spawnRangeX.x)
				Spawn(i);
			else
				locators[i].localPosition = pos;
		}
	}
}
