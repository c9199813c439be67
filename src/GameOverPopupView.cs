/*
 * Drives the game-over popup. ScreenHolder activates it, then calls Init to fill in the score, max
 * score and max-number image from GameModel and to request an interstitial ad. It then calls
 * FadeIn to scale the panel in and play the game-over sound. Play shows an ad if one is ready,
 * closes every popup and returns to game selection. Share posts the max number and score to
 * Facebook only when online and logged in, and otherwise opens the matching connect popup.
 */
using Assets.Main;
using Assets.Main.src;
using Assets.Main.src.app.model;
using Assets.Main.src.app.storage;
using Assets.Main.src.user;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;
using UnityEngine.UI;

public class GameOverPopupView : MonoBehaviour
{
    public GameObject Panel;

    public GameObject ScoreText;
    public GameObject MaxScoreText;

    public Button PlayButton;
    public Button ShareButton;
    
    public GameObject NumberImage;

    public GameOverPopupView()
    {
        
    }

    private void Awake()
    {
        // Awake runs once per instance, and ScreenHolder reuses a single instance of this popup,
        // so the listeners are registered only once.
        PlayButton.onClick.AddListener(OnPlayClicked);
        ShareButton.onClick.AddListener(OnShareClicked);
    }

    private void OnShareClicked()
    {
        if (FacebookUtil.IsInternetConnectionAwailable())
        {
            if(!UserManager.Instance.IsLoggendIn())
                ScreenHolder.Instance.ShowFacebookConnectPopup();
            else
            {
                FacebookHelper.Instance.PostFeed(GameModel.Instance._currentMaxNumber, GameModel.Instance._currentScore);
            }
        }
        else
        {
            ScreenHolder.Instance.ShowInternetConnectPopup();
        }
    }

    private void OnPlayClicked()
    {
        // If no ad is ready yet, play continues without one.
        if (AdsHelper.Instance.IsInterstitialReady())
        {
            AdsHelper.Instance.DisplayInterstitial();
        }
        // Popups are closed before the screen switch, so the select screen is not left under a
        // stale game-over popup.
        ScreenHolder.Instance.CloseAllPopups();
        ScreenHolder.Instance.ShowSelectGameScreen();

        MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "GameOverPopup/PlayButton", 0);

    }

    private void Start ()
	{
		
	}
	private void Update ()
	{
		
	}

    public void Init()
    {
        ScoreText.GetComponentInChildren<Text>().text = GameModel.Instance._currentScore.ToString();
        MaxScoreText.GetComponentInChildren<Text>().text = "max " + GameModel.Instance._maxScore.ToString();
        NumberImage.GetComponent<NumberImageHelper>().SetMaxNumberImage(GameModel.Instance._currentMaxNumber);

        AdsHelper.Instance.RequestInterstitial();
    }

    public void FadeIn()
    {
        // The scale is reset before each tween, so every reopen replays the pop-in from nothing
        // instead of starting from full size.
        Panel.transform.localScale = new Vector3(0, 0, 0);

        HOTween.To(Panel.transform, 0.5f,
            new TweenParms().Prop("localScale", new Vector3(1, 1, 1)).
                Ease(EaseType.EaseOutBack));

        SoundModel.Instance.PlaySound(SoundEnum.GameOver);
    }
}
