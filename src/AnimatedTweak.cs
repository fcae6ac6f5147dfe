/*
 * Each LateUpdate writes the value field that matches type into the tweak named tweakName,
 * creating that tweak if it is absent; Undefined writes nothing.
 */
using UnityEngine;

public class AnimatedTweak : MonoBehaviour
{
	public string tweakName;
	public Tweak tweak;
	public int intVal;
	public float floatVal;
	public string stringVal;
	public Type type;

	void LateUpdate()
	{
		switch(type)
		{
			case Type.Int: Tweaks.SetInt(tweakName, intVal); break;
			case Type.Float: Tweaks.SetFloat(tweakName, floatVal); break;
			case Type.String: Tweaks.SetString(tweakName, stringVal); break;
		}
	}

	public enum Type
	{
		Undefined,
		Int,
		Float,
		String
	}
}
