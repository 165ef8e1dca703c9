/*
 * Adapts AppLovin rewarded ads to the AdvertBase flow: Register wires MnAppLovin's static rewarded
 * events to base handlers, and Load and Show call the SDK directly.
 */
using UnityEngine;

namespace soltaLix.libAdvert.xAppLovin
{
    public class AppLovinRewarded : AdvertBase
    {
        protected override void Register(bool value)
        {
            if (value)
            {
                MnAppLovin.onLoadRewarded += OnLoad;
                // An ad that loaded before this subscription raised its load event earlier, so
                // readiness is checked here and reported right away.
                if (HasAd())
                {
                    OnLoad();
                }
                MnAppLovin.onLoadFailRewarded += OnLoadFailBase;
                MnAppLovin.onCloseRewarded += OnCloseBase;
                MnAppLovin.onCompleteRewarded += OnRewardBase;
            }
            else
            {
                MnAppLovin.onLoadRewarded -= OnLoad;
                MnAppLovin.onLoadFailRewarded -= OnLoadFailBase;
                MnAppLovin.onCloseRewarded -= OnCloseBase;
                MnAppLovin.onCompleteRewarded -= OnRewardBase;
            }
        }
        void OnLoad()
        {
            // OnLoad wraps SetLoadedBase so it fits the parameterless Action signature the events
            // use.
            SetLoadedBase(true);
        }
        bool HasAd()
        {
            return AppLovin.IsIncentInterstitialReady();
        }

        protected override void Load()
        {
            AppLovin.LoadRewardedInterstitial();
        }
        protected override void Show()
        {
            AppLovin.ShowRewardedInterstitial();
        }
    }
}
