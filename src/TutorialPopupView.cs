/*
 * Runs the tutorial popup. Its Play button plays the click sound, closes every popup, then loads
 * the level screen for the level ID GameModel currently holds, and logs a Google Analytics event.
 * Init is empty, and FadeIn grows the panel from zero scale to full size in half a second.
 */
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;
using Assets.Main;
using Assets.Main.src.app.model;
using Assets.Main.src.app.storage;

public class TutorialPopupView : MonoBehaviour {

    public GameObject Panel;
    public Button PlayButton;

    // Use this for initialization
    void Awake () {
        PlayButton.onClick.AddListener(OnPlayClicked);
	}

    private void OnPlayClicked()
    {
        SoundModel.Instance.PlaySound(SoundEnum.ButtonClick);

        // Popups close before the level screen is shown, so none is left over the newly loaded
        // level.
        ScreenHolder.Instance.CloseAllPopups();

        ScreenHolder.Instance.ShowLevelScreen(GameModel.Instance._currentLevelID);

        MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "TutorialPopup/PlayButton", 0);
    }

    void Start () {
	
	}

    void Update () {
	
	}

    public void Init()
    {

    }

    public void FadeIn()
    {
        Panel.transform.localScale = new Vector3(0, 0, 0);
        HOTween.To(Panel.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(1, 1, 1)).Ease(EaseType.EaseOutBack));
    }
}
