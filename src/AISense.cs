using UnityEngine;

public class AISense : MonoBehaviour 
{
	AIBehaviour aibehave;

    public bool enter; 
	// Use this for initialization
	void Start () 
	{
		// The AIBehaviour must sit on the root of this hierarchy.
		aibehave =  transform.root.GetComponent<AIBehaviour>();
	}

	void OnTriggerEnter (Collider other) {
     
        if (other.transform.tag == "Player1")
         {
          print("ok");
            // Entering and leaving both call CheckPlayerRange.
            aibehave.CheckPlayerRange();
        }
     
    }
     
    void OnTriggerExit (Collider other) {
     
        if (other.transform.tag == "Player1")
        {
            aibehave.CheckPlayerRange();
        }
     
    }


	
}
