/*
 * Android version of the notification plugin. Scheduling and cancelling go to a native Java
 * singleton fetched in Initialize, and the base class's window adjustment and PlayerPrefs
 * bookkeeping stay in place. Initialize must run before any other call, because every override
 * uses the native object it stores.
 */
using System;
using UnityEngine;

public class LocalNotificationPluginAndroid : LocalNotificationPlugin 
{
    private AndroidJavaObject mAndroidLocalNotificationPlugin;
    
    public override void Initialize() 
    {
        // The base call resets the window and handles any pending click before the native object
        // is looked up.
        base.Initialize();
        using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.cytera.glendale.plugins.LocalNotificationPlugin")) 
        {
            if (androidJavaClass != null)
            {            
                mAndroidLocalNotificationPlugin = androidJavaClass.CallStatic<AndroidJavaObject>("getInstance");
            }
        }
    }

    public override void scheduleLocalNotification(int requestCode, int seconds, string bodyText, string actionText) 
    {
        seconds = ApplyEarliestAndLatestNotificationTimes(seconds);
        // The same adjusted delay goes to the native side and to the stored expiry, so the two
        // agree.
        mAndroidLocalNotificationPlugin.Call("scheduleLocalNotification", requestCode, seconds, bodyText, actionText);

        // custom code to flag these timers AND get the expiration time for these notifications
        string flagKey = LOCAL_PUSH_NOTE_PRE_KEY + requestCode.ToString();                    
        DateTime scheduledTime = DateTime.Now.AddSeconds(seconds);
        PlayerPrefs.SetString(flagKey, scheduledTime.ToString());
    }

    public override void scheduleLocalNotification(int seconds, string bodyText, string actionText) 
    {
        seconds = ApplyEarliestAndLatestNotificationTimes (seconds);
        // No PlayerPrefs entry is written for this overload.
        mAndroidLocalNotificationPlugin.Call("scheduleLocalNotification", seconds, bodyText, actionText);
    }

    public override void cancelLocalNotification(int requestCode) 
    {
        mAndroidLocalNotificationPlugin.Call("cancelLocalNotification", requestCode);
        string flagKey = LOCAL_PUSH_NOTE_PRE_KEY + requestCode.ToString();        
        PlayerPrefs.SetString(flagKey, string.Empty);      
    }

    public override void cancelLocalNotification() 
    {
        // Only the native side is cancelled. Request-code entries in PlayerPrefs remain, so
        // HasFutureScheduledLocalNotification can still report their times as pending.
        mAndroidLocalNotificationPlugin.Call("cancelLocalNotification");
    }
}
