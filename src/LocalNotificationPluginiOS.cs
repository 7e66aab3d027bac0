/*
 * iOS variant; it overrides nothing and uses the base behavior.
 */
using UnityEngine;

public class LocalNotificationPluginiOS : LocalNotificationPlugin
{
    public LocalNotificationPluginiOS()
    {

    }
}
