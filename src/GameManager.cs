/*
 * Publishes itself in a static field on Awake, beside a public ad counter.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	public static GameManager Instance;
	public int AdsCount;

	void Awake () {
		Instance = this;
	}
}
