// Stand-in for UnityEngine.Animation (the legacy component) and AnimationState: the clips are not here, so each state named is made on first use (one second long) and keeps the values set on it; nothing moves.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		List<AnimationState> states = new List<AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in states)
					if (s.name == name) return s;
				AnimationState made = new AnimationState(name);
				states.Add(made);
				return made;
			}
		}

		public bool Play(string animation)
		{
			foreach (AnimationState s in states)
				if (s.name != animation) s.enabled = false;
			AnimationState state = this[animation];
			state.enabled = true;
			state.weight = 1f;
			state.time = 0f;
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState s in states)
			{
				s.enabled = false;
				s.time = 0f;
			}
		}
	}

	[Serializable]
	public class AnimationState
	{
		const float length = 1f;

		internal string name;
		public bool enabled;
		public float weight;
		public float speed = 1f;
		public float time;

		AnimationState() { }
		internal AnimationState(string stateName) { name = stateName; }

		public float normalizedTime { get { return time / length; } set { time = value * length; } }
	}
}
