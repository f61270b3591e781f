using UnityEngine;

public class tutorial : MonoBehaviour {
	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}
	private void OnTriggerExit(Collider obj) {
		if(obj.gameObject.tag == "Player" ) {
			print("ExitPlauyer")  ;
		}
	}
	private void OnTriggerEnter(Collider obj) {
		if(obj.gameObject.tag == "Player" ) {
			print("EnterPlauyer")  ;
			// Stores the tutorial step, then disables this trigger so it fires once.
			PlayerPrefs.SetString("tutorial" , "Mouse") ;
			gameObject.SetActive(false) ;
		}
	}
}
