// Stand-in for an ad SDK: a banner and an interstitial that print what they would show.
using UnityEngine;

namespace Ads
{
    public class Banner
    {
        public Banner() { Debug.Log("ad: banner shown"); }

        public void Destroy() { Debug.Log("ad: banner removed"); }
    }

    public class Interstitial
    {
        /// <summary>An ad loads only over a connection.</summary>
        public bool IsLoaded { get; private set; }

        public void Load() { IsLoaded = Application.internetReachability != NetworkReachability.NotReachable; }

        public void Show()
        {
            if (IsLoaded) Debug.Log("ad: interstitial shown");
            IsLoaded = false;
        }
    }
}
