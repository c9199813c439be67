// The hex tiles: a PoolHex and four tiles from TileFactoryHex on a board, the last overlapping the
// second. A click on a tile is reported; the tile is handed back and its place filled again.
using Assets.Main.src.game.tenGame;
using UnityEngine;

public static partial class Scenes
{
    public static void Hex()
    {
        new GameObject("PoolHex").AddComponent<PoolHex>();
        var board = new GameObject("Board").transform;
        Vector3[] places = { new Vector3(-100, 0), new Vector3(0, 0), new Vector3(100, 0), new Vector3(30, 40) };
        for (int i = 0; i < places.Length; i++)
            PlaceHex(TileFactoryHex._getNewTile(i + 1), board, i, places[i]);
        new GameObject("Main Camera").AddComponent<Camera>();
        Engine.ShowPositions = true;
    }

    private static void PlaceHex(TileItemHex tile, Transform board, int x, Vector3 position)
    {
        tile.transform.SetParent(board);
        tile.transform.position = position;
        tile._posX = x;
        tile._posY = 0;
        tile.OnItemClicked.AddOnce(HexClicked);
    }

    private static void HexClicked(TileItemHex tile)
    {
        Debug.Log($"clicked {tile.name} at {tile._posX} {tile._posY}");
        int x = tile._posX;
        Vector3 position = tile.transform.position;
        Transform board = tile.transform.parent;
        tile._destroy();
        PlaceHex(TileFactoryHex._getNewTile(tile._tileType), board, x, position);
    }
}
