/*
 * Lets the player pick a board size from 4x4 to 12x12, shows a lock on sizes not yet opened, and
 * sends each pick either to a tutorial popup or straight to the level screen. Awake wires every
 * button to its handler and fills Buttons in drop-in order. _init must then be called to read the
 * lock flags from GameModel and play the entrance animation. Each size handler has the same shape:
 * click sound, lock check, a tutorial-or-level choice based on GameModel._gamesPlayedTotal, then
 * an analytics event. The options and external-link buttons only play the sound, open their target
 * and log a click.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;

using Assets.Main.src.app.storage;
using Assets.Main.src.app.model;
namespace Assets.Main.src.app.screen.selectGameScreen
{
    public class SelectGameScreenView : MonoBehaviour
    {
        public Button Button5x5;
        public Button Button4x4;
        public Button Button6x6;
        public Button Button7x7;
        public Button Button8x8;
        public Button Button9x9;
        public Button Button10x10;
        public Button Button11x11;
        public Button Button12x12;
        public Button OptionsButton;
        public Button TalneNexButton;

        /// <summary>
        /// Holds the size buttons from largest to smallest. A button's index in this list sets its
        /// animation delay in _init, so this order, not the field order, decides which button drops
        /// in first.
        /// </summary>
        private List<Button> Buttons = new List<Button>();

        void Awake()
        {
            Button4x4.onClick.AddListener(OnClickedButton4x4);
            Button5x5.onClick.AddListener(OnClickedButton5x5);
            Button6x6.onClick.AddListener(OnClickedButton6x6);
            Button7x7.onClick.AddListener(OnClickedButton7x7);
            Button8x8.onClick.AddListener(OnClickedButton8x8);
            Button9x9.onClick.AddListener(OnClickedButton9x9);
            Button10x10.onClick.AddListener(OnClickedButton10x10);
            Button11x11.onClick.AddListener(OnClickedButton11x11);
            Button12x12.onClick.AddListener(OnClickedButton12x12);
            OptionsButton.onClick.AddListener(OnClickedOptionsButton);
            TalneNexButton.onClick.AddListener(OnClickedTalneNexButton);

            // 12x12 goes in first (index 0, no delay) and 4x4 last (index 8), so the buttons fall
            // in from the biggest board down to the smallest.
            Buttons.Add(Button12x12);
            Buttons.Add(Button11x11);
            Buttons.Add(Button10x10);
            Buttons.Add(Button9x9);
            Buttons.Add(Button8x8);
            Buttons.Add(Button7x7);
            Buttons.Add(Button6x6);
            Buttons.Add(Button5x5);
            Buttons.Add(Button4x4);
        }



    // Use this for initialization
    void Start()
    {
        
    }

    void OnClickedTalneNexButton()
    {
      SoundModel.Instance.PlaySound(SoundEnum.ButtonClick);  
      Application.OpenURL("http://www.talnenex.example");
      // The final 0 is the event value. Clicks on this screen carry no number, unlike the
      // game-over event in the level screen, which carries the score.
      MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "SelectGameScreen/TalneNexButton", 0);
    }

    void OnClickedOptionsButton()
    {
      SoundModel.Instance.PlaySound(SoundEnum.ButtonClick);
      ScreenHolder.Instance.ShowOptionsPopUp();
      MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "SelectGameScreen/OptionsButton", 0);
    }

    void OnClickedButton4x4()
    {
        // The sound plays before the lock check, so a tap on a locked button still clicks but does
        // nothing else and logs no analytics event.
        SoundModel.Instance.PlaySound(SoundEnum.ButtonClick);
        if (Button4x4.GetComponent<SelectGameButton>()._isLocked)
        {
            return;
        }
        // A player with 0, 1 or 2 finished games sees the tutorial first; from the third game on,
        // the level screen opens at once. Only the tutorial branch writes _currentLevelID here,
        // while the other branch passes the id straight to ShowLevelScreen.
        if (GameModel.Instance._gamesPlayedTotal < 3)
        {
            ScreenHolder.Instance.ShowTutorialPopup();
            // LevelScreenView compares this same literal to choose the target-number text, so a
            // change to the path must be made in both places.
            GameModel.Instance._currentLevelID = "Levels/Level4x4";
        }
        else
        {
            ScreenHolder.Instance.ShowLevelScreen("Levels/Level4x4");
        }
        
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "SelectGameScreen/4x4Button", 0);
    }

    void OnClickedButton5x5()
    {
        SoundModel.Instance.PlaySound(SoundEnum.ButtonClick);
        // The lock flag read here is the one _init sets through SelectGameButton.SetIsLocked,
        // which also shows or hides the lock image.
        if (Button5x5.GetComponent<SelectGameButton>()._isLocked)
        {
            return;
        }
        if(GameModel.Instance._gamesPlayedTotal<3)
        {
            ScreenHolder.Instance.ShowTutorialPopup();
            GameModel.Instance._currentLevelID = "Levels/Level5x5";
        }
        else
        {
            ScreenHolder.Instance.ShowLevelScreen("Levels/Level5x5");
        }
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "SelectGameScreen/5x5Button", 0);
    }

    void OnClickedButton6x6()
    {
        SoundModel.Instance.PlaySound(SoundEnum.ButtonClick);
        if (Button6x6.GetComponent<SelectGameButton>()._isLocked)
        {
            return;
        }
        if (GameModel.Instance._gamesPlayedTotal < 3)
        {
            ScreenHolder.Instance.ShowTutorialPopup();
            GameModel.Instance._currentLevelID = "Levels/Level6x6";
        }
        else
        {
            ScreenHolder.Instance.ShowLevelScreen("Levels/Level6x6");
        }
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "SelectGameScreen/6x6Button", 0);
    }

    void OnClickedButton7x7()
    {
        SoundModel.Instance.PlaySound(SoundEnum.ButtonClick);
        if (Button7x7.GetComponent<SelectGameButton>()._isLocked)
        {
            return;
        }
        if (GameModel.Instance._gamesPlayedTotal < 3)
        {
            ScreenHolder.Instance.ShowTutorialPopup();
            GameModel.Instance._currentLevelID = "Levels/Level7x7";
        }
        else
        {
            ScreenHolder.Instance.ShowLevelScreen("Levels/Level7x7");
        }
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "SelectGameScreen/7x7Button", 0);
    }

    void OnClickedButton8x8()
    {
        SoundModel.Instance.PlaySound(SoundEnum.ButtonClick);
        if (Button8x8.GetComponent<SelectGameButton>()._isLocked)
        {
            return;
        }
        if (GameModel.Instance._gamesPlayedTotal < 3)
        {
            ScreenHolder.Instance.ShowTutorialPopup();
            GameModel.Instance._currentLevelID = "Levels/Level8x8";
        }
        else
        {
            ScreenHolder.Instance.ShowLevelScreen("Levels/Level8x8");
        }
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "SelectGameScreen/8x8Button", 0);
    }

    void OnClickedButton9x9()
    {
        SoundModel.Instance.PlaySound(SoundEnum.ButtonClick);
        if (Button9x9.GetComponent<SelectGameButton>()._isLocked)
        {
            return;
        }
        if (GameModel.Instance._gamesPlayedTotal < 3)
        {
            ScreenHolder.Instance.ShowTutorialPopup();
            GameModel.Instance._currentLevelID = "Levels/Level9x9";
        }
        else
        {
            ScreenHolder.Instance.ShowLevelScreen("Levels/Level9x9");
        }
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "SelectGameScreen/9x9Button", 0);
    }

    void OnClickedButton10x10()
    {
        SoundModel.Instance.PlaySound(SoundEnum.ButtonClick);
        if (Button10x10.GetComponent<SelectGameButton>()._isLocked)
        {
            return;
        }
        if (GameModel.Instance._gamesPlayedTotal < 3)
        {
            ScreenHolder.Instance.ShowTutorialPopup();
            GameModel.Instance._currentLevelID = "Levels/Level10x10";
        }
        else
        {
            ScreenHolder.Instance.ShowLevelScreen("Levels/Level10x10");
        }
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "SelectGameScreen/10x10Button", 0);
    }

    void OnClickedButton11x11()
    {
        SoundModel.Instance.PlaySound(SoundEnum.ButtonClick);
        if (Button11x11.GetComponent<SelectGameButton>()._isLocked)
        {
            return;
        }
        if (GameModel.Instance._gamesPlayedTotal < 3)
        {
            ScreenHolder.Instance.ShowTutorialPopup();
            GameModel.Instance._currentLevelID = "Levels/Level11x11";
        }
        else
        {
            ScreenHolder.Instance.ShowLevelScreen("Levels/Level11x11");
        }
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "SelectGameScreen/11x11Button", 0);
    
    }

    /// <summary>
    /// Like the other size handlers, this differs only in its button, resource path and analytics
    /// label. A new board size needs such a handler plus entries in Awake, in Buttons and in _init.
    /// </summary>
    void OnClickedButton12x12()
    {
        SoundModel.Instance.PlaySound(SoundEnum.ButtonClick);
        if (Button12x12.GetComponent<SelectGameButton>()._isLocked)
        {
            return;
        }
        if (GameModel.Instance._gamesPlayedTotal < 3)
        {
            ScreenHolder.Instance.ShowTutorialPopup();
            GameModel.Instance._currentLevelID = "Levels/Level12x12";
        }
        else
        {
            ScreenHolder.Instance.ShowLevelScreen("Levels/Level12x12");
        }
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "SelectGameScreen/12x12Button", 0);
        
    }

    /// <summary>
    /// Refreshes the lock icons from GameModel and replays the drop-in animation. It depends on
    /// Awake having filled Buttons; with an empty list no button animates.
    /// </summary>
    public void _init()
    {
        // 4x4 is never locked. For every other size, a stored flag of exactly 1 unlocks the
        // button, and 0 or any other value locks it.
        Button4x4.GetComponent<SelectGameButton>().SetIsLocked(false);
        Button5x5.GetComponent<SelectGameButton>().SetIsLocked(GameModel.Instance._level5Lock == 1 ? false : true);
        Button6x6.GetComponent<SelectGameButton>().SetIsLocked(GameModel.Instance._level6Lock == 1 ? false : true);
        Button7x7.GetComponent<SelectGameButton>().SetIsLocked(GameModel.Instance._level7Lock == 1 ? false : true);
        Button8x8.GetComponent<SelectGameButton>().SetIsLocked(GameModel.Instance._level8Lock == 1 ? false : true);
        Button9x9.GetComponent<SelectGameButton>().SetIsLocked(GameModel.Instance._level9Lock == 1 ? false : true);
        Button10x10.GetComponent<SelectGameButton>().SetIsLocked(GameModel.Instance._level10Lock == 1 ? false : true);
        Button11x11.GetComponent<SelectGameButton>().SetIsLocked(GameModel.Instance._level11Lock == 1 ? false : true);
        Button12x12.GetComponent<SelectGameButton>().SetIsLocked(GameModel.Instance._level12Lock == 1 ? false : true);

       // HOTween.From moves each button from y = 800 back to its current position in 0.2 s,
       // keeping its x. The delay grows by 0.1 s per index, so 12x12 starts at once, while 4x4
       // starts at 0.8 s and lands at 1.0 s.
       for (int i = 0; i < Buttons.Count; i++)
        {
            HOTween.From(Buttons[i].gameObject.transform, .2f, new TweenParms().Prop("localPosition", new Vector3(Buttons[i].gameObject.transform.localPosition.x, 800f,0)).Delay(.1f * i).Ease(EaseType.EaseOutSine));
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
}
