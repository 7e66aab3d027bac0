/*
 * Keeps a daily time window for local notifications and records pending ones in PlayerPrefs. Every
 * scheduling call first passes its delay through ApplyEarliestAndLatestNotificationTimes, which
 * moves a fire time outside the window to the window's start. The request-code overload then
 * stores the expected fire time under LOCAL_PUSH_NOTE_ plus the code, and
 * HasFutureScheduledLocalNotification reads it back; cancelling blanks that entry. A separate
 * PlayerPrefs key marks a tapped notification: Initialize and every resume check it, raise
 * NotificationReadEvent with the stored id and delete the key. Platform subclasses override the
 * virtual methods to add native calls.
 */
using System;
using UnityEngine;


public class LocalNotificationPlugin : MonoBehaviour
{
    /// <summary>
    /// Bounds of the allowed time of day; only their Hours, Minutes and Seconds parts are used when
    /// comparing and rebuilding times.
    /// </summary>
    private TimeSpan mEarliestNotificationTime;
    private TimeSpan mLatestNoficationTime;
    /// <summary>
    /// Set by Awake, so the most recently awakened component is the one Instance returns.
    /// </summary>
    private static LocalNotificationPlugin mInstance = null;

    public static string LOCAL_PUSH_NOTE_CLICKED_KEY = "LOCAL_PUSH_NOTE_CLICKED";
    public static string LOCAL_PUSH_NOTE_PRE_KEY = "LOCAL_PUSH_NOTE_";
    /// <summary>
    /// Starts with a no-op handler, so the invocation in HandleLocalNotificationClicked never hits
    /// a null delegate when nobody has subscribed.
    /// </summary>
    public static event Action<int> NotificationReadEvent = (a) => {return;};
    public static LocalNotificationPlugin Instance
    {
        get
        {
            return mInstance;
        }
    }

    private void Awake()
    {
        // Keeps the object alive across scene loads so Instance stays valid.
        DontDestroyOnLoad(this.gameObject);
        name = "LocalNotificationPlugin";
        LocalNotificationPlugin.mInstance = this;
    }

    public virtual void Initialize()
    {
        // Resets the window to 7:00–23:00 on every call, so values passed to the setters before
        // Initialize are overwritten.
        mEarliestNotificationTime = new TimeSpan(7, 0, 0);
        mLatestNoficationTime = new TimeSpan(23, 0, 0);    
        
        // Picks up a click that was recorded before this startup.
        if (hasLocalNotificationClicked())
        {
            HandleLocalNotificationClicked();
        }
    }
    
    public void SetEarliestNotificationTime(TimeSpan timeSpan) 
    {
        mEarliestNotificationTime = timeSpan;
    }
    
    public void SetLatestNotificationTime(TimeSpan timeSpan)
    {
        mLatestNoficationTime = timeSpan;
    }
    
    /// <summary>
    /// Returns a delay in seconds that lands inside the window. With the defaults, at 20:00 a
    /// request for 12600 s (23:30) is past the latest time, so it moves to 7:00 the next day and
    /// returns 39600. At 22:00 a request for 7200 s lands on 0:00, which is before the earliest
    /// time; since that date is already the next day, it moves to 7:00 and returns 32400. Times
    /// from 7:00 to 23:00 inclusive return the input unchanged.
    /// </summary>
    public int ApplyEarliestAndLatestNotificationTimes(int seconds)
    {
        DateTime theScheduledTime = DateTime.Now.AddSeconds(seconds);

        // Drops the date and the milliseconds, keeping only the time of day for comparing with the
        // window bounds.
        TimeSpan scheduledTimeOfDay = new TimeSpan(theScheduledTime.Hour, theScheduledTime.Minute, theScheduledTime.Second);
        int compareEarliest = TimeSpan.Compare(scheduledTimeOfDay, mEarliestNotificationTime);
        int compareLatest = TimeSpan.Compare(scheduledTimeOfDay, mLatestNoficationTime);

        bool needsTimeSet = false;
        
        // TimeSpan.Compare returns only -1, 0 or 1, so an exact match with a bound counts as
        // inside the window.
        if (compareEarliest == -1) 
        {   
            needsTimeSet = true;
            //schedule for earliest notification time on the same day
            theScheduledTime = new DateTime(theScheduledTime.Year, theScheduledTime.Month, theScheduledTime.Day, mEarliestNotificationTime.Hours, mEarliestNotificationTime.Minutes, mEarliestNotificationTime.Seconds);
        }
        else if (compareLatest == 1)
        {
            needsTimeSet = true;
            //schedule for earliest notification time on next day
            theScheduledTime = new DateTime(theScheduledTime.Year, theScheduledTime.Month, theScheduledTime.Day, mEarliestNotificationTime.Hours, mEarliestNotificationTime.Minutes, mEarliestNotificationTime.Seconds).AddDays(1);
        }

        if (needsTimeSet)
        {
            // Recomputes the delay from the current time. A requested time already in the past can
            // give a negative value: at 8:00 a request for -7200 s becomes 7:00 today, one hour
            // ago, and is clamped to 0.
            long ticks = theScheduledTime.Ticks - DateTime.Now.Ticks;
            scheduledTimeOfDay = new TimeSpan(ticks);
            float secondsF = (float) scheduledTimeOfDay.TotalSeconds;
            // The cast truncates any fractional second toward zero.
            seconds = (int) secondsF;
            if (seconds < 0) 
            {
                seconds = 0;
            }
        }
        
        return seconds;
    }

    /// <summary>
    /// The base version makes no native call; it only records the expected fire time for
    /// HasFutureScheduledLocalNotification.
    /// </summary>
    public virtual void scheduleLocalNotification(int requestCode, int seconds, string bodyText, string actionText) 
    {
        seconds = ApplyEarliestAndLatestNotificationTimes(seconds);
        
        // custom code to flag these timers AND get the expiration time for these notifications
        string flagKey = LOCAL_PUSH_NOTE_PRE_KEY + requestCode.ToString();                    
        // Uses the adjusted delay, so the stored time matches the window-corrected schedule.
        DateTime scheduledTime = DateTime.Now.AddSeconds(seconds);
        PlayerPrefs.SetString(flagKey, scheduledTime.ToString());
    }

    /// <summary>
    /// Records no PlayerPrefs entry, so notifications scheduled this way are invisible to
    /// HasFutureScheduledLocalNotification.
    /// </summary>
    public virtual void scheduleLocalNotification(int seconds, string bodyText, string actionText) 
    {
        seconds = ApplyEarliestAndLatestNotificationTimes(seconds);
    }

    public virtual void cancelLocalNotification(int requestCode) 
    {
        string flagKey = LOCAL_PUSH_NOTE_PRE_KEY + requestCode.ToString();        
        // Writes an empty string instead of deleting the key, and
        // HasFutureScheduledLocalNotification reads an empty entry as nothing scheduled.
        PlayerPrefs.SetString(flagKey, string.Empty);      
    }

    public virtual void cancelLocalNotification() 
    {

    }

    public virtual void updateLocalNotification(int requestCode, int seconds, string bodyText, string actionText) 
    {
        // Cancelling first clears any native notification with the same code, and scheduling then
        // overwrites the PlayerPrefs entry.
        cancelLocalNotification(requestCode);
        scheduleLocalNotification(requestCode, seconds, bodyText, actionText);
    }
    
    /// <summary>
    /// True only when the entry exists, is non-empty, and parses to a time at or after now. A
    /// missing, blank or past entry gives false.
    /// </summary>
    public bool HasFutureScheduledLocalNotification (int requestCode)
    {
        string key = LOCAL_PUSH_NOTE_PRE_KEY + requestCode.ToString();
        if (PlayerPrefs.HasKey(key))
        {
            string msg = PlayerPrefs.GetString(key);
            if (msg != string.Empty)
            {
                DateTime schedTime = Convert.ToDateTime(msg);
                int compare = DateTime.Compare(schedTime, DateTime.Now);
                if (compare >= 0) 
                {
                    return true;
                }
            }
        }
        return false;
    }

    public string getKeyForRequestCode(int requestCode) 
    {
        // For example, request code 5 gives "LOCAL_PUSH_NOTE_5", the same key the schedule and
        // cancel methods build.
        return LOCAL_PUSH_NOTE_PRE_KEY + requestCode.ToString();
    }
    
    protected bool hasLocalNotificationClicked()
    {
        return PlayerPrefs.HasKey(LOCAL_PUSH_NOTE_CLICKED_KEY);
    }
    
    protected int getLocalNotificationClicked()
    {
        return PlayerPrefs.GetInt(LOCAL_PUSH_NOTE_CLICKED_KEY);
    }
    
    protected void clearLocalNotificationClicked()
    {
        PlayerPrefs.DeleteKey(LOCAL_PUSH_NOTE_CLICKED_KEY);
    }

    /// <summary>
    /// The key is deleted only after the event returns, so an exception thrown by a handler leaves
    /// it for the next check.
    /// </summary>
    protected void HandleLocalNotificationClicked()
    {
        int notificationId = getLocalNotificationClicked();
        Cytera.LaunchPadFramework.Logger.LogDebug(this, "handling local notification clicked: " + notificationId);
        NotificationReadEvent(notificationId);
        clearLocalNotificationClicked();
    }

    protected void OnApplicationPause(bool pauseStatus)
    {
        // A pauseStatus of false means the app is resuming, which is when a tapped notification
        // brings it back.
        if(!pauseStatus)
        {
            if (hasLocalNotificationClicked())
            {
                HandleLocalNotificationClicked();
            }
        }
    }


}
