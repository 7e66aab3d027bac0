// Stand-in for Unity's scene loading. Scenes are not built here: loading one only records its
// name in Loaded, where the host reads which scenes are in.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
		Additive
	}

	public static class SceneManager
	{
		public static readonly List<string> Loaded = new List<string>();

		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			if (mode == LoadSceneMode.Single)
			{
				Loaded.Clear();
			}
			Loaded.Add(sceneName);
		}
	}
}
