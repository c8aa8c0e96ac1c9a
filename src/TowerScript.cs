/*
 * Runs a tower that orbits its nearest gravity source and fires bursts at the nearest enemy. Start
 * picks the anchor, builds the orbit plane and sends SetColor to the anchor. Each Update moves the
 * tower along its circle, picks and leads a target, and steps cooldowns that count frames. The
 * anchor's Pull reads the radius through getOrbit. Touching a gravity source destroys the tower
 * with an explosion.
 */
using UnityEngine;

public class TowerScript : MonoBehaviour {
	public Transform target;
	public bool clearToFire;
	public Transform projectile;
	float range;
	float burstCountDown;
	public float cooldown = 150.0f;
	public float burstCooldown = 80.0f;
	float countDown;
	public float numBullets = 4;
	public float distFront = 2f;
	public float distance = 3.0f;
	public float height = 3.0f;
	public float damping = 5.0f;
	public bool smoothRotation = true;
	public float rotationDamping = 10.0f;
	public Transform anchor;
	Vector3 u; //perpendicular
	Vector3 n; //normal
	float time; //current time for parametric equation
	float distanceFromAnchor;
	float orbitSpeed;
	Vector3 orbitVector;
	public GameObject bigBoom;

	void Start () {
		ProjMovement proj = projectile.gameObject.GetComponent<ProjMovement> ();
		range = proj.getRange ();
		GameObject[] gravityEnts;
		gravityEnts = GameObject.FindGameObjectsWithTag("GravitySource");
		float closestDist = Mathf.Infinity;
		// The orbit radius is the distance at start to the nearest GravitySource.
		foreach (GameObject anch in gravityEnts) {
			float currDist = Vector3.Distance(transform.position, anch.transform.position);
			if (currDist < closestDist){
				closestDist = currDist;
				distanceFromAnchor = currDist;
				anchor = anch.transform;
			}
		}
		Vector3 toMove = (anchor.position - transform.position);
		Vector3 b = new Vector3 (Random.value-.5f, Random.value-.5f, Random.value-.5f);
		u = toMove.normalized;
		// u points at the anchor and n is perpendicular to it, so together they span a randomly
		// tilted orbit plane.
		n = Vector3.Cross (u, b).normalized;
		// At 3π/2, sin is -1 and cos is 0, so the first position, anchor − radius·u, is where the
		// tower was placed.
		time = 3f*Mathf.PI/2f;
		transform.position = getPosition ();
		anchor.SendMessage ("SetColor", gameObject);
	}
	
	void Update () {
//set position of core
		float fromSpawn = Vector3.Distance(transform.position, anchor.position);
		// A tower within 1.5 units of its anchor, or farther than 999999, is removed.
		if (fromSpawn > 999999 || fromSpawn < 1.5f) {
			Destroy(this.gameObject);
		}
		else {
			transform.position = getPosition ();
		}

		//lookat stuff
		GameObject[] enemies;
		enemies = GameObject.FindGameObjectsWithTag("Enemy");
		float closestDist = Mathf.Infinity;
		foreach (GameObject enemy in enemies) {
			float enemyDist = Vector3.Distance(transform.position, enemy.transform.position);
			if (enemyDist < closestDist){
				closestDist = enemyDist;
				target = enemy.transform;
			}
		}
		// With no enemies, the previous target is kept. If that target is gone as well, the tower
		// aims at the player.
		if (!target) {
			target = GameObject.FindWithTag("Player").transform;
		}
		float distance = Vector3.Distance (target.position, rigidbody.position);
		clearToFire = GameObject.FindWithTag ("Enemy") && distance < range;
		Vector3 targetVelocity = target.rigidbody.velocity;
		float projSpeed = projectile.GetComponent<ProjMovement> ().getSpeed ();
		// Leading the target: at 40 units with bullets at 20, the flight takes 2 s, so the aim
		// point moves by 2 s of the target's velocity.
		float flightTime = distance / projSpeed;
		Vector3 displacement = targetVelocity * flightTime;

		Vector3 futurePos = (target.position + displacement);
		if (smoothRotation)
		{
			Quaternion rotation = Quaternion.LookRotation(futurePos - transform.position, target.up);
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotationDamping);
		}
		else transform.LookAt(futurePos, target.up);

		//shoot code
		if (clearToFire) {
			if (countDown > 0) {
				countDown--;
			}
			else {
				if (burstCountDown > 0) {
					burstCountDown--;
					float modCooldown = burstCooldown/numBullets;
					// With burstCooldown 80 and 4 bullets, shots fire as the counter reaches 60,
					// 40, 20 and 0. The counters then rearm, and countDown waits 150 frames before
					// the next burst.
					if (burstCountDown % (modCooldown) == 0) {
						Vector3 pos = transform.position + transform.TransformDirection(Vector3.forward) * distFront;
						Object.Instantiate(projectile, pos, transform.rotation);
					}
				}
				else {
					burstCountDown = burstCooldown;
					countDown = cooldown;
				}
			}
		}
	}

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.CompareTag ("GravitySource")) {
			Object.Instantiate (bigBoom, transform.position, transform.rotation);
			Object.Destroy(gameObject);
		}
	}

	public float getOrbit() {
		return distanceFromAnchor;
	}

	Vector3 getPosition() {
		// The orbit speed falls with the square of the radius and is capped. For example, 250/10²
		// gives 2.5 rad/s, and any radius under 5 gets 10.
		float orbitSpeed = GravityScript.GRAVITY / (distanceFromAnchor*distanceFromAnchor);
		if (orbitSpeed > 10f) {
			orbitSpeed = 10f;
		}
		time += Time.deltaTime * orbitSpeed;
		return distanceFromAnchor * Mathf.Sin (time) * u + distanceFromAnchor * Mathf.Cos (time)* n + anchor.position;
	}
}
