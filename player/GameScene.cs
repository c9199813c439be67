// The game scene, as the game's scene holds it: MainContext with the analytics component,
// SoundModel with its AudioSource and clips, ScreenHolder and a camera.
using System.Linq;
using Assets.Main.src;
using Assets.Main.src.app.model;
using Assets.Main.src.game.tenGame;
using UnityEngine;
using UnityEngine.EventSystems;

public static partial class Scenes
{
    public static void Game()
    {
        var main = new GameObject("MainContext");
        main.AddComponent<MainContext>().GoogleAnalyticsV3 = main.AddComponent<GoogleAnalyticsV3>();

        var sound = new GameObject("SoundModel");
        var soundModel = sound.AddComponent<SoundModel>();
        soundModel.AudioSource = sound.AddComponent<AudioSource>();
        soundModel.ButtonClickClip = Clip("button_click");
        soundModel.TileSelectClip = Clip("tile_select");
        soundModel.TilePopClip = Clip("tile_pop");
        soundModel.TileConstructClip = Clip("tile_construct");
        soundModel.GameOverClip = Clip("game_over");
        soundModel.NumberCompleteClip = Clip("number_complete");

        new GameObject("ScreenHolder").AddComponent<ScreenHolder>();
        new GameObject("Main Camera").AddComponent<Camera>();
        Engine.Collapse = BoardText;
    }

    /// <summary>A level as a grid of numbers, row 0 on top, selected tiles in brackets, and its score.</summary>
    private static string BoardText(GameObject go)
    {
        if (!(go.GetComponent<LevelEngine>() is LevelEngine level) || level._grid == null) return null;
        var text = new System.Text.StringBuilder(go.name + " score " + level._score + "\n");
        for (int y = 0; y < level._size; y++)
        {
            for (int x = 0; x < level._size; x++)
                text.Append(level._grid[x, y]._isSelected ? $"[{level._grid[x, y]._tileType,2}]" : $" {level._grid[x, y]._tileType,2} ");
            text.Append('\n');
        }
        return text.ToString();
    }

    private static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>Presses the board's tile at column x, row y (0, 0 is the top left).</summary>
    public static void PressTile(int x, int y)
    {
        var tile = Player.Shown().Select(go => go.GetComponent<TileItem>())
            .FirstOrDefault(t => t != null && t._posX == x && t._posY == y);
        if (tile == null) System.Console.WriteLine($"no tile at {x} {y}");
        else tile.GetComponent<EventTrigger>().Trigger(EventTriggerType.PointerDown);
    }
}
