/*
 * Keeps at most one banner and the latest interstitial, with Instance set in Awake.
 * DisplaySmartBanner destroys any banner before making the next. RequestInterstitial replaces the
 * interstitial and starts its load, and IsInterstitialReady is true only once one exists and
 * reports loaded.
 */
using Ads;
using UnityEngine;

namespace Assets.Main.src.app.model
{
    /// <summary>
    /// Banner and interstitial ads.
    /// </summary>
    public class AdsHelper : MonoBehaviour
    {
        public static AdsHelper Instance;

        private Banner _banner;
        private Interstitial _interstitial;

        private void Awake()
        {
            Instance = this;
        }

        public void DestroyBanner()
        {
            if (_banner != null)
            {
                _banner.Destroy();
                // Clearing the field makes a second call do nothing.
                _banner = null;
            }
        }

        /// <summary>
        /// One banner at a time: a new board's banner replaces the one before.
        /// </summary>
        public void DisplaySmartBanner()
        {
            DestroyBanner();
            _banner = new Banner();
        }

        public void RequestInterstitial()
        {
            _interstitial = new Interstitial();
            _interstitial.Load();
        }

        public bool IsInterstitialReady()
        {
            return _interstitial != null && _interstitial.IsLoaded;
        }

        public void DisplayInterstitial()
        {
            _interstitial.Show();
        }
    }
}
