/*
 * Runs under xUnit, which makes a new instance per test, so the constructor hands every test an
 * empty scene, a clock at 0, cleared PlayerPrefs and a canvas UIScript with 100 s left, a 100 kill
 * reward and a hidden success dialog and fade panel. Parallel runs are turned off because the
 * host's scene, job queue, clock and PlayerPrefs are static and would be shared. Tests send
 * triggers, hits and animation events by SendMessage or direct call, then step frames so Update
 * runs and queued delays, coroutines and destroys fire. Run turns seconds into 0.02 s frames.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds a level as the scene would hold it, on the engine stand-in, and drives it as the engine would.
public class JobTests {
	UIScript ui;

	public JobTests () {
		Host.NewLevel();
		PlayerPrefs.DeleteAll();
		ui = Make("Canvas", "Canvas").AddComponent<UIScript>();
		ui.levelTime = 100;
		ui.killCash = 100;
		ui.successDialog = Make("Dia_Success");
		ui.successDialog.SetActive(false);
		ui.fadePanel = Make("FadePanel");
		ui.fadePanel.SetActive(false);
	}

	static GameObject Make (string name, string tag = "Untagged", Transform parent = null) {
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.parent = parent;
		return g;
	}

	static Collider Body (string tag) {
		return Make(tag, tag).AddComponent<BoxCollider>();
	}

	/// <summary>
	/// Rounds because seconds / 0.02 in floating point can land just under a whole number, which a
	/// cast would cut a frame short; 1.1 s gives 55 frames.
	/// </summary>
	static void Run (float seconds) {
		Host.Step((int)System.Math.Round(seconds / 0.02f));
	}

	static void Near (Vector3 expected, Vector3 actual) {
		Assert.Equal(expected.x, actual.x, 2);
		Assert.Equal(expected.y, actual.y, 2);
		Assert.Equal(expected.z, actual.z, 2);
	}

	/// <summary>
	/// Player at (10, 0, 0), stop point at (0, 0, 10), enemy at the origin; the single Step runs
	/// Awake, Start and one Update for all.
	/// </summary>
	static AIBehaviour Enemy (out GameObject stop) {
		Make("Player", "Player1").transform.position = new Vector3(10, 0, 0);
		stop = Make("StopPoint", "StopPoint");
		stop.AddComponent<BoxCollider>();
		stop.transform.position = new Vector3(0, 0, 10);
		GameObject enemy = Make("Enemy", "Enemy");
		enemy.AddComponent<Animator>();
		enemy.AddComponent<NavMeshAgent>();
		AIBehaviour ai = enemy.AddComponent<AIBehaviour>();
		ai.takeDamage = 25;
		ai.chaseSpeed = 3.5f;
		ai.agentStopDistance = 0.5f;
		Host.Step();
		return ai;
	}

	[Fact]
	public void EnemyRunsToItsStopPointThenShootsAtThePlayer () {
		AIBehaviour ai = Enemy(out GameObject stop);
		NavMeshAgent agent = ai.GetComponent<NavMeshAgent>();
		Animator anim = ai.GetComponent<Animator>();
		Near(stop.transform.position, agent.destination);
		Assert.Equal(3.5f, agent.speed);
		Assert.Equal(0.5f, agent.stoppingDistance);
		ai.gameObject.SendMessage("OnTriggerEnter", Body("Enemy"));
		Host.Step();
		Assert.True(anim.GetBool("chase"));
		Assert.False(agent.isStopped);
		// Entering the stop point is expected to clear its tag at once and leaving it later to
		// give back StopPoint, while leaving an untagged crate changes nothing.
		ai.gameObject.SendMessage("OnTriggerEnter", stop.GetComponent<Collider>());
		Assert.Equal("Untagged", stop.tag);
		Host.Step();
		Assert.True(agent.isStopped);
		Assert.False(anim.GetBool("chase"));
		Assert.True(anim.GetBool("shoot"));
		// The enemy never moved from the origin, so facing the player at (10, 0, 0) means a yaw of
		// 90 degrees: forward (1, 0, 0).
		Near(new Vector3(1, 0, 0), ai.transform.forward);
		Collider crate = Body("Untagged");
		ai.gameObject.SendMessage("OnTriggerExit", crate);
		Assert.Equal("Untagged", crate.tag);
		ai.gameObject.SendMessage("OnTriggerExit", stop.GetComponent<Collider>());
		Assert.Equal("StopPoint", stop.tag);
	}

	[Fact]
	public void EnemyDiesOnceAfterFourBodyHitsAndIsRemoved () {
		AIBehaviour ai = Enemy(out GameObject stop);
		stop.tag = "Untagged";
		int deaths = AIBehaviour.dieint;
		// dieint is static and outlives a test, so its start value is kept; three hits leave the
		// enemy alive, and after two more it must be dead with one death counted and the 100
		// reward paid once.
		for (int i = 0; i < 3; i++) ai.Takedamage();
		Host.Step();
		Assert.False(ai.isDead);
		ai.Takedamage();
		Host.Step();
		ai.Takedamage();
		Host.Step();
		Assert.True(ai.isDead);
		Assert.Equal(deaths + 1, AIBehaviour.dieint);
		Assert.Equal(100, PlayerPrefs.GetInt(AppConstants.Currency));
		Assert.True(ai.GetComponent<Animator>().GetBool("dead"));
		Assert.Equal("StopPoint", stop.tag);
		// After 1.1 s the enemy is expected untagged and halted; after 4.9 s in all it still
		// exists, and by 5.1 s it is removed.
		Run(1.1f);
		Assert.Equal("Untagged", ai.tag);
		Assert.True(ai.GetComponent<NavMeshAgent>().isStopped);
		Assert.False(ai.GetComponent<Animator>().GetBool("chase"));
		Run(3.8f);
		Assert.NotNull(GameObject.Find("Enemy"));
		Run(0.2f);
		Assert.Null(GameObject.Find("Enemy"));
	}

	[Fact]
	public void EnemyDiesFromOneHeadshot () {
		AIBehaviour ai = Enemy(out _);
		ai.TakedamageHead();
		Host.Step();
		Assert.True(ai.isDead);
	}

	[Theory]
	[InlineData("Shoot")]
	[InlineData("FakeShoot")]
	public void EnemyShotFiresBulletFlashAndBlood (string animationEvent) {
		AIBehaviour ai = Enemy(out _);
		ai.shootPoint = Make("ShootPoint").transform;
		ai.shootPoint.position = new Vector3(0, 1, 0);
		// Yawed 90 degrees, the shoot point faces +x, so the expected bullet velocity (1000, 0, 0)
		// lies along its forward.
		ai.shootPoint.rotation = Quaternion.Euler(0, 90, 0);
		ai.bulletToSpawn = Make("Bullet");
		ai.blood = Make("Blood");
		ai.lightOnShot = ai.gameObject.AddComponent<Light>();
		ai.emittLegacyParticle = new[] { Make("Smoke").AddComponent<ParticleEmitter>(), Make("Sparks").AddComponent<ParticleEmitter>() };
		ai.gameObject.SendMessage(animationEvent);
		Transform bullet = GameObject.Find("Bullet(Clone)").transform;
		Near(ai.shootPoint.position, bullet.position);
		Near(new Vector3(1000, 0, 0), bullet.GetComponent<Rigidbody>().velocity);
		Assert.All(ai.emittLegacyParticle, p => Assert.Equal(1, p.particleCount));
		Assert.True(ai.lightOnShot.enabled);
		Host.Step();
		Assert.False(ai.lightOnShot.enabled);
		Assert.InRange(GameObject.Find("Blood(Clone)").transform.position.y, 0.5f, 1.2f);
	}

	[Fact]
	public void SenseOnAChildTellsTheEnemyOnlyOfPlayer1 () {
		AIBehaviour ai = Enemy(out _);
		GameObject sense = Make("Sense", parent: ai.transform);
		sense.AddComponent<AISense>();
		Host.Step();
		// Each case resets both flags first; an Enemy collider must set neither, and Player1 must
		// set both on entering and also on leaving.
		foreach (var (tag, message, seen) in new[] { ("Enemy", "OnTriggerEnter", false), ("Player1", "OnTriggerEnter", true), ("Player1", "OnTriggerExit", true) }) {
			ai.isPlayerInRange = ai.chasePlayer = false;
			sense.SendMessage(message, Body(tag));
			Assert.Equal(seen, ai.isPlayerInRange && ai.chasePlayer);
		}
	}

	[Fact]
	public void InterstitialsShowInTurnAndNotForAnOddCount () {
		ConsoliAds ads = Make("ConsoliAds").AddComponent<ConsoliAds>();
		Make("GameManager").AddComponent<GameManager>();
		Host.Step();
		// From a fresh GameManager four calls are expected to show scene indices 0, 1, 2, 0; with
		// AdsCount at 3 the next call must show nothing.
		for (int i = 0; i < 4; i++) AdManager.Ads();
		Assert.Equal(new[] { 0, 1, 2, 0 }, ads.shown);
		GameManager.Instance.AdsCount = 3;
		AdManager.Ads();
		Assert.Equal(4, ads.shown.Count);
	}

	/// <summary>
	/// A bomb with a trigger, two inactive defuse effects under Effects, an Explosive child whose
	/// destroybomb destroys its parent, the bomb, and a DefusePosition at (3, 0, 3); this player is
	/// tagged Player, not Player1.
	/// </summary>
	Bomb BombLevel () {
		ui.player = Make("Player", "Player");
		ui.player.AddComponent<BoxCollider>();
		GameObject bomb = Make("Bomb");
		bomb.AddComponent<BoxCollider>();
		GameObject effects = Make("Effects", parent: bomb.transform);
		Make("DefuseSparks", parent: effects.transform).SetActive(false);
		Make("DefuseSmoke", parent: effects.transform).SetActive(false);
		Make("Explosive", parent: bomb.transform).AddComponent<ExplosiveObject>();
		Make("DefusePosition", parent: bomb.transform).transform.position = new Vector3(3, 0, 3);
		Make("BombhasbeenDefused").AddComponent<AudioSource>();
		Bomb script = bomb.AddComponent<Bomb>();
		script.bombDifuseBtn = Make("DefuseButton");
		script.bombDifuseBtn.SetActive(false);
		Host.Step();
		return script;
	}

	[Fact]
	public void PlayerDefusesTheBombInFiveSeconds () {
		Bomb bomb = BombLevel();
		GameObject player = ui.player;
		bomb.gameObject.SendMessage("OnTriggerEnter", Body("Enemy"));
		Assert.False(bomb.bombDifuseBtn.activeSelf);
		bomb.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
		Assert.True(bomb.bombDifuseBtn.activeSelf);
		Assert.False(bomb.GetComponent<BoxCollider>().enabled);
		bomb.bombDifuseCall();
		Assert.False(player.activeSelf);
		Near(new Vector3(3, 0, 3), player.transform.position);
		Assert.False(bomb.bombDifuseBtn.activeSelf);
		// GameObject.Find sees only active objects, so finding both effects shows the defuse
		// switched them on; the bomb must then last 4.9 s but not 5.1 s.
		Assert.NotNull(GameObject.Find("DefuseSparks"));
		Assert.NotNull(GameObject.Find("DefuseSmoke"));
		Run(4.9f);
		Assert.NotNull(GameObject.Find("Bomb"));
		Run(0.2f);
		Assert.Null(GameObject.Find("Bomb"));
		Assert.Equal(1, GameObject.Find("BombhasbeenDefused").GetComponent<AudioSource>().plays);
		Assert.True(player.activeSelf);
	}

	[Fact]
	public void BombGoesOffWhenLessThanTwoSecondsAreLeft () {
		// 2.5 s left: the step in BombLevel and 20 more frames take it to 2.08, so the bomb
		// stands; 10 more frames reach 1.88, under 2, and it must be gone.
		ui.levelTime = 2.5f;
		BombLevel();
		Run(0.4f);
		Assert.NotNull(GameObject.Find("Bomb"));
		Run(0.2f);
		Assert.Null(GameObject.Find("Bomb"));
	}

	[Fact]
	public void LevelSucceedsOnceWhenNoEnemyIsLeft () {
		GameObject enemy = Make("Enemy", "Enemy");
		Make("EnemyManager").AddComponent<EnemyManager>().whatTag = "Enemy";
		// While an Enemy-tagged object exists no success shows; once retagged, success must show
		// within 1 s and freeze time, and after a reset no second dialog follows.
		Run(2);
		Assert.False(ui.successDialog.activeSelf);
		enemy.tag = "Untagged";
		Run(1);
		Assert.True(ui.successDialog.activeSelf);
		Assert.Equal(0, Time.timeScale);
		ui.successDialog.SetActive(false);
		Time.timeScale = 1;
		Run(2);
		Assert.False(ui.successDialog.activeSelf);
	}

	[Fact]
	public void EnvironmentIsLoadedOnAwake () {
		GameObject environment = Make("Environment");
		environment.transform.position = new Vector3(1, 2, 3);
		environment.transform.rotation = Quaternion.Euler(0, 90, 0);
		Make("Loader").AddComponent<EnviornmnetLoader>().environment = environment;
		Host.Step();
		Transform clone = GameObject.Find("Environment(Clone)").transform;
		Near(environment.transform.position, clone.position);
		Near(environment.transform.forward, clone.forward);
	}

	[Fact]
	public void HulkFacesThePlayerRoarsAndDiesOnce () {
		// With the player at (-5, 0, 0) the hulk at the origin should face (-1, 0, 0); five roar
		// sources bound the picked index to 0 through 4.
		Make("Player", "Player").transform.position = new Vector3(-5, 0, 0);
		GameObject sounds = Make("SoundEffects");
		for (int i = 0; i < 5; i++) Make("Roar" + i, parent: sounds.transform).AddComponent<AudioSource>();
		CharacterDamage damage = Make("HulkBody").AddComponent<CharacterDamage>();
		GameObject hulk = Make("Hulk", parent: Make("HulkRoot").transform);
		hulk.AddComponent<Animator>();
		HulkLogic logic = hulk.AddComponent<HulkLogic>();
		logic.Enemy = damage.gameObject;
		logic.DieController = new RuntimeAnimatorController();
		PlayerPrefs.SetInt("killedEnemy", 3);
		Host.Step();
		Assert.Equal(0, PlayerPrefs.GetInt("killedEnemy"));
		Assert.InRange(logic.SoundEffectOnAm, 0, 4);
		Near(new Vector3(-1, 0, 0), hulk.transform.forward);
		AudioSource roar = sounds.transform.GetChild(logic.SoundEffectOnAm).GetComponent<AudioSource>();
		// 51 hit points give no roar and 50 gives one; at 0, two frames must count one kill, pay
		// 100 once, swap in the die controller and add no roar.
		damage.hitPoints = 51;
		Host.Step();
		Assert.Equal(0, roar.plays);
		damage.hitPoints = 50;
		Host.Step();
		Assert.Equal(1, roar.plays);
		damage.hitPoints = 0;
		Host.Step(2);
		Assert.Equal(1, roar.plays);
		Assert.Equal(1, PlayerPrefs.GetInt("killedEnemy"));
		Assert.Equal(100, PlayerPrefs.GetInt(AppConstants.Currency));
		Assert.Same(logic.DieController, hulk.GetComponent<Animator>().runtimeAnimatorController);
		Run(2.1f);
		Assert.Null(GameObject.Find("HulkRoot"));
	}

	[Fact]
	public void FirstLaunchUnlocksOnlyOnce () {
		Make("LockInApps").AddComponent<LockInApps>();
		Host.Step();
		// Every literal constant in AppConstants except the currency, level currency and sound
		// keys must be true after the first launch.
		foreach (string key in typeof(AppConstants).GetFields().Where(f => f.IsLiteral).Select(f => (string)f.GetValue(null)).Except(new[] { AppConstants.Currency, AppConstants.Level_Currency, AppConstants.Sound }))
			Assert.True(PlayerPrefsX.GetBool(key, false), key);
		// PlayerPrefs survive NewLevel, so relocking Car2 and launching again checks that
		// unlocking happens only once.
		PlayerPrefsX.SetBool(AppConstants.Car2, false);
		Host.NewLevel();
		Make("LockInApps").AddComponent<LockInApps>();
		Host.Step();
		Assert.False(PlayerPrefsX.GetBool(AppConstants.Car2, false));
	}

	[Fact]
	public void HelicopterTakesOnlyThePlayer () {
		GameObject player = Make("Player", "Player");
		Collider foot = Make("Foot", parent: player.transform).AddComponent<BoxCollider>();
		MoveHeli heli = Make("Heli").AddComponent<MoveHeli>();
		heli.player = player;
		heli.playerOtherPos = Make("Seat").transform;
		heli.playerOtherPos.position = new Vector3(0, 20, 0);
		Host.Step();
		heli.gameObject.SendMessage("OnTriggerEnter", Body("Enemy"));
		Assert.False(ui.fadePanel.activeSelf);
		// The Enemy collider moves nothing; a collider on the player's child carries the player to
		// the seat and shows the fade panel.
		heli.gameObject.SendMessage("OnTriggerEnter", foot);
		Near(new Vector3(0, 20, 0), player.transform.position);
		Assert.True(ui.fadePanel.activeSelf);
	}

	[Fact]
	public void ObjectiveIsTypedLetterByLetterWithoutStackingTheClip () {
		GameObject objective = Make("Objective");
		Text text = objective.AddComponent<Text>();
		text.text = "Defuse";
		objective.AddComponent<ObjectiveTextTyper>().clip = new AudioClip { length = 1 };
		// Three frames show the first letter and the fourth the second; 1 s later the word is
		// whole and the 1 s clip has played only once.
		Host.Step(3);
		Assert.Equal("D", text.text);
		Host.Step();
		Assert.Equal("De", text.text);
		Run(1);
		Assert.Equal("Defuse", text.text);
		Assert.Equal(1, objective.GetComponent<AudioSource>().plays);
	}

	[Fact]
	public void PickupsDropOnceAtFiveHitPoints () {
		GameObject soldier = Make("Soldier");
		soldier.transform.position = new Vector3(2, 0, 0);
		CharacterDamage damage = soldier.AddComponent<CharacterDamage>();
		soldier.AddComponent<Spawn_Grenade>();
		soldier.AddComponent<Spawn_Health>();
		// 6 hit points drop nothing; at 5 three frames must add exactly two pickups, one unit
		// above the soldier at (2, 1, 0).
		damage.hitPoints = 6;
		Host.Step();
		int objects = GameObject.FindGameObjectsWithTag("Untagged").Length;
		damage.hitPoints = 5;
		Host.Step(3);
		Assert.Equal(objects + 2, GameObject.FindGameObjectsWithTag("Untagged").Length);
		Near(new Vector3(2, 1, 0), GameObject.Find("Pickup_Grenade(Clone)").transform.position);
		Near(new Vector3(2, 1, 0), GameObject.Find("Pickup_Health(Clone)").transform.position);
	}

	[Fact]
	public void TutorialStepIsStoredWhenThePlayerEnters () {
		GameObject trigger = Make("Tutorial");
		trigger.AddComponent<tutorial>();
		Host.Step();
		trigger.SendMessage("OnTriggerEnter", Body("Enemy"));
		Assert.True(trigger.activeSelf);
		Assert.Equal("", PlayerPrefs.GetString("tutorial"));
		trigger.SendMessage("OnTriggerEnter", Body("Player"));
		Assert.Equal("Mouse", PlayerPrefs.GetString("tutorial"));
		Assert.False(trigger.activeSelf);
	}

	[Fact]
	public void BillboardFacesTheCameraEveryFrame () {
		GameObject cam = Make("Camera", "MainCamera");
		cam.AddComponent<Camera>();
		cam.transform.position = new Vector3(0, 0, 10);
		GameObject board = Make("Board");
		board.AddComponent<LookAtCam>();
		// The board at the origin must face the camera: (0, 0, 1) with it at (0, 0, 10), then (1,
		// 0, 0) once it is at (10, 0, 0).
		Host.Step();
		Near(new Vector3(0, 0, 1), board.transform.forward);
		cam.transform.position = new Vector3(10, 0, 0);
		Host.Step();
		Near(new Vector3(1, 0, 0), board.transform.forward);
	}

	[Fact]
	public void DollarSwingsBetweenZeroAndFiftyDegrees () {
		GameObject dollar = Make("Dollar");
		dollar.transform.rotation = Quaternion.Euler(20, 90, 0);
		dollar.AddComponent<DollarRotation>().rotSpeed = 100;
		Vector3 at30 = Quaternion.Euler(20, 90, 30) * new Vector3(1, 0, 0);
		// With rotSpeed 100, 0.3 s and 0.7 s both expect 30 degrees of roll on the start rotation,
		// as 70 swinging back from the 50 limit lands on 30.
		Run(0.3f);
		Near(at30, dollar.transform.rotation * new Vector3(1, 0, 0));
		Run(0.4f);
		Near(at30, dollar.transform.rotation * new Vector3(1, 0, 0));
	}

	[Fact]
	public void HideDeactivatesTheObject () {
		GameObject button = Make("Button");
		button.AddComponent<HideObject>().Hide();
		Assert.False(button.activeSelf);
	}
}
