/*
 * Controls the player object: while GameControll.isrunning is set, touch input moves it each frame
 * and its position is then clamped to a fixed rectangle. Enemy or floor contact costs a life,
 * starts three seconds of invincibility and makes the xunlu and maiche sprites blink. Each third
 * gift restores a life, and HPxianshi mirrors the static life count on six icon sprites.
 * StartPosition glides the object in with iTween and then hides the two hint sprites.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class PlayerController : MonoBehaviour
{
    public static bool CanMoveUp = true;
    public static bool dowm = true;
	public static bool ismove = true;

    /// <summary>
    /// Static, so every instance shares it; HPxianshi only maps values 1 to 6, and 0 or below.
    /// </summary>
    public static int life = 6;
	public float speed = 3;
    public float DownSpeed;
    public float UpSpeed;
    public float LeftSpeed;
    public float RightSpeed;
	public int liwucount;
	/// <summary>
	/// Only wudi sets and clears this; while true, enemy hits and floor contact take no life.
	/// </summary>
	public static bool IsInvincible;
    private int poCount;
    private Vector3 po1;
    private Vector3 po2;
    private Vector2 po1last;
    private Vector2 po2last;
	public static PlayerController _instance;

    public tk2dSprite life1;
    public tk2dSprite life2;
    public tk2dSprite life3;
    public tk2dSprite life4;
    public tk2dSprite life5;
    public tk2dSprite life6;
	public tk2dSprite xunlu;
	public tk2dSprite maiche;
    public GameObject camera;
    public tk2dSprite lefttishi;
    public tk2dSprite righttishi;
    // Use this for initialization
    void Start () 
    {
        _instance = this;
		// GameObject.Find returns null when no active object has the name, so each of these
		// objects must be in the scene.
		xunlu = GameObject.Find("xunlu").GetComponent<tk2dSprite>();
		maiche = GameObject.Find("maiche").GetComponent<tk2dSprite>();
        camera = GameObject.Find("tk2dCamera");
        life1 = GameObject.Find("life1").GetComponent<tk2dSprite>();
        life2 = GameObject.Find("life2").GetComponent<tk2dSprite>();
        life3 = GameObject.Find("life3").GetComponent<tk2dSprite>();
        life4 = GameObject.Find("life4").GetComponent<tk2dSprite>();
        life5 = GameObject.Find("life5").GetComponent<tk2dSprite>();
        life6 = GameObject.Find("life6").GetComponent<tk2dSprite>();
        lefttishi = GameObject.Find("lefttishi").GetComponent<tk2dSprite>();
        righttishi = GameObject.Find("righttishi").GetComponent<tk2dSprite>();
    }
	
	// Update is called once per frame
	void Update () 
    {
        if(GameControll.isrunning)
    	{
			if(GameControll.isrunning)
		{
			GetTouch();
			
			// Clamping runs after moving: y stays within -2.7477..2.0432 and x within
			// -4.8579..5.8398, and any clamp also sets z to -0.3.
			if(transform.position.y>2.0432f)
			{
				transform.position = new Vector3(transform.position.x,2.0432f,-0.3f);
			}
			
			if(transform.position.y<-2.7477f)
			{
				transform.position = new Vector3(transform.position.x,-2.7477f,-0.3f);
			}
			
			if(transform.position.x<-4.8579f)
			{
			    transform.position = new Vector3(-4.8579f,transform.position.y,-0.3f);
			}
			
			if(transform.position.x>5.8398f)
			{
				transform.position = new Vector3(5.8398f,transform.position.y,-0.3f);
			}
		
		}		

		}
    }
    void GetTouch() 
    {
			//没有触摸
        poCount = Input.touchCount;
        // With no touch the object drifts left and down in world space, so it sinks unless the
        // screen is held.
        if (poCount == 0) 
        {
            transform.Translate(-1 * LeftSpeed*Time.deltaTime, -1 * DownSpeed*Time.deltaTime, 0, Space.World);
        }
			//一点触摸
        if (poCount == 1) 
        {
			po1 = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
            // A touch right of world x 0 moves left and up along the object's own axes; a touch at
            // or left of 0 moves right and down.
            if (po1.x > 0) 
            {
				transform.Translate(-1 * LeftSpeed*Time.deltaTime, 1 * UpSpeed*Time.deltaTime, 0, Space.Self);
            }
            if (po1.x <= 0) 
            {
                transform.Translate(1 * RightSpeed*Time.deltaTime, -1 * DownSpeed*Time.deltaTime, 0, Space.Self);
            }
        }
			//两点触摸
        if (poCount == 2) 
        {
            po1 = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
            po2 = Camera.main.ScreenToWorldPoint(Input.GetTouch(1).position);
            // Both touches right give left and up, both left give right and down, and one on each
            // side gives right and up; exactly one branch runs.
            if (po1.x > 0 && po2.x >0) 
            {
                transform.Translate(-1 * LeftSpeed*Time.deltaTime, 1 * UpSpeed*Time.deltaTime, 0, Space.Self);
            }
            if (po1.x <= 0 && po2.x<=0) 
            {
                transform.Translate(1 * RightSpeed*Time.deltaTime, -1 * DownSpeed*Time.deltaTime, 0, Space.Self);
            }
            if ((po1.x > 0 && po2.x <= 0) || (po1.x <= 0 && po2.x > 0)) 
            {
                transform.Translate(1 * RightSpeed*Time.deltaTime, 1 * UpSpeed*Time.deltaTime, 0, Space.Self);
            }

        }
		
		
        
    }
	
	public void StartPosition()
	{iTween.MoveTo(gameObject,iTween.Hash("x",0,"y",1.3329f,"time",3.5f,"easetype","easeOutQuad","oncomplete","qiehuan","oncompletetarget",gameObject));			
	}
    /// <summary>
    /// iTween calls this by name when the StartPosition move ends.
    /// </summary>
    void qiehuan()
    {
        lefttishi.gameObject.SetActive(false);
        righttishi.gameObject.SetActive(false);
    }
    void OnTriggerEnter(Collider other)
    {
	
		if (other.tag == "enemy" )
		{
			// An enemy is removed on every contact, even during invincibility, but costs a life
			// only outside it.
			Destroy(other.gameObject);
			if(!IsInvincible)
		    {
			    iTween.ShakePosition(camera, iTween.Hash("x", 0.1, "y", 0.2, "time", 0.5));
				life--;
				HPxianshi();
				// StartCoroutine runs wudi up to its first yield at once, so IsInvincible is
				// already true for any further contact.
				StartCoroutine("wudi");
				StartCoroutine("shanshuo");
		    }						
		}	
		if(other.tag == "liwu")
        {
			HPplus();
			// Random.Range with int bounds excludes the upper bound, so each gift adds 5 to 9
			// points.
			Score.point+=UnityEngine.Random.Range(5,10);
			Destroy(other.gameObject);
        }
		// The floor itself is not removed, and OnTriggerStay repeats this damage during continued
		// contact once invincibility ends.
		if (other.tag == "floor" && !IsInvincible )
        {
			life--;
			HPxianshi();
			StartCoroutine("wudi");
			StartCoroutine("shanshuo");
        }			
	}
    void OnTriggerStay(Collider other)
    {
		if (other.tag == "enemy" )
		{
			Destroy(other.gameObject);
		}

		if (other.tag == "floor" && !IsInvincible )
        {
			life--;
			HPxianshi();
			StartCoroutine("wudi");
			StartCoroutine("shanshuo");
        }			
    }
	IEnumerator wudi()
	{
		IsInvincible = true;
		// After three seconds blinking stops and both sprites get alpha 1, so neither stays hidden
		// mid-blink.
		yield return new WaitForSeconds(3);
		IsInvincible = false;
		StopCoroutine("shanshuo");
		xunlu.color = new Color(255,255,255,1);
		maiche.color = new Color(255,255,255,1);
	}
	
	IEnumerator shanshuo()
	{
		// Loops until wudi stops it by name; each cycle is 0.18 s hidden, then 0.18 s shown.
		while(true)
		{
			xunlu.color = new Color(255,255,255,0);
			maiche.color = new Color(255,255,255,0);
			yield return new WaitForSeconds(0.18f);
			xunlu.color = new Color(255,255,255,1);
			maiche.color = new Color(255,255,255,1);
			yield return new WaitForSeconds(0.18f);
		}

	}
	void HPplus()
	{
		liwucount++;
		// liwucount goes back to 0 after each restore, so gifts 1, 2 and 3 restore one life at the
		// third.
		if(liwucount%3==0)
	    {
			// life has no cap here; above 6 no branch of HPxianshi matches, so the icons keep
			// their previous state.
			life++;
			HPxianshi();
			liwucount = 0;
	    }
	}
    public void HPxianshi()
    {
        // Icons hide from life1 upward as life drops: at life 4, life1 and life2 are hidden and
        // life3 to life6 shown.
        if(life==6)
        {
            life1.gameObject.SetActive(true);
            life2.gameObject.SetActive(true);
            life3.gameObject.SetActive(true);
            life4.gameObject.SetActive(true);
            life5.gameObject.SetActive(true);
            life6.gameObject.SetActive(true);
        }
        if(life==5)
        {
            life1.gameObject.SetActive(false);
            life2.gameObject.SetActive(true);
            life3.gameObject.SetActive(true);
            life4.gameObject.SetActive(true);
            life5.gameObject.SetActive(true);
            life6.gameObject.SetActive(true);
        }
        if(life==4)
        {
            life1.gameObject.SetActive(false);
            life2.gameObject.SetActive(false);
            life3.gameObject.SetActive(true);
            life4.gameObject.SetActive(true);
            life5.gameObject.SetActive(true);
            life6.gameObject.SetActive(true);
        }
        if(life==3)
        {
            life1.gameObject.SetActive(false);
            life2.gameObject.SetActive(false);
            life3.gameObject.SetActive(false);
            life4.gameObject.SetActive(true);
            life5.gameObject.SetActive(true);
            life6.gameObject.SetActive(true);
        }
        if(life==2)
        {
            life1.gameObject.SetActive(false);
            life2.gameObject.SetActive(false);
            life3.gameObject.SetActive(false);
            life4.gameObject.SetActive(false);
            life5.gameObject.SetActive(true);
            life6.gameObject.SetActive(true);
        }
        if(life==1)
        {
            life1.gameObject.SetActive(false);
            life2.gameObject.SetActive(false);
            life3.gameObject.SetActive(false);
            life4.gameObject.SetActive(false);
            life5.gameObject.SetActive(false);
            life6.gameObject.SetActive(true);
        }
        if(life<=0)
        {
            life1.gameObject.SetActive(false);
            life2.gameObject.SetActive(false);
            life3.gameObject.SetActive(false);
            life4.gameObject.SetActive(false);
            life5.gameObject.SetActive(false);
            life6.gameObject.SetActive(false);
        }
    }
}
