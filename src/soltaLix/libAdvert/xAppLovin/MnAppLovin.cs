/*
 * Singleton that initialises the AppLovin SDK at Start and turns its text event messages into
 * static Actions that ad classes subscribe to.
 */
using System;
using UnityEngine;

namespace soltaLix.libAdvert.xAppLovin
{
    public class MnAppLovin : Singleton<MnAppLovin>
    {
        public string key = "AppLovin-key";
        private void Start()
        {
            Init();
        }
        void Init()
        {
            Debug.Log("Init MnAppLovin");
            // The inspector key is looked up through MnIdPlatform, and the id it returns becomes
            // the SDK key before initialisation runs.
            string keyId = MnIdPlatform.GetIdPlatform(key);
            AppLovin.SetSdkKey(keyId);
            AppLovin.InitializeSdk();
            AppLovin.SetUnityAdListener(nameof(MnAppLovin));
        }
        void onAppLovinEventReceived(string value)
        {
            Debug.Log(value);
            // The checks are independent ifs that match substrings, so a message holding several
            // markers fires each matching action in the order listed.
            if (value.Contains("LOADEDINTER"))
            {
                onLoadInterstitial();
            }
            if (value.Contains("LOADINTERFAILED"))
            {
                onLoadFailInterstitial();
            }
            if (value.Contains("HIDDENINTER"))
            {
                onCloseInterstitial();
            }
            if (value.Contains("LOADEDREWARDED"))
            {
                onLoadRewarded();
            }
            if (value.Contains("LOADREWARDEDFAILED"))
            {
                onLoadFailRewarded();
            }
            if (value.Contains("HIDDENREWARDED"))
            {
                onCloseRewarded();
            }
            if (value.Contains("REWARDAPPROVEDINFO"))
            {
                onCompleteRewarded();
            }
        }

        /// <summary>
        /// Each Action starts as an empty lambda, so invoking it never hits null, even after every
        /// added handler has been removed.
        /// </summary>
        public static Action
            onLoadInterstitial = () => { },
            onLoadFailInterstitial = () => { },
            onCloseInterstitial = () => { },

            onLoadRewarded = () => { },
            onLoadFailRewarded = () => { },
            onCloseRewarded = () => { },
            onCompleteRewarded = () => { };
            
    }
}
