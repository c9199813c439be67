/*
 * Keeps the scroll content's vertical position within bounds every frame and offers instant and
 * tweened jumps to a level's height. The limit is half the content height minus 370; for a height
 * of 2000, y stays between -630 and 630.
 */
using Holoville.HOTween;
using UnityEngine;

public class ScrollCotentHolderController : MonoBehaviour
{
    private float _halfCameraSize = 370f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        AlignInBounds();
    }

    private void AlignInBounds()
    {
        if (transform.position.y >= GetComponent<RectTransform>().sizeDelta.y / 2 - _halfCameraSize)
        {
            transform.position = new Vector3(transform.position.x, GetComponent<RectTransform>().sizeDelta.y / 2 - _halfCameraSize, transform.position.z);
        }

        if (transform.position.y <= -(GetComponent<RectTransform>().sizeDelta.y / 2 - _halfCameraSize))
        {
            transform.position = new Vector3(transform.position.x, -(GetComponent<RectTransform>().sizeDelta.y / 2 - _halfCameraSize), transform.position.z);
        }

    }

    public void ScrollToLevelY(float y)
    {
        transform.position = new Vector3(transform.position.x, y * -1, transform.position.z);
    }

    public void TweenToLevelY(float y)
    {
        // The target is negated and clamped to the same limits before tweening, so the tween ends
        // inside the range that AlignInBounds enforces.
        y *= -1;
        if (y >= GetComponent<RectTransform>().sizeDelta.y / 2 - _halfCameraSize)
        {
            y = GetComponent<RectTransform>().sizeDelta.y / 2 - _halfCameraSize;
        }

        if (y <= -(GetComponent<RectTransform>().sizeDelta.y / 2 - _halfCameraSize))
        {
            y = -(GetComponent<RectTransform>().sizeDelta.y / 2 - _halfCameraSize);
        }

        HOTween.To(transform, 1.0f, new TweenParms().Prop("position", new Vector3(transform.position.x, y, transform.position.z)));
    }
}
