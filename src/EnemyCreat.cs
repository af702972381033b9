using UnityEngine;
using System.Collections;

/// <summary>
/// Spawns birds and presents while GameControll.isrunning; started and stopped by GameControll.
/// </summary>
public class EnemyCreat : MonoBehaviour {
	public static EnemyCreat _instance;
	public GameObject[] enemys;         //Enemy1-Enemy6
	public GameObject presentprefab;
	public GameObject presentprefab2;
	public float enemytime;             //鸟的间隔
	public float presenttime;           //礼物的间隔

	void Awake () {
		_instance = this;
	}

	// Started by name so that StopCreat can stop them by name.
	public void StartCreat()
	{
		StartCoroutine("createnemy");
		StartCoroutine("creatpresent");
	}

	public void StopCreat()
	{
		StopCoroutine("createnemy");
		StopCoroutine("creatpresent");
	}

	/// <summary>
	/// Copies of the prefab itself, so the clone is named "EnemyN(Clone)" and birdfly finds its
	/// path; off screen at the right, at a height inside the play area.
	/// </summary>
	IEnumerator createnemy()
	{
		while(true)
		{
			yield return new WaitForSeconds(enemytime);
			if(GameControll.isrunning)
			{
				GameObject enemy = enemys[Random.Range(0, enemys.Length)];
				Instantiate(enemy, new Vector3(7.5f, Random.Range(-2.7477f, 2.0432f), -0.3f), Quaternion.identity);
			}
		}
	}

	/// <summary>
	/// PresentSelect puts the two children below the screen; presentmove drifts them up and left
	/// across it.
	/// </summary>
	IEnumerator creatpresent()
	{
		while(true)
		{
			yield return new WaitForSeconds(presenttime);
			if(GameControll.isrunning)
			{
				GameObject present = Random.Range(0, 2) == 0 ? presentprefab : presentprefab2;
				Instantiate(present, new Vector3(Random.Range(0f, 6f), -6f, 0), Quaternion.identity);
			}
		}
	}
}
