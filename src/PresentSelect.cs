/*
 * On start, randomly dresses this sprite as one of three presents or hides it, places it at a
 * random height and starts a slow spin. The object named Present1 draws from present1 to present3;
 * every other object draws from present4 to present6.
 */
using UnityEngine;

public class PresentSelect : MonoBehaviour {
  
	tk2dSprite present;

	public int x;
    public float y;

	// Use this for initialization
	void Start () {
	present = gameObject.GetComponent<tk2dSprite> ();
        if (this.name == "Present1")
        {
            Select();
        }
        else
        {
            Select2();
        }
       
        Position();
        iTween.RotateAdd(this.gameObject, iTween.Hash("z", 360.0f, "time", 10.0f, "easetype", "linear"));
	}

    void Select()
    {
        // The int form of Random.Range excludes 5, so x runs from 0 to 4. Three values pick a
        // sprite and two hide the object, so a present shows 3 times in 5.
        x = Random.Range(0, 5);
        switch (x)
        {
            case 0:
                present.spriteId = present.GetSpriteIdByName("present1");
                break;
            case 1:
                present.spriteId = present.GetSpriteIdByName("present2");
                break;
            case 2:
                present.spriteId = present.GetSpriteIdByName("present3");
                break;
            case 3:
                this.gameObject.SetActive(false);
                break;
            case 4:
                this.gameObject.SetActive(false);
                break;
        }
    }

    void Select2()
    {
        x = Random.Range(0, 5);
        switch (x)
        {
            case 0:
                present.spriteId = present.GetSpriteIdByName("present4");
                break;
            case 1:
                present.spriteId = present.GetSpriteIdByName("present5");
                break;
            case 2:
                present.spriteId = present.GetSpriteIdByName("present6");
                break;
            case 3:
                this.gameObject.SetActive(false);
                break;
            case 4:
                this.gameObject.SetActive(false);
                break;
        }
    }

    void Position()
    {
        // The float form of Random.Range includes both ends. The x position is kept and z is reset
        // to 0.
        y = Random.Range(-7.03f, -5.02f);
        transform.position = new Vector3(transform.position.x,y,0);
    }
}
