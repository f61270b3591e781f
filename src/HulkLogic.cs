/*
 * Watches a linked enemy's hit points. At 50 or below, it plays one randomly chosen sound once. At
 * 0 or below, it counts the kill, awards cash, switches to the death animator and destroys the
 * parent after 2 seconds. While alive, it keeps facing the player.
 */
using UnityEngine;

public class HulkLogic : MonoBehaviour {
	public GameObject Enemy ;
	public RuntimeAnimatorController DieController ;
	GameObject player ;
	bool enemyIsAlive = true ;
	bool soundIsPlayed = false ;
	public int SoundEffectOnAm ;
	// Use this for initialization
	void Start () {
		// Each instance resets the shared kill count to 0 when it starts.
		PlayerPrefs.SetInt ("killedEnemy" , 0);
		// The integer Range excludes its upper bound, so the index is 0 to 4 among the
		// SoundEffects children.
		SoundEffectOnAm = Random.Range (0 , 5) ;
		print (SoundEffectOnAm) ;
		player = GameObject.FindGameObjectWithTag ("Player").gameObject ;
	}
	
	// Update is called once per frame
	void Update () {
		// Runs once, when hit points first fall to 50 or below while the enemy is alive.
		if(Enemy.GetComponent<CharacterDamage>().hitPoints <= 50f && enemyIsAlive && !soundIsPlayed)
		{
			soundIsPlayed = true ;
			GameObject.Find("SoundEffects").gameObject.transform.GetChild(SoundEffectOnAm).gameObject.GetComponent<AudioSource>().Play() ;
			print(SoundEffectOnAm) ;
		}
		if (Enemy.GetComponent<CharacterDamage>().hitPoints <= 0f  && enemyIsAlive) {
			Debug.Log ("HulkDead") ;
			PlayerPrefs.SetInt ("killedEnemy" , PlayerPrefs.GetInt("killedEnemy") + 1);
			GameObject.FindGameObjectWithTag("Canvas").GetComponent<UIScript>().GiveCash() ;
			gameObject.GetComponent<Animator>().runtimeAnimatorController = DieController ;
			Destroy(gameObject.transform.parent.gameObject , 2) ;
			// Clearing this stops later frames from counting the same kill again.
			enemyIsAlive = false ;
		}
		if( enemyIsAlive ) {
					gameObject.transform.LookAt (player.transform.position);
				}
	}
}
