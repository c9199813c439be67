using UnityEngine;

namespace Assets.Main.src
{
    /// <summary>
    /// Sign-in and posts through the social network's SDK.
    /// </summary>
    public class FacebookHelper : MonoBehaviour
    {
        public static FacebookHelper Instance;

        private void Awake()
        {
            Instance = this;
        }

        public void Login()
        {
        }

        public void PostFeed(int maxNumber, int score)
        {
        }

        public void PostScore(int score)
        {
        }
    }
}
