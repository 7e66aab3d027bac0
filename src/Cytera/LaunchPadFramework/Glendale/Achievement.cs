/*
 * Keeps achievement progress in Unity PlayerPrefs as two integers per achievement: the last value
 * reported to the platform and the last value the platform acknowledged. The constructor builds
 * both keys from the identifier and reloads any saved values. The internal transaction setters
 * write through to PlayerPrefs at once. Reporting goes through the AchievementManager registered
 * with Service, with -1 for a plain achievement and a step count for an incremental one.
 */
using UnityEngine;
using Cytera.MobileNetwork;
using Cytera.LaunchPadFramework;

namespace Cytera.LaunchPadFramework.Glendale
{
	/// <summary>
	/// Pairs an achievement identifier with a progress value; one instance holds either the
	/// reported state or the acknowledged state.
	/// </summary>
	class AchievementTransaction
	{
		public string Identifier;
		public int CurrentValue;

		public AchievementTransaction( string identifier, int currentValue)
		{
			Identifier = identifier;
			CurrentValue = currentValue;
		}
	}

	// This is the base class for all achievements, handles the persitence between the two possible achievements we currently have.
	public class Achievement
	{
		//***********************
		//FIELDS
		protected string m_name;	// human readable name
		protected string m_identifier;	// developer/platform defined identifier
		private string m_transactionReportedKey;
		private string m_transactionAcknowledgedKey;
		private AchievementTransaction m_transactionReported;
		private AchievementTransaction m_transactionAcknowledged;
		protected static readonly string PLAYER_PREFS_PREFIX = "achievementsManager.";
		protected static readonly string PLAYER_PREFS_SUFFIX_REPORTED = ".rpt";
		protected static readonly string PLAYER_PREFS_SUFFIX_ACKNOWLEDGED = ".ack";

		//***********************
		//PROPERTIES
		public string Name { get { return m_name; } }
		public string Identifier { get { return m_identifier; } }
		internal AchievementTransaction TransactionReported
		{ 
			get { return m_transactionReported; } 
			// Writes through to PlayerPrefs on every assignment, so the value must not be null;
			// only CurrentValue is stored, never Identifier.
			set { m_transactionReported = value;
				PlayerPrefs.SetInt(m_transactionReportedKey, m_transactionReported.CurrentValue);}
		}
		internal AchievementTransaction TransactionAcknowledged
		{ 
			get { return m_transactionAcknowledged; } 
			set { m_transactionAcknowledged = value; 
				PlayerPrefs.SetInt(m_transactionAcknowledgedKey, m_transactionAcknowledged.CurrentValue);}
		}

		//***********************
		//CONSTRUCTOR
		public Achievement(string name, string identifier)
		{
			m_name = name;
			m_identifier = identifier;

			// Runs after m_identifier is assigned because the PlayerPrefs keys are built from it.
			LoadTransactionsFromPlayerPrefs();
		}

		//************************
		//PRIVATE METHODS
		private void LoadTransactionsFromPlayerPrefs()
		{
			// For identifier "first_win" this gives "achievementsManager.first_win.rpt", and below
			// "achievementsManager.first_win.ack".
			m_transactionReportedKey = PLAYER_PREFS_PREFIX + m_identifier + PLAYER_PREFS_SUFFIX_REPORTED;
			m_transactionAcknowledgedKey = PLAYER_PREFS_PREFIX + m_identifier + PLAYER_PREFS_SUFFIX_ACKNOWLEDGED;
			
			// A missing key leaves the transaction null, meaning nothing was reported or
			// acknowledged yet.
			m_transactionReported = null;
			m_transactionAcknowledged = null;
			
			if(PlayerPrefs.HasKey(m_transactionReportedKey))
			{
				int currentValue = PlayerPrefs.GetInt(m_transactionReportedKey);
				m_transactionReported = new AchievementTransaction(Identifier, currentValue);
			}

			if(PlayerPrefs.HasKey(m_transactionAcknowledgedKey))
			{
				int currentValue = PlayerPrefs.GetInt(m_transactionAcknowledgedKey);
				m_transactionAcknowledged = new AchievementTransaction(Identifier, currentValue);
			}
		}

		public virtual void ReportAchievement()
		{
			AchievementManager manager = Service.Get<AchievementManager>();
			// -1 is the value passed for a one-step achievement that has no progress count.
			manager.ReportAchievement(this, -1);
		}
	}

	public class IncrementalAchievement : Achievement
	{
		//**************************
		//FIELDS
		protected int m_totalValue; // total value required to unlock achievement. if 100 then calculate progress by [currentValue / 100 * 100]

		//**************************
		//PUBLIC PROPTERTIES
		public int TotalValue { get { return m_totalValue; } }

		//**************************
		//CONSTRUCTOR
		public IncrementalAchievement(string name, int totalValue, string identifier)  : base(name, identifier)
		{
			m_totalValue = totalValue;
		}

		//************************
		//PUBLIC METHODS
		public override void ReportAchievement()
		{
			AchievementManager manager = Service.Get<AchievementManager>();
			// Reporting the full total marks the incremental achievement as complete, e.g. 100 of
			// 100.
			manager.ReportAchievement(this, m_totalValue);
		}

		/// <summary>
		/// Reports partial progress, such as 40 toward a total of 100; the value is passed on
		/// unchecked.
		/// </summary>
		public void ReportAchievement(int currentValue)
		{
			AchievementManager manager = Service.Get<AchievementManager>();
			manager.ReportAchievement(this, currentValue);
		}
	}
}
