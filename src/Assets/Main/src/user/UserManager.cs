using UnityEngine;

namespace Assets.Main.src.user
{
    /// <summary>
    /// The signed-in user.
    /// </summary>
    public class UserManager : MonoBehaviour
    {
        public static UserManager Instance;

        public Texture UserTexture;

        // Set by FacebookHelper when a sign-in completes.
        public bool _isLoggedIn;

        private void Awake()
        {
            Instance = this;
        }

        public bool IsLoggendIn()
        {
            return _isLoggedIn;
        }
    }
}
