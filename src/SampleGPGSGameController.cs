/*
 * Builds an on-screen test harness for Google Play Game Services. Start first boots configuration,
 * logging and the environment manager synchronously, then runs an InitManager holding the game
 * services init action. When that init finishes, OnInitComplete fetches the manager from Service
 * and subscribes handlers to its static events. OnGUI draws sign-in, achievement and leaderboard
 * buttons only once the manager is set, and every button press and event result is appended
 * through LogMessage to a scrolling text log drawn at the bottom of the screen.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Cytera.LaunchPadFramework;
using Cytera.LaunchPadFramework.Glendale;
using Cytera.MobileNetwork;
using Utility = Cytera.LaunchPadFramework.Utility;
using UnityEngine;

public class SampleGPGSGameController : MonoBehaviour
{
    // Achievement Ids
    public const string unlockAchievement = "CgkI8OLNyusSEAIQCw";
    public const string revealAchievement = "CgkI8OLNyusSEAIQCw";
    public const string incrementAchievement = "CgkI8OLNyusSEAIQBw";
    public const string setStepsAchievement = "CgkI8OLNyusSEAIQBw";

    // Leader Board Ids
    public const string leaderboardId = "CgkI0day8MAPEAIQAA";

    protected List<Achievement> m_achievements;
    /// <summary>
    /// Stays null until OnInitComplete, and OnGUI draws nothing while it is unset.
    /// </summary>
    GooglePlayGameServicesManager m_gpgsManager = null;
    /// <summary>
    /// Scroll position of the log view; LogMessage pushes its y to the bottom.
    /// </summary>
    Vector2 m_scroll = new Vector2(0, 0);
    string m_output = string.Empty;

    /// <summary>
    /// Public so it appears in the Inspector; OnGUI overwrites it from its text field every frame.
    /// </summary>
    public long m_leaderboardScore = 1000000;
    public int m_incrementSetSteps = 1;

    // Use this for initialization
    void Start ()
    {
        // Runs first so the Configurator is already registered in Service when the init actions
        // run.
        InitBootStrappingSystems();
        Initialize();
    }

    protected void InitBootStrappingSystems()
    {
        var configurator = new Configurator();
        configurator.Init(false);
        Service.Set<Configurator>(configurator);

        // A Logger is only created when the configuration enables the Logger system.
        if (configurator.IsSystemEnabled("Logger"))
        {
            IDictionary<string, object> loggerSettings = configurator.GetDictionaryForSystem("Logger");
            var logger = new Logger();
            logger.Configure(loggerSettings);
        }

        InitAction envManagerInit = new InitActionEnvironmentManager();
        envManagerInit.EventDispatcher = new EventDispatcher();


        // Drives the coroutine until it finishes, so the environment manager is ready before Start
        // continues.
        Utility.CoroutineHelper.RunCoroutineToCompletion(envManagerInit.Perform());


    }

    protected void Initialize()
    {
        // Uses its own dispatcher, so the listener below hears only this manager's completion.
        var initManager = new InitManager(new EventDispatcher());
        initManager.AddInitAction(new InitActionGooglePlayGameServices());
        // The listener is added before Process, so the completion event is not missed even if
        // processing finishes immediately.
        initManager.EventDispatcher.AddListener<InitCompleteEvent>(OnInitComplete);

        initManager.Process();
    }

    private bool OnInitComplete(InitCompleteEvent evt)
    {
        // Fetched here because the manager becomes available only after the init action has run;
        // setting it also makes OnGUI start drawing.
        m_gpgsManager = Service.Get<GooglePlayGameServicesManager>();

        // These are static events, and each one is wired to the handler that logs its result.
        GooglePlayGameServicesManager.SignInSucceededEvent += OnSignInSucceed;
        GooglePlayGameServicesManager.SignInCancelledEvent += OnSignInCancelled;
        GooglePlayGameServicesManager.SignInFailedEvent += OnSignInFailed;
        GooglePlayGameServicesManager.AutoSignInIgnoredEvent += OnAutoSignInIgnored;
        GooglePlayGameServicesManager.AchievementUnlockedEvent += OnAchievementUnlocked;
        GooglePlayGameServicesManager.AchievementUnlockFailedEvent += OnAchievementUnlockFailed;
        GooglePlayGameServicesManager.AchievementRevealedEvent += OnAchievementRevealed;
        GooglePlayGameServicesManager.AchievementIncrementedEvent += OnAchievementIncremented;
        GooglePlayGameServicesManager.AchievementStepsSetEvent += OnAchievementStepsSet;
        GooglePlayGameServicesManager.AchievementUnknownEvent += OnAchievementUnknown;
        GooglePlayGameServicesManager.AchievementNotIncrementalEvent += OnAchievementNotIncremental;
        GooglePlayGameServicesManager.LicenseCheckFailedEvent += OnLicenseCheckFailed;
        GooglePlayGameServicesManager.NetworkErrorNoDataEvent += OnNetworkErrorNoData;
        GooglePlayGameServicesManager.NetworkErrorStaleDataEvent += OnNetworkErrorStaleData;
        GooglePlayGameServicesManager.NetworkErrorOperationDeferredEvent += OnNetworkErrorOperationDeferred;
        GooglePlayGameServicesManager.InternalErrorEvent += OnInternalError;
        GooglePlayGameServicesManager.AchievementMetaDataReceivedEvent += OnAchievementMetaDataReceived;
        GooglePlayGameServicesManager.SubmitScoreFailedEvent += OnSubmitScoreFailed;
        GooglePlayGameServicesManager.SubmitScoreSucceededEvent += OnSubmitScoreSucceeded;
        GooglePlayGameServicesManager.UnknownErrorEvent += OnUnknownError;

        return false;
    }

    public void LogMessage(String message)
    {
        // The log keeps growing until Clear Log empties it.
        m_output += message + "\n";
        // An infinite y scrolls the view to the end of the log on the next draw.
        m_scroll.y = Mathf.Infinity;
    }

    public void OnGUI()
    {
        if (m_gpgsManager)
        {
            // Copies the skin styles so that changing font sizes does not alter the shared skin;
            // the copies are rebuilt on every OnGUI call.
            GUIStyle buttonStyle = new GUIStyle(GUI.skin.button);
            GUIStyle labelStyle = new GUIStyle(GUI.skin.label);
            GUIStyle textStyle = new GUIStyle(GUI.skin.textField);

            buttonStyle.fontSize = 40;
            labelStyle.fontSize = 40;
            labelStyle.padding.top = 10;
            textStyle.fontSize = 40;

            // Full-screen area: the left column holds account controls and the right column holds
            // achievement and leaderboard controls.
            GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height));
            GUILayout.BeginHorizontal();

            GUILayout.BeginVertical();

            GUILayout.Label("User Account", labelStyle);

            // Sign-in state decides which buttons appear, so only a signed-out user sees the
            // sign-in options.
            if (m_gpgsManager.IsSignedIn())
            { 
                // Sign Out       
                if (GUILayout.Button("Sign Out", buttonStyle))
                {
                    LogMessage("Signing out, keeping record of this, you should not be able to auto sign in again...");  
                    m_gpgsManager.SignOut();
                }
            }
            else
            { 
                // "Auto" Sign In
                if (GUILayout.Button("\"Auto\" Sign In", buttonStyle))
                {
                    LogMessage("Attempting automatic sign in, will prompt with a dialogue if never signed in or sign the user automatically if they are cached...");
                    m_gpgsManager.AttemptAutoSignIn();
                }

                // User Initiated Sign In
                if (GUILayout.Button("User Initiated Sign In", buttonStyle))
                {
                    LogMessage("Signing in and resetting initial prompt cancellation attempts...");
                    m_gpgsManager.BeginUserInitiatedSignIn();
                }
            }
            GUILayout.EndVertical();

            GUILayout.BeginVertical();
            // Achievement and leaderboard controls appear only while signed in.
            if (m_gpgsManager.IsSignedIn())
            { 
                // Achievements
                GUILayout.Label("Achievements", labelStyle);

                // Show Achievements
                if (GUILayout.Button("Show Achievements Window", buttonStyle))
                {
                    LogMessage("Showing Achievements Window...");  
                    m_gpgsManager.ShowAchievements();
                }

                // Unlock Achievement #1
                if (GUILayout.Button("Unlock Achievement", buttonStyle))
                {
                    LogMessage("Unlocking Achievement...");  
                    m_gpgsManager.UnlockAchievement(unlockAchievement);
                }

                // Reveal Achievement #1
                if (GUILayout.Button("Reveal Achievement", buttonStyle))
                {
                    LogMessage("Revealing Achievement...");  
                    m_gpgsManager.RevealAchievement(revealAchievement);
                }
                
                // Incremental Achievement #2
                if (GUILayout.Button("Increment Achievement", buttonStyle))
                {
                    LogMessage("Incrementing Achievement...");  
                    // Adds one step per press.
                    m_gpgsManager.IncrementAchievement(incrementAchievement, 1);
                }
                
                // Incremental Achievement #3
                String incrementSetSteps = GUILayout.TextField(m_incrementSetSteps.ToString(), textStyle);
                // removes all non-digits from the string, this prevents the exception that would be thrown if we passed in a string containing chars and then tried to parse
                int.TryParse(Regex.Replace(incrementSetSteps, "[^\\d]", string.Empty), out m_incrementSetSteps);
                
                if (GUILayout.Button("Set Steps for Incremental Achievement", buttonStyle))
                {
                    LogMessage("Setting Steps for Incremental Achievement...");  
                    // Sends whatever the text field currently parses to.
                    m_gpgsManager.SetCurrentStepsForAchievement(setStepsAchievement, m_incrementSetSteps);
                }
                
                if (GUILayout.Button("Get All MetaData", buttonStyle))
                {
                    LogMessage("Getting All Metadata...");  
                    m_gpgsManager.FetchAllAchievementMetaData(true);
                }

                GUILayout.Space(20);

                // LeaderBoards
                GUILayout.Label("Leader Boards", labelStyle);
                if (GUILayout.Button("Show Leaderboard", buttonStyle))
                {
                    LogMessage("Showing Leaderboard " + leaderboardId + "...");
                    m_gpgsManager.ShowLeaderboard(leaderboardId);
                }

                if (GUILayout.Button("Show All Leaderboards", buttonStyle))
                {
                    LogMessage("Showing Leaderboards...");
                    m_gpgsManager.ShowAllLeaderboards();
                }

                // Submit Score
                String leaderboardScore = GUILayout.TextField(m_leaderboardScore.ToString(), textStyle);

                // removes all non-digits from the string, this prevents the exception that would be thrown if we passed in a string containing chars and then tried to parse
                long.TryParse(Regex.Replace(leaderboardScore, "[^\\d]", string.Empty), out m_leaderboardScore);    

                if (GUILayout.Button("Submit Score", buttonStyle))
                {
                    LogMessage("Submitting Score of " + m_leaderboardScore + " to leaderboard: " + leaderboardId + "...");             
                    m_gpgsManager.SubmitScore(leaderboardId, m_leaderboardScore);
                }          
            }
            GUILayout.EndVertical();

            GUILayout.EndHorizontal();
    
            GUILayout.BeginHorizontal();

            // This rectangle is relative to the enclosing full-screen area and covers its bottom
            // 350 pixels, leaving 30 pixels on the right.
            GUILayout.BeginArea(new Rect(0, Screen.height - 350, Screen.width - 30, 350));
            m_scroll = GUILayout.BeginScrollView(m_scroll);
            // The edited text returned by TextArea is ignored, so typing into the log has no
            // lasting effect.
            GUILayout.TextArea(m_output, new GUIStyle(GUI.skin.textArea), GUILayout.ExpandHeight(true));
            GUILayout.EndScrollView();
            
            
            if(GUILayout.Button("Clear Log", buttonStyle))
            {
                m_output = string.Empty;
            }
            
            GUILayout.EndArea();

            GUILayout.EndHorizontal();
            
            // Closes the outer full-screen area. Begin and End calls must pair up in this order,
            // or GUILayout reports an error.
            GUILayout.EndArea();
        }
    }

    /// <summary>
    /// Each handler below only appends a message to the on-screen log.
    /// </summary>
    public void OnSignInSucceed()
    {
        LogMessage("Sign In Succeeded!");
    }

    public void OnSignInFailed()
    {
        LogMessage("Failed to sign in. Please check your network connection and try again. This could be caused by the app being signed incorrectly.");
    }

    public void OnAutoSignInIgnored()
    {
        LogMessage("Auto Sign in Ignored! The user had explicitly signed out, or the user has never signed in and has exceeded their number of cancels for signing in, or AutoSignInOnStart is false.");
    }

    public void OnSignInCancelled()
    {
        LogMessage("Sign In Cancelled by User!");
    }

    public void OnAchievementUnlocked(String achievementId)
    {
        LogMessage ("Unlocked Achievement: " + achievementId);
    }

    public void OnAchievementUnlockFailed(String achievementId)
    {
        LogMessage ("Failed to Unlocked Achievement: " + achievementId);
    }

    public void OnAchievementRevealed(String achievementId)
    {
        LogMessage ("Achievement Revealed: " + achievementId);
    }

    public void OnAchievementIncremented(String achievementId)
    {
        LogMessage ("Achievement Incremented: " + achievementId);
    }

    public void OnAchievementStepsSet(String achievementId, int currentValue)
    {
        LogMessage ("Achievement Steps Set: " + achievementId + " currentValue: " + currentValue);
    }

    public void OnAchievementUnknown(String achievementId)
    {
        LogMessage ("ERROR: Unknown Achievement: " + achievementId + ". " + "This happens if the achievement failed to update because it could not find the achievement to update.");
    }

    public void OnAchievementNotIncremental(String achievementId)
    {
        LogMessage ("ERROR: Achievement Is not Incremental: " + achievementId + ". " + "This happens if achievement failed to increment since it is not an incremental achievement. If this achievement is supposed to be an incremental achievement then fix it in the development portal.");
    }

    public void OnLicenseCheckFailed()
    {
        LogMessage("ERROR: The the game is not licensed to the user. If the Google Play Game Servicies portal is not live ensure that the account is registered as Test Account");
    }

    public void OnNetworkErrorNoData()
    {
        LogMessage("NETWORK ERROR: The device was unable to retrieve any data from the network and has no data cached locally.");
    }

    public void OnNetworkErrorStaleData()
    {
        LogMessage("NETWORK ERROR: The device was unable to retrieve the latest data from the network, but has some data cached locally.");
    }

    public void OnNetworkErrorOperationDeferred()
    {
        LogMessage("NETWORK ERROR: The device is offline or was otherwise unable to post the achievement update to the server. The achievement update was stored locally and will be posted to the server the next time the device is online and is able to perform a sync (no further action is required from the client).");
    }

    /// <summary>
    /// The same logging pattern as the other handlers, with no event subscribed to it in
    /// OnInitComplete.
    /// </summary>
    public void OnReconnectRequired()
    {
        LogMessage("ERROR: The client needs to reconnect to the service to access this data.");
    }

    public void OnInternalError()
    {
        LogMessage("INTERNAL ERROR: an unexpected error occurred in the service.");
    }

    public void OnUnknownError()
    {
        LogMessage("Unknown error");
    }
    
    /// <summary>
    /// Logs the count, then each achievement id on its own indented line.
    /// </summary>
    public void OnAchievementMetaDataReceived(List<GooglePlayGameServicesManager.AchievementMetaData> achievementList) 
    {
        LogMessage("AchievementMetaDataReceived, size : " + achievementList.Count);
        foreach (var metaData in achievementList)
        {
            LogMessage("    " + metaData.achievementId);
        }
    }
    
    public void OnSubmitScoreFailed(String leaderboardId, String error)
    {
        // The leaderboard id argument is not included in the message.
        LogMessage("ERROR: Submit Score failed with error message: " + error);
    }

    public void OnSubmitScoreSucceeded(GooglePlayGameServicesManager.ScoreSubmissionData data)
    {
        // Logs every field of the submission result, including whether the score was a new best.
        LogMessage("Submit Score Succeeded, leaderBoardId: " + data.leaderboardId + " newBest: " + data.newBest + " rawScore: " + data.rawScore + " formated score: " + data.formattedScore);
    }
}
