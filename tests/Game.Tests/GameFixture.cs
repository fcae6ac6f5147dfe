using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Each test starts the game afresh as the host does, in a folder of its own (the save file
/// UserData.txt is written to the working folder).
/// </summary>
public abstract class GameFixture : IDisposable
{
	readonly string folder;
	readonly string previous;

	protected GameFixture()
	{
		previous = Directory.GetCurrentDirectory();
		folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		Directory.SetCurrentDirectory(folder);
		StandInEngine.Reset();
		ReadySteady.Reset("");
		CareerData.id = "Career1";
		// The tweaks are statics: each test starts from their first values, as a fresh run does.
		foreach (Tweak t in TWK.registry.Values)
		{
			System.Reflection.FieldInfo value = t.GetType().GetField("value");
			if (value != null)
				value.SetValue(t, value.FieldType == typeof(string) ? "" : value.FieldType.IsValueType ? Activator.CreateInstance(value.FieldType) : null);
		}
		// So are the sound dampers: full volume, nothing pushed.
		foreach (System.Reflection.FieldInfo f in typeof(Hullabaloo).GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static))
			if (f.FieldType == typeof(Vector3)) f.SetValue(null, Vector3.one);
			else if (f.GetValue(null) is System.Collections.Generic.Stack<Vector3> pushed) pushed.Clear();
		PlayerFile.Load();
	}

	protected void StartGame()
	{
		Program.Start();
		StandInEngine.Steps(5);
	}

	protected static Flow Current { get { return FlowPump.inst.current; } }

	/// <summary>
	/// Adds what a scene holds as it loads, as the scene would.
	/// </summary>
	protected void OnSceneLoad(Action<Scene> build)
	{
		UnityEngine.Events.UnityAction<Scene, LoadSceneMode> handler = null;
		handler = (scene, mode) => build(scene);
		SceneManager.sceneLoaded += handler;
		unhook += () => SceneManager.sceneLoaded -= handler;
	}

	Action unhook = () => { };

	/// <summary>
	/// Keeps what the game logs (Debug writes to the console) for the test to read.
	/// </summary>
	protected StringWriter CaptureLog()
	{
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		unhook += () => Console.SetOut(console);
		return log;
	}

	protected static GameObject Child(GameObject parent, string name, bool active = true)
	{
		GameObject g = new GameObject(name);
		g.transform.SetParent(parent.transform, false);
		g.SetActive(active);
		return g;
	}

	public void Dispose()
	{
		unhook();
		StandInEngine.Reset();
		Directory.SetCurrentDirectory(previous);
		try { Directory.Delete(folder, true); } catch (IOException) { }
	}
}
