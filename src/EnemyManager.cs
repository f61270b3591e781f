/*
 * Polls about once every 0.9 seconds for live objects with the configured tag. When none remain,
 * it shows success once and freezes time.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour {
	public string whatTag;
	public GameObject[] emylist;
	float time;
	bool check;
	// Use this for initialization
	void Start () {
		time = 1;
		check = false;
	}

	 // Update is called once per frame
	void Update () {
		emylist = GameObject.FindGameObjectsWithTag(whatTag);
		time -=Time.deltaTime;
		// time starts at 1 and resets to 1, so the check runs after it falls below 0.1; check
		// latches it off after success.
		if(time < 0.1f  && !check)
		{
			time = 1;
			if (GameObject.FindGameObjectsWithTag(whatTag).Length < 1) { 
				check = true;
				GameObject.FindGameObjectWithTag("Canvas").GetComponent<UIScript>().Dia_Success();
				Time.timeScale = 0;
				}

		}
		
	}
}
