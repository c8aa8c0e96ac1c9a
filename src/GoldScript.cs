using UnityEngine;

public class GoldScript : MonoBehaviour {
	public int startingGold = 1000000;
	public int goldPerEnemy = 1000;
	int currentGold;

	// Use this for initialization
	void Start () {
		guiText.material.color = Color.gray;
		currentGold = startingGold;
	}
	
	// Update is called once per frame
	void Update () {
		guiText.text = currentGold + " Gold Left";
	}

	/// <summary>
	/// Refuses any amount greater than the balance, so gold never goes negative through this
	/// method.
	/// </summary>
	public bool Withdraw(int amtGold) {
		if (amtGold <= currentGold) {
			currentGold -= amtGold;
			return true;
		}
		return false;
	}

	/// <summary>
	/// A kill adds the fixed goldPerEnemy.
	/// </summary>
	public void Deposit() {
		currentGold += goldPerEnemy;
	}

	/// <summary>
	/// Adds the given amount, such as a new wave's gold.
	/// </summary>
	public void Deposit(int amtGold) {
		currentGold += amtGold;
	}
}
