/*
 * Lets the player defuse a bomb before the level timer runs out. Touching the bomb shows a button;
 * pressing it hides the player, plays the child effects and destroys the bomb 5 seconds later.
 * Meanwhile, each frame checks the timer to detonate.
 */
using UnityEngine;

public class Bomb : MonoBehaviour {
	private UIScript GM ;
	public GameObject bombDifuseBtn ;
	private GameObject Player ;
	public GameObject PlayerBomPosition ;
	void Start () {
		GM = FindObjectOfType<UIScript>() ;
	
	}
	
	// Update is called once per frame
	void Update () {
		BombBlast();
		
	}

	void OnTriggerEnter(Collider obj) {
		if (obj.gameObject.tag == "Player") {
			Player = obj.gameObject ;
			// Disabling the collider stops the button from being shown again on later entries.
			gameObject.GetComponent<BoxCollider>().enabled = false ;
			bombDifuseBtn.SetActive(true) ;
		}
	}

	/// <summary>
	/// Player is set only by OnTriggerEnter, so this must be called after the trigger fired.
	/// </summary>
	public void bombDifuseCall () {
		GM.hidePlayer() ;
		Player.gameObject.transform.position = gameObject.transform.GetChild(2).gameObject.transform.position ;
		bombDifuseBtn.SetActive(false) ;
		gameObject.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.SetActive(true) ;
		gameObject.transform.GetChild(0).gameObject.transform.GetChild(1).gameObject.SetActive(true) ;
		Invoke( "Bombisdeffused" , 5f) ;
	}

	public void Bombisdeffused() {
		Destroy(gameObject) ;
	 GameObject.Find("BombhasbeenDefused").gameObject.GetComponent<AudioSource>().Play() ;
	 GM.showPlayer() ;
	}
	void BombBlast () {
		// Below 2 seconds, this call repeats every frame until the bomb is gone.
		if(GM.levelTime < 2 ) {
			gameObject.transform.GetChild(1).gameObject.GetComponent<ExplosiveObject>().destroybomb() ;
		}
	} 
}
