/*
 * Runs the plane power-up for timer seconds. Activate starts the plane and its trigger, schedules
 * Deactivate and enables this component so Update counts timerUI down into timerLabel. Deactivate
 * clears the plane, removes the plane weapon from SelectWeapon and disables the component.
 * Battle's stop-plane event ends an active plane early.
 */
using UnityEngine;

public class CallPlaneInput : MonoBehaviour {

	bool isActivated;
	public float timer;

	public SelectWeapon selectWeapon;

	float timerUI;
	public UILabel timerLabel;

	public PlaneScript planeGo;
	public Collider planeTrigger;

	public bool IsActivated {
		get { return isActivated; }
	}

	// Use this for initialization
	void Awake() {
		if(selectWeapon==null) {
			selectWeapon = GetComponent<SelectWeapon>();
		}
	}

	void OnEnable() {
		EventManager.OnGameOverEvent +=OnGameOverEvent;
		EventManager.StopPlaneEvent +=OnStopPlaneEvent;
	}

	void OnDisable() {
		EventManager.OnGameOverEvent -=OnGameOverEvent;
		EventManager.StopPlaneEvent -=OnStopPlaneEvent;
	}

	public void Activate() {
		planeTrigger.enabled = true;
		// A second Activate while active only re-enables the trigger and leaves the running timer
		// alone.
		if(isActivated==false) {
			planeGo.isActive=true;
			planeGo.gameObject.SetActive(true);
			timerUI = timer;
			timerLabel.enabled = false;
			timerLabel.text = timerUI.ToString("f0");
			isActivated = true;
			Invoke("Deactivate",timer);
			this.enabled=true;
		}
	}

	public void Deactivate() {
		timerLabel.enabled=false;
		timerLabel.text = timer.ToString("f0");
		planeGo.isActive  = false;
		selectWeapon.RemoveWeapon(Weapon.PlanePowerUp);
		isActivated = false;
		this.enabled=false;
	}

	// Update is called once per frame
	void Update () {
		timerUI -=  Time.deltaTime;
		if(timerUI<=0) {
			timerUI=0;
		}
		UpdateTimerLabel();
	}

	void UpdateTimerLabel() {
		timerLabel.text =timerUI.ToString("f0");
	}

	/// <summary>
	/// Game over stops the plane and countdown without calling Deactivate, so the weapon is not
	/// removed.
	/// </summary>
	void OnGameOverEvent() {
		CancelInvoke();
		planeGo.isActive = false;
		this.enabled =false;
	}

	void OnStopPlaneEvent() {
		planeTrigger.enabled = false;
		if(isActivated) {
			CancelInvoke();
			Deactivate();
		}
	}
}
