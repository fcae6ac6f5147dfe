// Stand-in for UnityEngine.Animator: no controller or clips are here, so it animates nothing, but it keeps its parameters, speed and layer weights, and remembers the state last played on each layer and since when.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		struct Parameter
		{
			public string name;
			public float value;
		}

		struct LayerState
		{
			public int layer;
			public string stateName;
			public float weight;
			public float playedAt;
			public float startNormalizedTime;
		}

		// States have no clips here, so each lasts one second.
		const float StateLength = 1f;

		List<Parameter> parameters = new List<Parameter>();
		List<LayerState> layers = new List<LayerState>();
		float animatorSpeed = 1f;

		public float speed
		{
			get { return animatorSpeed; }
			set
			{
				// The time already played is kept, so a new speed only changes what follows.
				for (int i = 0; i < layers.Count; i++)
				{
					LayerState s = layers[i];
					s.startNormalizedTime = NormalizedTime(s);
					s.playedAt = Time.time;
					layers[i] = s;
				}
				animatorSpeed = value;
			}
		}

		float NormalizedTime(LayerState s) { return s.startNormalizedTime + (Time.time - s.playedAt) * animatorSpeed / StateLength; }

		int FindParameter(string name)
		{
			for (int i = 0; i < parameters.Count; i++)
				if (parameters[i].name == name) return i;
			return -1;
		}
		void SetParameter(string name, float value)
		{
			int i = FindParameter(name);
			Parameter p = new Parameter { name = name, value = value };
			if (i < 0) parameters.Add(p);
			else parameters[i] = p;
		}
		float GetParameter(string name)
		{
			int i = FindParameter(name);
			return i < 0 ? 0f : parameters[i].value;
		}

		public void SetFloat(string name, float value) { SetParameter(name, value); }
		public float GetFloat(string name) { return GetParameter(name); }
		public void SetInteger(string name, int value) { SetParameter(name, value); }
		public int GetInteger(string name) { return (int)GetParameter(name); }
		public void SetBool(string name, bool value) { SetParameter(name, value ? 1f : 0f); }
		public bool GetBool(string name) { return GetParameter(name) != 0f; }
		/// <summary>
		/// A trigger is only a parameter at 1 here, in the one float kept per name, and stays set
		/// because no transition consumes it as one does in Unity.
		/// </summary>
		public void SetTrigger(string name) { SetParameter(name, 1f); }

		int FindLayer(int layer, bool create)
		{
			for (int i = 0; i < layers.Count; i++)
				if (layers[i].layer == layer) return i;
			if (!create) return -1;
			layers.Add(new LayerState { layer = layer, stateName = "", weight = layer == 0 ? 1f : 0f, playedAt = Time.time });
			return layers.Count - 1;
		}

		public void SetLayerWeight(int layerIndex, float weight)
		{
			int i = FindLayer(layerIndex, true);
			LayerState s = layers[i];
			s.weight = weight;
			layers[i] = s;
		}

		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			// A layer of -1 means layer 0 here, while Unity plays the first state of that name on
			// any layer.
			int i = FindLayer(layer < 0 ? 0 : layer, true);
			LayerState s = layers[i];
			bool sameState = s.stateName == stateName;
			s.stateName = stateName;
			if (!float.IsNegativeInfinity(normalizedTime) || !sameState)
			{
				s.startNormalizedTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
				s.playedAt = Time.time;
			}
			layers[i] = s;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			// Querying a layer that was never played adds it, with an empty state name that IsName
			// never matches.
			LayerState s = layers[FindLayer(layerIndex, true)];
			return new AnimatorStateInfo(s.stateName, NormalizedTime(s));
		}
	}

	public struct AnimatorStateInfo
	{
		readonly string stateName;
		readonly float stateNormalizedTime;

		internal AnimatorStateInfo(string name, float normalizedTime)
		{
			stateName = name;
			stateNormalizedTime = normalizedTime;
		}

		public float normalizedTime { get { return stateNormalizedTime; } }

		// A name matches the state's own name or its full path "Layer.State".
		public bool IsName(string name)
		{
			if (string.IsNullOrEmpty(stateName) || name == null) return false;
			return name == stateName || name.EndsWith("." + stateName);
		}
	}

	public abstract class StateMachineBehaviour : Object
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}
}
