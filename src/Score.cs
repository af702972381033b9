/*
 * Writes the shared static point total as the in-game and last score every frame. It keeps the
 * best score in the "high" PlayerPrefs key, raising it whenever point goes past it.
 */
using UnityEngine;

public class Score : MonoBehaviour {
    public static int point;

    public tk2dTextMesh lastscore;
    public tk2dTextMesh bestscore;
    public tk2dTextMesh gamescore;

	// Use this for initialization
	void Start () {
        lastscore = GameObject.Find("LastScore").GetComponent<tk2dTextMesh>();
        bestscore = GameObject.Find("BestScore").GetComponent<tk2dTextMesh>();
        gamescore = GameObject.Find("GameScore").GetComponent<tk2dTextMesh>();
        gamescore.gameObject.SetActive(false);       
	}
	
	// Update is called once per frame
	void Update () {
	 
        gamescore.text = point+"m";
        lastscore.text = gamescore.text;
        // GetInt returns 0 for a missing key, so the first positive score becomes the best.
        if (point>PlayerPrefs.GetInt("high"))
        {
            PlayerPrefs.SetInt("high", point);
        }
        bestscore.text = PlayerPrefs.GetInt("high") + "m";
	}
}
