/*
 * A lazily created single instance whose LoadAsync calls SceneManager.LoadScene, not its async
 * form, replacing the open scenes.
 */
using UnityEngine.SceneManagement;

namespace GARVETEC
{
	public class LoadManager
	{
		private static LoadManager s_instance;
		public static LoadManager Instance
		{
			get
			{
				if (s_instance == null)
				{
					s_instance = new LoadManager();
				}
				return s_instance;
			}
		}

		public void LoadAsync(string sceneName)
		{
			SceneManager.LoadScene(sceneName);
		}
	}
}
