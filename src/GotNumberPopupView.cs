/*
 * Init must run before the popup is shown. It picks the reached-number sprite and the next goal
 * from the current level ID string, fills in the score texts, and requests an interstitial ad,
 * which Play shows only if it has loaded by then. Share first checks for a connection and a login,
 * and only then posts the current max number and score to Facebook. FadeIn plays the game-over
 * sound as the panel grows in.
 */
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;
using Assets.Main.src;
using Assets.Main.src.user;
using Assets.Main.src.app.model;
using Assets.Main.src.app.storage;

/// <summary>
/// Popup for reaching the board's target number. It shows the reached number and the score, and
/// the first time a board's target is reached it unlocks the next board size and saves progress.
/// </summary>
public class GotNumberPopupView : MonoBehaviour {

    public GameObject Panel;
    public GameObject ScoreText;
    public GameObject MaxScoreText;
    public GameObject TryTogetText;
    /// <summary>
    /// Hidden at the start of each Init, and shown again only when that call unlocks something.
    /// </summary>
    public GameObject UnlockText;
    public Button PlayButton;
    public Button ShareButton;

    /// <summary>
    /// Its child Image shows the reached number; Init assigns one of Number7 to Number15 according
    /// to the board size.
    /// </summary>
    public GameObject NumberObject;
    public Sprite Number7;
    public Sprite Number8;
    public Sprite Number9;
    public Sprite Number10;
    public Sprite Number11;
    public Sprite Number12;
    public Sprite Number13;
    public Sprite Number14;
    public Sprite Number15;
    public Sprite Number16;
    public Sprite Number17;

    // Use this for initialization
    void Awake () {
        PlayButton.onClick.AddListener(OnPlayClicked);

        ShareButton.onClick.AddListener(OnShareClicked);
	}

    private void OnShareClicked()
    {
        // With no connection this opens the internet popup. When connected but logged out it opens
        // the Facebook connect popup instead of posting.
        if (FacebookUtil.IsInternetConnectionAwailable())
        {
            if (!UserManager.Instance.IsLoggendIn())
            {
                ScreenHolder.Instance.ShowFacebookConnectPopup();
            }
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
        // The interstitial requested in Init is shown only if it is ready; either way, all popups
        // close right after.
        if (AdsHelper.Instance.IsInterstitialReady())
        {
            AdsHelper.Instance.DisplayInterstitial();
        }

        ScreenHolder.Instance.CloseAllPopups();

        MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "GotNumberPopup/PlayButton", 0);
    }

    void Start () {
	
	}

    void Update () {
	
	}

    public void Init()
    {

        // Reset first, so an unlock message from an earlier Init does not stay visible when
        // nothing new is unlocked.
        UnlockText.SetActive(false);

        // Each board shows sprite NumberN, where N is its size plus 3, asks for a goal of size
        // plus 4, and unlocks the next size. For example, "Levels/Level6x6" shows Number9, asks
        // for 10 and sets _level7Lock. The 4x4 test stands apart from the else-if chain, but the
        // IDs differ, so at most one branch runs.
        if (GameModel.Instance._currentLevelID == "Levels/Level4x4")
        {
            NumberObject.GetComponentInChildren<Image>().sprite = Number7;
            TryTogetText.GetComponentInChildren<Text>().text = "Try to get 8.";
            // A lock value of 1 means unlocked; once 1 is stored and saved, later wins on this
            // board skip this block and show no unlock text.
            if (GameModel.Instance._level5Lock != 1)
            {
                UnlockText.SetActive(true);
                UnlockText.GetComponentInChildren<Text>().text = "You have unlocked 5x5";
                GameModel.Instance._level5Lock = 1;
                GameModel.Instance.Save();
            }
        }

        // Level IDs are compared as exact strings; an ID matching no branch leaves the number
        // sprite and goal text as they were and unlocks nothing.
        if (GameModel.Instance._currentLevelID == "Levels/Level5x5")
        {
            NumberObject.GetComponentInChildren<Image>().sprite = Number8;
            TryTogetText.GetComponentInChildren<Text>().text = "Try to get 9.";
            if (GameModel.Instance._level6Lock != 1)
            {
                UnlockText.SetActive(true);
                UnlockText.GetComponentInChildren<Text>().text = "You have unlocked 6x6";
                GameModel.Instance._level6Lock = 1;
                GameModel.Instance.Save();
            }
        }
        else if (GameModel.Instance._currentLevelID == "Levels/Level6x6")
        {
            NumberObject.GetComponentInChildren<Image>().sprite = Number9;
            TryTogetText.GetComponentInChildren<Text>().text = "Try to get 10.";
            if (GameModel.Instance._level7Lock != 1)
            {
                UnlockText.SetActive(true);
                UnlockText.GetComponentInChildren<Text>().text = "You have unlocked 7x7";
                GameModel.Instance._level7Lock = 1;
                GameModel.Instance.Save();
            }
        }
        else if (GameModel.Instance._currentLevelID == "Levels/Level7x7")
        {
            NumberObject.GetComponentInChildren<Image>().sprite = Number10;
            TryTogetText.GetComponentInChildren<Text>().text = "Try to get 11.";
            if (GameModel.Instance._level8Lock != 1)
            {
                UnlockText.SetActive(true);
                UnlockText.GetComponentInChildren<Text>().text = "You have unlocked 8x8";
                GameModel.Instance._level8Lock = 1;
                GameModel.Instance.Save();
            }
        }
        else if (GameModel.Instance._currentLevelID == "Levels/Level8x8")
        {
            NumberObject.GetComponentInChildren<Image>().sprite = Number11;
            TryTogetText.GetComponentInChildren<Text>().text = "Try to get 12.";
            if (GameModel.Instance._level9Lock != 1)
            {
                UnlockText.SetActive(true);
                UnlockText.GetComponentInChildren<Text>().text = "You have unlocked 9x9";
                GameModel.Instance._level9Lock = 1;
                GameModel.Instance.Save();
            }
        }
        else if (GameModel.Instance._currentLevelID == "Levels/Level9x9")
        {
            NumberObject.GetComponentInChildren<Image>().sprite = Number12;
            TryTogetText.GetComponentInChildren<Text>().text = "Try to get 13.";
            if (GameModel.Instance._level10Lock != 1)
            {
                UnlockText.SetActive(true);
                UnlockText.GetComponentInChildren<Text>().text = "You have unlocked 10x10";
                GameModel.Instance._level10Lock = 1;
                GameModel.Instance.Save();
            }
        }
        else if (GameModel.Instance._currentLevelID == "Levels/Level10x10")
        {
            NumberObject.GetComponentInChildren<Image>().sprite = Number13;
            TryTogetText.GetComponentInChildren<Text>().text = "Try to get 14.";
            if (GameModel.Instance._level11Lock != 1)
            {
                UnlockText.SetActive(true);
                UnlockText.GetComponentInChildren<Text>().text = "You have unlocked 11x11";
                GameModel.Instance._level11Lock = 1;
                GameModel.Instance.Save();
            }
        }
        else if (GameModel.Instance._currentLevelID == "Levels/Level11x11")
        {
            NumberObject.GetComponentInChildren<Image>().sprite = Number14;
            TryTogetText.GetComponentInChildren<Text>().text = "Try to get 15.";
            if (GameModel.Instance._level12Lock != 1)
            {
                UnlockText.SetActive(true);
                UnlockText.GetComponentInChildren<Text>().text = "You have unlocked 12x12";
                GameModel.Instance._level12Lock = 1;
                GameModel.Instance.Save();
            }
        }
        else if (GameModel.Instance._currentLevelID == "Levels/Level12x12")
        {
            NumberObject.GetComponentInChildren<Image>().sprite = Number15;
            TryTogetText.GetComponentInChildren<Text>().text = "Try to get 16.";
            // The 12x12 board has no next size, so its flag marks completion of all levels instead
            // of unlocking a board.
            if (GameModel.Instance._level13Lock != 1)
            {
                UnlockText.SetActive(true);
                UnlockText.GetComponentInChildren<Text>().text = "You have completed all levels";
                GameModel.Instance._level13Lock = 1;
                GameModel.Instance.Save();
            }
        }

        // Score and max score are read from GameModel as they stand when Init runs, so the game
        // must update them before showing the popup.
        ScoreText.GetComponentInChildren<Text>().text = GameModel.Instance._currentScore.ToString();

        MaxScoreText.GetComponentInChildren<Text>().text = "max " + GameModel.Instance._maxScore.ToString();

        // The ad starts loading here so that it can be ready by the time Play is tapped.
        AdsHelper.Instance.RequestInterstitial();
    }

    public void FadeIn()
    {
        Panel.transform.localScale = new Vector3(0, 0, 0);
        HOTween.To(Panel.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(1, 1, 1)).Ease(EaseType.EaseOutBack));
        // HOTween.To returns without waiting for the tween, so the sound starts together with the
        // zoom-in rather than after it.
        SoundModel.Instance.PlaySound(Assets.Main.SoundEnum.GameOver);
    }
}
