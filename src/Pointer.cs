using UnityEngine;

/// <summary>
/// Holds the line and arrow parts positioned by Bumper.
/// </summary>
public class Pointer : MonoBehaviour {

	public GameObject PointerLine;
	public GameObject PointerArrow;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
