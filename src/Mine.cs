/*
 * Skins a mine for the current stage and blows it up when an enemy, toy truck or zombie touches
 * it. After the explosion animation ends the whole root object is destroyed; a remove-forts event
 * destroys it at once. Stages not listed keep the sprite the prefab already has.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class Mine : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		exSprite mineSprite = GetComponent<exSprite>();
		
		switch(Battle.currentStage)
		{
		case Stage.Backyard:
			Battle.SetSprite(mineSprite, "Mine_Backyard");
			break;
		case Stage.Cafertia:
			Battle.SetSprite(mineSprite, "Mine_Cafeteria");
			break;
		case Stage.desert:
			Battle.SetSprite(mineSprite, "Mine_Desert");
			break;
		case Stage.garvyard:
			Battle.SetSprite(mineSprite, "Mine_Graveyard");
			break;
		case Stage.snow:
			Battle.SetSprite(mineSprite, "Mine_Snow");
			break;
		case Stage.street:
			Battle.SetSprite(mineSprite, "Mine_Street");
			break;
		}
	}

	void OnEnable()
	{
		EventManager.RemoveFortsEvent += OnRemoveFortsEvent;
	}
	
	void OnDisable()
	{
		EventManager.RemoveFortsEvent -= OnRemoveFortsEvent;
	}
	
	
	void OnTriggerEnter(Collider other)
	{
		// Triggers still arrive on disabled components, so this check stops a disabled mine from
		// going off.
		if(!enabled)
		{
			return;
		}
		
		switch(other.tag)
		{
		case "Enemy":
			StartCoroutine("SprungMine");
			break;
		case "ToyTruck":
			StartCoroutine("SprungMine");
			break;
		case "Zombie":
			StartCoroutine("SprungMine");
			break;
		}
	}
	
	/// <summary>
	/// Waits a frame at a time until the explosion animation stops, then removes the root so any
	/// parent holding the mine goes too.
	/// </summary>
	IEnumerator SprungMine()
	{
		exSpriteAnimation anim = GetComponent<exSpriteAnimation>();
		anim.Play("WaterBalloon_Expl");
		while(anim.IsPlaying("WaterBalloon_Expl"))
		{
			yield return null;
		}
		
		Destroy(transform.root.gameObject);
	}
	
	void OnRemoveFortsEvent()
	{
		Destroy(transform.root.gameObject);
	}
}
