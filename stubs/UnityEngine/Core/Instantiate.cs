// The stand-in's Instantiate: a copy of the object, its children and its components' serialized
// fields; references into the copied hierarchy point at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static partial class StandInEngine
	{
		internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null) return (Object)CopyValue(original, new Dictionary<object, object>(), true);

			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = CopyShells(srcGo, map);
			copy.name = srcGo.name + "(Clone)";
			foreach (KeyValuePair<object, object> kv in new List<KeyValuePair<object, object>>(map))
				if (kv.Key is Component c && !(c is Transform)) CopyFields(c, kv.Value, map);
			foreach (KeyValuePair<object, object> kv in new List<KeyValuePair<object, object>>(map))
				if (kv.Key is Transform t) CopyFields(t, kv.Value, map);

			Transform ct = copy.transform;
			copy.sceneValue = SceneManagement.SceneManager.GetActiveScene();
			roots.Add(copy);
			if (parent != null)
			{
				Vector3 lp = ct.localPosition; Quaternion lr = ct.localRotation;
				ct.SetParent(parent, worldPositionStays);
				if (!worldPositionStays) { ct.localPosition = lp; ct.localRotation = lr; }
			}
			// This runs after parenting, so the copy's callbacks already see its final parent, and
			// an inactive parent keeps them from running.
			if (copy.activeInHierarchy) HierarchyActivationChanged(copy, true);
			return original is GameObject ? (Object)copy : (Object)map[original];
		}

		static GameObject CopyShells(GameObject src, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(src.name, true);
			g.tag = src.tag; g.layer = src.layer; g.activeSelfValue = src.activeSelfValue;
			map[src] = g;
			foreach (Component c in src.components)
			{
				if (c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObjectValue = g;
				g.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in src.transform.children)
			{
				GameObject cc = CopyShells(child.gameObject, map);
				cc.transform.parentValue = g.transform;
				g.transform.children.Add(cc.transform);
			}
			return g;
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsNotSerialized || f.IsInitOnly) return false;
			if (f.DeclaringType.Assembly == typeof(StandInEngine).Assembly) return true;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true) || f.IsDefined(typeof(SerializeReference), true);
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized(f)) f.SetValue(to, CopyValue(f.GetValue(from), map, false));
		}

		static object CopyValue(object v, Dictionary<object, object> map, bool top)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum || v is Delegate) return v;
			object mapped;
			if (map.TryGetValue(v, out mapped)) return mapped;
			if (v is Object && !top) return v;
			Type type = v.GetType();
			if (type.IsValueType && !type.IsDefined(typeof(SerializableAttribute), false)) return v;
			if (v is Array a)
			{
				Array n = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, false), i);
				return n;
			}
			if (v is IList list && type.IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(type);
				foreach (object o in list) n.Add(CopyValue(o, map, false));
				return n;
			}
			if (!type.IsDefined(typeof(SerializableAttribute), false) && !top) return v;
			object copy = Activator.CreateInstance(type, true);
			if (!type.IsValueType) map[v] = copy;
			CopyFields(v, copy, map);
			return copy;
		}
	}
}
