/*
 * Presses in the "hex" scene are checked against tile hexagons: the topmost tile whose hexagon
 * holds the point is logged, a clicked tile passes through the pool and returns to Board with its
 * alpha reset to 1, and selecting a tile widens its hit area. Clicks keeps only the "log: clicked"
 * lines, so other printed output does not disturb the assertions.
 */
using System.Linq;
using Assets.Main.src.game.tenGame;
using Xunit;

public class HexTests
{
    private static string[] Clicks(string output) => output.Split('\n').Where(l => l.StartsWith("log: clicked")).ToArray();

    [Fact]
    public void ClickReportsTopmostTileInsideItsHexagon()
    {
        Scene.Start("hex");
        Assert.Equal(new[] { "log: clicked HexTile4(Clone) at 3 0" }, Clicks(Scene.Run("down 20 20")));
        Assert.Equal(new[] { "log: clicked HexTile1(Clone) at 0 0" }, Clicks(Scene.Run("down -100 0")));
        // Both points lie outside every hexagon, so neither press logs a click.
        Assert.Empty(Clicks(Scene.Run("down -135 25", "down 300 0")));
    }

    [Fact]
    public void ClickedTileGoesThroughPoolBackAtFullAlpha()
    {
        Scene.Start("hex");
        var tile = Scene.Find<TileItemHex>();
        tile._alpha = 0.5f;
        string after = Scene.Run("down -100 0");
        Assert.True(tile.gameObject.activeInHierarchy && tile.transform.parent.name == "Board" && tile._posX == 0);
        Assert.Equal(1, tile._alpha);
        Assert.DoesNotContain("alpha", after);
        Assert.Equal(4, Player.Shown().Count(go => go.GetComponent<TileItemHex>() != null));
    }

    [Fact]
    public void SelectedTileIsHitByItsLargerHexagon()
    {
        Scene.Start("hex");
        var tile = Scene.Find<TileItemHex>();
        Assert.Empty(Clicks(Scene.Run("down -58 0")));
        tile.SetIsSelected(true);
        Assert.Contains("[hex_tile_1_selected]", Scene.Run("show"));
        Assert.Single(Clicks(Scene.Run("down -58 0")));
        // After that hit, the same point misses again.
        Assert.Empty(Clicks(Scene.Run("down -58 0")));
    }
}
