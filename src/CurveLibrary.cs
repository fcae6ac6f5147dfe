/*
 * A component holding a list of animation curves, each paired with a name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class CurveEntry {
	public string name;
	public AnimationCurve curve;
}
public class CurveLibrary : MonoBehaviour {
	public List<CurveEntry> entries;
}
