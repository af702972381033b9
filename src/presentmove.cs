/*
 * Moves spawned present clones left and up each frame, and destroys the object once x reaches -8.5
 * or GameControll.isrestart is set.
 */
using UnityEngine;
public class presentmove : MonoBehaviour
{
	public static presentmove _instance;
	public float speed1;
	public float speed2;
	// Use this for initialization
	void Start () 
    {
        
    }
	
	// Update is called once per frame
	void Update () 
    {
		// Only clones of the two present prefabs move; other objects only get the destroy checks.
		if(this.name=="PresentPrefab(Clone)" || this.name=="PresentPrefab2(Clone)")		
		{
		    this.transform.Translate(-1.0f*Time.deltaTime*speed1,1.0f*Time.deltaTime*speed2,0);
		}
        if (this.transform.position.x <= -8.5f)
        {
            Destroy(this.gameObject);
        }
		if(GameControll.isrestart)
		{
			Destroy(gameObject);
		}
    }
	public void huimie()
	{
		if(gameObject!=null)
		{
			Destroy(gameObject);
		}
	}
}
