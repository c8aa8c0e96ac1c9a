/*
 * Serves as an orbit anchor for towers. Pull snaps a tower back to its orbit radius. SetColor,
 * which a tower sends at start, tints the tower's particles from this anchor's offset to Base3.
 */
using UnityEngine;

public class GravityScript : MonoBehaviour {
	public static float GRAVITY = 250f;
	public Vector3 WHpos;
	public float range = 100f;
	GameObject Base;
	// Use this for initialization
	void Start () {
		Base = GameObject.Find ("Base3");
		WHpos = transform.position - Base.transform.position;
	}

	public void Pull(GameObject tower) {
		float distanceFromAnchor = Vector3.Distance (transform.position, tower.transform.position);
		float maxDistance = tower.GetComponent<TowerScript> ().getOrbit ();
		if (distanceFromAnchor != maxDistance) {
			Vector3 newDir = tower.transform.position - transform.position;
			// The tower keeps its current direction from the anchor, and only the length is reset.
			newDir = newDir.normalized * maxDistance;
			tower.transform.position = transform.position + newDir;
		}
	}

	// Update is called once per frame
	void Update () {
	}

	void SetColor (GameObject tower) {
		ParticleAnimator anim = tower.GetComponent<ParticleAnimator>();
		Color[] colors = anim.colorAnimation;
		for (int i = 0; i < 5; i++) {
			Color cc = colors[i];
			cc.a = 1f;
			// Base3 sets green to full. Any other anchor gives each channel the share of one
			// offset axis, e.g. (3, -1, 0) gives r 0.75, g 0.25, b 0.
			if (this.name == "Base3") {
				cc.g = 1f;
			}
			else {
				Vector3 diff = WHpos;
				diff.x = Mathf.Abs (diff.x);
				diff.y = Mathf.Abs (diff.y);
				diff.z = Mathf.Abs (diff.z);
				float total = diff.x + diff.y + diff.z;
				cc.r = diff.x / total;
				cc.g = diff.y / total;
				cc.b = diff.z / total;
			}
			colors[i] = cc;
		}
		anim.colorAnimation = colors;
	}
}
