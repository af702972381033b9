/*
 * Runs one round from title screen to game over and back. Start plays the title music, finds the
 * scene sprites and buttons, hides the gameplay UI and starts the tip blink. The start button runs
 * BGfirst, whose sky tween calls chushihua to begin spawning and the life drain. Update sees life
 * reach 0 and runs Endfirst, Endsecond and Endthird through iTween completion callbacks. The
 * restart button runs Restartfirst and RestartSecond to rebuild the title screen, but only once
 * that chain has finished. Static flags share the round state with enemies and the player.
 */
using UnityEngine;
using System.Collections;

public class GameControll : MonoBehaviour {
    public tk2dSprite pausebg;
    public tk2dSprite endbg;
    public tk2dSprite startbg;
    public tk2dSprite skybg;
    public tk2dSprite xunlu;
    public tk2dSprite maiche;
    public tk2dSprite logo;
    public tk2dSprite tipa;
    public tk2dUIItem pausebutton;
    public tk2dUIItem continuebutton;
    public tk2dUIItem StartButton;
    public tk2dUIItem RestartButton;
    public tk2dUIItem ShareButton;
    public GameObject playlife;
    public GameObject fangzi1;
    public GameObject fangzi2;

	/// <summary>
	/// True from chushihua until Endfirst; lifeminus adds score only while it is set.
	/// </summary>
	public static bool isrunning;
    public static bool death;
    public bool tisheng;

	public static bool isrestart;
	 
	/// <summary>
	/// Gate for the restart button. It is false while the end or restart animation runs and true
	/// again when Endthird fires, so repeated taps cannot start two restarts.
	/// </summary>
	public static bool enddonghua;

	public float a;            //tip的透明值
	public float time1;        //场景变换时间
	public float time2;        //场景变换时间
	public float time3;        //场景变换时间
	public float time4;        //场景变换时间
	public float time5;        //场景变换时间

	public AudioClip StartBgm;
	public AudioClip PlayBgm;
	public AudioClip EndBgm;
	public AudioSource sbgm;
 
	/// <summary>
	/// Live copies of the fangzi1 and fangzi2 templates. BGfirst destroys these and spawns fresh
	/// ones each round.
	/// </summary>
	public GameObject Fangzi1;
	public GameObject Fangzi2;

    public tk2dSprite lefttishi;
    public tk2dSprite righttishi;
    public GameObject xuehua;
    public tk2dTextMesh gamescore;

    public bool jiangdi = true;
	// Use this for initialization

	public static bool ismove=true;
    void Start()
    { 
        
        xuehua.particleSystem.Play();
		BackgroundMusicController.Instance.Play (StartBgm);

		enddonghua = true;
		iTween.CameraFadeAdd ();
		playlife = GameObject.Find ("PlayLife");
		
        pausebg = GameObject.Find ("PauseBG").GetComponent<tk2dSprite>();
        endbg = GameObject.Find ("EndBG").GetComponent<tk2dSprite>();
        startbg = GameObject.Find ("StartBG").GetComponent<tk2dSprite>();
        skybg = GameObject.Find ("BG-sky").GetComponent<tk2dSprite>();
        
        xunlu = GameObject.Find ("xunlu").GetComponent<tk2dSprite> ();
        maiche = GameObject.Find ("maiche").GetComponent<tk2dSprite> ();

        logo = GameObject.Find ("Logo").GetComponent<tk2dSprite> ();
        tipa = GameObject.Find ("Tip").GetComponent<tk2dSprite> ();

        lefttishi = GameObject.Find ("lefttishi").GetComponent<tk2dSprite>();
        righttishi = GameObject.Find ("righttishi").GetComponent<tk2dSprite>();


        pausebutton = GameObject.Find ("PauseButton").GetComponent<tk2dUIItem>();
        continuebutton = GameObject.Find ("Continue").GetComponent<tk2dUIItem>();
        StartButton = GameObject.Find ("StartButton").GetComponent<tk2dUIItem>();
        RestartButton = GameObject.Find ("Restart").GetComponent<tk2dUIItem>();
        ShareButton = GameObject.Find ("Share").GetComponent<tk2dUIItem>();

        gamescore = GameObject.Find ("GameScore").GetComponent<tk2dTextMesh>();


        continuebutton.gameObject.SetActive(false);
		playlife.gameObject.SetActive (false);
        lefttishi.gameObject.SetActive(false);
        righttishi.gameObject.SetActive(false);
        pausebutton.gameObject.SetActive(false);
        a = 1f;
        StartCoroutine("tipxiaoguo");
	}
	
	// Update is called once per frame
	void Update () {
        // PlayerController.life is set to -1 so this block runs once per death; Endfirst must not be
        // re-entered while the end fade is still running.
        if (PlayerController.life == 0 && !death)
        {
            death = true;
            ismove = false;
			PlayerController.life = -1;
            Endfirst();
			enddonghua = false;
            gamescore.gameObject.SetActive(false);


        }

		if(Input.GetKeyUp(KeyCode.Escape))
		{
			Application.Quit();
		}
	}

    /// <summary>
    /// OnEnable runs before Start, so these handlers attach to the buttons assigned in the
    /// Inspector, not to the ones Start later finds by name. OnDisable detaches them from the same
    /// fields.
    /// </summary>
    void OnEnable()
    {
        pausebutton.OnClickUIItem += OnClick;
        continuebutton.OnClickUIItem += OnClick;
        StartButton.OnClickUIItem += OnClick;
        RestartButton.OnClickUIItem += OnClick;
        ShareButton.OnClickUIItem += OnClick;
    }


    void OnDisable()
    {
        pausebutton.OnClickUIItem -= OnClick;
        continuebutton.OnClickUIItem -= OnClick;
        StartButton.OnClickUIItem -= OnClick;
        RestartButton.OnClickUIItem -= OnClick;
        ShareButton.OnClickUIItem -= OnClick;
    }

    void OnClick(tk2dUIItem item)
    {
        if (item == pausebutton)
        {
            // A time scale of 0 also freezes the WaitForSeconds in lifeminus and tipxiaoguo, so
            // life and score stop draining while paused.
            Time.timeScale = 0;
            pausebg.transform.position = new Vector3(0,0,-1);

            pausebutton.gameObject.SetActive(false);
            continuebutton.gameObject.SetActive(true);
			playlife.SetActive(false); 



        }
        if (item == continuebutton)
        {
            Time.timeScale = 1;
            pausebg.transform.position = new Vector3(0,0,1);


            pausebutton.gameObject.SetActive(true);
            continuebutton.gameObject.SetActive(false);
			playlife.SetActive(true); 


        }
        if (item == StartButton)
        {
            BGfirst();
            StartButton.gameObject.SetActive(false);
        }
        if (item == RestartButton)
        {
			if(enddonghua)
			{
			Restartfirst();
            enddonghua = false;
				BackgroundMusicController.Instance.Play (StartBgm);

			}
			

        }
        if (item == ShareButton)
        {
             Debug.Log("share");
 
			EasySDK.CallShare("萌萌哒妹子来陪你看雪花,一起过圣诞咯~喵~");
         
            
            
        }
    }


    void chushihua()
    {
		isrunning = true;
		EnemyCreat._instance.StartCreat();
        StartCoroutine("lifeminus");
		
		playlife.gameObject.SetActive(true);
        gamescore.gameObject.SetActive(true);
        pausebutton.gameObject.SetActive(true);
        death = false;
    }


    void BGfirst()
    {
        ismove = true;
        lefttishi.gameObject.SetActive(true);
        righttishi.gameObject.SetActive(true);
		BackgroundMusicController.Instance.Play (PlayBgm);
        xuehua.particleSystem.Stop();
        logo.gameObject.SetActive(false);
        tipa.gameObject.SetActive(false);

        // startbg slides down to y -3.4408 over time4 while growing to twice its size.
        // Restartfirst and RestartSecond restore its scale and position.
        iTween.MoveTo(startbg.gameObject,iTween.Hash("y",-3.4408f,"time",time4,"easetype","linear"));//背景下切

        // Gameplay begins only when this sky tween ends after time5, when iTween calls chushihua
        // on this object by name.
        iTween.MoveTo(skybg.gameObject,iTween.Hash("y",0,"time",time5,"easetype","linear","oncomplete","chushihua","oncompletetarget",this.gameObject));//背景下切

        iTween.ScaleTo(startbg.gameObject,iTween.Hash("x",2,"y",2f,"time",time4,"easetype","linear"));

		// 房子下切
		Destroy (Fangzi1);
		Destroy (Fangzi2);
		// The houses are spawned at y -5.196 and rise to y -4 over 3.5 seconds.
		Fangzi1 =(GameObject) Instantiate (fangzi1, new Vector3(0,-5.196f,0), Quaternion.identity);
		Fangzi2 = (GameObject)Instantiate (fangzi2, new Vector3(0,-5.196f,0), Quaternion.identity);
		iTween.MoveTo(Fangzi1,iTween.Hash("y",-4f,"time",3.5f,"easetype","linear"));
		iTween.MoveTo(Fangzi2,iTween.Hash("y",-4f,"time",3.5f,"easetype","linear"));
        //移动开始
		PlayerController._instance.StartPosition ();
    }

    void Endfirst()
    {
		BackgroundMusicController.Instance.Play (EndBgm);

        StopCoroutine("lifeminus");
        isrunning = false;
        // When this fade ends after time1, iTween calls Endsecond by name.
        iTween.CameraFadeTo(iTween.Hash("amount",0,"time",time1,"easetype","linear","oncomplete","Endsecond","oncompletetarget",this.gameObject));

        xunlu.transform.position = new Vector3 (-6.9648f,2.0073f,-0.3f);
        maiche.transform.position = new Vector3(-9.475f,2.072f,-0.3f);
      
    }

    void Endsecond()
    {
        iTween.CameraFadeTo(iTween.Hash("amount",0,"time",time2));
        // After a restart endbg sits at scale 20, so this shrinks it from 20 to 1.2 over time3 and
        // then reopens the restart button through Endthird.
        iTween.ScaleTo(endbg.gameObject,iTween.Hash("x",1.2f,"y",1.2f,"time",time3,"oncomplete","Endthird","oncompletetarget",this.gameObject));
    }

    void Endthird()
    {
		enddonghua = true;
    }



    void Restartfirst()
    {
        Score.point = 0;
        iTween.CameraFadeTo(iTween.Hash("amount",1,"time",time1,"easetype","linear","oncomplete","RestartSecond","oncompletetarget",this.gameObject));

        // Sets endbg to 20 so the next Endsecond has a scale to shrink from, and returns startbg
        // from BGfirst's scale of 2 to 1.2.
        endbg.transform.localScale = new Vector3 (20f, 20f, 1f);
        startbg.transform.localScale = new Vector3 (1.2f, 1.2f, 1f);
        
        pausebutton.gameObject.SetActive(false);
        EnemyCreat._instance.StopCreat();
        // While this is true, every birdfly enemy destroys itself each frame, clearing the field
        // during the fade. RestartSecond clears the flag.
        isrestart = true;
    }

    void RestartSecond()
    {
        logo.gameObject.SetActive(true);
        tipa.gameObject.SetActive(true);

        startbg.transform.position = new Vector3(0,3.92565f,-1);
        skybg.transform.position = new Vector3(0,1.732f,0);
        StartButton.gameObject.SetActive(true);
		xuehua.particleSystem.Play(); 


        iTween.CameraFadeTo(iTween.Hash("amount",0,"time",time2));

        isrestart = false;
        // Six lives, with lifeminus removing one every 15 seconds. If nothing else changes life, a
        // round lasts 6 × 15 = 90 seconds and scores 6 × 10 = 60 points.
        PlayerController.life = 6;
        PlayerController._instance.HPxianshi();
		playlife.gameObject.SetActive (false);
        gamescore.gameObject.SetActive(false);

	}

    /// <summary>
    /// Blinks the tip and arrow sprites. Every 0.05 s the shared alpha a drops 0.05 while jiangdi
    /// is set or rises 0.05 while tisheng is set. The direction flips when a reaches 0 or 1, so one
    /// fade takes about 20 steps, roughly one second.
    /// </summary>
    IEnumerator tipxiaoguo()
    {
        while (true)
        {
            if (jiangdi)
            {
                a = a - 0.05f;
                tipa.color = new Color(1,1,1,a);
                lefttishi.color = new Color(1,1,1,a);
                righttishi.color = new Color(1,1,1,a);
            }

            if (tisheng)
            {
                a = a + 0.05f;
                tipa.color = new Color(1, 1, 1, a);
                lefttishi.color = new Color(1, 1, 1, a);
                righttishi.color = new Color(1, 1, 1, a);

            }
            // These checks run after the step, so a can go slightly past 0 or 1 before it turns.
            if (a <= 0)
            {
                jiangdi = false;
                tisheng = true;
            }

            if (a >= 1)
            {
                jiangdi = true;
                tisheng = false;

            }


            yield return  new WaitForSeconds(0.05f);

        }
    }


	/// <summary>
	/// Waits 15 seconds, adds 10 points if the round is running, then removes one life and calls
	/// HPxianshi. Update ends the round when life hits 0, and Endfirst stops this loop.
	/// </summary>
	IEnumerator lifeminus()
	{
		while(true)
		{
			
			yield return 	new WaitForSeconds(15);
			if(isrunning)
			{
			Score.point += 10;
			}
			PlayerController.life--;
			PlayerController._instance.HPxianshi();
		}
	}
}
