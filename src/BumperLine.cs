using UnityEngine;

/// <summary>
/// Line that removes itself when the object named "Bumper" hits it.
/// </summary>
public class BumperLine : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	void OnCollisionEnter2D(Collision2D coll) {
		Debug.Log("Detected collision between " + gameObject.name + " and " + coll.collider.name);
		Debug.Log("There are " + coll.contacts.Length + " point(s) of contacts");
		Debug.Log("Their relative velocity is " + coll.relativeVelocity);

		// Matching goes by object name, so renaming the ball breaks this.
		if(coll.gameObject.name == "Bumper")
		{
			Destroy(this.gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
