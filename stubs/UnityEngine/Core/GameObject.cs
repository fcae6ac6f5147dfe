// Stand-in for UnityEngine.GameObject: components, activation and the lifecycle it drives, tags, Find.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

	public sealed partial class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool activeSelfValue = true;
		[NonSerialized] internal Scene sceneValue;
		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws on a tag not defined in the
		/// project.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			sceneValue = SceneManager.GetActiveScene();
			StandInEngine.roots.Add(this);
			AddComponentInternal(typeof(Transform), false);
			foreach (Type t in components) AddComponent(t);
		}

		// Built without registering: used by Instantiate, which wires the copy itself.
		internal GameObject(string name, bool bare)
		{
			this.name = name;
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed) return false;
				Transform p = transform.parent;
				return activeSelfValue && (p == null || p.gameObject.activeInHierarchy);
			}
		}

		internal void SetSceneRecursive(Scene s)
		{
			sceneValue = s;
			foreach (Transform c in transform.children) c.gameObject.SetSceneRecursive(s);
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value) return;
			bool wasActive = activeInHierarchy;
			activeSelfValue = value;
			bool isActive = activeInHierarchy;
			if (wasActive != isActive) StandInEngine.HierarchyActivationChanged(this, isActive);
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			// Only a MeshFilter and a MeshRenderer are added, with no mesh or collider, where
			// Unity also adds a collider matching the shape.
			GameObject g = new GameObject(type.ToString());
			g.AddComponent<MeshFilter>();
			g.AddComponent<MeshRenderer>();
			return g;
		}

		public bool CompareTag(string t) { return tag == t; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) { return AddComponentInternal(type, true); }

		internal Component AddComponentInternal(Type type, bool runLifecycle)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObjectValue = this;
			if (c is Transform nt && components.Count > 0)
			{
				// A RectTransform takes the place of the plain Transform, keeping its place in the hierarchy.
				Transform old = (Transform)components[0];
				if (old.GetType() == type) return old;
				nt.parentValue = old.parentValue;
				nt.children = old.children;
				foreach (Transform ch in nt.children) ch.parentValue = nt;
				if (old.parentValue != null) old.parentValue.children[old.parentValue.children.IndexOf(old)] = nt;
				nt.localPosition = old.localPosition; nt.localRotation = old.localRotation; nt.localScale = old.localScale;
				old.destroyed = true;
				components[0] = nt;
				return nt;
			}
			// DisallowMultipleComponent is not checked, so a second copy is added where Unity
			// refuses it.
			components.Add(c);
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			if (runLifecycle && activeInHierarchy) StandInEngine.Wake(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		// As in Unity, the object itself is always searched, active or not; its children only when active or includeInactive.
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T own = GetComponents<T>().FirstOrDefault();
			return own != null ? own : GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			CollectInChildren(found, includeInactive);
			return found.ToArray();
		}
		void CollectInChildren<T>(List<T> found, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return;
			found.AddRange(GetComponents<T>());
			foreach (Transform c in transform.children.ToArray()) c.gameObject.CollectInChildren(found, includeInactive);
		}
		public T GetComponentInParent<T>() { return GetComponentInParent<T>(false); }
		public T GetComponentInParent<T>(bool includeInactive)
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject r in StandInEngine.roots.ToArray())
					if (r.name == parts[0] && r.activeInHierarchy)
					{
						Transform t = r.transform.Find(parts[1]);
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				return null;
			}
			return StandInEngine.AllObjects(false).FirstOrDefault(g => g.name == name);
		}
		public static GameObject FindGameObjectWithTag(string tag) { return StandInEngine.AllObjects(false).FirstOrDefault(g => g.tag == tag); }

		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour m) StandInEngine.CallByName(m, methodName, value);
		}

	}
}
