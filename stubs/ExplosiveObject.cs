// Replacement of the shooter kit's explosive: setting it off destroys the bomb it belongs to.
using UnityEngine;

public class ExplosiveObject : MonoBehaviour {
	public void destroybomb () {
		Debug.Log("Bomb blast");
		Destroy(transform.parent.gameObject);
	}
}
