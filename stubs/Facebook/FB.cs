// Stand-in for the social network's SDK (a sign-in service): sign-in succeeds as a local user,
// the user's picture is a blank texture and posts are printed.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST }

    public interface IResult { string Error { get; } }
    public interface ILoginResult : IResult { }
    public interface IGraphResult : IResult { Texture2D Texture { get; } }

    public static class FB
    {
        private class Result : ILoginResult, IGraphResult
        {
            public string Error { get; set; }
            public Texture2D Texture { get; set; }
        }

        public static bool IsLoggedIn { get; private set; }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
        {
            // A fresh start keeps no session.
            IsLoggedIn = false;
            onInitComplete?.Invoke();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            IsLoggedIn = true;
            Debug.Log("signed in as a local user");
            callback(new Result());
        }

        /// <summary>A GET answers a blank picture; a POST prints its query and form.</summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, Dictionary<string, string> formData = null)
        {
            var result = new Result { Error = IsLoggedIn ? null : "not signed in" };
            if (IsLoggedIn && method == HttpMethod.GET) result.Texture = new Texture2D(128, 128) { name = "user_picture" };
            if (IsLoggedIn && method == HttpMethod.POST)
                Debug.Log("post " + query + ": " + string.Join(", ", formData ?? new Dictionary<string, string>()));
            callback?.Invoke(result);
        }
    }
}
