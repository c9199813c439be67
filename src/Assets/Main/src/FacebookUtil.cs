/*
 * True when Unity reports any network reachability, by carrier data or local network.
 */
using UnityEngine;

namespace Assets.Main.src
{
    public static class FacebookUtil
    {
        public static bool IsInternetConnectionAwailable()
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }
    }
}
