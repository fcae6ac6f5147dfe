/*
 * Like SetGelDotVis, but shows the object only when every string in conditions holds. Initialise
 * parses each string into its own EvalLine, using the same comparator order and substring
 * matching. Pump checks the lines in turn and stops at the first false one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SetGelDotVis_MultiAnd : Doodad
{
	public override void Initialise()
	{
		// Clearing first keeps a repeated Initialise from adding duplicate lines.
		this.evalLines.Clear();
		if(conditions == null)
        {
			return;
        }
		for (int i = 0; i < this.conditions.Length; i++)
		{
			SetGelDotVis_MultiAnd.EvalLine evalLine = new SetGelDotVis_MultiAnd.EvalLine();
			// The && chain stops at the first comparator that parses, and Parse or ParseAlt adds
			// that line to evalLines itself. A string matching no comparator adds nothing, so it
			// is ignored rather than counted as false.
			if (!this.ParseAlt("<notoneof>", new SetGelDotVis_MultiAnd.EvalCondition(evalLine.NotOneOf), evalLine, this.conditions[i]) && !this.ParseAlt("<oneof>", new SetGelDotVis_MultiAnd.EvalCondition(evalLine.OneOf), evalLine, this.conditions[i]) && !this.ParseAlt(">=<", new SetGelDotVis_MultiAnd.EvalCondition(evalLine.BetweenInc), evalLine, this.conditions[i]) && !this.Parse(">=", new SetGelDotVis_MultiAnd.EvalCondition(evalLine.GreaterEqual), evalLine, this.conditions[i]) && !this.Parse("!=", new SetGelDotVis_MultiAnd.EvalCondition(evalLine.NotEqual), evalLine, this.conditions[i]) && !this.Parse("<=", new SetGelDotVis_MultiAnd.EvalCondition(evalLine.LessEqual), evalLine, this.conditions[i]) && !this.Parse(">", new SetGelDotVis_MultiAnd.EvalCondition(evalLine.Greater), evalLine, this.conditions[i]) && !this.Parse("=", new SetGelDotVis_MultiAnd.EvalCondition(evalLine.Equal), evalLine, this.conditions[i]))
			{
				this.Parse("<", new SetGelDotVis_MultiAnd.EvalCondition(evalLine.Less), evalLine, this.conditions[i]);
			}
		}
	}

	public override void Pump()
	{
		// With no parsed conditions, the active state is left as it is.
		if(evalLines.Count == 0)
        {
			return;
        }
		if (this.debugStop)
		{
			Debug.Log("Stopping...", this);
		}
		bool active = true;
		for (int i = 0; i < evalLines.Count; i++)
		{
			if (!evalLines[i].check())
			{
				active = false;
				break;
			}
		}
		// Unlike SetGelDotVis, SetActive is called on every Pump even when the state has not
		// changed.
		base.gameObject.SetActive(active);
	}

    private bool Parse(string comparator, SetGelDotVis_MultiAnd.EvalCondition ec, SetGelDotVis_MultiAnd.EvalLine el, string condition)
	{
		int num = condition.IndexOf(comparator);
		if (num < 0 || num > condition.Length)
		{
			return false;
		}
		el.check = ec;
		el.key = new ContextQuery(this.Subtext(condition.Substring(0, num)));
		el.values = new ContextQuery[]
		{
			new ContextQuery(this.Subtext(condition.Substring(num + comparator.Length)))
		};
		this.evalLines.Add(el);
		return true;
	}

	private bool ParseAlt(string comparator, SetGelDotVis_MultiAnd.EvalCondition ec, SetGelDotVis_MultiAnd.EvalLine el, string condition)
	{
		int num = condition.IndexOf(comparator);
		if (num < 0 || num > condition.Length)
		{
			return false;
		}
		el.check = ec;
		el.key = new ContextQuery(this.Subtext(condition.Substring(0, num)));
		// For example, "x<oneof>a,b" gives key "x" and values "a" and "b".
		string[] array = condition.Substring(num + comparator.Length).Split(',', StringSplitOptions.None);
		el.values = new ContextQuery[array.Length];
		for (int i = 0; i < array.Length; i++)
		{
			el.values[i] = new ContextQuery(this.Subtext(array[i]));
		}
		this.evalLines.Add(el);
		return true;
	}

	public string[] conditions;

	private List<SetGelDotVis_MultiAnd.EvalLine> evalLines = new List<SetGelDotVis_MultiAnd.EvalLine>();

	private delegate bool EvalCondition();

	/// <summary>
	/// One parsed condition. Its methods are bound as the check delegate, so each check runs
	/// against its own key and values.
	/// </summary>
	private class EvalLine
	{
		public bool Less()
		{
			return this.key.Compare(this.values[0].AsFloat()) < 0;
		}

		public bool LessEqual()
		{
			return this.key.Compare(this.values[0].AsFloat()) <= 0;
		}

		public bool Equal()
		{
			return this.key.Compare(this.values[0].AsString()) == 0;
		}

		public bool OneOf()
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

		public bool NotOneOf()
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

		public bool NotEqual()
		{
			return this.key.Compare(this.values[0].AsString()) != 0;
		}

		public bool GreaterEqual()
		{
			return this.key.Compare(this.values[0].AsFloat()) >= 0;
		}

		public bool Greater()
		{
			return this.key.Compare(this.values[0].AsFloat()) > 0;
		}

		public bool BetweenInc()
		{
			return this.key.Compare(this.values[0].AsFloat()) >= 0 && this.key.Compare(this.values[1].AsFloat()) <= 0;
		}

		public SetGelDotVis_MultiAnd.EvalCondition check;

		public ContextQuery key;

		public ContextQuery[] values;
	}
}
