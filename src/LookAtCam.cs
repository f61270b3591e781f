using UnityEngine;

public class LookAtCam : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// Needs a camera tagged MainCamera so Camera.main is found.
		transform.LookAt(Camera.main.transform);
	}
}
