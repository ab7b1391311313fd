/*
 * On start, plays one name picked at random from aniToChoose on the attached exSpriteAnimation.
 */
using UnityEngine;

public class PlayRandomAni : MonoBehaviour 
{
	public string[] aniToChoose;
	
	void Start () 
	{
		exSpriteAnimation ani = GetComponent<exSpriteAnimation>();
		int id = Random.Range(0, aniToChoose.Length);
		ani.Play( aniToChoose[ id ] );
		
	}
}
