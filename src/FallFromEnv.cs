using UnityEngine;

public class FallFromEnv : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	private void OnTriggerEnter(Collider other) {
	}
}
