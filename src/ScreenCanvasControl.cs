/*
 * Runs in edit mode too and, when its flag is set, pushes the slider into the parent
 * CanvasScaler's width/height match (0 matches width, 1 matches height).
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class ScreenCanvasControl : MonoBehaviour
{
	private void Awake()
	{
		// Passing true includes inactive parents in the search.
		this.canvasScaler = base.GetComponentInParent<CanvasScaler>(true);
	}

	private void Update()
	{
		if (this.canvasScaler && this.controlWidthHeightSlider)
		{
			this.canvasScaler.matchWidthOrHeight = this.widthHeightSlider;
		}
	}

	public bool controlWidthHeightSlider;

	[Range(0f, 1f)]
	public float widthHeightSlider = 0.5f;

	private CanvasScaler canvasScaler;
}
