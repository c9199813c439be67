/*
 * Maps a max tile number from 1 to 30 to one of thirty sprites assigned in the editor, and puts
 * that sprite on this object's Image. SetMaxNumberImage is the only member with behaviour: it
 * compares the number against each value in turn, and TileSpriteN serves number N, so 12 shows
 * TileSprite12. Numbers below 1 or above 30 match no branch and leave the current sprite
 * unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumberImageHelper : MonoBehaviour {

	/// <summary>
	/// Sprite for tile number 1; each following field serves the next number, up to TileSprite30
	/// for 30. The code does not check for fields left unassigned in the inspector.
	/// </summary>
	public Sprite TileSprite1;
	public Sprite TileSprite2;
	public Sprite TileSprite3;
	public Sprite TileSprite4;
	public Sprite TileSprite5;
	public Sprite TileSprite6;
	public Sprite TileSprite7;
	public Sprite TileSprite8;
	public Sprite TileSprite9;
	public Sprite TileSprite10;
	public Sprite TileSprite11;
	public Sprite TileSprite12;
	public Sprite TileSprite13;
	public Sprite TileSprite14;
	public Sprite TileSprite15;
	public Sprite TileSprite16;
	public Sprite TileSprite17;
	public Sprite TileSprite18;
	public Sprite TileSprite19;
	public Sprite TileSprite20;
	public Sprite TileSprite21;
	public Sprite TileSprite22;
	public Sprite TileSprite23;
	public Sprite TileSprite24;
	public Sprite TileSprite25;
	public Sprite TileSprite26;
	public Sprite TileSprite27;
	public Sprite TileSprite28;
	public Sprite TileSprite29;
	public Sprite TileSprite30;

    // Use this for initialization
    void Start () {
	
	}

    /// <summary>
    /// GetComponentInChildren&lt;Image&gt; checks this GameObject before its children, so if the
    /// object itself has an Image, that one is changed rather than a child's.
    /// </summary>
    public void SetMaxNumberImage(int maxNumber)
    {
        // Only the first matching branch runs, and each branch looks up the Image again on its
        // own.
        if(maxNumber == 1)
        {
            gameObject.GetComponentInChildren<Image>().sprite = TileSprite1;
        }
        else if (maxNumber == 2)
        {
            gameObject.GetComponentInChildren<Image>().sprite = TileSprite2;
        }
        else if (maxNumber == 3)
        {
            gameObject.GetComponentInChildren<Image>().sprite = TileSprite3;
        }
        else if (maxNumber == 4)
        {
            gameObject.GetComponentInChildren<Image>().sprite = TileSprite4;
        }
        else if (maxNumber == 5)
        {
            gameObject.GetComponentInChildren<Image>().sprite = TileSprite5;
        }
        else if (maxNumber == 6)
        {
            gameObject.GetComponentInChildren<Image>().sprite = TileSprite6;
        }
        else if (maxNumber == 7)
        {
            gameObject.GetComponentInChildren<Image>().sprite = TileSprite7;
        }
        else if (maxNumber == 8)
        {
            gameObject.GetComponentInChildren<Image>().sprite = TileSprite8;
        }
        else if (maxNumber == 9)
        {
            gameObject.GetComponentInChildren<Image>().sprite = TileSprite9;
        }
        else if (maxNumber == 10)
        {
            gameObject.GetComponentInChildren<Image>().sprite = TileSprite10;
        }
        else if (maxNumber == 11)
        {
            gameObject.GetComponentInChildren<Image>().sprite = TileSprite11;
        }
        else if (maxNumber == 12)
        {
            gameObject.GetComponentInChildren<Image>().sprite = TileSprite12;
        }
        else if (maxNumber == 13)
        {
            gameObject.GetComponentInChildren<Image>().sprite = TileSprite13;
        }
        else if (maxNumber == 14)
        {
            gameObject.GetComponentInChildren<Image>().sprite = TileSprite14;
        }
        else if (maxNumber == 15)
        {
            gameObject.GetComponentInChildren<Image>().sprite = TileSprite15;
        }
        else if (maxNumber == 16)
        {
            gameObject.GetComponentInChildren<Image>().sprite = TileSprite16;
        }
        else if (maxNumber == 17)
        {
            gameObject.GetComponentInChildren<Image>().sprite = TileSprite17;
        }
        else if (maxNumber == 18)
        {
            gameObject.GetComponentInChildren<Image>().sprite = TileSprite18;
        }
        else if (maxNumber == 19)
        {
            gameObject.GetComponentInChildren<Image>().sprite = TileSprite19;
        }
        else if (maxNumber == 20)
        {
            gameObject.GetComponentInChildren<Image>().sprite = TileSprite20;
        }
        else if (maxNumber == 21)
        {
            gameObject.GetComponentInChildren<Image>().sprite = TileSprite21;
        }
        else if (maxNumber == 22)
        {
            gameObject.GetComponentInChildren<Image>().sprite = TileSprite22;
        }
        else if (maxNumber == 23)
        {
            gameObject.GetComponentInChildren<Image>().sprite = TileSprite23;
        }
        else if (maxNumber == 24)
        {
            gameObject.GetComponentInChildren<Image>().sprite = TileSprite24;
        }
        else if (maxNumber == 25)
        {
            gameObject.GetComponentInChildren<Image>().sprite = TileSprite25;
        }
        else if (maxNumber == 26)
        {
            gameObject.GetComponentInChildren<Image>().sprite = TileSprite26;
        }
        else if (maxNumber == 27)
        {
            gameObject.GetComponentInChildren<Image>().sprite = TileSprite27;
        }
        else if (maxNumber == 28)
        {
            gameObject.GetComponentInChildren<Image>().sprite = TileSprite28;
        }
        else if (maxNumber == 29)
        {
            gameObject.GetComponentInChildren<Image>().sprite = TileSprite29;
        }
        else if (maxNumber == 30)
        {
            // 30 is the highest number with a sprite; there is no final else, so zero, negative or
            // larger values fall through and the previously shown tile stays.
            gameObject.GetComponentInChildren<Image>().sprite = TileSprite30;
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
