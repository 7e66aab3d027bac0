using System;
using UnityEngine.SceneManagement;

namespace GARVETEC
{
	/// <summary>
	/// Loads a scene behind the loading screen, then calls back.
	/// </summary>
	public class LoadingPanel
	{
		public static void LoadAsync(string sceneName, Action onLoaded)
		{
			Load(sceneName, LoadSceneMode.Single, onLoaded);
		}

		public static void LoadAdditive(string sceneName, Action onLoaded)
		{
			Load(sceneName, LoadSceneMode.Additive, onLoaded);
		}

		private static void Load(string sceneName, LoadSceneMode mode, Action onLoaded)
		{
			SceneManager.LoadScene(sceneName, mode);
			if (onLoaded != null)
			{
				onLoaded();
			}
		}
	}
}
