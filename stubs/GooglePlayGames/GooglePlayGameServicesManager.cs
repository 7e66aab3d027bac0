// Stand-in for the Google Play Games plugin, a sign-in service that cannot be had here. It keeps
// the sign-in, achievement and leaderboard state in memory and answers each call with the event
// the service would raise. Its windows are not drawn: showing one is only logged.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Cytera.MobileNetwork
{
	public class GooglePlayGameServicesManager : MonoBehaviour
	{
		public class AchievementMetaData
		{
			public string achievementId;
		}

		public class ScoreSubmissionData
		{
			public string leaderboardId;
			public bool newBest;
			public long rawScore;
			public string formattedScore;
		}

		public static event Action SignInSucceededEvent;
		public static event Action SignInCancelledEvent;
		public static event Action SignInFailedEvent;
		public static event Action AutoSignInIgnoredEvent;
		public static event Action<string> AchievementUnlockedEvent;
		public static event Action<string> AchievementUnlockFailedEvent;
		public static event Action<string> AchievementRevealedEvent;
		public static event Action<string> AchievementIncrementedEvent;
		public static event Action<string, int> AchievementStepsSetEvent;
		public static event Action<string> AchievementUnknownEvent;
		public static event Action<string> AchievementNotIncrementalEvent;
		public static event Action LicenseCheckFailedEvent;
		public static event Action NetworkErrorNoDataEvent;
		public static event Action NetworkErrorStaleDataEvent;
		public static event Action NetworkErrorOperationDeferredEvent;
		public static event Action InternalErrorEvent;
		public static event Action<List<AchievementMetaData>> AchievementMetaDataReceivedEvent;
		public static event Action<string, string> SubmitScoreFailedEvent;
		public static event Action<ScoreSubmissionData> SubmitScoreSucceededEvent;
		public static event Action UnknownErrorEvent;

		private bool m_signedIn;
		private bool m_signedOutByUser;
		private readonly HashSet<string> m_unlocked = new HashSet<string>();
		private readonly HashSet<string> m_revealed = new HashSet<string>();
		private readonly Dictionary<string, int> m_steps = new Dictionary<string, int>();
		private readonly Dictionary<string, long> m_bestScores = new Dictionary<string, long>();

		public bool IsSignedIn()
		{
			return m_signedIn;
		}

		public void BeginUserInitiatedSignIn()
		{
			m_signedOutByUser = false;
			m_signedIn = true;
			Raise(SignInSucceededEvent);
		}

		public void AttemptAutoSignIn()
		{
			if (m_signedOutByUser)
			{
				Raise(AutoSignInIgnoredEvent);
				return;
			}
			m_signedIn = true;
			Raise(SignInSucceededEvent);
		}

		public void SignOut()
		{
			m_signedIn = false;
			m_signedOutByUser = true;
		}

		public void ShowAchievements()
		{
			Show("achievements");
		}

		public void ShowLeaderboard(string leaderboardId)
		{
			Show("leaderboard " + leaderboardId);
		}

		public void ShowAllLeaderboards()
		{
			Show("leaderboards");
		}

		public void UnlockAchievement(string achievementId)
		{
			if (!m_signedIn)
			{
				Raise(AchievementUnlockFailedEvent, achievementId);
				return;
			}
			m_unlocked.Add(achievementId);
			m_revealed.Add(achievementId);
			Raise(AchievementUnlockedEvent, achievementId);
		}

		public void RevealAchievement(string achievementId)
		{
			if (SignedIn())
			{
				m_revealed.Add(achievementId);
				Raise(AchievementRevealedEvent, achievementId);
			}
		}

		public void IncrementAchievement(string achievementId, int numSteps)
		{
			if (SignedIn())
			{
				m_steps[achievementId] = Steps(achievementId) + numSteps;
				Raise(AchievementIncrementedEvent, achievementId);
			}
		}

		/// <summary>
		/// Steps only ever grow: a lower count leaves the current one.
		/// </summary>
		public void SetCurrentStepsForAchievement(string achievementId, int steps)
		{
			if (SignedIn())
			{
				m_steps[achievementId] = Math.Max(Steps(achievementId), steps);
				if (AchievementStepsSetEvent != null)
				{
					AchievementStepsSetEvent(achievementId, m_steps[achievementId]);
				}
			}
		}

		public void FetchAllAchievementMetaData(bool forceReload)
		{
			if (SignedIn() && AchievementMetaDataReceivedEvent != null)
			{
				SortedSet<string> ids = new SortedSet<string>(m_revealed);
				ids.UnionWith(m_steps.Keys);
				List<AchievementMetaData> list = new List<AchievementMetaData>();
				foreach (string id in ids)
				{
					list.Add(new AchievementMetaData { achievementId = id });
				}
				AchievementMetaDataReceivedEvent(list);
			}
		}

		public void SubmitScore(string leaderboardId, long score)
		{
			if (!m_signedIn)
			{
				if (SubmitScoreFailedEvent != null)
				{
					SubmitScoreFailedEvent(leaderboardId, "Not signed in");
				}
				return;
			}
			long best;
			bool newBest = !m_bestScores.TryGetValue(leaderboardId, out best) || score > best;
			if (newBest)
			{
				m_bestScores[leaderboardId] = score;
			}
			if (SubmitScoreSucceededEvent != null)
			{
				SubmitScoreSucceededEvent(new ScoreSubmissionData { leaderboardId = leaderboardId, newBest = newBest, rawScore = score, formattedScore = score.ToString("N0") });
			}
		}

		private int Steps(string achievementId)
		{
			int steps;
			return m_steps.TryGetValue(achievementId, out steps) ? steps : 0;
		}

		private bool SignedIn()
		{
			if (!m_signedIn)
			{
				Raise(UnknownErrorEvent);
			}
			return m_signedIn;
		}

		private void Show(string window)
		{
			if (SignedIn())
			{
				Debug.Log("Google Play Games shows " + window);
			}
		}

		private static void Raise(Action handler)
		{
			if (handler != null)
			{
				handler();
			}
		}

		private static void Raise(Action<string> handler, string achievementId)
		{
			if (handler != null)
			{
				handler(achievementId);
			}
		}
	}
}
