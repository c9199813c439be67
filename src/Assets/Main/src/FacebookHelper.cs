/*
 * Signs in through the SDK's read-permission login and fills in UserManager: OnLogin records
 * whether sign-in worked and, on success, asks for a 128-pixel square picture that OnPicture
 * stores as UserTexture. A failed sign-in only logs the error. PostFeed and PostScore send posts
 * with no callback, so their results go unseen. Instance is set in Awake.
 */
using System.Collections.Generic;
using Assets.Main.src.user;
using Facebook.Unity;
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
            FB.LogInWithReadPermissions(new List<string> { "public_profile" }, OnLogin);
        }

        private void OnLogin(ILoginResult result)
        {
            UserManager.Instance._isLoggedIn = FB.IsLoggedIn;
            if (!FB.IsLoggedIn)
            {
                Debug.Log(result.Error);
                return;
            }
            // The picture comes after sign-in; the start screen shows it once it is set.
            FB.API("/me/picture?type=square&width=128&height=128", HttpMethod.GET, OnPicture);
        }

        private void OnPicture(IGraphResult result)
        {
            UserManager.Instance.UserTexture = result.Texture;
        }

        public void PostFeed(int maxNumber, int score)
        {
            FB.API("/me/feed", HttpMethod.POST, null, new Dictionary<string, string>
            {
                { "message", "I got " + maxNumber + " with a score of " + score + "!" }
            });
        }

        public void PostScore(int score)
        {
            FB.API("/me/scores", HttpMethod.POST, null, new Dictionary<string, string> { { "score", score.ToString() } });
        }
    }
}
