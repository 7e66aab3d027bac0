/*
 * Registers the local notification plugin for startup. The base class is the default, and the iOS
 * and Android subclasses are chosen by runtime platform. Each one runs CommonInit.
 */
using System.Collections;
using System.Collections.Generic;
using Cytera.LaunchPadFramework;
using UnityEngine;

public class InitActionLocalNotificationPlugin : CrossPlatformInitAction
{
    public InitActionLocalNotificationPlugin() : base(true, true, null)
    {
        SetDefaultType<LocalNotificationPlugin>(CommonInit);
        AddType<LocalNotificationPluginiOS>(RuntimePlatform.IPhonePlayer, CommonInit);
        AddType<LocalNotificationPluginAndroid>(RuntimePlatform.Android, CommonInit);
    }

    void CommonInit(LocalNotificationPlugin instance, string targetSkuName, IDictionary<string, object> settings)
    {
        // Stored under the base type, so callers fetch it from Service without knowing which
        // platform subclass was created; Initialize runs only after registration.
        Cytera.MobileNetwork.Service.Set<LocalNotificationPlugin>(instance);
        instance.Initialize();
    }
}
