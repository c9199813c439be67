/*
 * Implements a two-state image button: a bool records which of two sprites is showing, and the
 * chosen sprite is written into the Image on this GameObject. SwitchState flips the state, and
 * SetIsFirstStateActive forces it, which lets callers align it with outside data.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.popup.options
{
    public class ToggleButton : MonoBehaviour
    {

        public Sprite FirstSprite;
        public Sprite SecondSprite;

        /// <summary>
        /// Starts true, but the Image keeps its editor sprite until SwitchState or
        /// SetIsFirstStateActive is first called.
        /// </summary>
        private bool _firstStateActive = true;

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        public void SwitchState()
        {
            // Flips first and then shows the sprite for the new state, so a call made in the first
            // state shows SecondSprite.
            _firstStateActive = !_firstStateActive;

            if (_firstStateActive)
            {
                gameObject.GetComponent<Image>().sprite = FirstSprite;
            }
            else
            {
                gameObject.GetComponent<Image>().sprite = SecondSprite;
            }
        }

        public void SetIsFirstStateActive(bool isFirstStateActive)
        {
            if (isFirstStateActive)
            {
                _firstStateActive = true;
                gameObject.GetComponent<Image>().sprite = FirstSprite;
            }
            else
            {
                _firstStateActive = false;
                gameObject.GetComponent<Image>().sprite = SecondSprite;
            }
        }
    }
}
