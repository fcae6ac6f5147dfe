/*
 * Character context whose Expression comes from a fixed field rather than from happiness, and
 * which shows no helmet.
 */
using System;
using UnityEngine;

[Serializable]
public class IncidentalCharacter : BaseCharacter
{
	public string expression;
	public override object Contextualise(string key)
	{
		switch (key)
		{
			case "Expression":
				{
					return expression;
				}
			case "ShowHelmet":
				{
					return false;
				}
		}
		return base.Contextualise(key);
	}
}
