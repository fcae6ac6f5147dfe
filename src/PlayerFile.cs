/*
 * A static string store of player data, saved as JSON to UserData.txt in the working directory.
 * Typed getters and setters convert through strings. The getters throw if the key is missing, so
 * check HasKey first.
 */
using System;
using System.IO;
using System.Collections.Generic;

public class PlayerFile
{
	private const string version = "1.4";
    private static Dictionary<string, string> content = new Dictionary<string, string>();

	public static string GetString(string key)
	{
		return content[key];
	}

	public static void SetString(string key, string val)
	{
		content[key] = val;
	}

	public static int GetInt(string key)
	{
		return content[key].ToInt();
	}

	public static void SetInt(string key, int val)
	{
		content[key] = val.ToString();
	}

	/// <summary>
	/// Both float.Parse and float.ToString use the current culture.
	/// </summary>
	public static float GetFloat(string key)
	{
		return float.Parse(content[key]);
	}

	public static void SetFloat(string key, float val)
	{
		content[key] = val.ToString();
	}

	public static void Save()
	{
		// Save stamps the version under a fixed key, and Load checks that stamp.
		content["ABC_SAVE_VERSION_XYZ"] = version;
		File.WriteAllText("UserData.txt", content.ToJSON());
	}

	/// <summary>
	/// An unreadable or unparsable file leaves the store empty. A file without the stamp, or with a
	/// different version, is discarded as well.
	/// </summary>
	public static void Load()
	{
		try
		{
			content.FromJSON(File.ReadAllText("UserData.txt"));
		}
		catch (Exception)
		{
			content = new Dictionary<string, string>();
		}
		string saveVersion;
		bool hasKey = content.TryGetValue("ABC_SAVE_VERSION_XYZ", out saveVersion);
		if (!hasKey || saveVersion != version)
		{
			content = new Dictionary<string, string>();
		}
	}

	public static bool HasKey(string key)
	{
		return content.ContainsKey(key);
	}

    public static void DeleteAllKeysStartingWith(string partial)
	{
		// Builds a new dictionary because removing entries during a foreach would throw. An empty
		// prefix matches every key and clears the store.
		Dictionary<string, string> newContent = new Dictionary<string, string>();
		foreach (KeyValuePair<string, string> entry in content)
		{
			if (!entry.Key.StartsWith(partial))
				newContent[entry.Key] = entry.Value;
		}
		content = newContent;
	}
}
