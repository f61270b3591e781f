using UnityEngine;

public class Spawn_Grenade : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	bool H ; 
	// Update is called once per frame
	void Update () {
// H latches after the first drop, so only one pickup spawns once hit points reach 5 or less.
if(!H && gameObject.GetComponent<CharacterDamage>().hitPoints <= 5f){
			GameObject H = Instantiate(Resources.Load<GameObject>("Pickup_Grenade")) as GameObject ;
				H.transform.position = gameObject.transform.position ;
				// Places the pickup one unit above this object.
				H.transform.position = new Vector3 (transform.position.x , transform.position.y+1, transform.position.z) ; 
				this.H = true;  
			}
	}
}
