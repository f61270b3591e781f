/*
 * Teleports the player to a second position and starts the fade panel when the player enters this
 * trigger.
 */
using UnityEngine;

public class MoveHeli : MonoBehaviour {
	public GameObject player ;
	UIScript canvasScript ;
	public Transform playerOtherPos ;
	// Use this for initialization
	void Start () {
		canvasScript = GameObject.FindGameObjectWithTag("Canvas").GetComponent<UIScript>() ;
	}
	void OnTriggerEnter(Collider other) {
		// Checks the root's tag, so any child collider of the player hierarchy triggers it.
		if(other.transform.root.tag == "Player") {
			player.transform.position = playerOtherPos.position ;
			canvasScript.ShowFadePanel() ;
		}
	}

}
