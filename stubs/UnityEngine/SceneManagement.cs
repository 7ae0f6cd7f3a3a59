// Stand-in for the Unity engine: UnityEngine.SceneManagement (SceneManager, Scene, LoadSceneMode).
using System;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; }

		internal Scene(string name) { this.name = name; }
	}

	public enum LoadSceneMode
	{
		Single,
	}

	public static class SceneManager
	{
		static Scene active;
		static string pending;

		// Raised when a scene has loaded: the host builds that scene's objects here.
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() => active;

		// Applied at the end of the frame.
		public static void LoadScene(string sceneName) => pending = sceneName;

		// Every root object not kept by DontDestroyOnLoad goes, then the new scene is active and announced.
		internal static void LoadPending()
		{
			if (pending == null)
				return;
			string sceneName = pending;
			pending = null;
			foreach (GameObject g in GameObject.all.ToArray())
				if (g.transform.parent == null && !g.keep)
					Object.DestroyNow(g);
			active = new Scene(sceneName);
			sceneLoaded?.Invoke(active, LoadSceneMode.Single);
		}

		internal static void Clear()
		{
			active = default;
			pending = null;
		}
	}
}
