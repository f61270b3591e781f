/*
 * Deactivates the object it sits on when Hide is called.
 */
using UnityEngine;

public class HideObject : MonoBehaviour {

	public void Hide() {
		gameObject.SetActive(false) ;
	}

}
