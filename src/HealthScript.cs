using UnityEngine;

public class HealthScript : MonoBehaviour {
	public int healthLeft = 5;

	// Use this for initialization
	void Start () {
		guiText.material.color = Color.gray;
	}

	void OnHit(){
		// Health is not clamped, so it can go below zero.
		healthLeft--;
	}

	void NewWave() {
		// Each wave restores one health point.
		healthLeft++;
	}

	// Update is called once per frame
	void Update () {
		guiText.text = healthLeft + " Health Left";
	}
}
