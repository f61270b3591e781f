// Replacement of the shooter kit's damage receiver: only the hit points that the scripts read.
using UnityEngine;

public class CharacterDamage : MonoBehaviour {
	public float hitPoints = 100.0f;
}
