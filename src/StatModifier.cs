/*
 * Serializable pair: a stat name and an integer amount for it.
 */
using System;

[Serializable]
public class StatModifier
{
	public string stat;

	public int amount;
}
