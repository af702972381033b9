/*
 * Each frame the object turns to z 45° over five seconds while moving left and up along its own
 * axes.
 */
using UnityEngine;
public class GiftMotion : MonoBehaviour
{
    public float speed1;
    public float speed2;

    private void Start() {
		iTween.RotateTo(gameObject,iTween.Hash("z",45.0f,"time",5.0f,"easetype","linear"));
    }
    private void Update() {
		transform.Translate(-1.0f*Time.deltaTime*speed1,1.0f*Time.deltaTime*speed2,0);
	}
}
