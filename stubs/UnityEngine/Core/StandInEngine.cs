// The stand-in's own class (not part of Unity): it keeps the live objects and steps the engine one
// frame at a time (Start, FixedUpdate, Update, coroutines, LateUpdate, end of frame, Destroy).
// The host program and the tests call Step and Reset; no game code does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static partial class StandInEngine
	{
		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<KeyValuePair<float, Object>> delayedDestroys = new List<KeyValuePair<float, Object>>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static Scene dontDestroyScene = new Scene(-1, "DontDestroyOnLoad");
		internal static Scene activeScene = new Scene(0, "Start");
		internal static List<Scene> loadedScenes = new List<Scene> { activeScene };
		internal static List<AsyncOperation> pendingLoads = new List<AsyncOperation>();
		static Dictionary<KeyValuePair<Type, string>, MethodInfo> methodCache = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		/// <summary>Scene names by build index, as the build settings would list them; set by the host.</summary>
		public static List<string> scenesInBuild = new List<string>();

		/// <summary>Steps the engine one frame of dt seconds (scaled by Time.timeScale).</summary>
		public static void Step(float dt = 1f / 60f)
		{
			RunSceneLoads();
			Time.Advance(dt);

			foreach (MonoBehaviour m in LiveBehaviours())
				if (!m.started && m.isActiveAndEnabled)
				{
					m.started = true;
					Call(m, "Start");
				}

			// There is no cap on how many fixed steps run, while Unity's Time.maximumDeltaTime
			// sets one: Step(1f) with fixedDeltaTime 0.02 runs 50 FixedUpdate calls in one frame.
			if (Time.timeScale > 0f)
				while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
				{
					Time.fixedTime += Time.fixedDeltaTime;
					Time.inFixedTimeStep = true;
					foreach (MonoBehaviour m in LiveBehaviours()) if (m.started && m.isActiveAndEnabled) Call(m, "FixedUpdate");
					Time.inFixedTimeStep = false;
					ResumeCoroutines(Phase.Fixed);
				}

			foreach (MonoBehaviour m in LiveBehaviours()) if (m.started && m.isActiveAndEnabled) Call(m, "Update");
			ResumeCoroutines(Phase.Update);
			foreach (MonoBehaviour m in LiveBehaviours()) if (m.started && m.isActiveAndEnabled) Call(m, "LateUpdate");
			ResumeCoroutines(Phase.EndOfFrame);
			RunDestroys();
		}

		/// <summary>Steps n frames.</summary>
		public static void Steps(int n, float dt = 1f / 60f)
		{
			for (int i = 0; i < n; i++) Step(dt);
		}

		/// <summary>Destroys every object and clears time, scenes, the random sequence and PlayerPrefs: a fresh engine for the next test.</summary>
		public static void Reset()
		{
			foreach (GameObject g in roots.ToArray()) DestroyNow(g);
			roots.Clear(); destroyQueue.Clear(); delayedDestroys.Clear(); coroutines.Clear(); pendingLoads.Clear();
			activeScene = new Scene(0, scenesInBuild.Count > 0 ? scenesInBuild[0] : "Start");
			loadedScenes = new List<Scene> { activeScene };
			Time.Reset();
			// Each test starts from the same random sequence.
			Random.InitState(12345);
			PlayerPrefs.DeleteAll();
			Rewired.ReInput.ResetStandIn();
			Input.ResetStandIn();
		}

		// ---- objects ----

		internal static IEnumerable<GameObject> AllObjects(bool includeInactive)
		{
			foreach (GameObject r in roots.ToArray())
				foreach (GameObject g in Walk(r, includeInactive)) yield return g;
		}
		static IEnumerable<GameObject> Walk(GameObject g, bool includeInactive)
		{
			if (g.destroyed || (!includeInactive && !g.activeSelf)) yield break;
			yield return g;
			foreach (Transform c in g.transform.children.ToArray())
				foreach (GameObject d in Walk(c.gameObject, includeInactive)) yield return d;
		}

		internal static IEnumerable<Object> FindAll(Type type, bool includeInactive)
		{
			foreach (GameObject g in AllObjects(includeInactive))
			{
				if (type.IsInstanceOfType(g)) yield return g;
				foreach (Component c in g.components.ToArray())
					if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
			}
		}

		static List<MonoBehaviour> LiveBehaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in AllObjects(false))
				foreach (Component c in g.components)
					if (c is MonoBehaviour m && !m.destroyed) list.Add(m);
			return list;
		}

		// ---- lifecycle ----

		internal static void Wake(Component c)
		{
			if (c.awoken || c.destroyed) return;
			c.awoken = true;
			if (!(c is MonoBehaviour m)) return;
			Call(m, "Awake");
			if (m.enabled && m.gameObject.activeInHierarchy && !m.destroyed) Call(m, "OnEnable");
		}

		internal static void HierarchyActivationChanged(GameObject g, bool active)
		{
			List<GameObject> changed = new List<GameObject>();
			Collect(g, changed);
			foreach (GameObject o in changed)
				foreach (Component c in o.components.ToArray())
				{
					if (c.destroyed) continue;
					if (active)
					{
						if (!o.activeInHierarchy) break;
						if (!c.awoken) Wake(c);
						else if (c is MonoBehaviour m && m.enabled) Call(m, "OnEnable");
					}
					else if (c is MonoBehaviour m && c.awoken)
					{
						StopCoroutines(m, r => true);
						if (m.enabled) Call(m, "OnDisable");
					}
				}
		}
		static void Collect(GameObject g, List<GameObject> list)
		{
			list.Add(g);
			foreach (Transform c in g.transform.children.ToArray())
				if (c.gameObject.activeSelf) Collect(c.gameObject, list);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.gameObject == null || !b.gameObject.activeInHierarchy || !(b is MonoBehaviour m)) return;
			if (!b.awoken) { Wake(b); return; }
			Call(m, b.enabled ? "OnEnable" : "OnDisable");
		}

		internal static void DestroyNow(Object o)
		{
			if (ReferenceEquals(o, null) || o.destroyed) return;
			if (o is GameObject g)
			{
				foreach (Transform c in g.transform.children.ToArray()) DestroyNow(c.gameObject);
				bool active = g.activeInHierarchy;
				foreach (Component c in g.components.ToArray().Reverse())
				{
					if (c is MonoBehaviour m && c.awoken && !c.destroyed)
					{
						StopCoroutines(m, r => true);
						if (active && m.enabled) Call(m, "OnDisable");
						Call(m, "OnDestroy");
					}
					c.destroyed = true;
				}
				Transform p = g.transform.parentValue;
				if (p != null) p.children.Remove(g.transform);
				roots.Remove(g);
				g.destroyed = true;
			}
			else if (o is Component c)
			{
				if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
				if (c is MonoBehaviour m && c.awoken)
				{
					StopCoroutines(m, r => true);
					if (m.isActiveAndEnabled) Call(m, "OnDisable");
					Call(m, "OnDestroy");
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}

		static void RunDestroys()
		{
			foreach (KeyValuePair<float, Object> d in delayedDestroys.ToArray())
				if (d.Key <= Time.time) { delayedDestroys.Remove(d); destroyQueue.Add(d.Value); }
			while (destroyQueue.Count > 0)
			{
				Object[] batch = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in batch) DestroyNow(o);
			}
		}

		// ---- calling the game's methods ----

		static MethodInfo Find(Type t, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(t, name);
			MethodInfo mi;
			if (methodCache.TryGetValue(key, out mi)) return mi;
			for (Type x = t; x != null && mi == null; x = x.BaseType)
				mi = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
					.OrderBy(m => m.GetParameters().Length).FirstOrDefault();
			methodCache[key] = mi;
			return mi;
		}

		internal static void Call(MonoBehaviour m, string name)
		{
			MethodInfo mi = Find(m.GetType(), name);
			if (mi == null || mi.GetParameters().Length != 0) return;
			try
			{
				object r = mi.Invoke(m, null);
				if (r is IEnumerator e && m.gameObject.activeInHierarchy) StartCoroutine(m, e);
			}
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
		}

		internal static object CallByName(MonoBehaviour m, string name, object arg)
		{
			MethodInfo mi = Find(m.GetType(), name);
			if (mi == null) return null;
			try { return mi.Invoke(m, mi.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); return null; }
		}

		// ---- coroutines ----

		internal enum Phase { Update, Fixed, EndOfFrame }

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine(owner, routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (c.owner == owner && which(c)) { c.stopped = true; coroutines.Remove(c); }
		}

		static void ResumeCoroutines(Phase phase)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.stopped || c.done) { coroutines.Remove(c); continue; }
				if (c.Ready(phase)) Advance(c);
			}
		}

		static void Advance(Coroutine c)
		{
			while (!c.stopped)
			{
				if (c.owner == null) { c.stopped = true; break; }
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); c.done = true; break; }
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) { c.done = true; break; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.Wait(y);
				break;
			}
			if (c.done || c.stopped) coroutines.Remove(c);
		}

		// ---- scenes ----

		internal static Scene SceneFor(int buildIndex)
		{
			string name = buildIndex >= 0 && buildIndex < scenesInBuild.Count ? scenesInBuild[buildIndex] : "Scene" + buildIndex;
			return new Scene(buildIndex, name);
		}
		internal static Scene SceneFor(string name)
		{
			return new Scene(scenesInBuild.IndexOf(name), name);
		}

		static void RunSceneLoads()
		{
			foreach (AsyncOperation op in pendingLoads.ToArray())
			{
				pendingLoads.Remove(op);
				LoadNow(op.scene, op.mode);
			}
		}

		static void LoadNow(Scene s, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single)
			{
				foreach (GameObject g in roots.ToArray())
					if (g.sceneValue.handle != dontDestroyScene.handle) DestroyNow(g);
				loadedScenes.Clear();
				activeScene = s;
				Time.timeSinceLevelLoadStart = Time.time;
			}
			// Loading adds only a Scene record and builds no objects, unlike Unity, which loads
			// the scene's contents before raising sceneLoaded.
			loadedScenes.Add(s);
			SceneManager.RaiseSceneLoaded(s, mode);
		}
	}
}
