/*
 * Builds the game's scene from code, wiring prefab objects into the scripts of live objects
 * through public fields. It then reads commands from standard input until input ends. A command
 * either sets held axes or one-frame presses on Input, or steps Scene.Frame a given number of
 * times and prints the HUD texts, the ship's position and speed, the camera's position and a count
 * of live objects by name. All of this state sits in the static Scene and Input classes, so
 * BuildScene must run before any command.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The example host: builds the game's scene in code, as Unity would load it, then plays it from
/// commands typed one a line.
/// </summary>
public static class Program {
	/// <summary>
	/// Scene.Clear comes first, so a second call (each test makes one) starts from an empty scene
	/// with no held axes. Objects made by Scene.Prefab are kept out of the live list and are
	/// reached only through the fields set here. So each prefab is built before whatever holds it:
	/// the explosion before the enemy and the tower, and the enemy before the wormhole.
	/// </summary>
	public static void BuildScene () {
		Scene.Clear ();
		GameObject explosion = Scene.Prefab ("Explosion");
		explosion.AddComponent<ExplosionScript> ();

		GameObject enemy = Scene.Prefab ("Enemy");
		enemy.tag = "Enemy";
		EnemyMovement movement = enemy.AddComponent<EnemyMovement> ();
		movement.bigBoom = explosion;
		movement.speed = 5f;
		movement.health = .4f;
		enemy.AddComponent<Rigidbody> ();
		enemy.AddComponent<Collider> ().radius = 2f;

		GameObject wormhole = Scene.Prefab ("Wormhole");
		wormhole.tag = "Spawner";
		EnemySpawning spawning = wormhole.AddComponent<EnemySpawning> ();
		spawning.toSpawn = enemy.transform;
		spawning.distBack = 20f;

		GameObject projectile = Scene.Prefab ("Projectile");
		projectile.AddComponent<ProjMovement> ();
		projectile.AddComponent<Rigidbody> ();
		projectile.AddComponent<Collider> ();

		GameObject tower = Scene.Prefab ("Tower");
		TowerScript gun = tower.AddComponent<TowerScript> ();
		gun.projectile = projectile.transform;
		gun.bigBoom = explosion;
		tower.AddComponent<Rigidbody> ();
		tower.AddComponent<Collider> ();
		tower.AddComponent<ParticleAnimator> ();

		GameObject gravityTower = Scene.Prefab ("GravityTower");
		gravityTower.tag = "GravitySource";
		gravityTower.AddComponent<GravityScript> ();
		gravityTower.AddComponent<Collider> ();

		GameObject base3 = new GameObject ("Base3");
		base3.tag = "GravitySource";
		BaseScript home = base3.AddComponent<BaseScript> ();
		home.spawner = wormhole;
		home.distanceAway = 150f;
		base3.AddComponent<GravityScript> ();
		base3.AddComponent<Rigidbody> ();
		base3.AddComponent<Collider> ().radius = 5f;

		GameObject ship = new GameObject ("Ship");
		ship.tag = "Player";
		ship.transform.position = new Vector3 (0f, 0f, -50f);
		MoveObject flying = ship.AddComponent<MoveObject> ();
		flying.tower = tower.transform;
		flying.gravityTower = gravityTower.transform;
		ship.AddComponent<Rigidbody> ();
		ship.AddComponent<Collider> ();

		new GameObject ("Camera").AddComponent<SmoothFollow3D> ().target = ship.transform;

		// The HUD comes after the base and the ship, so that its texts show what they did this frame.
		Hud ("Gold", "GoldStorage").AddComponent<GoldScript> ();
		Hud ("Wave", "WaveNumber").AddComponent<WaveNumberScript> ();
		Hud ("Health", "LifeCounter").AddComponent<HealthScript> ();
	}

	static GameObject Hud (string name, string tag) {
		GameObject hud = new GameObject (name);
		hud.tag = tag;
		hud.AddComponent<GUIText> ();
		return hud;
	}

	/// <summary>
	/// Invariant culture makes "0.5" read the same on any locale. A word that is not a number
	/// throws FormatException, which Main answers with the usage line.
	/// </summary>
	static float Number (string word) {
		return float.Parse (word, CultureInfo.InvariantCulture);
	}

	public static string Text (string hud) {
		return GameObject.Find (hud).GetComponent<GUIText> ().text;
	}

	public static void Main () {
		BuildScene ();
		int frame = 0;
		string line;
		while ((line = Console.ReadLine ()) != null) {
			// Runs of spaces give no empty words. A blank line leaves words empty and falls to the
			// default case.
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			try {
				switch (words.Length > 0 ? words[0] : "") {
				case "mouse":
					Input.SetAxis ("Mouse X", Number (words[1]));
					Input.SetAxis ("Mouse Y", Number (words[2]));
					break;
				case "thrust":
					Input.SetAxis ("Vertical", Number (words[1]));
					break;
				case "left":
					// A press lasts only for the next frame, since Scene.Frame clears pressed
					// buttons at its end. So "left" then "run 3" clicks once.
					Input.Press (0);
					break;
				case "right":
					Input.Press (1);
					break;
				case "space":
					Input.Press (KeyCode.Space);
					break;
				case "run":
					// A missing count throws IndexOutOfRangeException. A count of zero or less
					// runs no frames but still prints the report.
					for (int n = int.Parse (words[1]); n > 0; n--) {
						Scene.Frame ();
						frame++;
					}
					Transform ship = GameObject.Find ("Ship").transform;
					Console.WriteLine ("frame " + frame + ": " + Text ("Gold") + ", " + Text ("Wave") + ", " + Text ("Health")
						+ "; ship at " + ship.position + " speed " + ship.rigidbody.velocity.magnitude.ToString ("F1", CultureInfo.InvariantCulture)
						+ "; camera at " + GameObject.Find ("Camera").transform.position);
					// Prefabs are absent from this count, and a clone shows under its prefab's
					// name plus "(Clone)", e.g. "Enemy(Clone) 2".
					Console.WriteLine ("  " + string.Join (", ", Scene.objects.GroupBy (o => o.name).Select (g => g.Key + " " + g.Count ())));
					break;
				default:
					throw new FormatException ();
				}
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
				Console.WriteLine ("commands: mouse X Y, thrust V, left, right, space, run N");
			}
		}
	}
}
