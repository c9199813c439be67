/*
 * Turns the ball into a slingshot: once the Rigidbody2D slows, a spinning loader sprite appears, a
 * press near the ball arms it, dragging shows an arrow and releasing applies a force opposite to
 * the drag. Update drives the cycle each frame; Hole sets _spadlaDoDiery while holding the ball,
 * which keeps the loader hidden.
 */
using UnityEngine;
using Holoville.HOTween;

public class Bumper : MonoBehaviour {

	public GameObject LoaderSprite;
	public GameObject PointerSprite;
	private bool _isLoaderActive;
	
	private bool _isBallActivated;
	private float _maxPointer = 150.0f;
	public bool _spadlaDoDiery = false;

	// Use this for initialization
	void Start ()
	{
	}
	
	private void MouseDown()
	{
		_isBallActivated = true;
	}
	
	private void MouseUp()
	{
		Debug.Log("MouseUp is ball activated " + _isBallActivated);
		if(_isBallActivated)
		{
			_isBallActivated = false;
			Vector3 bumperPosition = transform.position;
			Vector3 mouseWorldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Vector3 localPos = mouseWorldPosition - bumperPosition;
			float length = localPos.magnitude;
		
			if(length > _maxPointer)
			{
				length = _maxPointer;
			}
			
			
			// Force points from the cursor back through the ball, scaled by the clamped length
			// times 500: a drag of 80 units gives 40000, anything past 150 gives 75000.
			GetComponent<Rigidbody2D>().AddForce(localPos.normalized * length * 500f * -1);	
			Debug.Log(localPos.magnitude);
		}
	
	}
	
	private void _activateLoader()
	{
		LoaderSprite.SetActive(true);
		// From animates from a scale of 2 down to the sprite's current scale over 0.4 seconds.
		HOTween.From(LoaderSprite.transform,0.4f,"localScale", new Vector3(2,2,2));
	}
	
	private void ShowArrowPointer()
	{
		Vector3 bumperPosition = transform.position;
		Vector3 mouseWorldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		Vector3 localPos = mouseWorldPosition - bumperPosition;
		
		bool canActivatePointer = localPos.magnitude > 30;
		
		
		if(_isBallActivated == true && canActivatePointer == true)
		{
			PointerSprite.SetActive(true);
			
			PointerSprite.transform.position = new Vector3(transform.position.x,transform.position.y);
			
			_rotateToMouse();
		}
		else
		{
			PointerSprite.SetActive(false);
		}
	}
	
	private void _rotateToMouse()
	{
		// Uses the vector from cursor to ball as the up direction, so the arrow's up axis points
		// the way the ball will be launched.
		Quaternion rotate = Quaternion.LookRotation(PointerSprite.transform.forward, PointerSprite.transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition));
		PointerSprite.transform.rotation = rotate;
		
		
		
		Vector3 bumperPosition = transform.position;
		Vector3 mouseWorldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		Vector3 localPos = mouseWorldPosition - bumperPosition;
		float length = localPos.magnitude;
		
		if(length > _maxPointer) // max lenght is 150 - 30(min)
		{
			length = _maxPointer;
		}
		
		// hacking for better visuals
		PointerSprite.GetComponent<Pointer>().PointerLine.transform.localScale = new Vector3(1,(length - 30) / 3,1);
		PointerSprite.GetComponent<Pointer>().PointerLine.transform.localPosition = new Vector3(0,-30,0);
		PointerSprite.GetComponent<Pointer>().PointerArrow.transform.localPosition = new Vector3(0,-15,0);
		
	}
	
	
	// Update is called once per frame
	void Update () {
	
		LoaderSprite.transform.Rotate(new Vector3(0,0,-90 * Time.deltaTime));
		
		
		// Any velocity component beyond ±20 counts as moving and hides the loader; otherwise the
		// ball counts as stopped.
		if(GetComponent<Rigidbody2D>().velocity.x > 20 || GetComponent<Rigidbody2D>().velocity.x < -20 || GetComponent<Rigidbody2D>().velocity.y > 20 || GetComponent<Rigidbody2D>().velocity.y < -20)
		{ 
			if (_isLoaderActive == true)
			{
				_isLoaderActive = false;
				LoaderSprite.SetActive(false);
			}
		}
		else if(_isLoaderActive == false)
		{
			// The slowed ball is snapped to a standstill; while _spadlaDoDiery is true the loader
			// stays off, so this zeroing repeats every frame until Hole clears the flag.
			GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			if (_spadlaDoDiery == false)
			{
			_isLoaderActive = true;
			_activateLoader();
			}
		}
		
		if(Input.GetMouseButtonDown(0))
		{
			Vector3 bumperPosition = transform.position;
			Vector3 mouseWorldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Vector3 localPos = mouseWorldPosition - bumperPosition;
			
			// A press counts only within 45 units of the ball's centre and only while the loader
			// is showing.
			bool canActivatePointer = localPos.magnitude < 10 + 35;
			
			if(canActivatePointer == true && _isLoaderActive == true)
			{
				MouseDown();
			}
			
		}
		
		if(Input.GetMouseButtonUp(0))
		{
		  RaycastHit2D raycast = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
		  
			Vector3 bumperPosition = transform.position;
			Vector3 mouseWorldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Vector3 localPos = mouseWorldPosition - bumperPosition;
			
			bool canActivatePointer = localPos.magnitude > 30;
		  
			// Release fires only off this ball's own collider and more than 30 units away; either
			// way the press is cleared below.
			if((raycast.collider == null || (raycast.collider != null && raycast.collider.gameObject != this.gameObject)) && canActivatePointer == true)
			{
				MouseUp();
			}
			
			_isBallActivated = false;
			
		}
		ShowArrowPointer();
	}
}
