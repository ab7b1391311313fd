/*
 * In extreme difficulty, Start replaces NavMeshAgent speed, Health and Attack speed with each
 * configured value above zero, overwriting the object's own values rather than adding to them.
 */
using UnityEngine;

public class DiffericultLevel : MonoBehaviour {


	public enum Difficulty {
		Defluat,
		Extreme,
	};
	/// <summary>
	/// Static, so one setting applies to every object with this script.
	/// </summary>
	public static Difficulty differicult=Difficulty.Defluat;
	public int hpIncrease;
	public int speedIncrease;
	public float waterballoonSpeed;
	
	
	void Start() {
		if(differicult==Difficulty.Extreme) {
			if(speedIncrease>0) {
				NavMeshAgent nm = GetComponent<NavMeshAgent>();
				nm.speed= speedIncrease;
			}
			
			if(hpIncrease >0) {
				Health h = GetComponent<Health>();
				h.health = hpIncrease;
			}
			Attack a = GetComponent<Attack>();
			if(a!=null && waterballoonSpeed>0) {
				a.speed=waterballoonSpeed;
			}
		}
	}
}
