using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

/// <summary>
/// JSON text for save data and logs. Objects are written the way Unity's serialiser sees them:
/// public and [SerializeField] instance fields only, never properties, so engine structs such as
/// Vector3 give just their components. Lists, arrays and dictionaries may be the top-level value.
/// </summary>
public static class JsonHelper
{
	static readonly JsonSerializerSettings settings = new JsonSerializerSettings
	{
		ContractResolver = new FieldsOnlyResolver(),
		// Loaded values replace the defaults a constructor put in lists, as Unity does.
		ObjectCreationHandling = ObjectCreationHandling.Replace
	};

	public static string ToJSON(object obj)
	{
		return JsonConvert.SerializeObject(obj, settings);
	}

	/// <summary>
	/// Empty text gives the type's default (null for classes).
	/// </summary>
	public static T FromJSON<T>(string json)
	{
		return JsonConvert.DeserializeObject<T>(json, settings);
	}

	/// <summary>
	/// Picks the fields Unity would serialise: public or [SerializeField], not static, readonly or
	/// [NonSerialized], base classes included.
	/// </summary>
	class FieldsOnlyResolver : DefaultContractResolver
	{
		protected override List<MemberInfo> GetSerializableMembers(Type objectType)
		{
			List<MemberInfo> members = new List<MemberInfo>();
			List<Type> chain = new List<Type>();
			for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType)
			{
				chain.Insert(0, t);
			}
			foreach (Type t in chain)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
						continue;
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
						members.Add(f);
				}
			}
			return members;
		}

		protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
		{
			JsonProperty property = base.CreateProperty(member, memberSerialization);
			property.Readable = true;
			property.Writable = true;
			return property;
		}
	}
}
