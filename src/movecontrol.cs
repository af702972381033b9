using UnityEngine;
/// <summary>
/// Holds touch fields only; Start and Update do nothing.
/// </summary>
public class movecontrol : MonoBehaviour
{
    private int poCount;
    Vector3 po1;
    Vector3 po2;
    Vector2 po1last;
    Vector2 po2last;
    // Use this for initialization
	void Start () 
    {
        
    }
	
	// Update is called once per frame
	void Update () 
    {
    }
}
