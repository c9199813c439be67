/*
 * Each test plays a 4x4 board, overwrites its numbers with Board, taps tiles through the "tile x
 * y" command and checks selection, merging, scoring, popups and saved progress. Play goes from the
 * start screen through the tutorial popup and returns the LevelEngine. Board writes each row
 * string into _grid with _init, and Column reads one column from row 0 down. Boards use numbers of
 * 5 and up wherever no pair should form, since fresh tiles only take 1 to 3, so the only groups
 * are the ones a test plants.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Main.src;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screen.selectGameScreen;
using Assets.Main.src.game.tenGame;
using Xunit;

public class LevelTests
{
    /// <summary>Starts a fresh game and plays the 4x4 board through the tutorial popup.</summary>
    private static LevelEngine Play()
    {
        Scene.Start("game");
        Scene.Run("press StartButton", "press Button4x4", "press PlayButton");
        return Scene.Find<LevelEngine>();
    }

    /// <summary>Gives the board's tiles these numbers, row 0 first.</summary>
    internal static LevelEngine Board(params string[] rows)
    {
        LevelEngine level = Scene.Find<LevelEngine>();
        for (int y = 0; y < rows.Length; y++)
        {
            string[] numbers = rows[y].Split(' ');
            // Row string y fills grid row y and its word x fills column x, so "5 6 7 8" sets (0,0)
            // to (3,0).
            for (int x = 0; x < numbers.Length; x++) level._grid[x, y]._init(int.Parse(numbers[x]));
        }
        return level;
    }

    private static int[] Column(LevelEngine level, int x) => Enumerable.Range(0, 4).Select(y => level._grid[x, y]._tileType).ToArray();

    [Fact]
    public void BoardStartsFromTutorialOrBoardSizeScreen()
    {
        Scene.Start("game");
        string shown = Scene.Run("press StartButton", "press Button4x4", "press PlayButton");
        Assert.Contains("CombineTilesTitle \"Combine the tiles to get 7!\"", shown);
        Assert.Contains("ScoreText \"0\"", shown);
        Assert.Contains("MaxScoreText \"max 0\"", shown);
        LevelEngine level = Scene.Find<LevelEngine>();
        // A new board holds only numbers from 1 to 3, and the model's current maximum matches the
        // largest of them.
        Assert.All(level._grid.Cast<TileItem>(), t => Assert.InRange(t._tileType, 1, 3));
        Assert.Equal(level._grid.Cast<TileItem>().Max(t => t._tileType), GameModel.Instance._currentMaxNumber);

        // With three games played the tutorial is skipped, so choosing 4x4 opens the board
        // directly.
        GameModel.Instance._gamesPlayedTotal = 3;
        Scene.Run("press OptionsButton", "press ExitButton", "press StartButton");
        shown = Scene.Run("press Button4x4");
        Assert.DoesNotContain("TutorialPopup", shown);
        Assert.Contains("Level4x4(Clone) score 0", shown);
    }

    [Fact]
    public void TapSelectsGroupThenMergesIt()
    {
        LevelEngine level = Play();
        Board("5 6 7 8", "9 10 11 12", "1 13 14 15", "1 16 17 18");
        // Tile (3,3) holds 18 and no neighbour shares it, so the tap neither plays a sound nor
        // selects anything.
        Assert.DoesNotContain("sound", Scene.Run("tile 3 3"));
        Assert.DoesNotContain(level._grid.Cast<TileItem>(), t => t._isSelected);

        Assert.Contains("sound: tile_select", Scene.Run("tile 0 2"));
        Assert.Equal(new[] { level._grid[0, 2], level._grid[0, 3] }, level._grid.Cast<TileItem>().Where(t => t._isSelected));

        string shown = Scene.Run("tile 0 3");
        Assert.Contains("sound: tile_pop", shown);
        // Column 0 was 5, 9, 1, 1; the two 1s merge into a 2 kept at the tapped (0,3), 5 and 9
        // fall one row, and row 0 gets a random new tile, which Skip(1) leaves out. Each expected
        // score in these tests equals the group size times the merged number: here 2 x 2 = 4.
        Assert.Equal(new[] { 5, 9, 2 }, Column(level, 0).Skip(1));
        Assert.Contains("ScoreText \"4\"", shown);
        Assert.Contains("MaxScoreText \"max 4\"", shown);
        Assert.Equal(4, GameModel.Instance._maxScore);
    }

    [Fact]
    public void MakingTheTargetOpensGotNumberPopupAndUnlocksNextSize()
    {
        Play();
        Board("6 6 12 13", "14 15 16 17", "18 19 20 21", "22 23 24 25");
        // Merging the two 6s makes 7, the target named in the tutorial title, so the popup asks
        // for 8 next and unlocks 5x5; the score is 2 x 7 = 14.
        string shown = Scene.Run("tile 0 0", "tile 1 0");
        Assert.Contains("sound: number_complete", shown);
        Assert.Contains("NumberObject [tile_7]", shown);
        Assert.Contains("TryTogetText \"Try to get 8.\"", shown);
        Assert.Contains("UnlockText \"You have unlocked 5x5\"", shown);
        Assert.Contains("ScoreText \"14\"", shown);
        Assert.Contains("MaxScoreText \"max 14\"", shown);

        Scene.Run("press PlayButton");
        Assert.Null(Scene.Find<GotNumberPopupView>());
        Assert.NotNull(Scene.Find<LevelEngine>());

        // The unlock holds both in the current run and after a restart that keeps the settings
        // file.
        Scene.Run("press OptionsButton", "press ExitButton", "press StartButton");
        Assert.False(Scene.Find<SelectGameScreenView>().Button5x5.GetComponent<SelectGameButton>()._isLocked);
        Scene.Start("game", keepSettings: true);
        Scene.Run("press StartButton");
        Assert.False(Scene.Find<SelectGameScreenView>().Button5x5.GetComponent<SelectGameButton>()._isLocked);
    }

    [Fact]
    public void GameOverSavesAndShowsPopup()
    {
        Play();
        Board("5 5 12 13", "14 15 16 17", "18 19 20 21", "22 23 24 25");
        // The 6 made at (1,0) and the random 1 to 3 at (0,0) touch no equal number, and every
        // other tile is distinct, so this merge ends the game.
        string shown = Scene.Run("tile 0 0", "tile 1 0");
        Assert.Contains("GameOverTitle \"Game over!\"", shown);
        // The title text appears at once, but the popup itself only opens after the 0.5 s wait.
        Assert.Null(Scene.Find<GameOverPopupView>());

        shown = Scene.Run("wait 0.5");
        Assert.Contains("ScoreText \"12\"", shown);
        Assert.Contains("MaxScoreText \"max 12\"", shown);
        Assert.Contains("NumberImage [tile_6]", shown);

        // PlayButton on the game-over popup leads back to the board size screen.
        Scene.Run("press PlayButton");
        Assert.NotNull(Scene.Find<SelectGameScreenView>());
        Scene.Start("game", keepSettings: true);
        Assert.Equal(12, GameModel.Instance._maxScore);
    }

    [Fact]
    public void LevelButtonsAndStoreButtonAfterGameOver()
    {
        LevelEngine level = Play();
        Assert.Contains("TutorialScorePopup(Clone)", Scene.Run("press InfoButton"));
        Scene.Run("press Button");
        Assert.Null(Scene.Find<TutorialScorePopupView>());
        Scene.Run("press OptionsButton", "press BackButton");
        Assert.NotNull(Scene.Find<LevelEngine>());
        Scene.Run("press OptionsButton", "press SoundButton", "press BackButton");
        Assert.False(SoundModel.Instance.GetIsSoundEnabled());
        Scene.Run("press OptionsButton", "press RestartButton");
        Assert.NotSame(level, Scene.Find<LevelEngine>());
        // The restart counts as a second game played.
        Assert.Equal(2, GameModel.Instance._gamesPlayedTotal);
        Assert.Contains("eval: window.open('https://play.google.com/store/apps/details?id=com.TALNENEX.Craft10')", Scene.Run("press AndroidButton"));

        Board("5 5 12 13", "14 15 16 17", "18 19 20 21", "22 23 24 25");
        // After game over the Android button is hidden; it comes back when a new board starts.
        Scene.Run("tile 0 0", "tile 1 0", "wait 1");
        Assert.False(Scene.Find<LevelScreenView>().AndroidButton.gameObject.activeSelf);
        Scene.Run("press PlayButton", "press Button4x4", "press PlayButton");
        Assert.True(Scene.Find<LevelScreenView>().AndroidButton.gameObject.activeSelf);
        Scene.Run("press OptionsButton", "press ExitButton");
        Assert.NotNull(Scene.Find<StartScreenView>());
    }

    [Fact]
    public void PoppedTilesComeBackFromThePool()
    {
        LevelEngine level = Play();
        var popped = new List<TileItem>();
        // Each round pops the four 1s of row 0, so by the second round some popped tiles are
        // handed out again by the pool.
        for (int round = 0; round < 2; round++)
        {
            Board("1 1 1 1", "5 6 7 8", "9 10 11 12", "13 14 15 16");
            popped.AddRange(Enumerable.Range(0, 4).Select(x => level._grid[x, 0]));
            Scene.Run("tile 0 0", "tile 0 0");
        }
        TileItem reused = level._grid.Cast<TileItem>().First(popped.Contains);
        Assert.Equal(1f, reused._alpha);

        // It hears the level once: one tap selects it and merges nothing.
        Board("20 21 22 23", "24 25 26 27", "28 29 30 19", "17 18 16 15");
        // No two touching tiles on this board share a number, so only the copy made at the next
        // line can join the reused tile's group.
        TileItem other = level._grid[reused._posX, reused._posY == 0 ? 1 : 0];
        other._init(reused._tileType);
        Scene.Run($"tile {reused._posX} {reused._posY}");
        Assert.True(reused._isSelected);
    }

    [Fact]
    public void GroupIsTheTouchingTilesOfOneNumberWithTheirSteps()
    {
        LevelEngine level = Play();
        Board("5 6 1 7", "1 1 8 9", "10 1 11 12", "1 1 13 14");
        Scene.Run("tile 0 1");
        TileItem[] group = { level._grid[0, 1], level._grid[1, 1], level._grid[1, 2], level._grid[1, 3], level._grid[0, 3] };
        Assert.Equal(group.ToHashSet(), level._grid.Cast<TileItem>().Where(t => t._isSelected).ToHashSet());
        // _distance counts steps from the tapped tile along the group: the path (0,1), (1,1),
        // (1,2), (1,3), (0,3) gives 0 to 4.
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, group.Select(t => t._distance));

        Scene.Run("tile 3 3");
        Assert.DoesNotContain(level._grid.Cast<TileItem>(), t => t._isSelected);
    }

    [Fact]
    public void TilesFallIntoGapsAndNewTilesFillFromTheTop()
    {
        LevelEngine level = Play();
        Board("5 6 1 7", "1 1 8 9", "10 1 11 12", "1 1 13 14");
        Scene.Run("tile 0 1", "tile 0 1");
        // The five 1s merge into a 2 kept at the tapped (0,1); (0,3) is removed, so column 0
        // settles as new, 5, 2, 10, and in column 1 the 6 drops from row 0 to row 3. The score is
        // 5 x 2 = 10.
        Assert.Equal(new[] { 5, 2, 10 }, Column(level, 0).Skip(1));
        Assert.Equal(6, level._grid[1, 3]._tileType);
        Assert.All(new[] { level._grid[0, 0], level._grid[1, 0], level._grid[1, 1], level._grid[1, 2] }, t => Assert.InRange(t._tileType, 1, 3));
        for (int x = 0; x < 4; x++)
            for (int y = 0; y < 4; y++)
            {
                TileItem tile = level._grid[x, y];
                Assert.Equal((x, y), (tile._posX, tile._posY));
                // Tiles sit 80 units apart around the board centre: (0,0) is at (-120, 120) and
                // (3,3) at (120, -120).
                Assert.Equal(new UnityEngine.Vector3((x - 1.5f) * 80, (1.5f - y) * 80, 0), tile.transform.localPosition);
            }
        Assert.Equal(10, level._score);
    }

    [Fact]
    public void GameOverOnlyWhenNoTwoTouchingTilesShareANumber()
    {
        LevelEngine level = Play();
        int overs = 0;
        level.SignalGameOver.AddListener(() => overs++);
        string[] board = { "5 5 12 13", "14 15 16 17", "18 19 20 9", "21 22 23 9" };
        Board(board);
        // After the 5s merge, the 9s at (3,2) and (3,3) still touch, so the game goes on.
        Scene.Run("tile 0 0", "tile 1 0");
        Assert.Equal(0, overs);
        Board(board);
        // Merging the 9s first leaves only the 5s as a pair; merging them then leaves none and
        // raises the signal once.
        Scene.Run("tile 3 3", "tile 3 3");
        Assert.Equal(0, overs);
        Scene.Run("tile 0 0", "tile 1 0");
        Assert.Equal(1, overs);
    }

    [Fact]
    public void TargetCountsOnlyTheFirstTimeInARound()
    {
        Play();
        Board("6 6 12 13", "14 15 16 17", "18 19 20 21", "22 23 9 9");
        // Making 7 again in the same round, after PlayButton closes the popup, neither plays the
        // sound nor opens the popup.
        Assert.Contains("sound: number_complete", Scene.Run("tile 0 0", "tile 1 0"));
        Scene.Run("press PlayButton");
        Board("6 6 12 13", "14 15 16 17", "18 19 20 21", "22 23 9 9");
        string shown = Scene.Run("tile 0 0", "tile 1 0");
        Assert.DoesNotContain("sound: number_complete", shown);
        Assert.Null(Scene.Find<GotNumberPopupView>());
    }
}
