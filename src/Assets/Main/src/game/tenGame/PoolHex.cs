/*
 * Pool for hexagonal tiles: holds TileItemHex objects in lists keyed by _tileType, filled by
 * TileItemHex._destroy and drained by TileFactoryHex through the static _instance.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Assets.Main.src.game.tenGame
{
public class PoolHex : MonoBehaviour
{
	
	public Dictionary<int , List<TileItemHex>> m_poolDict;
	
	public static PoolHex _instance;
	
	// Use this for initialization
	void Start ()
	{
		_instance = this;
		m_poolDict = new Dictionary<int, List<TileItemHex>>();
		// Deactivating the pool object hides every tile that _push later parents under it.
		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public bool _hasType(int type)
	{
		// Asking about an unseen type registers an empty list for it as a side effect, then
		// reports false.
		if(m_poolDict.ContainsKey(type) == false)
		{
			m_poolDict.Add(type , new List<TileItemHex>());
		}
		
		List<TileItemHex> list = m_poolDict[type];
		
		if(list.Count == 0)
		{
			return false;
		}
		return true;
	}
	
	public void _push(TileItemHex tile)
	{
		if(m_poolDict.ContainsKey(tile._tileType) == false)
		{
			m_poolDict.Add(tile._tileType , new List<TileItemHex>());
		}
		
		List<TileItemHex> list = m_poolDict[tile._tileType];
		list.Add(tile);
		tile.gameObject.transform.SetParent(transform);
		// Pooled tiles are parked at the world origin.
		tile.gameObject.transform.position = new Vector3();
	}
	
	public TileItemHex _pop(int type)
	{
		if(m_poolDict.ContainsKey(type) == false)
		{
			m_poolDict.Add(type , new List<TileItemHex>());
		}
		
		List<TileItemHex> list = m_poolDict[type];
		
		if(list.Count == 0)
		{
			Debug.LogError("Pool got no objects of type:" + type);
		}
		
		TileItemHex item = list[0];
		list.RemoveAt(0);
		return item;
	}
	
}
}
