/*
 * The tests start the "game" scene and check the start screen, options popup, sound setting, exit
 * button, board size screen and saved settings through pressed buttons and the objects Player
 * shows. Shown finds a shown object by name with any "(Clone)" suffix removed, so prefab copies
 * match their plain names. Settings carry over only where Scene.Start is called with keepSettings.
 */
using System.Linq;
using Assets.Main;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screen.selectGameScreen;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    private static GameObject Shown(string name) =>
        Player.Shown().FirstOrDefault(go => go.name.Replace("(Clone)", "") == name);

    [Fact]
    public void StartBeginsTheAnalyticsSessionAndShowsTheStartScreen()
    {
        Scene.Start("game");
        var analytics = MainContext.Instance.GoogleAnalyticsV3;
        // Starting the scene records the session start before the first screen view.
        Assert.Equal("session start", analytics.Hits[0]);
        Assert.Equal("screen StartScreen", analytics.Hits[1]);
        Assert.NotNull(Shown("StartScreen"));
        Assert.Equal(ScreenEnum.StartScreen, ScreenHolder.Instance._currentScreenID);
    }

    [Fact]
    public void StartScreenButtonsOpenTheirScreensAndTheBackgroundDrifts()
    {
        Scene.Start("game");
        Image particle = Shown("Background").GetComponentInChildren<Image>();
        float y = particle.transform.localPosition.y;

        Assert.Contains("open url: http://www.talnenex.com", Scene.Run("press TalneNexButton"));
        // Running the press also runs frames, during which the background particle moves.
        Assert.NotEqual(y, particle.transform.localPosition.y);

        Scene.Run("press OptionsButton");
        Assert.NotNull(Shown("OptionsPopup"));
        Scene.Run("press BackButton", "press StartButton");
        Assert.Null(Shown("OptionsPopup"));
        Assert.Null(Shown("StartScreen"));
        Assert.NotNull(Shown("SelectGameScreen"));
    }

    [Fact]
    public void SoundChoiceMutesTheClipsAndOutlivesTheRun()
    {
        Scene.Start("game");
        Scene.Run("press OptionsButton");
        string muted = Scene.Run("press SoundButton", "press BackButton");
        // Only output after the BackButton press is checked, so anything printed by the
        // SoundButton press itself is left out.
        Assert.DoesNotContain("sound: button_click", muted.Split("> press BackButton")[1]);

        Scene.Start("game", keepSettings: true);
        Assert.False(SoundModel.Instance.GetIsSoundEnabled());
        Scene.Run("press OptionsButton");
        // The reloaded setting also shows the sound-off icon.
        Assert.Equal("icon_sound_off", Shown("SoundButton").GetComponent<Image>().sprite.name);
        Assert.Contains("sound: button_click", Scene.Run("press SoundButton", "press BackButton"));
    }

    [Fact]
    public void ExitQuitsOnTheStartScreenAndGoesHomeElsewhere()
    {
        Scene.Start("game");
        Scene.Run("press StartButton", "press OptionsButton");
        // Off the start screen the exit button shows the home icon and leads back without
        // quitting; on the start screen it shows the quit icon and quits.
        Assert.Equal("icon_home", Shown("ExitButton").GetComponent<Image>().sprite.name);
        Scene.Run("press ExitButton");
        Assert.NotNull(Shown("StartScreen"));
        Assert.False(Application.quitRequested);

        Scene.Run("press OptionsButton");
        Assert.Equal("icon_quit", Shown("ExitButton").GetComponent<Image>().sprite.name);
        Assert.Contains("quit", Scene.Run("press ExitButton"));
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void BoardSizesDropInOnlyUnlockedOnesOpenAndEarlyGamesGetTheTutorial()
    {
        Scene.Start("game");
        Player.Press("StartButton");
        // One frame after the press the 4x4 button is still at y 800; after a second it has
        // dropped to y 200.
        Engine.Frame(1f / 60f);
        Assert.Equal(800, Shown("Button4x4").transform.localPosition.y, 1);

        Scene.Run("wait 1");
        Assert.Equal(200, Shown("Button4x4").transform.localPosition.y, 1);
        Assert.False(Shown("Button4x4").GetComponent<SelectGameButton>()._isLocked);
        // An unlocked button hides its first child, while the locked 5x5 shows a Lock object.
        Assert.False(Shown("Button4x4").transform.GetChild(0).gameObject.activeSelf);
        Assert.True(Shown("Button5x5").GetComponent<SelectGameButton>()._isLocked);
        Assert.NotNull(Shown("Lock"));

        // Pressing a locked size opens nothing.
        Scene.Run("press Button5x5");
        Assert.Null(Shown("TutorialPopup"));

        Scene.Run("press Button4x4");
        Assert.NotNull(Shown("TutorialPopup"));
        // The chosen size is stored as the resource path of its level.
        Assert.Equal("Levels/Level4x4", GameModel.Instance._currentLevelID);
    }

    [Fact]
    public void WhatSaveKeepsIsReadBackOnTheNextStart()
    {
        Scene.Start("game");
        GameModel.Instance._maxScore = 120;
        GameModel.Instance._gamesPlayedTotal = 4;
        GameModel.Instance._level6Lock = 1;
        GameModel.Instance._isSoundDesabled = 1;
        // Save writes these fields and the keepSettings restart reads them back; _level5Lock,
        // never set, stays 0, and _isSoundDesabled of 1 turns sound off.
        GameModel.Instance.Save();

        Scene.Start("game", keepSettings: true);
        Assert.Equal(120, GameModel.Instance._maxScore);
        Assert.Equal(4, GameModel.Instance._gamesPlayedTotal);
        Assert.Equal(1, GameModel.Instance._level6Lock);
        Assert.Equal(0, GameModel.Instance._level5Lock);
        Assert.False(SoundModel.Instance.GetIsSoundEnabled());

        Scene.Run("press StartButton");
        // _level6Lock of 1 leaves the 6x6 button unlocked.
        Assert.False(Shown("Button6x6").GetComponent<SelectGameButton>()._isLocked);
    }
}
