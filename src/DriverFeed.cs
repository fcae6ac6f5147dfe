/*
 * Drives a driver portrait by toggling the helmet and shoulder objects when their public flags
 * change. It also activates only the expression child whose name equals the driver context's
 * "Expression" value. Refresh runs on enable and every Update, and compares against cached values
 * so GameObjects are touched only on a change.
 */
using System.Collections.Generic;
using UnityEngine;

public class DriverFeed : MonoBehaviour {
	public GameObject helmet;
	public GameObject shoulders;
	public GameObject[] expressions;
	public List<GameObject> helmetHide;
	public bool showShoulders;
	public bool showHelmet;

	string cachedExpression;
	bool cachedShowShoulders;
	bool cachedShowHelmet;

	[SerializeReference]
	public BaseContext driver;

	void Awake() {
		cachedExpression = "";
		// The caches start from the scene's current state, so the first Refresh changes only what
		// differs; helmetHide objects are always the opposite of the helmet.
		cachedShowHelmet = helmet.activeSelf;
		cachedShowShoulders = shoulders.activeSelf;
		foreach (GameObject g in helmetHide)
			g.SetActive(!cachedShowHelmet);
	}

	void OnEnable() {
		Refresh();
	}

	void Start () {
	}
	
	void Update () {
		Refresh();
	}

	void Refresh() {
		if (showHelmet != cachedShowHelmet) {
			cachedShowHelmet = showHelmet;
			helmet.SetActive(showHelmet);
			foreach (GameObject g in helmetHide)
				g.SetActive(!showHelmet);
		}
		if (showShoulders != cachedShowShoulders) {
			cachedShowShoulders = showShoulders;
			shoulders.SetActive(showShoulders);
		}
		// A missing or non-string value leaves the last shown expression in place.
		string expression = driver["Expression"] as string;
		if (expression != null && cachedExpression != expression) {
			cachedExpression = expression;
			foreach (GameObject g in expressions) {
				g.SetActive(g.name == expression);
			}
		}
	}
}
