/*
 * Owns every screen and popup. Awake instantiates each prefab from Resources once, parents it
 * under this object, deactivates it and keys it by ScreenEnum or PopupEnum. Screens are exclusive:
 * showing one deactivates the current one. Popups stack on top in opening order, and each show
 * method activates, initialises and fades in its popup. Each show method ends by logging the view
 * to analytics, but an early return for a screen that is already current, or a popup that is
 * already open, skips that log.
 */
using System.Collections.Generic;
using Assets.Main;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screen.selectGameScreen;
using Assets.Main.src.app.storage;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;
using UnityEngine.UI;
using Assets.Main.src.user;

public class ScreenHolder : MonoBehaviour
{


    public static ScreenHolder Instance;
    /// <summary>
    /// The single active screen, null until the first show. It is compared by reference to detect
    /// repeat calls.
    /// </summary>
    private GameObject _currentScreen;
    /// <summary>
    /// Kept in step with _currentScreen by every show method, so other code can ask which screen is
    /// up.
    /// </summary>
    public ScreenEnum _currentScreenID;

    private readonly Dictionary<ScreenEnum, GameObject>
		_screens = new Dictionary<ScreenEnum, GameObject>();

	private readonly Dictionary<PopupEnum, GameObject>
		_popups = new Dictionary<PopupEnum, GameObject>();

	/// <summary>
	/// Open popups in the order they were opened. The last entry is the topmost.
	/// </summary>
	private List<GameObject>
		_openedPopups = new List<GameObject>();
    
	private void Awake()
	{
		Instance = this;
		// Resources.Load returns null for a missing prefab, and Instantiate then throws, ending
		// Awake before the remaining entries are added.
		_screens.Add(ScreenEnum.StartScreen, Instantiate(Resources.Load<GameObject>("StartScreen")));

        _screens.Add(ScreenEnum.SelectGameScreen, Instantiate(Resources.Load<GameObject>("SelectGameScreen")));
        _screens.Add(ScreenEnum.Level, Instantiate(Resources.Load<GameObject>("LevelScreen")));
        
        // Every instance starts inactive, so nothing is visible until a show method activates it.
        foreach (GameObject gameObject in _screens.Values)
		{
			gameObject.transform.SetParent(transform);
			gameObject.SetActive(false);
		}

		_popups.Add(PopupEnum.GameOver, Instantiate(Resources.Load<GameObject>("GameOverPopup")));
		_popups.Add(PopupEnum.GotNumber, Instantiate(Resources.Load<GameObject>("GotNumberPopup")));
		_popups.Add(PopupEnum.Options, Instantiate(Resources.Load<GameObject>("OptionsPopup")));
		_popups.Add(PopupEnum.OptionsIngame, Instantiate(Resources.Load<GameObject>("OptionsPopupIngame")));
        _popups.Add(PopupEnum.Tutorial, Instantiate(Resources.Load<GameObject>("TutorialPopup")));
        _popups.Add(PopupEnum.TutorialScore, Instantiate(Resources.Load<GameObject>("TutorialScorePopup")));
        _popups.Add(PopupEnum.InternetConnect, Instantiate(Resources.Load<GameObject>("InternetConnectPopup")));
        _popups.Add(PopupEnum.FacebookConnect, Instantiate(Resources.Load<GameObject>("FacebookConnectPopup")));

		foreach (GameObject gameObject in _popups.Values)
		{
			gameObject.transform.SetParent(transform);
			gameObject.SetActive(false);
		}
	}

	private void Start()
	{


           
	}

	private void Update()
	{

	}

	public void ShowStartScreen()
	{
		GameObject screen;
		if (_screens.TryGetValue(ScreenEnum.StartScreen, out screen))
		{
			// A repeat call is a no-op, and the analytics below are skipped as well.
			if (_currentScreen == screen)
				return;
			if (_currentScreen != null)
				_currentScreen.SetActive(false);
			
		     
			screen.SetActive(true);
			_currentScreen = screen;
            _currentScreenID = ScreenEnum.StartScreen;

		    // Both menu screens remove the banner, while ShowLevelScreen leaves it alone.
		    AdsHelper.Instance.DestroyBanner();
		}

	    // send analytics

	    MainContext.Instance.GoogleAnalyticsV3.LogScreen("StartScreen");
	    // Only this method calls DispatchHits, sending collected hits right away.
	    MainContext.Instance.GoogleAnalyticsV3.LogEvent("show_screen", "StartScreen", string.Empty, 0);
	    MainContext.Instance.GoogleAnalyticsV3.DispatchHits();
    }

    public void ShowSelectGameScreen()
    {
        GameObject screen;
        if (_screens.TryGetValue(ScreenEnum.SelectGameScreen, out screen))
        {
            if (_currentScreen == screen)
                return;
            if (_currentScreen != null)
                _currentScreen.SetActive(false);
            
            // _init runs before activation, so the view refreshes its content before it becomes
            // visible.
            screen.GetComponent<SelectGameScreenView>()._init();

            screen.SetActive(true);
            _currentScreen = screen;
            _currentScreenID = ScreenEnum.SelectGameScreen;
            AdsHelper.Instance.DestroyBanner();
        }

        // send analytics

        MainContext.Instance.GoogleAnalyticsV3.LogScreen("SelectGameScreen");
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("show_screen", "SelectGameScreen", string.Empty, 0);
    }

    public void ShowLevelScreen(string levelPrefabId)
    {
        GameObject screen;
        if (_screens.TryGetValue(ScreenEnum.Level, out screen))
        {

            // Unlike the menu screens, there is no same-screen check. Calling this while a level
            // is showing loads the new id, and each call counts as a game, so two calls raise both
            // counters by 2.
            if (_currentScreen != null)
                _currentScreen.SetActive(false);
            
            screen.SetActive(true);
            _currentScreen = screen;
            _currentScreenID = ScreenEnum.Level;

            _currentScreen.GetComponent<LevelScreenView>().LoadLevel(levelPrefabId);

            GameModel.Instance._currentLevelID = levelPrefabId;


            GameModel.Instance._gamesPlayed++;
            GameModel.Instance._gamesPlayedTotal++;
            // A single save after the id and both counters change persists all three together.
            GameModel.Instance.Save();
        }

        // send analytics

        MainContext.Instance.GoogleAnalyticsV3.LogScreen("LevelScreen/" + levelPrefabId);
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("show_screen", "LevelScreen", levelPrefabId, 0);
    }

    private void CloseAllScreens()
    {

    }
    

    public void ShowGameOverPopUp()
    {
		GameObject popup;
		if (_popups.TryGetValue(PopupEnum.GameOver, out popup))
		{
			// This check stops a second open from rerunning Init and FadeIn or pushing a duplicate
			// onto the stack.
			if (_openedPopups.Contains(popup))
				return;
			popup.SetActive(true);
		    // Init runs first so the text and image are filled in before FadeIn starts the tween
		    // and sound.
		    popup.GetComponent<GameOverPopupView>().Init();
            popup.GetComponent<GameOverPopupView>().FadeIn();

			_openedPopups.Add(popup);

            
        }

        // send analytics

        MainContext.Instance.GoogleAnalyticsV3.LogScreen("GameOverPopup");
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("show_screen", "GameOverPopup", string.Empty, 0);
    }

	public void ShowGotNumberPopUp()
	{
		GameObject popup;
		if (_popups.TryGetValue(PopupEnum.GotNumber, out popup))
		{
			if (_openedPopups.Contains(popup))
				return;
			popup.SetActive(true);
            popup.GetComponent<GotNumberPopupView>().Init();
            popup.GetComponent<GotNumberPopupView>().FadeIn();

			_openedPopups.Add(popup);
		}

        // send analytics

        MainContext.Instance.GoogleAnalyticsV3.LogScreen("GotNumberPopup");
        // Unlike the other popups, the event value carries the current max number instead of 0.
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("show_screen", "GotNumberPopup", string.Empty, GameModel.Instance._currentMaxNumber);
    }

	public void ShowOptionsPopUp()
	{
		GameObject popup;
		if (_popups.TryGetValue(PopupEnum.Options, out popup))
		{
			if (_openedPopups.Contains(popup))
				return;
			popup.SetActive(true);
			popup.GetComponent<Assets.Main.src.app.popup.options.OptionsPopupView>().Init();
            popup.GetComponent<Assets.Main.src.app.popup.options.OptionsPopupView>().FadeIn();
			_openedPopups.Add(popup);
		}

        // send analytics

        MainContext.Instance.GoogleAnalyticsV3.LogScreen("OptionsPopup");
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("show_screen", "OptionsPopup", string.Empty, 0);
    }

    public void ShowOptionsPopUpIngame()
    {
        GameObject popup;
        if (_popups.TryGetValue(PopupEnum.OptionsIngame, out popup))
        {
            if (_openedPopups.Contains(popup))
                return;
            popup.SetActive(true);
            popup.GetComponent<Assets.Main.src.app.popup.options.OptionsPopupInGameView>().Init();
            popup.GetComponent<Assets.Main.src.app.popup.options.OptionsPopupInGameView>().FadeIn();
            _openedPopups.Add(popup);
        }
        // send analytics

        MainContext.Instance.GoogleAnalyticsV3.LogScreen("OptionsIngamePopup");
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("show_screen", "OptionsIngamePopup", string.Empty, 0);
    }

    public void ShowTutorialPopup()
    {
        GameObject popup;
        if (_popups.TryGetValue(PopupEnum.Tutorial, out popup))
        {
            if (_openedPopups.Contains(popup))
                return;
            popup.SetActive(true);
            popup.GetComponent<TutorialPopupView>().Init();
            popup.GetComponent<TutorialPopupView>().FadeIn();
            _openedPopups.Add(popup);
        }

        // send analytics

        MainContext.Instance.GoogleAnalyticsV3.LogScreen("TutorialPopup");
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("show_screen", "TutorialPopup", string.Empty, 0);
    }

    public void ShowTutorialScorePopup()
    {
        GameObject popup;
        if (_popups.TryGetValue(PopupEnum.TutorialScore, out popup))
        {
            if (_openedPopups.Contains(popup))
                return;
            popup.SetActive(true);
            popup.GetComponent<TutorialScorePopupView>().Init();
            popup.GetComponent<TutorialScorePopupView>().FadeIn();
            _openedPopups.Add(popup);
        }

        // send analytics

        MainContext.Instance.GoogleAnalyticsV3.LogScreen("TutorialScorePopup");
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("show_screen", "TutorialScorePopup", string.Empty, 0);
    }

    public void ShowInternetConnectPopup()
    {
        GameObject popup;
        if (_popups.TryGetValue(PopupEnum.InternetConnect, out popup))
        {
            if (_openedPopups.Contains(popup))
                return;
            popup.SetActive(true);
            popup.GetComponent<InternetConnectPopupView>().Init();
            popup.GetComponent<InternetConnectPopupView>().FadeIn();
            _openedPopups.Add(popup);
        }

        // send analytics

        MainContext.Instance.GoogleAnalyticsV3.LogScreen("InternetConnectPopup");
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("show_screen", "InternetConnectPopup", string.Empty, 0);
    }

    public void ShowFacebookConnectPopup()
    {
        GameObject popup;
        if (_popups.TryGetValue(PopupEnum.FacebookConnect, out popup))
        {
            if (_openedPopups.Contains(popup))
                return;
            popup.SetActive(true);
            popup.GetComponent<FacebookConnectPopupView>().Init();
            popup.GetComponent<FacebookConnectPopupView>().FadeIn();
            _openedPopups.Add(popup);
        }

        // send analytics

        MainContext.Instance.GoogleAnalyticsV3.LogScreen("FacebookConnectPopup");
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("show_screen", "FacebookConnectPopup", string.Empty, 0);
    }

    
    public void CloseAllPopups()
	{
		// The loop walks from the top down, so removing entry i never shifts an index still to be
		// visited. Remove takes the first match, which is entry i because no popup is added twice.
		// Afterwards the list is empty, while the current screen stays as it is.
		for (var i = _openedPopups.Count - 1; i >= 0; i--)
		{
			_openedPopups[i].SetActive(false);
			_openedPopups.Remove(_openedPopups[i]);
		}
	}

	public void CloseLastPopup()
	{
		// Only the topmost popup closes. For example, with Options then Tutorial open, Tutorial is
		// hidden and Options stays. With none open, this does nothing.
		if (_openedPopups.Count > 0)
		{
			_openedPopups[_openedPopups.Count - 1].SetActive(false);
			_openedPopups.Remove(_openedPopups[_openedPopups.Count - 1]);
		}
	}

}
