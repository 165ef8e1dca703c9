// Stand-in for the AppLovin Unity plugin (legacy static API): SDK key, init, the listener object,
// interstitials and rewarded interstitials. No network: after InitializeSdk with a non-empty key a
// load succeeds at once; without a key it fails. A load asked for before InitializeSdk is kept and
// answered once the SDK has started and its listener is named. Results go back as the real plugin
// sends them, an event string to the listener GameObject: GameObject.Find(listener).SendMessage(
// "onAppLovinEventReceived", event).
using UnityEngine;

public static class AppLovin
{
    private const string ListenerMethod = "onAppLovinEventReceived";

    private static string sdkKey;
    private static bool initialized;
    private static bool started;
    private static bool interstitialAsked, rewardedAsked;
    private static string listenerName;
    private static bool interstitialReady;
    private static bool rewardedReady;

    public static void SetSdkKey(string sdkKey)
    {
        AppLovin.sdkKey = sdkKey;
    }

    /// <summary>Starts the SDK; it works only when a non-empty SDK key was set first.</summary>
    public static void InitializeSdk()
    {
        initialized = !string.IsNullOrEmpty(sdkKey);
        started = true;
        if (!initialized) Debug.LogWarning("AppLovin: InitializeSdk without an SDK key");
        AnswerAsked();
    }

    /// <summary>Names the GameObject that receives the event strings.</summary>
    public static void SetUnityAdListener(string gameObjectToNotify)
    {
        listenerName = gameObjectToNotify;
        AnswerAsked();
    }

    // The loads kept from before InitializeSdk, answered once there is someone to tell.
    private static void AnswerAsked()
    {
        if (!started || string.IsNullOrEmpty(listenerName)) return;
        if (interstitialAsked) PreloadInterstitial();
        if (rewardedAsked) LoadRewardedInterstitial();
        interstitialAsked = rewardedAsked = false;
    }

    // Interstitials ------------------------------------------------------------------------

    public static void PreloadInterstitial()
    {
        if (!started) { interstitialAsked = true; return; }
        if (!initialized)
        {
            Send("LOADINTERFAILED");
            return;
        }
        interstitialReady = true;
        Send("LOADEDINTER");
    }

    public static bool HasPreloadedInterstitial()
    {
        return initialized && interstitialReady;
    }

    /// <summary>Shows the loaded interstitial, which is then used up. Nothing happens when none is loaded.</summary>
    public static void ShowInterstitial()
    {
        if (!HasPreloadedInterstitial()) return;
        interstitialReady = false;
        Send("DISPLAYEDINTER");
        Send("HIDDENINTER");
    }

    // Rewarded interstitials ------------------------------------------------------------------

    public static void LoadRewardedInterstitial()
    {
        if (!started) { rewardedAsked = true; return; }
        if (!initialized)
        {
            Send("LOADREWARDEDFAILED");
            return;
        }
        rewardedReady = true;
        Send("LOADEDREWARDED");
    }

    public static bool IsIncentInterstitialReady()
    {
        return initialized && rewardedReady;
    }

    /// <summary>
    /// Shows the loaded rewarded ad to its end: displayed, reward approved, hidden. The ad is then
    /// used up. Nothing happens when none is loaded.
    /// </summary>
    public static void ShowRewardedInterstitial()
    {
        if (!IsIncentInterstitialReady()) return;
        rewardedReady = false;
        Send("DISPLAYEDREWARDED");
        Send("REWARDAPPROVEDINFO|1|Reward");
        Send("HIDDENREWARDED");
    }

    private static void Send(string eventString)
    {
        if (string.IsNullOrEmpty(listenerName)) return;
        GameObject listener = GameObject.Find(listenerName);
        if (listener == null)
        {
            Debug.LogWarning("AppLovin: no listener object named " + listenerName);
            return;
        }
        listener.SendMessage(ListenerMethod, eventString);
    }

    /// <summary>Called by Host.Reset: a fresh, uninitialised SDK.</summary>
    internal static void ResetState()
    {
        sdkKey = null;
        initialized = started = interstitialAsked = rewardedAsked = false;
        listenerName = null;
        interstitialReady = false;
        rewardedReady = false;
    }
}
