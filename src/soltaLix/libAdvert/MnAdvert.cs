using UnityEngine;

using soltaLix.libAdvert.xAppLovin;

namespace soltaLix.libAdvert
{
    /// <summary>
    /// Interstitial adverts through AppLovin: one is kept preloaded and shown when the game asks.
    /// </summary>
    public class MnAdvert : Singleton<MnAdvert>
    {
        private void OnEnable()
        {
            MnAppLovin.onCloseInterstitial += OnCloseInterstitial;
        }

        private void OnDisable()
        {
            MnAppLovin.onCloseInterstitial -= OnCloseInterstitial;
        }

        /// <summary>
        /// Shows the preloaded interstitial and returns true; with none ready, asks for one for
        /// the next time and returns false.
        /// </summary>
        public bool TryShowInterstitial()
        {
            if (!AppLovin.HasPreloadedInterstitial())
            {
                AppLovin.PreloadInterstitial();
                return false;
            }
            AppLovin.ShowInterstitial();
            return true;
        }

        /// <summary>
        /// The shown one is used up; the next one loads while the game goes on.
        /// </summary>
        private void OnCloseInterstitial()
        {
            AppLovin.PreloadInterstitial();
        }
    }
}
