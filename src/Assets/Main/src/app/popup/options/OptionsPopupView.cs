/*
 * Shows the options popup without a restart button, with back, sound and exit buttons wired in
 * Awake. Init syncs the sound toggle with SoundModel and picks the exit button's sprite from the
 * current screen, so the picture matches what OnExitButtonClicked will do: return to the start
 * screen from elsewhere, or quit from the start screen. FadeIn slides the panel up into place, and
 * each handler plays the click sound and logs a Google Analytics event.
 */
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;
using Assets.Main.src.app.model;
using Assets.Main.src.app.storage;

namespace Assets.Main.src.app.popup.options
{
    public class OptionsPopupView : MonoBehaviour
    {

        public GameObject Panel;
        public Button BackButton;
        public Button SoundButton;
        public Button ExitButton;

        /// <summary>
        /// ExitSprite1 is shown on the start screen, where exit quits the application, and
        /// ExitSprite2 on every other screen, where exit goes back to the start screen.
        /// </summary>
        public Sprite ExitSprite1;
        public Sprite ExitSprite2;

        // Use this for initialization
        void Awake()
        {
            BackButton.onClick.AddListener(OnBackButtonClicked);
            SoundButton.onClick.AddListener(OnSoundButtonClicked);
            ExitButton.onClick.AddListener(OnExitButtonClicked);
        }

        private void OnExitButtonClicked()
        {
            MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "OptionsPopup/ExitButton", 0);

            SoundModel.Instance.PlaySound(SoundEnum.ButtonClick);

            // Uses the same screen test as Init, so the action taken here matches the sprite
            // chosen there.
            if (ScreenHolder.Instance._currentScreenID != ScreenEnum.StartScreen)
            {
                ScreenHolder.Instance.CloseAllPopups();
                ScreenHolder.Instance.ShowStartScreen();
            }
            else
            {
                Application.Quit();
            }
        }

        private void OnSoundButtonClicked()
        {
            MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "OptionsPopup/SoundButton", 0);

            SoundModel.Instance.PlaySound(SoundEnum.ButtonClick);
            SoundButton.GetComponent<ToggleButton>().SwitchState();
            // The stored flag is toggled by reading and negating it; the sprite flipped just above
            // agrees with it only if Init aligned the two beforehand.
            SoundModel.Instance.SetIsSoundEnabled(!SoundModel.Instance.GetIsSoundEnabled());
        }

        private void OnBackButtonClicked()
        {
            MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "OptionsPopup/BackButton", 0);

            SoundModel.Instance.PlaySound(SoundEnum.ButtonClick);
            ScreenHolder.Instance.CloseAllPopups();
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        public void Init()
        {
            SoundButton.GetComponent<ToggleButton>().SetIsFirstStateActive(SoundModel.Instance.GetIsSoundEnabled());

            // The current screen ID must already be set when Init runs, because the exit sprite is
            // chosen from it here and not re-checked later.
            if (ScreenHolder.Instance._currentScreenID != ScreenEnum.StartScreen)
            {
                ExitButton.GetComponent<Image>().sprite = ExitSprite2;
            }
            else
            {
                ExitButton.GetComponent<Image>().sprite = ExitSprite1;
            }
        }

        public void FadeIn()
        {
            // Same slide-in as the in-game options popup: from 800 units below the world origin to
            // the origin in half a second with EaseOutBack.
            Panel.transform.position = new Vector3(0, -800, 0);
            HOTween.To(Panel.transform, 0.5f, new TweenParms().Prop("position", new Vector3(0, 0, 0)).Ease(EaseType.EaseOutBack));
        }
    }
}
