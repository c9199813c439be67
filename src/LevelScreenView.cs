/*
 * Runs the in-game screen: it loads a level prefab by resource path, listens to that level's
 * signals, keeps the score labels and GameModel in step, and ends the round with a delayed
 * game-over popup. LoadLevel is the entry point; after that the level drives the screen through
 * three signals. Initialization shows the target title and the banner, score changes update the
 * labels, and game over saves and schedules the popup. The header buttons each play a click, open
 * a popup or an external page, and log an analytics event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Assets.Main.src.app.model;
using Assets.Main;
using Assets.Main.src;
using strange.extensions.mediation.impl;
using Holoville.HOTween;
using strange.extensions.signal.impl;
using Assets.Main.src.app.storage;

    public class LevelScreenView : MonoBehaviour
    {
        GameObject _currentLevel;
        public GameObject _gameOverTitle;
        public GameObject _combineTilesTitle;
        public GameObject _scoreText;
        public GameObject _maxScoreText;
        public GameObject _scorePanel;
        public Button _infoButton;
        public Button OptionsButton;
        public Button TalneNexButton;
        public Button AndroidButton;

    // Use this for initialization
    void Awake()
    {
        OptionsButton.onClick.AddListener(OnClickedOptionsButton);
        TalneNexButton.onClick.AddListener(OnClickedTalneNexButton);
        _infoButton.onClick.AddListener(OnClickedInfoButton);
        AndroidButton.onClick.AddListener(OnClickedAndroidButton);
    }

    void Start()
    {



    }

    void OnClickedAndroidButton()
    {
        SoundModel.Instance.PlaySound(SoundEnum.ButtonClick);
        // ExternalEval runs the string as JavaScript in the page hosting the player, so this
        // button opens a new browser window only in a web build.
        Application.ExternalEval("window.open('https://play.google.com/store/apps/details?id=com.TALNENEX.Craft10')");
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "LEvelScreen/AndroidBannerButton", 0);
    }

    void OnClickedInfoButton()
    {
        SoundModel.Instance.PlaySound(SoundEnum.ButtonClick);
        ScreenHolder.Instance.ShowTutorialScorePopup();
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "LEvelScreen/InfoButton", 0);
    }

    void OnClickedTalneNexButton()
    {
        SoundModel.Instance.PlaySound(SoundEnum.ButtonClick);
        Application.OpenURL("http://www.talnenex.example");
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "LEvelScreen/TalneNexButton", 0);
    }

    void OnClickedOptionsButton()
    {
        SoundModel.Instance.PlaySound(SoundEnum.ButtonClick);
        ScreenHolder.Instance.ShowOptionsPopUpIngame();
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "LEvelScreen/OptionsButton", 0);
    }

    public void LoadLevel(string levelId)
    {
        // Any earlier board is destroyed before the new one is created, so only the newest board
        // stays under this screen once the frame ends.
        if (_currentLevel != null)
        {
            DestroyLevel();
        }

        _currentLevel = GameObject.Instantiate(Resources.Load<GameObject>(levelId));

        // AddOnce drops HandlerGameOver after its first dispatch, so a level reports game over
        // only once. The score and init listeners stay attached for the life of this level
        // instance.
        _currentLevel.GetComponent<LevelEngine>().SignalGameOver.AddOnce(HandlerGameOver);
        
        _currentLevel.GetComponent<LevelEngine>().SignalScoreChanged.AddListener(HandlerScoreChanged);
        _currentLevel.GetComponent<LevelEngine>().SignallevelInitialized.AddListener(HandlerSignallevelInitialized);

        
        

        if (_currentLevel != null)
        {
            _combineTilesTitle.gameObject.SetActive(false);
            _gameOverTitle.gameObject.SetActive(false);
            _currentLevel.transform.SetParent(transform);
            _currentLevel.transform.position = new Vector3(0f, -70f, 0f);
            // Moving the score panel to the last sibling makes the UI draw it on top of the newly
            // added board.
            _scorePanel.transform.SetAsLastSibling();
            // The best score shown here is read at load; HandlerScoreChanged raises it when it is
            // beaten.
            _maxScoreText.GetComponentInChildren<Text>().text = "max " + GameModel.Instance._maxScore;
        }
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("Level", "LoadLevel", levelId, 0);
    }

    void HandlerSignallevelInitialized()
    {
        AdsHelper.Instance.DisplaySmartBanner();
        // The target is the board size plus three; for example, 4x4 gives 7 and 12x12 gives 15.
        // The 4x4 check stands apart from the else-if chain that follows. An id that matches none
        // of them keeps the previous text, but the title is still shown.
        if (GameModel.Instance._currentLevelID == "Levels/Level4x4")
        {
            _combineTilesTitle.gameObject.GetComponent<Text>().text = "Combine the tiles to get 7!";
        }
        if (GameModel.Instance._currentLevelID == "Levels/Level5x5")
        {
            _combineTilesTitle.gameObject.GetComponent<Text>().text = "Combine the tiles to get 8!";
        }
        else if (GameModel.Instance._currentLevelID == "Levels/Level6x6")
        {
            _combineTilesTitle.gameObject.GetComponent<Text>().text = "Combine the tiles to get 9!";
        }
        else if (GameModel.Instance._currentLevelID == "Levels/Level7x7")
        {
            _combineTilesTitle.gameObject.GetComponent<Text>().text = "Combine the tiles to get 10!";
        }
        else if (GameModel.Instance._currentLevelID == "Levels/Level8x8")
        {
            _combineTilesTitle.gameObject.GetComponent<Text>().text = "Combine the tiles to get 11!";
        }
        else if (GameModel.Instance._currentLevelID == "Levels/Level9x9")
        {
            _combineTilesTitle.gameObject.GetComponent<Text>().text = "Combine the tiles to get 12!";
        }
        else if (GameModel.Instance._currentLevelID == "Levels/Level10x10")
        {
            _combineTilesTitle.gameObject.GetComponent<Text>().text = "Combine the tiles to get 13!";
        }
        else if (GameModel.Instance._currentLevelID == "Levels/Level11x11")
        {
            _combineTilesTitle.gameObject.GetComponent<Text>().text = "Combine the tiles to get 14!";
        }
        else if (GameModel.Instance._currentLevelID == "Levels/Level12x12")
        {
            _combineTilesTitle.gameObject.GetComponent<Text>().text = "Combine the tiles to get 15!";
        }
        _combineTilesTitle.gameObject.SetActive(true);
        // The title slides in from y = 300 with an overshoot ease. The Android button appears only
        // when this 0.5 s tween finishes.
        HOTween.From(_combineTilesTitle.transform, 0.5f, new TweenParms().Prop("position", new Vector3(0f, 300f, 0f)).Ease(EaseType.EaseOutBack).OnComplete(ShowAndroidBanner));
    }

    void ShowAndroidBanner()
    {
        AndroidButton.gameObject.SetActive(true);
    }

    private void HandlerScoreChanged(int score)
    {
        _scoreText.GetComponentInChildren<Text>().text = score.ToString();
        GameModel.Instance._currentScore = score;

        // The comparison is strictly greater, so matching the best score leaves it and its label
        // unchanged. With a best of 120, a score of 130 sets both to 130.
        if (score > GameModel.Instance._maxScore)
        {
            GameModel.Instance._maxScore = score;
            _maxScoreText.GetComponentInChildren<Text>().text = "max " + score;
        }
    }

    private void HandlerGameOver()
    {
        _combineTilesTitle.gameObject.SetActive(false);
        _gameOverTitle.gameObject.SetActive(true);
        HOTween.From(_gameOverTitle.transform, 0.5f, new TweenParms().Prop("position", new Vector3(0f, 300f, 0f)).Ease(EaseType.EaseOutBack));
        // Save runs after HandlerScoreChanged has already written the final _currentScore and any
        // new _maxScore into GameModel.
        GameModel.Instance.Save();
        FacebookHelper.Instance.PostScore(GameModel.Instance._currentScore);
        MainContext.Instance.GoogleAnalyticsV3.LogEvent(GameModel.Instance._currentLevelID, "gameOver", GameModel.Instance._currentMaxNumber.ToString(), GameModel.Instance._currentScore);
        // The game-over title tween takes 0.5 s, and WaitForEnd waits 1.5 s before it removes the
        // banner and shows the popup.
        StartCoroutine(WaitForEnd());
    }

    IEnumerator WaitForEnd()
    {
        yield return new WaitForSeconds(1.5f);
        AdsHelper.Instance.DestroyBanner();
        AndroidButton.gameObject.SetActive(false);
        ScreenHolder.Instance.ShowGameOverPopUp();
    }

    public void DestroyLevel()
    {
        if (_currentLevel != null)
        {
            // Destroy takes effect at the end of the frame. The field is not cleared, but once the
            // object is gone Unity's overloaded null check treats it as null.
            Destroy(_currentLevel);
        }
    }
	

	// Update is called once per frame
	void Update () {
	
	}
}
