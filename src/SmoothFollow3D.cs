/*
 * Eases this object each frame toward a point height above and distance behind the target, by a
 * deltaTime × damping fraction, while facing the target.
 */
using UnityEngine;

public class SmoothFollow3D : MonoBehaviour {
	public Transform target;
	public float distance = 3.0f;
	public float height = 3.0f;
	public float damping = 5.0f;
	public bool smoothRotation = true;
	public float rotationDamping = 10.0f;

	void Update () {
		// TransformPoint applies the target's rotation, so the offset turns with it.
		Vector3 wantedPosition = target.TransformPoint(0, height, -distance);
		transform.position = Vector3.Lerp(transform.position, wantedPosition, Time.deltaTime * damping);

		if (smoothRotation && !smoothRotation)
		{
			Quaternion rotation = Quaternion.LookRotation(target.position - transform.position, target.up);
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotationDamping);
		}
		else transform.LookAt(target, target.up);
	}
}
