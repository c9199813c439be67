/*
 * A hexagonal tile: like the square tile it keeps type, grid position and a normal/selected sprite
 * pair and returns to PoolHex through _destroy, but it detects its own clicks by raycasting in
 * Update rather than through an EventTrigger. Each selection state has its own polygon collider.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using strange.extensions.signal.impl;

namespace Assets.Main.src.game.tenGame
{
	
public class TileItemHex : MonoBehaviour
{
	public int _tileType{get;private set;}
	public GameObject NormalSprite;
	public GameObject SelectedSprite;
	
	public PolygonCollider2D NormalCollider;
	public PolygonCollider2D SelectedCollider;
	
	public bool _isSelected;
	public int _posX;
	public int _posY;
	public int _distance;
	
	public readonly Signal<TileItemHex> OnItemClicked = new Signal<TileItemHex>();
	
	public int _width = 80;
	public int _height = 80;
	
	
	private float m_alpha = 1;
	
	void Awake()
	{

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
		   
		   // Only the collider of the shown sprite stays enabled, so the 2D raycast in Update hits
		   // the outline the player sees.
		   NormalCollider.enabled = false;
		   SelectedCollider.enabled = true;
		}
		else
		{
		   NormalSprite.SetActive(true);
		   SelectedSprite.SetActive(false);
		   
		   NormalCollider.enabled = true;
		   SelectedCollider.enabled = false;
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
	}

	
	IEnumerator WaitForDestroy()
    {
        yield return new WaitForSeconds(0.5f);
		_destroy();
    }
	
	/// <summary>
	/// Called by TileFactoryHex on a freshly instantiated tile; the type setter is private, so this
	/// is the only way to set it.
	/// </summary>
	public void _init(int tileType)
	{
		_tileType = tileType;
	}
	
	public void _destroy()
	{
	if(PoolHex._instance)
	{
		// Coordinates -1 flag the tile as off the board while pooled.
		_posX = -1;
		_posY = -1;
		SetIsSelected(false);
		PoolHex._instance._push(this);
	}
	else
	{
		Destroy(gameObject);
	}
	}

	void Update ()
	{
      // Every tile runs this check on the same click; only the tile owning the top hit dispatches.
      if (Input.GetMouseButtonDown(0))
        {
            //Get all objects, where user clicked
            RaycastHit2D[] raycast = Physics2D.RaycastAll(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            //Sort it, so we get topmost object at the first position
            raycast = raycast.OrderByDescending(x => x.transform.GetSiblingIndex()).ToArray();
            //Check if we clicked on this object
            if (raycast.Length > 0 && raycast[0].collider != null && raycast[0].collider.gameObject == this.gameObject)
            {
            	OnItemClicked.Dispatch(this);
            }
        }
	}

}
}
