using UnityEngine;

public class ProjMovement : MonoBehaviour {
	public float speed = 20.0f;
	public Vector3 pointOfOrigin;
	public float range = 100f;
	public float power = .5f;
	
	// Use this for initialization
	void Start () {
		// Fires along the projectile's own facing.
		rigidbody.velocity = transform.TransformDirection(Vector3.forward * speed);
		// Range is measured from where the projectile spawned.
		pointOfOrigin = rigidbody.position;
	}
	
	// Update is called once per frame
	void Update () {
		// destroy bullet when it crosses a certain distance from origin 
		//   -> delimits range of bullet
		float distance = Vector3.Distance (rigidbody.position, pointOfOrigin);
		if (distance > range) {
			Destroy (gameObject);
		}
	}

	public float getRange() {
		return range;
	}

	public float getSpeed() {
		return speed;
	}

	/// <summary>
	/// Anything the bullet touches consumes it, but only enemies take damage.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.CompareTag("Enemy")) {
			other.gameObject.SendMessage("OnHit", power);
		}
		Destroy (gameObject);
	}
}
