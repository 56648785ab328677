using UnityEngine;

public class ScreenAdjust : MonoBehaviour {
public Camera Cam;
	// Use this for initialization
	void Awake () {

        // The camera is forced to a 16:10 aspect whatever the screen size.
        Cam.aspect = 1.6f;

	}
}
