/*
 * Picks the tk2d camera's fit mode for its first resolution override from the screen shape at
 * load. It uses FitHeight when the camera's width-to-height ratio reaches 2/3 in portrait or 1.5
 * in landscape, and FitWidth otherwise.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	public static CameraController instance;
	
	tk2dCamera mainCamera;
	
	void Awake()
	{

		mainCamera = gameObject.GetComponent<tk2dCamera> ();
		// Portrait and landscape screens use different cut-off ratios.
		if (Screen.width < Screen.height) {
				if (camera.pixelWidth / camera.pixelHeight >= 2f / 3) {
				Debug.Log ("shipei");
						mainCamera.resolutionOverride [0].autoScaleMode = tk2dCameraResolutionOverride.AutoScaleMode.FitHeight;
				} else {
			Debug.Log ("shipei");
						mainCamera.resolutionOverride [0].autoScaleMode = tk2dCameraResolutionOverride.AutoScaleMode.FitWidth;
				}
		} else {
						if (camera.pixelWidth / camera.pixelHeight >= 1.5f) {
								mainCamera.resolutionOverride [0].autoScaleMode = tk2dCameraResolutionOverride.AutoScaleMode.FitHeight;
						} else {
								mainCamera.resolutionOverride [0].autoScaleMode = tk2dCameraResolutionOverride.AutoScaleMode.FitWidth;
						}
		}
	 

	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
 
	}
}
