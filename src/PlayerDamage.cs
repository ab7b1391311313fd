/*
 * Holds how much health an enemy balloon takes from the player; Player reads it when the balloon
 * hits and uses 1 by default.
 */
using UnityEngine;


public class PlayerDamage : MonoBehaviour
{
	public int damageAmount = 1;
}
