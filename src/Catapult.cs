using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sits on the catapult fort's root with its range trigger (Fort's catapultTrigger) and an Attack
/// that throws catapult balloons. While enabled it throws at the first enemy in range every
/// fireRate seconds.
/// </summary>
public class Catapult : MonoBehaviour {
	public Attack attack;
	public float fireRate = 2;
	private float nextFireTime;
	private List<Transform> targets = new List<Transform>();

	void Awake() {
		if(attack==null) {
			attack = GetComponent<Attack>();
		}
	}

	void OnTriggerEnter(Collider other) {
		if(other.tag=="Enemy" || other.tag=="Zombie") {
			targets.Add(other.transform);
		}
	}

	void OnTriggerExit(Collider other) {
		targets.Remove(other.transform);
	}

	void Update() {
		// Destroyed enemies send no exit, and dying ones turn their collider off.
		targets.RemoveAll(t => t==null || !t.collider.enabled);
		if(targets.Count>0 && Time.time>=nextFireTime) {
			Vector3 dir = targets[0].position - transform.TransformPoint(attack.spawnPoint);
			dir.Normalize();
			attack.dir = dir;
			attack.ThrowWaterBalloons();
			nextFireTime = Time.time + fireRate;
		}
	}
}
