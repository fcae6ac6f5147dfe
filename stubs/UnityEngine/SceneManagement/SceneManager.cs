// Stand-in for UnityEngine.SceneManagement: loading a scene destroys what is not kept with
// DontDestroyOnLoad and raises sceneLoaded; the scene's own content is not there.
using System;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		internal int handle;
		string sceneName;
		int index;
		static int nextHandle;

		internal Scene(int buildIndex, string name)
		{
			index = buildIndex;
			sceneName = name;
			handle = buildIndex == -1 && name == "DontDestroyOnLoad" ? -1 : ++nextHandle;
		}

		public string name { get { return sceneName; } }
		public int buildIndex { get { return index; } }
		public bool isLoaded { get { int h = handle; return StandInEngine.loadedScenes.Any(s => s.handle == h); } }
	}

	public static class SceneManager
	{
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		internal static void RaiseSceneLoaded(Scene s, LoadSceneMode mode) { sceneLoaded?.Invoke(s, mode); }

		public static Scene GetActiveScene() { return StandInEngine.activeScene; }
		public static bool SetActiveScene(Scene scene)
		{
			if (!scene.isLoaded) return false;
			StandInEngine.activeScene = scene;
			return true;
		}
		/// <summary>
		/// Only an exact name matches here, while Unity also accepts a scene's path or the last
		/// part of its build-settings path.
		/// </summary>
		public static Scene GetSceneByName(string name) { return StandInEngine.loadedScenes.FirstOrDefault(s => s.name == name); }
		public static Scene GetSceneByBuildIndex(int buildIndex) { return StandInEngine.loadedScenes.FirstOrDefault(s => s.buildIndex == buildIndex); }

		public static void LoadScene(int sceneBuildIndex) { LoadSceneAsync(sceneBuildIndex); }
		public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName); }
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Queue(StandInEngine.SceneFor(sceneBuildIndex)); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return Queue(StandInEngine.SceneFor(sceneName)); }

		static AsyncOperation Queue(Scene s)
		{
			AsyncOperation op = new AsyncOperation { scene = s, mode = LoadSceneMode.Single };
			StandInEngine.pendingLoads.Add(op);
			return op;
		}
	}
}
