// The start: does the engine's part for one level. It builds the level's objects as the scene would hold
// them, steps frames, and sends the triggers, animation events, hits and button calls that the engine would.
using UnityEngine;
using UnityEngine.UI;

class Program {
	static void Main () {
		// Clears the host's scene and job queue and resets the clock and time scale; it must come
		// first, because each GameObject constructor adds itself to that scene.
		Host.NewLevel();
		GameObject canvas = new GameObject("Canvas") { tag = "Canvas" };
		UIScript ui = canvas.AddComponent<UIScript>();
		ui.levelTime = 300;
		ui.killCash = 100;
		ui.successDialog = new GameObject("Dia_Success");
		// Starts hidden so the loop near the end can wait for it to turn on.
		ui.successDialog.SetActive(false);
		ui.fadePanel = new GameObject("FadePanel");
		new GameObject("GameManager").AddComponent<GameManager>();
		new GameObject("ConsoliAds").AddComponent<ConsoliAds>();
		new GameObject("LockInApps").AddComponent<LockInApps>();
		GameObject objective = new GameObject("Objective");
		objective.AddComponent<Text>().text = "Clear the area";
		objective.AddComponent<ObjectiveTextTyper>().clip = new AudioClip { length = 0.3f };

		GameObject player = new GameObject("Player") { tag = "Player1" };
		player.AddComponent<BoxCollider>();
		player.transform.position = new Vector3(5, 0, 20);
		ui.player = player;
		GameObject stopPoint = new GameObject("StopPoint") { tag = "StopPoint" };
		stopPoint.AddComponent<BoxCollider>();
		stopPoint.transform.position = new Vector3(0, 0, 10);

		GameObject enemy = new GameObject("Enemy") { tag = "Enemy" };
		enemy.AddComponent<Animator>();
		NavMeshAgent agent = enemy.AddComponent<NavMeshAgent>();
		AIBehaviour ai = enemy.AddComponent<AIBehaviour>();
		ai.takeDamage = 25;
		ai.chaseSpeed = 3.5f;
		ai.agentStopDistance = 0.5f;
		ai.shootPoint = new GameObject("ShootPoint").transform;
		ai.shootPoint.parent = enemy.transform;
		ai.bulletToSpawn = new GameObject("Bullet");
		ai.blood = new GameObject("Blood");
		ai.lightOnShot = enemy.AddComponent<Light>();
		ai.emittLegacyParticle = new ParticleEmitter[] { enemy.AddComponent<ParticleEmitter>() };
		GameObject sense = new GameObject("Sense");
		sense.transform.parent = enemy.transform;
		sense.AddComponent<AISense>();
		new GameObject("EnemyManager").AddComponent<EnemyManager>().whatTag = "Enemy";

		// 60 frames of 0.02 s bring the clock to 1.2 s; Awake, Start and the first Update all run
		// in the first frame, since each call raises a behaviour's state before the next one
		// looks.
		Host.Step(60);
		Debug.Log("objective: " + objective.GetComponent<Text>().text + ", first launch unlocked level 2: " + PlayerPrefsX.GetBool(AppConstants.Level2, false));
		Debug.Log("enemy runs to " + agent.destination + " at speed " + agent.speed + ", chase " + enemy.GetComponent<Animator>().GetBool("chase"));
		// The sense child gets the player's collider as the engine's trigger call would pass it.
		sense.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
		// The agent never walks, so the enemy is put on its stop point by hand before that point's
		// trigger is sent.
		enemy.transform.position = stopPoint.transform.position;
		enemy.SendMessage("OnTriggerEnter", stopPoint.GetComponent<Collider>());
		Host.Step();
		Debug.Log("enemy at its stop point: stopped " + agent.isStopped + ", shoot " + enemy.GetComponent<Animator>().GetBool("shoot") + ", facing " + enemy.transform.forward);
		// Called as the shooting animation's event would; the spawned bullet and blood are then
		// looked up by the (Clone) suffix that Instantiate adds.
		ai.Shoot();
		Host.Step();
		Debug.Log("bullet velocity " + GameObject.Find("Bullet(Clone)").GetComponent<Rigidbody>().velocity + ", blood at " + GameObject.Find("Blood(Clone)").transform.position);
		ai.Takedamage();
		ai.Takedamage();
		ai.TakedamageHead();
		Host.Step();
		Debug.Log("enemy dead " + ai.isDead + ", currency " + PlayerPrefs.GetInt(AppConstants.Currency));
		// At most 400 frames, 8 s, stopping once the success dialog is active, so the run ends
		// even if it never shows.
		for (int frame = 0; frame < 400 && !ui.successDialog.activeSelf; frame++) Host.Step();
		Debug.Log("at " + Time.time.ToString("F2") + " s: success dialog shown " + ui.successDialog.activeSelf + ", time scale " + Time.timeScale);
		AdManager.Ads();
	}
}
