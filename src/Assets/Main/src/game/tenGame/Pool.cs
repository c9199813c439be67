/*
 * Keeps retired TileItem objects in lists keyed by tile type so they can be reused instead of
 * reloaded; TileItem._destroy pushes into it and TileFactory pops from it, both through the static
 * _instance.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Assets.Main.src.game.tenGame
{
public class Pool : MonoBehaviour
{
	
	public Dictionary<int , List<TileItem>> m_poolDict;
	
	public static Pool _instance;
	
	// Use this for initialization
	void Start ()
	{
		_instance = this;
		m_poolDict = new Dictionary<int, List<TileItem>>();
		// Pushed tiles become children of this object, so deactivating it hides every pooled tile.
		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public bool _hasType(int type)
	{
		if(m_poolDict.ContainsKey(type) == false)
		{
			m_poolDict.Add(type , new List<TileItem>());
		}
		
		List<TileItem> list = m_poolDict[type];
		
		if(list.Count == 0)
		{
			return false;
		}
		return true;
	}
	
	public void _push(TileItem tile)
	{
		if(m_poolDict.ContainsKey(tile._tileType) == false)
		{
			m_poolDict.Add(tile._tileType , new List<TileItem>());
		}
		
		List<TileItem> list = m_poolDict[tile._tileType];
		list.Add(tile);
		tile.gameObject.transform.SetParent(transform);
		tile.gameObject.transform.position = new Vector3();
	}
	
	public TileItem _pop(int type)
	{
		if(m_poolDict.ContainsKey(type) == false)
		{
			m_poolDict.Add(type , new List<TileItem>());
		}
		
		List<TileItem> list = m_poolDict[type];
		
		if(list.Count == 0)
		{
			Debug.LogError("Pool got no objects of type:" + type);
		}
		
		// Takes from the front, so tiles of one type are reused oldest first; TileFactory pops
		// only after _hasType reported a non-empty list.
		TileItem item = list[0];
		list.RemoveAt(0);
		return item;
	}
	
}
}
