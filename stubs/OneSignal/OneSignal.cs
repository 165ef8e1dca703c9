// Stand-in for the OneSignal Unity SDK (2.x API): the StartInit builder chain, the ids callback and
// the notification types. No network and no push service: EndInit records the settings and
// registers the device, which completes at the end of the frame: the player id (derived from the
// app id and SystemInfo.deviceUniqueIdentifier) then goes to idsAvailableDelegate, as the SDK's
// callback does. Pushes come only from the host (OneSignalPush.PushHost).
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class OneSignal
{
    public enum OSInFocusDisplayOption { InAppAlert, Notification }

    public delegate void NotificationReceived(OSNotification notification);
    public delegate void NotificationOpened(OSNotificationOpenedResult result);
    public delegate void IdsAvailableCallback(string playerID, string pushToken);

    public class UnityBuilder
    {
        public string appID;
        public NotificationReceived notificationReceivedDelegate;
        public OSInFocusDisplayOption displayOption = OSInFocusDisplayOption.InAppAlert;

        public UnityBuilder HandleNotificationReceived(NotificationReceived inNotificationReceivedDelegate)
        {
            notificationReceivedDelegate = inNotificationReceivedDelegate;
            return this;
        }

        public UnityBuilder HandleNotificationOpened(NotificationOpened inNotificationOpenedDelegate)
        {
            return this;
        }

        public UnityBuilder InFocusDisplaying(OSInFocusDisplayOption display)
        {
            displayOption = display;
            return this;
        }

        public void EndInit()
        {
            OneSignal.Init(this);
        }
    }

    /// <summary>Receives the ids once registration completes.</summary>
    public static IdsAvailableCallback idsAvailableDelegate;

    internal static UnityBuilder builder;
    internal static string playerId;

    public static UnityBuilder StartInit(string appID, string googleProjectNumber = null)
    {
        UnityBuilder b = new UnityBuilder();
        b.appID = appID;
        return b;
    }

    private static void Init(UnityBuilder b)
    {
        if (string.IsNullOrEmpty(b.appID))
        {
            Debug.LogWarning("OneSignal: EndInit needs an app id");
            return;
        }
        builder = b;
        using (MD5 md5 = MD5.Create())
        {
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(b.appID + "/" + SystemInfo.deviceUniqueIdentifier));
            playerId = new Guid(hash).ToString();
        }
        // Registration completes after the caller's frame: the player id and a null push token
        // (no push service here).
        Host.endOfFrame += () =>
        {
            if (builder == b && idsAvailableDelegate != null) idsAvailableDelegate(playerId, null);
        };
    }

    /// <summary>Called by Host.Reset: no init, no callbacks.</summary>
    internal static void ResetState()
    {
        builder = null;
        playerId = null;
        idsAvailableDelegate = null;
    }
}

public class OSNotification
{
    public bool shown;
}

public class OSNotificationOpenedResult { }

namespace OneSignalPush
{
    /// <summary>
    /// Host hook (not part of the SDK): plays the push service's part so a test can deliver a
    /// notification to the handlers given to the builder. Nothing is delivered before EndInit.
    /// </summary>
    public static class PushHost
    {
        /// <summary>A push arrives while the app runs. Returns false when OneSignal is not initialised.</summary>
        public static bool Receive(OSNotification notification)
        {
            OneSignal.UnityBuilder b = OneSignal.builder;
            if (b == null) return false;
            notification.shown = b.displayOption == OneSignal.OSInFocusDisplayOption.Notification;
            if (b.notificationReceivedDelegate != null) b.notificationReceivedDelegate(notification);
            return true;
        }
    }
}
