/*
 * Captures the ball when it enters this trigger and, once the ball's speed drops, tweens it onto
 * the hole's position while shrinking it slightly, then resets it and clears Bumper's flag.
 */
using UnityEngine;
using Holoville.HOTween;

public class Hole : MonoBehaviour {
	
	public GameObject Borders;
	private GameObject _chytenaGulicka;
	private bool _spadla = false;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter2D(Collider2D coll) 
	{
		// Borders appear for any collider entering, but only an object named Bumper is captured.
		Borders.SetActive(true);
		
		if(coll.name == "Bumper")
		{
			_chytenaGulicka = coll.gameObject;
			_chytenaGulicka.GetComponent<Bumper>()._spadlaDoDiery = true;
		}
		
		
	}
	
	private void SpadolDoDiery(TweenEvent e)
	{
		if(e.parms != null)
		{
			GameObject bumpyGulicka = e.parms[0] as GameObject;
			
			bumpyGulicka.transform.localPosition = new Vector3(0,0,-1);
			Borders.SetActive(false);
			
			_chytenaGulicka.GetComponent<Bumper>()._spadlaDoDiery = false;
			_chytenaGulicka = null;
			
			_spadla = false;
		}
		
	}
	
	
	
	// Update is called once per frame
	void Update () {
	
		if(_chytenaGulicka != null && _spadla == false)
		{
			if(_chytenaGulicka.GetComponent<Rigidbody2D>().velocity.x <= 40 && _chytenaGulicka.GetComponent<Rigidbody2D>().velocity.x >= -40 && _chytenaGulicka.GetComponent<Rigidbody2D>().velocity.y <= 40 && _chytenaGulicka.GetComponent<Rigidbody2D>().velocity.y >= -40)
			{ 
				// Set before tweening so the 0.5-second tween starts once, not on every slow
				// frame.
				_spadla = true;
				HOTween.To(_chytenaGulicka.transform,0.5f, new TweenParms().Prop("localScale",new Vector3(0.9f,0.9f,1)).Prop("localPosition",transform.localPosition).OnComplete(SpadolDoDiery,_chytenaGulicka));
			}
		}
	}
}
