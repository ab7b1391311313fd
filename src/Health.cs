using UnityEngine;

/// <summary>
/// Hit points of the player, an enemy or a fort. Disabling it (god mode) makes the player's hits
/// pass; Player checks enabled before calling AddDamage.
/// </summary>
public class Health : MonoBehaviour {
	public int health = 3;
	public int maxHealth = 3;

	public void AddDamage(int amount) {
		health -= amount;
	}

	public void AddHealth(int amount) {
		health += amount;
	}
}
