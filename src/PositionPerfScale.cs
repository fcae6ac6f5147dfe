/*
 * Serializable wrapper around an int array, so the array can be stored as one field.
 */
using System;

using Rewired;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

using Steamworks;




[Serializable]
public class PositionPerfScale {
	public int[] values;
}
