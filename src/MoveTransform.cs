/*
 * Moves the object every frame along moveDir, in its own local axes, at speed units per second.
 */
using UnityEngine;

public class MoveTransform : MonoBehaviour
{
	private Transform _Transform;
	public Vector3 moveDir = Vector3.forward;
	public float speed = 9.81f;
	
	void Start () 
	{
		_Transform = transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		_Transform.Translate( moveDir * speed * Time.deltaTime, Space.Self );
	}
}
