namespace GARVETEC
{
	/// <summary>
	/// The current run: its stats and whether it was continued after an ad.
	/// </summary>
	public class GameplayManager
	{
		private static GameplayManager s_instance;
		public static GameplayManager Instance
		{
			get
			{
				if (s_instance == null)
				{
					s_instance = new GameplayManager();
				}
				return s_instance;
			}
		}

		private GameStats m_gameStats = new GameStats();
		private bool m_hasContinued;

		public GameStats GameStats { get { return m_gameStats; } }
		public bool HasContinued { get { return m_hasContinued; } }

		private GameplayManager()
		{
			LevelRecapPanel.OnContinueEvent += OnContinue;
		}

		/// <summary>
		/// The run goes on from where it ended, once only.
		/// </summary>
		private void OnContinue()
		{
			m_hasContinued = true;
		}

		/// <summary>
		/// Ends the run; the next one starts with new stats.
		/// </summary>
		public void FinishGame()
		{
			m_gameStats = new GameStats();
			m_hasContinued = false;
		}
	}
}
