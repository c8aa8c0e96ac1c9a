/*
 * Steers an enemy toward Base3. Once its health falls below zero, it notifies its home spawner and
 * the gold storage, then explodes and removes itself.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour {
	public float speed = 1.0f;
	public float health = 1000f;
	Transform target;
	GameObject goldHouse;
	GameObject Spawner;
	public bool dead;
	public GameObject bigBoom;

	// Use this for initialization
	void Start () {
		target = GameObject.Find ("Base3").transform;
		goldHouse = GameObject.FindWithTag ("GoldStorage");

		GameObject[] spawners;
		spawners = GameObject.FindGameObjectsWithTag ("Spawner");
		float minDist = Mathf.Infinity;
		// The nearest Spawner-tagged object at start becomes this enemy's home spawner.
		foreach (GameObject spawn in spawners) {
			float distToSpawner = Vector3.Distance(this.transform.position, spawn.transform.position);
			if (distToSpawner < minDist) {
				minDist = distToSpawner;
				Spawner = spawn;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt (target);
		// Each frame, the velocity eases a deltaTime fraction toward forward × speed instead of
		// jumping.
		rigidbody.velocity = Vector3.Lerp (rigidbody.velocity, transform.TransformDirection(Vector3.forward)*speed, Time.deltaTime);
	}

	void OnHit(float power) {
		health -= power;
		// The test is strictly below zero, so 1000 health at 0.5 per hit dies on hit 2001. The
		// dead flag stops Respawn and Deposit from firing twice for one enemy.
		if (health < 0f && !dead) {
			dead = true;
			if (Spawner) {
				Spawner.SendMessage("Respawn");
			}
			if (goldHouse) {
				goldHouse.SendMessage("Deposit");
			}
			Object.Instantiate(bigBoom, transform.position, transform.rotation);
			Object.Destroy (gameObject);
		}
	}

	void Warp() {
		Object.Destroy (gameObject);
	}
}
