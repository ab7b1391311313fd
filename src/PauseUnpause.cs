/*
 * Pauses the game for as long as this object is enabled, also turning off the character controller
 * and joystick so input cannot move the player, and restores all three when disabled.
 */
using UnityEngine;


public class PauseUnpause : MonoBehaviour
{
	public CharacterController controller;
	public Joystick  joyStick;

	// Use this for initialization
	void OnEnable ()
	{
		Time.timeScale = 0;
		if(controller != null)
		{
			controller.enabled = false;
		}
		if(joyStick != null)
		{
			joyStick.enabled = false;
		}
	}
	
	void OnDisable()
	{
		Time.timeScale = 1;
		if(controller != null)
		{
			controller.enabled = true;
		}
		if(joyStick != null)
		{
			joyStick.enabled = true;
		}
	}
}
