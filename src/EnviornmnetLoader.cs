/*
 * Spawns the environment prefab at its own stored position and rotation before any Start runs.
 */
using UnityEngine;

public class EnviornmnetLoader : MonoBehaviour {

	public GameObject environment ;

	void Awake () {
		Instantiate(environment , environment.transform.position , environment.transform.rotation) ;
	}
}
