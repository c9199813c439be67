/*
 * The tests check sign-in through FbConnectButton, sharing from the game-over and got-number
 * popups, posting the score at game over, the no-connection and connect popups, and when banner
 * and interstitial ads are shown. Offline switches Application.internetReachability to unreachable
 * mid-test. OpenPopup sets number 7 and score 120 in GameModel and opens a popup through
 * ScreenHolder without playing. PlayToGameOver needs a 4x4 board already open.
 */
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

    // A 4x4 board whose next merge, of the top left pair, ends the game with a score of 12.
    private static string PlayToGameOver()
    {
        LevelTests.Board("5 5 12 13", "14 15 16 17", "18 19 20 21", "22 23 24 25");
        return Scene.Run("tile 0 0", "tile 1 0", "wait 1");
    }

    [Fact]
    public void ConnectSignsInAndThePictureTakesTheButtonsPlace()
    {
        Scene.Start("game");
        string screen = Scene.Run("press FbConnectButton");
        // Once signed in, the start screen shows the user picture instead of the connect button.
        Assert.Contains("UserImage [user_picture]", screen);
        Assert.DoesNotContain("FbConnectButton (button)", screen);
    }

    [Fact]
    public void ConnectOfflineOpensTheNoConnectionPopupWhoseButtonClosesIt()
    {
        Scene.Start("game");
        Offline();
        string screen = Scene.Run("press FbConnectButton");
        Assert.Contains("InternetConnectPopup(Clone)", screen);
        Assert.False(UserManager.Instance.IsLoggendIn());
        // Offline, no sign-in happens and the popup's Button only closes it.
        Assert.DoesNotContain("InternetConnectPopup(Clone)", Scene.Run("press Button"));
    }

    [Theory]
    [InlineData("GameOver")]
    [InlineData("GotNumber")]
    public void ShareSignedInPostsTheNumberAndScore(string popup)
    {
        Scene.Start("game");
        Scene.Run("press FbConnectButton");
        OpenPopup(popup);
        // The message is built from the model's number and score.
        Assert.Contains("post /me/feed: [message, I got 7 with a score of 120!]", Scene.Run("press ShareButton"));
    }

    [Fact]
    public void ShareSignedOutOpensTheConnectPopupWhoseButtonSignsInAndClosesIt()
    {
        Scene.Start("game");
        OpenPopup("GameOver");
        Assert.Contains("FacebookConnectPopup(Clone)", Scene.Run("press ShareButton"));
        // The connect popup's Button signs in, closes it and leaves the game-over popup
        // underneath.
        string screen = Scene.Run("press Button");
        Assert.True(UserManager.Instance.IsLoggendIn());
        Assert.DoesNotContain("FacebookConnectPopup(Clone)", screen);
        Assert.Contains("GameOverPopup", screen);
    }

    [Fact]
    public void ConnectPopupOfflineGivesWayToTheNoConnectionPopup()
    {
        Scene.Start("game");
        OpenPopup("GotNumber");
        Scene.Run("press ShareButton");
        // Going offline after the connect popup opened makes its Button swap it for the
        // no-connection popup; closing that returns to the got-number popup.
        Offline();
        string screen = Scene.Run("press Button");
        Assert.Contains("InternetConnectPopup(Clone)", screen);
        Assert.DoesNotContain("FacebookConnectPopup(Clone)", screen);
        screen = Scene.Run("press Button");
        Assert.DoesNotContain("InternetConnectPopup(Clone)", screen);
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
        Assert.Contains("InternetConnectPopup(Clone)", screen);
        // Offline, sharing posts nothing.
        Assert.DoesNotContain("post /me", screen);
    }

    [Fact]
    public void GameOverPostsTheScore()
    {
        Scene.Start("game");
        Scene.Run("press FbConnectButton", "press StartButton", "press Button4x4", "press PlayButton");
        string shown = PlayToGameOver();
        // The board ends at score 12, which is posted while signed in.
        Assert.Contains("post /me/scores: [score, 12]", shown);
        Assert.Contains("GameOverPopup", shown);
    }

    [Fact]
    public void TheBannerShowsWhenABoardStartsAndGoesAtGameOverAndOnTheMenus()
    {
        Scene.Start("game");
        Assert.Contains("ad: banner shown", Scene.Run("press StartButton", "press Button4x4", "press PlayButton"));
        // A banner shows whenever a board starts and is removed at game over or on leaving for the
        // menus.
        Assert.Contains("ad: banner removed", PlayToGameOver());

        Assert.Contains("ad: banner shown", Scene.Run("press PlayButton", "press Button4x4", "press PlayButton"));
        Assert.Contains("ad: banner removed", Scene.Run("press OptionsButton", "press ExitButton"));
    }

    [Theory]
    [InlineData("GameOver")]
    [InlineData("GotNumber")]
    public void PlayOnThePopupsShowsTheRequestedInterstitialWhenReady(string popup)
    {
        Scene.Start("game");
        OpenPopup(popup);
        // Online, PlayButton on either popup shows an interstitial; once offline it shows none.
        Assert.Contains("ad: interstitial shown", Scene.Run("press PlayButton"));
        Offline();
        OpenPopup(popup);
        Assert.DoesNotContain("ad: interstitial", Scene.Run("press PlayButton"));
    }
}
