/*
 * Shows the wave number as GUI text and advances it on each IncreaseWaves message.
 */
using UnityEngine;

public class WaveNumberScript : MonoBehaviour {
	int wavenum = 1;

	// Use this for initialization
	void Start () {
		guiText.material.color = Color.gray;
	}

	void Update () {
		guiText.text = "Wave " + wavenum;
	}

	void IncreaseWaves(){
		wavenum++;
	}
}
