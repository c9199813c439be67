using UnityEngine;

namespace Assets.Main.src.app.model
{
    /// <summary>
    /// Banner and interstitial ads.
    /// </summary>
    public class AdsHelper : MonoBehaviour
    {
        public static AdsHelper Instance;

        private void Awake()
        {
            Instance = this;
        }

        public void DestroyBanner()
        {
        }

        public void DisplaySmartBanner()
        {
        }

        public void RequestInterstitial()
        {
        }

        public bool IsInterstitialReady()
        {
            return false;
        }

        public void DisplayInterstitial()
        {
        }
    }
}
