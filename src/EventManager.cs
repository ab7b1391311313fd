/*
 * Static hub of parameterless game events: any script can subscribe to an event here, and any
 * script can raise it through the matching handler method, without either one holding a reference
 * to the other. Each handler checks for subscribers first, because invoking an event with none
 * attached would throw a NullReferenceException. The events are static, so subscribers must
 * unsubscribe when destroyed, as FootTrap and Fort do, or the event keeps them referenced.
 */
using UnityEngine;

public class EventManager: MonoBehaviour{

	//delegate definition
	public delegate void OnGameOver();
	public delegate void RemovePowerUps();
	public delegate void RemoveOldLady();
	public delegate void RemoveForts();
	public delegate void StopPlane();	
	public delegate void RemoveEnemy();

	//event declaration
	public static event OnGameOver OnGameOverEvent;
	public static event RemovePowerUps RemovePowerUpsEvent;
	public static event RemoveOldLady RemoveOldLadyEvent;
	public static event RemoveForts RemoveFortsEvent;
	public static event StopPlane StopPlaneEvent;
	public static event RemoveEnemy RemoveEnemyEvent;

	
	public static void OnGameOverEventHandler(){
		if (OnGameOverEvent != null) {
			OnGameOverEvent();	
		}
	}

	public static void RemovePowerUpsEventHandler(){
		if (RemovePowerUpsEvent != null) {
			RemovePowerUpsEvent ();	
		}
	}

	public static void RemoveOldLadyEventHandler(){
		if (RemoveOldLadyEvent != null) {
			RemoveOldLadyEvent ();	
		}
	}

	public static void RemoveFortsEventHandler(){
		if (RemoveFortsEvent != null) {
			RemoveFortsEvent ();	
		}
	}

	public static void StopPlaneEventHandler(){
		if(StopPlaneEvent != null){
			StopPlaneEvent();
		}
	}

	public static void RemoveEnemyEventHandler(){
		if(RemoveEnemyEvent != null){
			RemoveEnemyEvent();
		}
	}
}
