/*
 * Releases enemies toward Base3, one per cooldown, up to a cap per wave. A timer in seconds ends
 * each wave, raises the cap, resets the count and sends NewWave to Base3.
 */
using UnityEngine;

public class EnemySpawning : MonoBehaviour {
	public Transform toSpawn;
	public int maxEnemies = 5;
	public int additionEnemies = 5;
	public int numEnemies = 0;
	public float distBack = 200;
	public int delayCooldown = 15;
	public int numSecsBetweenWaves = 30;
	GameObject Base;
	int delayCountdown;
	float timeToNextWave = -1f;

	// Use this for initialization
	void Start () {
		Base = GameObject.Find ("Base3");
	}
	
	// Update is called once per frame
	void Update () {
		// A value of -1 marks that the wave timer must be restarted.
		if (timeToNextWave == -1f) {
			timeToNextWave = numSecsBetweenWaves;
		}
		timeToNextWave -= Time.deltaTime;
		if (timeToNextWave < 0) {
			numEnemies = 0;
			// With the defaults, the cap goes from 5 to 10 to 15 across waves.
			maxEnemies += additionEnemies;
			timeToNextWave = -1f;
			Base.SendMessage("NewWave");
		}
		if (numEnemies < maxEnemies && delayCountdown <= 0) {
			Vector3 backDir = transform.position - Base.transform.position;
			backDir = backDir.normalized;
			// The spawn point lies distBack units from the spawner toward Base3.
			Vector3 spawnPoint = transform.position - backDir * distBack;
			GameObject[] enemies;
			enemies = GameObject.FindGameObjectsWithTag("Enemy");
			bool clear = true;
			foreach (GameObject enemy in enemies) {
				if (Vector3.Distance(spawnPoint, enemy.transform.position) < 5f){
					clear = false;
				}
			}
			// If any enemy is within 5 units, nothing spawns and the frame cooldown is left
			// unchanged, so the check repeats next frame.
			if (clear) {
				Object.Instantiate (toSpawn, spawnPoint, transform.rotation);
				numEnemies++;
				delayCountdown = delayCooldown;
			}
		}
		else {
			delayCountdown--;
		}

	}

	void Respawn() {
		// A dead enemy gives its place in the wave back, so this spawner sends one more.
		numEnemies--;
	}
}
