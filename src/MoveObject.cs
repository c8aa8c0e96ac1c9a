using UnityEngine;

public class MoveObject : MonoBehaviour {
	public float accel = 0.1f;
	public float rotateSpeed = 3.0f;
	public Transform tower;
	public Transform gravityTower;
	public float distBack = 10.0f;
	GameObject goldHouse;
	public int costPerTower = 100;
	public int costPerGTower = 500;

	// Use this for initialization
	void Start () {
		goldHouse = GameObject.FindWithTag ("GoldStorage");
		Screen.showCursor = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Mouse Y is inverted so that moving the mouse up pitches the ship up.
		transform.Rotate(-1*Input.GetAxisRaw("Mouse Y")*rotateSpeed, Input.GetAxisRaw("Mouse X")*rotateSpeed, 0); 

		Vector3 unitVec = transform.TransformDirection (Vector3.forward);
		rigidbody.velocity += unitVec * accel * Input.GetAxis ("Vertical");
		// The speed is kept but its direction is forced along the facing, forward or in reverse, so
		// the ship has no sideways drift.
		unitVec *= Mathf.Sign (Vector3.Dot (rigidbody.velocity, unitVec)) * rigidbody.velocity.magnitude;
		rigidbody.velocity = unitVec;

		//firing
		if (Input.GetMouseButtonDown (0) && goldHouse.GetComponent<GoldScript>().Withdraw(costPerTower)) {
			// Drops the tower distBack units behind the ship.
			Vector3 pos = transform.position - transform.TransformDirection (Vector3.forward)*distBack;
			Object.Instantiate(tower, pos, transform.rotation);
		}
		if (Input.GetMouseButtonDown (1) && goldHouse.GetComponent<GoldScript>().Withdraw(costPerGTower)) {
			Vector3 pos = transform.position - transform.TransformDirection (Vector3.forward)*distBack;
			Object.Instantiate(gravityTower, pos, transform.rotation);
		}
		// Space brings all motion to a stop, both linear and angular.
		if (Input.GetKeyDown(KeyCode.Space)){
			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
		}
	}
}
