using UnityEngine;

public class Spawn_Grenade : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	bool dropped ; 
	// Update is called once per frame
	void Update () {
// dropped latches after the first drop, so only one pickup spawns once hit points reach 5 or less.
if(!dropped && gameObject.GetComponent<CharacterDamage>().hitPoints <= 5f){
			GameObject pickup = Instantiate(Resources.Load<GameObject>("Pickup_Grenade")) ;
				pickup.transform.position = gameObject.transform.position ;
				// Places the pickup one unit above this object.
				pickup.transform.position = new Vector3 (transform.position.x , transform.position.y+1, transform.position.z) ; 
				dropped = true;  
			}
	}
}
