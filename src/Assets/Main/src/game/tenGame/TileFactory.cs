/*
 * Hands out TileItem instances by type: a pooled tile is reused when Pool holds one of that type,
 * otherwise a prefab is loaded from Resources under a path chosen by type and instantiated. Either
 * way the returned tile is made fully opaque, so a tile faded before pooling comes back visible.
 */
using UnityEngine;

namespace Assets.Main.src.game.tenGame
{
internal class TileFactory
{
	public TileFactory()
	{
		
	}
	
	public static string _getPrefabPath(int type)
	{
	switch(type)
	{
	case TileType.Tile1:{return "Tiles/Tile1";}
	case TileType.Tile2:{return "Tiles/Tile2";}
	case TileType.Tile3:{return "Tiles/Tile3";}
	case TileType.Tile4:{return "Tiles/Tile4";}
	case TileType.Tile5:{return "Tiles/Tile5";}
	case TileType.Tile6:{return "Tiles/Tile6";}
	case TileType.Tile7:{return "Tiles/Tile7";}
	case TileType.Tile8:{return "Tiles/Tile8";}
	case TileType.Tile9:{return "Tiles/Tile9";}
	case TileType.Tile10:{return "Tiles/Tile10";}
	case TileType.Tile11:{return "Tiles/Tile11";}
	case TileType.Tile12:{return "Tiles/Tile12";}
	case TileType.Tile13:{return "Tiles/Tile13";}
	case TileType.Tile14:{return "Tiles/Tile14";}
	case TileType.Tile15:{return "Tiles/Tile15";}
	case TileType.Tile16:{return "Tiles/Tile16";}
	case TileType.Tile17:{return "Tiles/Tile17";}
	case TileType.Tile18:{return "Tiles/Tile18";}
	case TileType.Tile19:{return "Tiles/Tile19";}
	case TileType.Tile20:{return "Tiles/Tile20";}
	case TileType.Tile21:{return "Tiles/Tile21";}
	case TileType.Tile22:{return "Tiles/Tile22";}
	case TileType.Tile23:{return "Tiles/Tile23";}
	case TileType.Tile24:{return "Tiles/Tile24";}
	case TileType.Tile25:{return "Tiles/Tile25";}
	case TileType.Tile26:{return "Tiles/Tile26";}
	case TileType.Tile27:{return "Tiles/Tile27";}
	case TileType.Tile28:{return "Tiles/Tile28";}
	case TileType.Tile29:{return "Tiles/Tile29";}
	case TileType.Tile30:{return "Tiles/Tile30";}
	// Types without a case, such as 0 or 31, fall back to the Tile1 prefab; _getNewTile still
	// stores the requested number through _init, so that tile is later pooled under that number.
	default: return "Tiles/Tile1";
	}
	}
	
	public static TileItem _getNewTile(int tileType)
	{
		string path = _getPrefabPath(tileType);
		TileItem item = null;
		GameObject obj = null;
		// A Unity object's implicit bool is false when it is null or destroyed, so until Pool's
		// Start has run every call loads a fresh prefab.
		if(Pool._instance && Pool._instance._hasType(tileType))
		{
			item = Pool._instance._pop(tileType);
		}
		else
		{
		Object res = Resources.Load<GameObject>(path);
		if(res)
		{
		obj = GameObject.Instantiate(res) as GameObject;
		
		item = obj.GetComponent<TileItem>();
		// Only freshly instantiated tiles need _init; pooled ones keep the type they were created
		// with.
		item._init(tileType);
		}
		else
		{
		Debug.Log("omfg resource can nto be laoded");
		}
		}
		item._alpha = 1;
		return item;
	}
	
	
		
}
}
