/*
 * Integer tile type codes 1 to 30, used as pool keys and to choose prefabs.
 */
using UnityEngine;

namespace Assets.Main.src.game.tenGame
{
public class TileType
{
	/// <summary>
	/// TileFactory has a prefab for each of these 30 values, while TileFactoryHex covers only Tile1
	/// to Tile15 and sends the rest to its first hex prefab.
	/// </summary>
	public const int Tile1 = 1;
	public const int Tile2 = 2;
	public const int Tile3 = 3;
	public const int Tile4 = 4;
	public const int Tile5 = 5;
	public const int Tile6 = 6;
	public const int Tile7 = 7;
	public const int Tile8 = 8;
	public const int Tile9 = 9;
	public const int Tile10 = 10;
	public const int Tile11 = 11;
	public const int Tile12 = 12;
	public const int Tile13 = 13;
	public const int Tile14 = 14;
	public const int Tile15 = 15;
	public const int Tile16 = 16;
	public const int Tile17 = 17;
	public const int Tile18 = 18;
	public const int Tile19 = 19;
	public const int Tile20 = 20;
	public const int Tile21 = 21;
	public const int Tile22 = 22;
	public const int Tile23 = 23;
	public const int Tile24 = 24;
	public const int Tile25 = 25;
	public const int Tile26 = 26;
	public const int Tile27 = 27;
	public const int Tile28 = 28;
	public const int Tile29 = 29;
	public const int Tile30 = 30;
}
}
