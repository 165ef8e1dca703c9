// Stand-in for the Google Analytics V3 Unity plugin (GoogleAnalyticsV3 component): the inspector
// settings the game fills in and LogScreen. No network: the tracker starts once, in Awake, with the
// tracking code of this platform (the host is neither Android nor iOS, so otherTrackingCode), and
// each screen hit is kept in loggedScreens instead of being sent.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public string androidTrackingCode;
    public string IOSTrackingCode;
    public string otherTrackingCode;

    public string productName;
    public string bundleIdentifier;
    public string bundleVersion;

    /// <summary>Host record (not part of the plugin): the screen names sent, in order.</summary>
    [System.NonSerialized]
    public readonly List<string> loggedScreens = new List<string>();

    private string trackingCode;
    private bool initialized;

    private void Awake()
    {
        InitializeTracker();
    }

    /// <summary>Once only, as in the plugin: codes set after the tracker started are not read.</summary>
    private void InitializeTracker()
    {
        if (initialized) return;
        initialized = true;
        trackingCode = otherTrackingCode;
        if (string.IsNullOrEmpty(trackingCode)) Debug.LogWarning("GoogleAnalyticsV3: no tracking code, hits are dropped");
    }

    /// <summary>Sends a screen hit; dropped when the tracker has no tracking code.</summary>
    public void LogScreen(string title)
    {
        InitializeTracker();
        if (string.IsNullOrEmpty(trackingCode)) return;
        loggedScreens.Add(title);
    }
}
