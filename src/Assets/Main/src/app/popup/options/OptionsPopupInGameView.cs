/*
 * Shows the in-game options popup with back, restart, sound and exit buttons. Awake wires each
 * button to a handler, Init makes the sound toggle's picture match the SoundModel flag, and FadeIn
 * slides the panel up into view. Every handler plays the click sound and logs a Google Analytics
 * button event, and all navigation goes through the ScreenHolder singleton. Exit returns to the
 * start screen from any other screen, and quits the application when the start screen is already
 * current.
 */
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;
using Assets.Main.src.app.storage;
using Assets.Main.src.app.model;

namespace Assets.Main.src.app.popup.options
{
    public class OptionsPopupInGameView : MonoBehaviour
    {

        public GameObject Panel;
        public Button BackButton;
        public Button RestartButton;
        public Button SoundButton;
        public Button ExitButton;

        // Use this for initialization
        void Awake()
        {
            // Awake runs once per component instance, so each handler is attached once; adding the
            // same listeners anywhere else would make one click run a handler twice.
            BackButton.onClick.AddListener(OnBackButtonClicked);
            RestartButton.onClick.AddListener(OnRestartButtonClicked);
            SoundButton.onClick.AddListener(OnSoundButtonClicked);
            ExitButton.onClick.AddListener(OnExitButtonClicked);
        }

        private void OnExitButtonClicked()
        {
            MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "OptionsIngamePopup/HomeButton", 0);

            SoundModel.Instance.PlaySound(SoundEnum.ButtonClick);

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
            SoundModel.Instance.PlaySound(SoundEnum.ButtonClick);
            // The button picture and the model flag are flipped separately, so they stay in step
            // only if Init has first set the toggle from GetIsSoundEnabled.
            SoundButton.GetComponent<ToggleButton>().SwitchState();
            SoundModel.Instance.SetIsSoundEnabled(!SoundModel.Instance.GetIsSoundEnabled());

            MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "OptionsIngamePopup/SoundButton", 0);
        }

        private void OnRestartButtonClicked()
        {
            SoundModel.Instance.PlaySound(SoundEnum.ButtonClick);
            ScreenHolder.Instance.CloseAllPopups();
            // Restart reloads the level whose ID GameModel holds as current, and all popups are
            // closed first so none stays over the reloaded level.
            ScreenHolder.Instance.ShowLevelScreen(GameModel.Instance._currentLevelID);

            MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "OptionsIngamePopup/RestartLevelButton", 0);
        }

        private void OnBackButtonClicked()
        {
            MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "OptionsIngamePopup/BackButton", 0);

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
            // Enabled sound shows the toggle's first sprite and disabled sound its second, which
            // is the pairing OnSoundButtonClicked then keeps by flipping both together.
            SoundButton.GetComponent<ToggleButton>().SetIsFirstStateActive(SoundModel.Instance.GetIsSoundEnabled());
        }

        public void FadeIn()
        {
            // This sets the world position, not the local one: the panel starts 800 units below
            // the origin and tweens to (0,0,0) in 0.5 seconds, and EaseOutBack overshoots slightly
            // before settling.
            Panel.transform.position = new Vector3(0, -800, 0);
            HOTween.To(Panel.transform, 0.5f, new TweenParms().Prop("position", new Vector3(0, 0, 0)).Ease(EaseType.EaseOutBack));
        }
    }
}
