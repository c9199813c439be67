using UnityEngine;

namespace Assets.Main.src.app.screen.selectGameScreen
{
    /// <summary>
    /// Lock state lives on the button; click handlers read _isLocked and return early.
    /// </summary>
    public class SelectGameButton : MonoBehaviour
    {
        public GameObject Lock;
        public bool _isLocked = false;

        // Use this for initialization
        void Start()
        {

        }

        public void SetIsLocked(bool isLocked)
        {
            // The flag and the lock overlay are always set together.
            _isLocked = isLocked;
            Lock.SetActive(isLocked);
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
