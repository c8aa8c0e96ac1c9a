/*
 * Drives the example's game through the Scene and Input classes. Each test rebuilds the scene with
 * Program.BuildScene, sets held axes or one-frame presses, and steps frames. It then checks HUD
 * texts, positions, velocities and counts of live objects. The helpers in Jobs are also used by
 * Rules.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's scene is shared: one test at a time, each on a fresh scene from the example's own BuildScene.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class Jobs {
	/// <summary>
	/// At a Time.deltaTime of 0.02, each 50 frames is one second of game time.
	/// </summary>
	internal static void Run (int frames) {
		for (int i = 0; i < frames; i++) {
			Scene.Frame ();
		}
	}

	internal static int Count (string name) {
		return Scene.objects.Count (o => o.name == name);
	}

	/// <summary>
	/// Instantiate takes the prefab's Transform and clones its whole object, live and with identity
	/// rotation. The clone's scripts Start on the next frame.
	/// </summary>
	internal static GameObject Spawn (Transform prefab, Vector3 position) {
		return (GameObject)Object.Instantiate (prefab, position, new Quaternion (0f, 0f, 0f, 1f));
	}

	internal static Transform EnemyPrefab () {
		return GameObject.Find ("Base3").GetComponent<BaseScript> ().spawner.GetComponent<EnemySpawning> ().toSpawn;
	}

	internal static EnemySpawning Wormhole () {
		return GameObject.FindWithTag ("Spawner").GetComponent<EnemySpawning> ();
	}

	internal static void Near (Vector3 expected, Vector3 actual, float within = .01f) {
		Assert.True (Vector3.Distance (expected, actual) < within, "expected " + expected + ", was " + actual);
	}

	[Fact]
	public void ThrustMovesTheShipAlongItsFacingTheMouseTurnsItAndSpaceStopsIt () {
		Program.BuildScene ();
		Rigidbody ship = GameObject.Find ("Ship").GetComponent<Rigidbody> ();
		Input.SetAxis ("Vertical", 1f);
		Run (10);
		Near (new Vector3 (0f, 0f, 1f), ship.velocity);
		Input.SetAxis ("Vertical", 0f);
		Input.SetAxis ("Mouse X", 30f);
		Run (1);
		Near (new Vector3 (1f, 0f, 0f), ship.velocity);
		Input.SetAxis ("Mouse X", 0f);
		Input.SetAxis ("Mouse Y", 30f);
		Run (1);
		Near (new Vector3 (0f, 1f, 0f), ship.velocity);
		Input.Press (KeyCode.Space);
		Run (1);
		Assert.Equal (0f, ship.velocity.magnitude);
	}

	[Fact]
	public void ClicksDropTowersBehindTheShipForTheirCostWhileTheGoldLasts () {
		Program.BuildScene ();
		Run (1);
		Input.Press (0);
		Run (1);
		// Starting gold is 1000000, so this is one 100-gold tower. It is expected at z -60, 10
		// behind the ship at z -50.
		Assert.Equal ("999900 Gold Left", Program.Text ("Gold"));
		Near (new Vector3 (0f, 0f, -60f), GameObject.Find ("Tower(Clone)").transform.position);
		GameObject.Find ("Ship").transform.position = new Vector3 (0f, 0f, 50f);
		Input.Press (1);
		Run (1);
		// The gravity tower costs 500 here: 999900 less 500 is 999400.
		Assert.Equal ("999400 Gold Left", Program.Text ("Gold"));
		Assert.Equal (1, Count ("GravityTower(Clone)"));
		GameObject.Find ("Gold").GetComponent<GoldScript> ().Withdraw (999350);
		Input.Press (0);
		Run (1);
		// Withdrawing 999350 leaves 50, too little for a 100-gold tower, so the click buys nothing
		// and the tower count stays 1.
		Assert.Equal ("50 Gold Left", Program.Text ("Gold"));
		Assert.Equal (1, Count ("Tower(Clone)"));
	}

	[Fact]
	public void AWaveRaisesWaveHealthAndGoldPerWormholeAndTheFifthAddsAWormhole () {
		Program.BuildScene ();
		Run (1);
		// With one second between waves and waveNum 4, the next wave is the fifth. 52 frames is a
		// little over one second.
		Wormhole ().numSecsBetweenWaves = 1;
		GameObject.Find ("Base3").GetComponent<BaseScript> ().waveNum = 4;
		Run (52);
		Assert.Equal ("Wave 2", Program.Text ("Wave"));
		Assert.Equal ("6 Health Left", Program.Text ("Health"));
		Assert.Equal ("1001000 Gold Left", Program.Text ("Gold"));
		Assert.Equal (2, GameObject.FindGameObjectsWithTag ("Spawner").Length);
		Run (51);
		// With two wormholes the next wave pays 2000, from 1001000 to 1003000, against 1000 for
		// the wave before.
		Assert.Equal ("1003000 Gold Left", Program.Text ("Gold"));
	}

	[Fact]
	public void EnemiesAppearOnTheBaseSideOfTheWormholeUpToTheWaveCap () {
		Program.BuildScene ();
		Run (2);
		Vector3 enemy = GameObject.FindWithTag ("Enemy").transform.position;
		Assert.Equal (20f, Vector3.Distance (enemy, Wormhole ().transform.position), 3);
		// The 130 from the origin is distanceAway 150 less distBack 20. The 600 frames that follow
		// are twelve seconds.
		Assert.Equal (130f, enemy.magnitude, 3);
		Run (600);
		Assert.Equal (5, GameObject.FindGameObjectsWithTag ("Enemy").Length);
	}

	[Fact]
	public void AnEnemyThatReachesTheBaseIsRemovedAndCostsOneHealth () {
		Program.BuildScene ();
		Run (1);
		// Base3's collider radius of 5 and the enemy's radius of 2 mean they touch once their
		// centres are under 7 apart. Health is expected to fall from 5 to 4, with gold unchanged.
		GameObject enemy = Spawn (EnemyPrefab (), new Vector3 (0f, 0f, 8f));
		Run (40);
		Assert.False (enemy);
		Assert.Equal ("4 Health Left", Program.Text ("Health"));
		Assert.Equal ("1000000 Gold Left", Program.Text ("Gold"));
	}

	[Fact]
	public void AGunTowerShootsAnEnemyDeadForGoldAnExplosionAndOneMoreFromItsWormhole () {
		Program.BuildScene ();
		// The seed makes the run repeatable.
		Random.seed = 1;
		Run (1);
		Wormhole ().maxEnemies = 1;
		Input.Press (0);
		Run (1);
		GameObject enemy = Spawn (EnemyPrefab (), new Vector3 (10f, 0f, -60f));
		// Speed 0 holds the enemy at x 10, beside the tower dropped at z -60. The loop below stops
		// as soon as the enemy leaves the scene, or after 400 frames.
		enemy.GetComponent<EnemyMovement> ().speed = 0f;
		for (int i = 0; i < 400 && enemy; i++) {
			Run (1);
		}
		Assert.False (enemy);
		Assert.Equal ("1000900 Gold Left", Program.Text ("Gold"));
		GameObject explosion = GameObject.Find ("Explosion(Clone)");
		Assert.Equal (1, Count ("Explosion(Clone)"));
		Assert.Equal (2, GameObject.FindGameObjectsWithTag ("Enemy").Length);
		Run (152);
		Assert.False (explosion);
	}

	[Fact]
	public void AGunTowerOrbitsItsNearestSourceTakesItsTintAndExplodesOnTouchingASource () {
		Program.BuildScene ();
		Random.seed = 1;
		Run (1);
		Input.Press (1);
		Run (1);
		GameObject.Find ("Ship").transform.position = new Vector3 (0f, 0f, -40f);
		Input.Press (0);
		Run (2);
		Transform tower = GameObject.Find ("Tower(Clone)").transform;
		Transform source = GameObject.Find ("GravityTower(Clone)").transform;
		Vector3 dropped = tower.position;
		Run (50);
		// The tower is expected to stay 10 from the gravity tower yet to have moved over 5 from
		// where it was dropped, so it travels around the source rather than standing still.
		Assert.Equal (10f, Vector3.Distance (tower.position, source.position), 3);
		Assert.True (Vector3.Distance (tower.position, dropped) > 5f);
		Assert.Equal (new Color (0f, 0f, 1f, 1f), tower.GetComponent<ParticleAnimator> ().colorAnimation[0]);
		// A gravity tower clone at the tower's own position has its centre 0 away, under their
		// radii of 0.5 each, so the two touch in the next frame.
		Spawn (GameObject.Find ("Ship").GetComponent<MoveObject> ().gravityTower, tower.position);
		Run (1);
		Assert.False (tower);
		Assert.Equal (1, Count ("Explosion(Clone)"));
	}

	[Fact]
	public void TheCameraSettlesBehindAndAboveTheShipLookingAtIt () {
		Program.BuildScene ();
		Run (150);
		Transform camera = GameObject.Find ("Camera").transform;
		// After three seconds the camera is expected 3 above and 3 behind the ship at z -50,
		// looking down along (0, -3, 3).
		Near (new Vector3 (0f, 3f, -53f), camera.position);
		Near (new Vector3 (0f, -3f, 3f).normalized, camera.TransformDirection (Vector3.forward));
	}

	[Fact]
	public void PullPutsATowerBackOnItsOrbitKeepingItsDirection () {
		Program.BuildScene ();
		Run (1);
		Input.Press (0);
		Run (2);
		GameObject tower = GameObject.Find ("Tower(Clone)");
		tower.transform.position = new Vector3 (0f, 30f, 0f);
		// The tower is expected to move from 30 to 60 along +y, keeping its direction from Base3.
		GameObject.Find ("Base3").GetComponent<GravityScript> ().Pull (tower);
		Near (new Vector3 (0f, 60f, 0f), tower.transform.position);
	}
}

public class Rules {
	[Fact]
	public void WithdrawTakesUpToTheBalanceAndRefusesMore () {
		Program.BuildScene ();
		Jobs.Run (1);
		GoldScript gold = GameObject.Find ("Gold").GetComponent<GoldScript> ();
		Assert.True (gold.Withdraw (1000000));
		Assert.False (gold.Withdraw (1));
	}

	[Fact]
	public void TwoHitsInOneFramePayAndExplodeOnce () {
		Program.BuildScene ();
		Jobs.Run (1);
		GameObject enemy = Jobs.Spawn (Jobs.EnemyPrefab (), new Vector3 (0f, 50f, 0f));
		Jobs.Run (1);
		// SendMessage throws unless some script takes OnHit with one parameter. Each hit of 1 is
		// over the prefab's health of 0.4, yet only one payment of 1000 and one explosion are
		// expected.
		enemy.SendMessage ("OnHit", 1f);
		enemy.SendMessage ("OnHit", 1f);
		Jobs.Run (1);
		Assert.Equal ("1001000 Gold Left", Program.Text ("Gold"));
		Assert.Equal (1, Jobs.Count ("Explosion(Clone)"));
	}

	[Fact]
	public void AProjectileIsConsumedByWhatItTouchesAndRemovedPastItsRange () {
		Program.BuildScene ();
		Jobs.Run (1);
		Transform projectile = GameObject.Find ("Ship").GetComponent<MoveObject> ().tower.GetComponent<TowerScript> ().projectile;
		GameObject intoShip = Jobs.Spawn (projectile, new Vector3 (0f, 0f, -55f));
		GameObject astray = Jobs.Spawn (projectile, new Vector3 (0f, 500f, 0f));
		// The first projectile, placed 5 from the ship at z -50, is expected gone within 15
		// frames. The second, far from everything, is expected alive 245 frames after its spawn
		// and gone by 255, about five seconds.
		Jobs.Run (15);
		Assert.False (intoShip);
		Jobs.Run (230);
		Assert.True (astray);
		Jobs.Run (10);
		Assert.False (astray);
	}

	[Fact]
	public void AGunTowerWithNoEnemyAimsAtTheShipButDoesNotFire () {
		Program.BuildScene ();
		Random.seed = 1;
		Jobs.Run (1);
		Jobs.Wormhole ().maxEnemies = 0;
		Input.Press (0);
		for (int i = 0; i < 300; i++) {
			Jobs.Run (1);
			Assert.Equal (0, Jobs.Count ("Projectile(Clone)"));
		}
		Transform tower = GameObject.Find ("Tower(Clone)").transform;
		Jobs.Near ((GameObject.Find ("Ship").transform.position - tower.position).normalized, tower.TransformDirection (Vector3.forward), .05f);
	}
}
