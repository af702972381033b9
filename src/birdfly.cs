/*
 * Moves each spawned enemy along a fixed iTween path chosen by its clone name. It destroys the
 * enemy once it passes the left or top limit, while a restart is under way, or when huimie is
 * called.
 */
using UnityEngine;

public class birdfly : MonoBehaviour {
	public static birdfly _instance;
    public float time1;
    public float time2;
    public float time3;
    public float time4;
    public float time5;
    float pos1;
	// Use this for initialization
	void Start () {
        fly();
	}
	
	// Update is called once per frame
	void Update () {
        // x = -7 is where the Enemy2 and Enemy4 paths end and y = 6 is where Enemy3's ends, so
        // those enemies go when their tweens finish. The paths to x = -8 are cut short at -7.
        if(this.transform.position.x <= -7|| this.transform.position.y >= 6)
        {
            Destroy(this.gameObject);
        }

        if(GameControll.isrestart)
        {
            Destroy(this.gameObject);
        }

	}

    void fly()
    {
        if (this.gameObject.name == "Enemy4(Clone)")
        {
            iTween.MoveTo(this.gameObject, iTween.Hash("x", -7f, "time", time4, "easetype", "linear"));
        }

        if (this.gameObject.name == "Enemy3(Clone)")
        {

            pos1 = Random.Range(-6f,-4f);
            iTween.MoveTo(this.gameObject, iTween.Hash("x", pos1, "y", 6f, "z", -0.30f, "time", time3, "easetype", "linear"));
        }

        if (this.gameObject.name == "Enemy1(Clone)")
        {
            iTween.MoveTo(this.gameObject, iTween.Hash("x", -8f, "time", time1, "easetype", "linear"));
        }

        if (this.gameObject.name == "Enemy2(Clone)")
        {
            iTween.MoveTo(this.gameObject, iTween.Hash("x", -7f, "time", time2, "easetype", "linear"));
        }

        if (this.gameObject.name == "Enemy5(Clone)")
        {
            iTween.MoveTo(this.gameObject, iTween.Hash("x", -8f, "time", time5, "easetype", "linear"));
        }

        if (this.gameObject.name == "Enemy6(Clone)")
        {
            // Enemy6 flies left at a random height from 3.1 to 3.4, using time3 like Enemy3.
            pos1 = Random.Range(3.1f, 3.4f);
            iTween.MoveTo(this.gameObject, iTween.Hash("x", -8f, "y", pos1, "z", -0.3f, "time", time3, "easetype", "linear"));
        }
    }

	public void huimie()
	{
		if (this.gameObject!=null)
			Destroy (this.gameObject);
	}

}
