using UnityEngine;

public class ExplosionScript : MonoBehaviour {
	public float boomLength = 3f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Removes the effect after boomLength seconds.
		boomLength -= Time.deltaTime;
		if (boomLength < 0) {
			Object.Destroy (gameObject);
		}
	}
}
