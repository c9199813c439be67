using System;
using System.IO;
using Assets.Main.src.app.model;
using Assets.Main.src.user;
using UnityEngine;
using Xunit;

public class SignInTests
{
    private static void Offline() => Application.internetReachability = NetworkReachability.NotReachable;

    private static void OpenPopup(string popup)
    {
        GameModel.Instance._currentMaxNumber = 7;
        GameModel.Instance._currentScore = 120;
        if (popup == "GameOver") ScreenHolder.Instance.ShowGameOverPopUp();
        else ScreenHolder.Instance.ShowGotNumberPopUp();
    }

    // The board screen as a started board shows it; the board itself comes from LevelEngine.
    private static LevelScreenView LevelScreen()
    {
        var view = ScreenHolder.Instance.GetComponentInChildren<LevelScreenView>(true);
        view.gameObject.SetActive(true);
        return view;
    }

    // Runs a handler of the board screen as its level's signal would, answering what it printed.
    private static string Signal(LevelScreenView view, string handler)
    {
        var output = new StringWriter();
        TextWriter original = Console.Out;
        Console.SetOut(output);
        Engine.Call(view, handler);
        Console.SetOut(original);
        return output.ToString();
    }

    [Fact]
    public void ConnectSignsInAndThePictureTakesTheButtonsPlace()
    {
        Scene.Start("game");
        string screen = Scene.Run("press FbConnectButton");
        Assert.Contains("UserImage [user_picture]", screen);
        Assert.DoesNotContain("FbConnectButton (button)", screen);
    }

    [Fact]
    public void ConnectOfflineOpensTheNoConnectionPopupWhoseButtonClosesIt()
    {
        Scene.Start("game");
        Offline();
        string screen = Scene.Run("press FbConnectButton");
        Assert.Contains("No internet connection", screen);
        Assert.False(UserManager.Instance.IsLoggendIn());
        Assert.DoesNotContain("No internet connection", Scene.Run("press Button"));
    }

    [Theory]
    [InlineData("GameOver")]
    [InlineData("GotNumber")]
    public void ShareSignedInPostsTheNumberAndScore(string popup)
    {
        Scene.Start("game");
        Scene.Run("press FbConnectButton");
        OpenPopup(popup);
        Assert.Contains("post /me/feed: [message, I got 7 with a score of 120!]", Scene.Run("press ShareButton"));
    }

    [Fact]
    public void ShareSignedOutOpensTheConnectPopupWhoseButtonSignsInAndClosesIt()
    {
        Scene.Start("game");
        OpenPopup("GameOver");
        Assert.Contains("Connect to share", Scene.Run("press ShareButton"));
        string screen = Scene.Run("press Button");
        Assert.True(UserManager.Instance.IsLoggendIn());
        Assert.DoesNotContain("Connect to share", screen);
        Assert.Contains("GameOverPopup", screen);
    }

    [Fact]
    public void ConnectPopupOfflineGivesWayToTheNoConnectionPopup()
    {
        Scene.Start("game");
        OpenPopup("GotNumber");
        Scene.Run("press ShareButton");
        Offline();
        string screen = Scene.Run("press Button");
        Assert.Contains("No internet connection", screen);
        Assert.DoesNotContain("Connect to share", screen);
        screen = Scene.Run("press Button");
        Assert.DoesNotContain("No internet connection", screen);
        Assert.Contains("GotNumberPopup", screen);
    }

    [Fact]
    public void ShareOfflineOpensTheNoConnectionPopup()
    {
        Scene.Start("game");
        Scene.Run("press FbConnectButton");
        Offline();
        OpenPopup("GameOver");
        string screen = Scene.Run("press ShareButton");
        Assert.Contains("No internet connection", screen);
        Assert.DoesNotContain("post /me", screen);
    }

    [Fact]
    public void GameOverPostsTheScore()
    {
        Scene.Start("game");
        Scene.Run("press FbConnectButton");
        GameModel.Instance._currentScore = 120;
        Assert.Contains("post /me/scores: [score, 120]", Signal(LevelScreen(), "HandlerGameOver"));
        Assert.Contains("GameOverPopup", Scene.Run("wait 2"));
    }

    [Fact]
    public void TheBannerShowsWhenABoardStartsAndGoesAtGameOverAndOnTheMenus()
    {
        Scene.Start("game");
        LevelScreenView view = LevelScreen();
        Assert.Contains("ad: banner shown", Signal(view, "HandlerSignallevelInitialized"));
        Signal(view, "HandlerGameOver");
        Assert.Contains("ad: banner removed", Scene.Run("wait 2"));

        Signal(view, "HandlerSignallevelInitialized");
        Assert.Contains("ad: banner removed", Scene.Run("press PlayButton"));
    }

    [Theory]
    [InlineData("GameOver")]
    [InlineData("GotNumber")]
    public void PlayOnThePopupsShowsTheRequestedInterstitialWhenReady(string popup)
    {
        Scene.Start("game");
        OpenPopup(popup);
        Assert.Contains("ad: interstitial shown", Scene.Run("press PlayButton"));
        Offline();
        OpenPopup(popup);
        Assert.DoesNotContain("ad: interstitial", Scene.Run("press PlayButton"));
    }
}
