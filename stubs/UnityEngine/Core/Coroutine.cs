// Stand-in for UnityEngine's coroutine types: Coroutine, YieldInstruction and the waits.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool stopped, done;
		internal object wait;
		internal int yieldFrame;
		internal float resumeTime;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		internal void Wait(object y)
		{
			wait = y;
			yieldFrame = Time.frameCount;
			if (y is WaitForSeconds s) resumeTime = Time.time + s.seconds;
		}

		internal bool Ready(StandInEngine.Phase phase)
		{
			object y = wait;
			if (y is WaitForFixedUpdate) return phase == StandInEngine.Phase.Fixed;
			if (y is WaitForEndOfFrame) return phase == StandInEngine.Phase.EndOfFrame;
			if (phase != StandInEngine.Phase.Update) return false;
			if (y is WaitForSeconds) return Time.time >= resumeTime;
			if (y is Coroutine other) return other.done || other.stopped;
			// Any other yield, a scene load's AsyncOperation included, resumes at the next frame's
			// Update.
			return Time.frameCount > yieldFrame;
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return !predicate(); } }
	}

	/// <summary>
	/// Unlike Unity's, this has no isDone, progress or allowSceneActivation.
	/// </summary>
	public class AsyncOperation : YieldInstruction
	{
		internal SceneManagement.Scene scene;
		internal SceneManagement.LoadSceneMode mode;
	}
}
