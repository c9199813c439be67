/*
 * Same reuse-or-load scheme as the square factory, for TileItemHex: PoolHex supplies a tile when
 * it holds one of the type, otherwise a prefab under TilesHex is loaded, instantiated and given
 * its type.
 */
using UnityEngine;

namespace Assets.Main.src.game.tenGame
{
internal class TileFactoryHex
{
	public TileFactoryHex()
	{
		
	}
	
	public static string _getPrefabPath(int type)
	{
	switch(type)
	{
	case TileType.Tile1:{return "TilesHex/HexTile1";}
	case TileType.Tile2:{return "TilesHex/HexTile2";}
	case TileType.Tile3:{return "TilesHex/HexTile3";}
	case TileType.Tile4:{return "TilesHex/HexTile4";}
	case TileType.Tile5:{return "TilesHex/HexTile5";}
	case TileType.Tile6:{return "TilesHex/HexTile6";}
	case TileType.Tile7:{return "TilesHex/HexTile7";}
	case TileType.Tile8:{return "TilesHex/HexTile8";}
	case TileType.Tile9:{return "TilesHex/HexTile9";}
	case TileType.Tile10:{return "TilesHex/HexTile10";}
	case TileType.Tile11:{return "TilesHex/HexTile11";}
	case TileType.Tile12:{return "TilesHex/HexTile12";}
	case TileType.Tile13:{return "TilesHex/HexTile13";}
	case TileType.Tile14:{return "TilesHex/HexTile14";}
	case TileType.Tile15:{return "TilesHex/HexTile15";}
	// Only types 1 to 15 have their own prefab; any other type, e.g. 20, is built from HexTile1
	// yet keeps 20 as its _tileType.
	default: return "TilesHex/HexTile1";
	}
	
	}
	
	public static TileItemHex _getNewTile(int tileType)
	{
		string path = _getPrefabPath(tileType);
		TileItemHex item = null;
		GameObject obj = null;
		if(PoolHex._instance && PoolHex._instance._hasType(tileType))
		{
			item = PoolHex._instance._pop(tileType);
		}
		else
		{
		Object res = Resources.Load<GameObject>(path);
		if(res)
		{
		obj = GameObject.Instantiate(res) as GameObject;
		
		item = obj.GetComponent<TileItemHex>();
		item._init(tileType);
		}
		else
		{
		Debug.Log("omfg resource can nto be laoded");
		}
		}
		// Resets alpha to 1 so a tile faded before it was pooled comes back opaque.
		item._alpha = 1;
		return item;
	}
	
	
		
}
}
