/*
 * Shows or hides its GameObject by one condition string made of a left side, a comparator and a
 * right side. Initialise tries the comparators in a fixed order, and the first one found in the
 * string sets check, key and values. Pump then runs check on every call and changes the active
 * state only when it differs.
 */
using System;
using UnityEngine;

public class SetGelDotVis : Doodad
{
	public override void Initialise()
	{
		// Order matters because the comparators are matched as substrings. For example, "a>=3"
		// also contains ">" and "=", so testing ">" first would split it into "a" and "=3". If
		// nothing matches, check stays null and Pump does nothing.
		if (this.ParseAlt("<notoneof>", new SetGelDotVis.EvalCondition(this.NotOneOf)))
		{
			return;
		}
		if (this.ParseAlt("<oneof>", new SetGelDotVis.EvalCondition(this.OneOf)))
		{
			return;
		}
		if (this.ParseAlt(">=<", new SetGelDotVis.EvalCondition(this.BetweenInc)))
		{
			return;
		}
		if (this.Parse(">=", new SetGelDotVis.EvalCondition(this.GreaterEqual)))
		{
			return;
		}
		if (this.Parse("!=", new SetGelDotVis.EvalCondition(this.NotEqual)))
		{
			return;
		}
		if (this.Parse("<=", new SetGelDotVis.EvalCondition(this.LessEqual)))
		{
			return;
		}
		if (this.Parse(">", new SetGelDotVis.EvalCondition(this.Greater)))
		{
			return;
		}
		if (this.Parse("=", new SetGelDotVis.EvalCondition(this.Equal)))
		{
			return;
		}
		this.Parse("<", new SetGelDotVis.EvalCondition(this.Less));
	}

	public override void Pump()
	{
		if (this.check == null)
		{
			return;
		}
		if (this.debugStop)
		{
			Debug.Log("Stopping...", this);
		}
		bool flag = this.check();
		if (base.gameObject.activeSelf != flag)
		{
			base.gameObject.SetActive(flag);
		}
	}

	/// <summary>
	/// Splits at the first occurrence of the comparator. The text before it becomes key and the
	/// text after it becomes the single value, both passed through Subtext.
	/// </summary>
	private bool Parse(string comparator, SetGelDotVis.EvalCondition ec)
	{
		int num = this.condition.IndexOf(comparator);
		if (num < 0 || num > this.condition.Length)
		{
			return false;
		}
		this.check = ec;
		this.key = new ContextQuery(this.Subtext(this.condition.Substring(0, num)));
		this.values = new ContextQuery[]
		{
			new ContextQuery(this.Subtext(this.condition.Substring(num + comparator.Length)))
		};
		return true;
	}

	/// <summary>
	/// Splits the right side on commas. For example, "x&gt;=&lt;1,5" gives key "x" and values "1"
	/// and "5".
	/// </summary>
	private bool ParseAlt(string comparator, SetGelDotVis.EvalCondition ec)
	{
		int num = this.condition.IndexOf(comparator);
		if (num < 0 || num > this.condition.Length)
		{
			return false;
		}
		this.check = ec;
		this.key = new ContextQuery(this.Subtext(this.condition.Substring(0, num)));
		string[] array = this.condition.Substring(num + comparator.Length).Split(',', StringSplitOptions.None);
		this.values = new ContextQuery[array.Length];
		for (int i = 0; i < array.Length; i++)
		{
			this.values[i] = new ContextQuery(this.Subtext(array[i]));
		}
		return true;
	}

	/// <summary>
	/// The ordering checks convert the value with AsFloat, while the equality and membership checks
	/// use AsString.
	/// </summary>
	private bool Less()
	{
		return this.key.Compare(this.values[0].AsFloat()) < 0;
	}

	private bool LessEqual()
	{
		return this.key.Compare(this.values[0].AsFloat()) <= 0;
	}

	private bool Equal()
	{
		return this.key.Compare(this.values[0].AsString()) == 0;
	}

	private bool OneOf()
	{
		for (int i = 0; i < this.values.Length; i++)
		{
			if (this.key.Compare(this.values[i].AsString()) == 0)
			{
				return true;
			}
		}
		return false;
	}

	private bool NotOneOf()
	{
		for (int i = 0; i < this.values.Length; i++)
		{
			if (this.key.Compare(this.values[i].AsString()) == 0)
			{
				return false;
			}
		}
		return true;
	}

	private bool NotEqual()
	{
		return this.key.Compare(this.values[0].AsString()) != 0;
	}

	private bool GreaterEqual()
	{
		return this.key.Compare(this.values[0].AsFloat()) >= 0;
	}

	private bool Greater()
	{
		return this.key.Compare(this.values[0].AsFloat()) > 0;
	}

	/// <summary>
	/// Inclusive at both ends, using the first two values only.
	/// </summary>
	private bool BetweenInc()
	{
		return this.key.Compare(this.values[0].AsFloat()) >= 0 && this.key.Compare(this.values[1].AsFloat()) <= 0;
	}

	public string condition;

	private SetGelDotVis.EvalCondition check;

	private ContextQuery key;

	private ContextQuery[] values;

	private delegate bool EvalCondition();
}
