/*
 * Drives a NavMesh enemy that walks to a tagged stop point and then stands there facing the player
 * in its shooting animation. Once its health drops below 1, it dies and removes itself. Update
 * runs every frame: it steers toward the claimed point, switches the animator bools between chase
 * and shoot, and calls CheckHealth last. A point is claimed by untagging it on trigger entry and
 * released by retagging it on exit or death.
 */
using UnityEngine;
using System.Collections;
public class AIBehaviour : MonoBehaviour {

	[Header("General Variables")]
	public static int dieint;

	public float takeDamage;
	public bool isDead=false;

	NavMeshAgent agent;
	Animator anim;
	public GameObject player;
	public GameObject stoppoints;
	[Header("Enemy Sense")]
	public bool isPlayerInRange;

	[Header("Waypoints Patrolling")]
	public bool canPatrol;
	public Transform[] wayPoints;
	public int wayPointCounter;
	public float patrolingSpeed;
 
	public float distanceToMoveNextPoint;
	public float agentStopDistance;
 
	//CHASE
	[Header("Chase Player After Seeing")]
	public bool chasePlayer;
	public float chaseStopDistanse;
	public float outOfRangeDistanse;
	public float chaseSpeed;
	public float extraRotationSpeed;
 
	[Header("Shooting Attributes")]
	public bool canShoot;
	public float damageToPlayer;
	public int reactionToPlayer;
	public Transform shootPoint;
	public GameObject bulletToSpawn;
 
	[Header("Effects")]
	public Light lightOnShot;
	[SerializeField]
	public ParticleEmitter [] emittLegacyParticle;
	public GameObject blood ;
	public float currentHealth = 100.0f;
    public bool enterr = false;
	/*starts and awakes*/
 
	void Awake(){
		// Runs before Start, so every enemy begins with chasePlayer set and heads for its stop
		// point on the first Update.
		CheckPlayerRange();
	}
 
	void Start () {
		currentHealth = 100.0f;
		player = GameObject.FindGameObjectWithTag ("Player1");
		// Default target until a stop point trigger is entered; Update dereferences it every
		// frame, so it must find an object.
		stoppoints = GameObject.FindGameObjectWithTag ("StopPoint");
		agent = GetComponent<NavMeshAgent>();
		anim = GetComponent<Animator>();
		agent.stoppingDistance = agentStopDistance;
	}
 	 void OnTriggerEnter (Collider other) {
     
        if (other.transform.tag == "StopPoint")
         {
		 enterr = true;
		 stoppoints = other.gameObject;
		 // Untagging claims the point, so later tag searches for StopPoint don't return it while
		 // this enemy stands on it.
		 other.tag = "Untagged";
		 if(currentHealth == 0.0f)
		 {
			 print(gameObject.name);
			 other.gameObject.SetActive(true);
		 }
		 print("ok");
        }
     
    }

	     void OnTriggerExit (Collider other) {
     
        // Comparing with stoppoints restores only the point this enemy claimed.
        if (enterr && other.gameObject == stoppoints)
         {
		 enterr = false;
		 other.tag ="StopPoint";
		 print("exit");
        }
     
    }

	/*-Update-*/
 
	 void Update(){
	  if (isDead) return;
	  agent.SetDestination(stoppoints.transform.position);
	// Order matters within one frame: this block clears chasePlayer through StopChasing, so the
	// chase block is skipped and the canShoot block turns the enemy from the stop point to face
	// the player.
	if (enterr)
	{
		this.transform.LookAt(stoppoints.transform.position);
				anim.SetBool("chase", false);
				anim.SetBool("walk", false);
				anim.SetBool("shoot", true);
				StopChasing();
				canShoot = true;

	}
		if (chasePlayer)
			{
				agent.Resume();
				canShoot = false;
				agent.speed = chaseSpeed;
                agent.SetDestination(stoppoints.transform.position);
				anim.SetBool("shoot", false);
				anim.SetBool("chase", true);
				anim.SetBool("walk", false);

			}
		if (canShoot)
			{
				this.transform.LookAt(player.transform.position);
				anim.SetBool("chase", false);
				anim.SetBool("walk", false);
				anim.SetBool("shoot", true);
			}
		
		CheckHealth();
		
	}
 
 
 	void Chasing(){
		agent.Resume();
		canShoot = false;
		agent.speed = chaseSpeed;
        agent.SetDestination(stoppoints.transform.position); 
	}
	void Move(Transform t){
		agent.Resume ();
		agent.SetDestination (t.position);
	}
 
	void StopChasing(){
	    agent.Stop();
		chasePlayer = false;
	}
 public void CheckPlayerRange(){
	 	isPlayerInRange = true;
		chasePlayer = true;
	}
 
 /*-Checking health-*/
 
 
 void CheckHealth() {
	 
	  // The isDead check makes the death sequence run once; from 100 health, one TakedamageHead
	  // leaves 0, which is below 1.
	  if ((currentHealth < 1)&& !isDead)
    {
		// Releases the stop point so another enemy can claim it.
		stoppoints.tag = "StopPoint";
		GameObject.FindGameObjectWithTag("Canvas").GetComponent<UIScript>().GiveCash();
		dieint++;
		isDead = true;
		StopChasing();
		anim.SetBool ("chase", false);
		anim.SetBool ("walk", false);
		anim.SetBool ("shoot", false);
		anim.SetTrigger ("dead");
      // Removal takes about 5 seconds in total: 1 second until DestroyMesh, then a 4 second
      // delayed Destroy.
      Invoke("DestroyMesh" , 1);
	 } 
 }
  void DestroyMesh () {
		this.tag = "Untagged";
	  Destroy (this.gameObject, 4f);
  }

/*-Damaging-*/
 
	public void Takedamage(){
	    if (!chasePlayer) {
		    chasePlayer = true;
		    canPatrol = false;
	    }
	    currentHealth = currentHealth - takeDamage;
	} 
	
		public void TakedamageHead(){
	    if (!chasePlayer) {
		    chasePlayer = true;
		    canPatrol = false;
	    }
	    currentHealth = currentHealth - (100.0f);
	} 
 
	/// <summary>
	/// Shoot and FakeShoot do the same work, but only Shoot logs. The spawned bullet gets a new
	/// Rigidbody pushed along shootPoint.forward with an impulse of 1000.
	/// </summary>
	public void Shoot(){
		GameObject bullet = Instantiate(bulletToSpawn,shootPoint.position,shootPoint.rotation );
		 Rigidbody bulletSpawn =  bullet.AddComponent<Rigidbody>();
		bulletSpawn.AddForce( shootPoint.forward * 1000, ForceMode.Impulse); 
		StartEmitters ();
		StartCoroutine (LightOnShoot (0.01f)); 
		print("shoot");
	}
	    
 		public void FakeShoot(){
		GameObject bullet = Instantiate(bulletToSpawn,shootPoint.position,shootPoint.rotation );
		 Rigidbody bulletSpawn =  bullet.AddComponent<Rigidbody>();
		bulletSpawn.AddForce( shootPoint.forward * 1000, ForceMode.Impulse); 
		StartEmitters ();
		StartCoroutine (LightOnShoot (0.01f)); 
	}
	void StartEmitters () {
		if (emittLegacyParticle != null) {
			foreach (var p in emittLegacyParticle) {
				p.Emit ();
			}
		}
	}
 
 
	/// <summary>
	/// Flashes the light for the given time, then spawns blood at the player, 0.5 to 1.2 units
	/// above its origin.
	/// </summary>
	protected IEnumerator LightOnShoot (float time) {
		lightOnShot.enabled = true;
		yield return new WaitForSeconds (time);
		Instantiate(blood , player.transform.position + new Vector3 (0 , Random.Range(0.5f , 1.2f) , 0) , Quaternion.identity) ;
		lightOnShot.enabled = false;
	}
 
	void ExtraRotation(){
		// Each call turns Time.deltaTime * extraRotationSpeed of the remaining angle; at 60 fps
		// and speed 6, that is a tenth per frame.
		Vector3 direction = (agent.steeringTarget - transform.position);
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), Time.deltaTime * extraRotationSpeed);
	}
}
