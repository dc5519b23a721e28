// Stand-in for the Pushwoosh push SDK, which is not rebuilt: no push service is here, so every
// registration fails.
using System;
using UnityEngine;

public class Pushwoosh
{
    public static string ApplicationCode;
    public static string GcmProjectNumber;

    public static Pushwoosh Instance { get; } = new Pushwoosh();

    public event Action<string> OnRegisteredForPushNotifications;
    public event Action<string> OnFailedToRegisteredForPushNotifications;
    public event Action<string> OnPushNotificationsReceived;

    public void RegisterForPushNotifications()
    {
        Debug.Log("Push registration of " + ApplicationCode + " failed: no push service");
        OnFailedToRegisteredForPushNotifications?.Invoke("no push service");
    }

    public void SetBadgeNumber(int number)
    {
        Debug.Log("Badge number " + number);
    }
}
