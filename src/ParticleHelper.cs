/*
 * Animates every child Image as a slowly rising, rotating particle. Start scatters the particles
 * at random local positions. Update moves each one up 0.1 units per frame and spins it 5 degrees
 * per second about the world Z axis, and once it passes y = 450 it wraps it to the bottom at a new
 * random x.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParticleHelper : MonoBehaviour {

    // Use this for initialization
    void Start () {

        foreach (Image item in GetComponentsInChildren<Image>())
        {
            // Integer Random.Range excludes its upper bound, so x falls in -300..299 and y in
            // -428..427.
            item.transform.localPosition = new Vector3(Random.Range(-300, 300), Random.Range(-428, 428));
        }
	}
	
	// Update is called once per frame
	void Update () {

        foreach (Image item in GetComponentsInChildren<Image>())
        {
            // Passing 450 resets y to -450, so each cycle covers about 900 units, roughly 9000
            // frames at 0.1 per frame.
            if (item.transform.localPosition.y > 450)
            {
                item.transform.localPosition = new Vector3(Random.Range(-300, 300), -450);
            }

            item.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y + 0.1f);

            item.transform.Rotate(Vector3.forward, Time.deltaTime * 5, Space.World);
        }
    }
}
