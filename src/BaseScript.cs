/*
 * Places enemy spawners around this object and keeps the wave bookkeeping. NewWave pays gold for
 * each spawner, advances the wave and life counters and, on every fifth wave, adds a spawner.
 * Enemies entering its trigger are warped away and cost a life.
 */
using UnityEngine;

public class BaseScript : MonoBehaviour {
	public GameObject spawner;
	public float distanceAway = 2000f;
	public int waveNum = 1;
	public int newWaveGold = 1000;
	
	int numSpawners = 0;
	GameObject GoldStorage;
	GameObject Wave;
	GameObject Health;

	// Use this for initialization
	void Start () {
		CreateWormHole ();
		GoldStorage = GameObject.FindWithTag ("GoldStorage");
		Wave = GameObject.FindWithTag ("WaveNumber");
		Health = GameObject.FindWithTag ("LifeCounter");
	}
	
	void NewWave() {
		// The pay grows with the spawner count, e.g. 1000 gold × 2 spawners deposits 2000.
		GoldStorage.SendMessage ("Deposit", newWaveGold*numSpawners);
		Wave.SendMessage ("IncreaseWaves");
		Health.SendMessage ("NewWave");
		waveNum++;
		if (waveNum % 5 == 0) {
			CreateWormHole ();
		}

	}

	void CreateWormHole() {
		numSpawners++;
		// The random direction is normalized, so every spawner sits exactly distanceAway from the
		// rigidbody.
		Vector3 pos = new Vector3(Random.value-.5f, Random.value-.5f, Random.value-.5f);
		pos.Normalize ();
		pos *= distanceAway;
		Object.Instantiate (spawner, rigidbody.position-pos, transform.rotation);
	}

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.CompareTag("Enemy")){
			other.gameObject.SendMessage("Warp");
			Health.SendMessage("OnHit");
		}
	}
	
	
	
	// Update is called once per frame
	void Update () {
		
	}
}
