/*
 * A square grid tile: holds its type and grid position, swaps between a normal and a selected
 * sprite, and raises OnItemClicked when pressed. _destroy sends it back to Pool when one exists,
 * otherwise its GameObject is destroyed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using strange.extensions.signal.impl;

namespace Assets.Main.src.game.tenGame
{
	
public class TileItem : MonoBehaviour
{
	public int _tileType{get;private set;}
	public GameObject NormalSprite;
	public GameObject SelectedSprite;
	
	public bool _isSelected;
	public int _posX;
	public int _posY;
	public int _distance;
	
	public readonly Signal<TileItem> OnItemClicked = new Signal<TileItem>();
	
	public int _width = 80;
	public int _height = 80;
	
	
	private float m_alpha = 1;
	
	/// <summary>
	/// Needs an EventTrigger component on the same object; a pointer-down on it is routed to
	/// PointerDown, which dispatches OnItemClicked with this tile.
	/// </summary>
	void Awake()
	{
	///EVENTS
	EventTrigger.Entry entry= new EventTrigger.Entry();
	entry.eventID = EventTriggerType.PointerDown;
	entry.callback = new EventTrigger.TriggerEvent();
	entry.callback.AddListener(PointerDown);
	GetComponent<EventTrigger>().delegates.Add(entry);
	}
	// Use this for initialization
	void Start ()
	{
	}
	
	public void SetIsSelected(bool isSelected)
	{
		_isSelected = isSelected;
		
		if(isSelected)
		{
		   NormalSprite.SetActive(false);
		   SelectedSprite.SetActive(true);
		}
		else
		{
		   NormalSprite.SetActive(true);
		   SelectedSprite.SetActive(false);
		}
	}
	
	
	public float _alpha
	{
		get{return m_alpha;}
		set
		{
			m_alpha = value;
			
			Color col = NormalSprite.GetComponent<Image>().color;
			col.a = value;
			NormalSprite.GetComponent<Image>().color = col;
			
			Color col2 = NormalSprite.GetComponent<Image>().color;
			col2.a = value;
			SelectedSprite.GetComponent<Image>().color = col2;
		}
	}
	
	private void PointerDown(BaseEventData arg0)
	{
	   OnItemClicked.Dispatch(this);
	}

	
	IEnumerator WaitForDestroy()
    {
        // When started as a coroutine, retires the tile half a second later.
        yield return new WaitForSeconds(0.5f);
		_destroy();
    }
	
	public void _init(int tileType)
	{
		_tileType = tileType;
	}
	
	public void _destroy()
	{
	if(Pool._instance)
	{
		// Position -1 marks the tile as off the grid; deselecting first means a reused tile starts
		// with its normal sprite.
		_posX = -1;
		_posY = -1;
		SetIsSelected(false);
		Pool._instance._push(this);
	}
	else
	{
		Destroy(gameObject);
	}
	}
}
}
