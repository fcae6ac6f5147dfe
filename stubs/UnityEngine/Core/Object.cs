// Stand-in for UnityEngine.Object: names, null-equality of destroyed objects, Instantiate, Destroy, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public partial class Object
	{
		static int nextId;
		[NonSerialized] internal int instanceId = ++nextId;
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objectName = "";

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }
		public override int GetHashCode() { return instanceId; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) && IsNull(b)) return true;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static T Instantiate<T>(T original) where T : Object { return (T)StandInEngine.Clone(original, null, false); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)StandInEngine.Clone(original, parent, false); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			if (t <= 0f) StandInEngine.destroyQueue.Add(obj);
			else StandInEngine.delayedDestroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
		}
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go == null) return;
			// A child object moves its whole root hierarchy to the kept scene here, while Unity
			// accepts only root objects and warns for any other.
			go.transform.root.gameObject.SetSceneRecursive(StandInEngine.dontDestroyScene);
		}

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return StandInEngine.FindAll(typeof(T), false).OfType<T>().ToArray(); }
		public static T FindObjectOfType<T>(bool includeInactive) where T : Object { return StandInEngine.FindAll(typeof(T), includeInactive).OfType<T>().FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object { return StandInEngine.FindAll(typeof(T), includeInactive).OfType<T>().ToArray(); }
	}
}
