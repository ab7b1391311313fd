/*
 * Scrolls fog pieces by moving transformToUse along dir each frame. When a Fog-tagged piece leaves
 * this trigger, it is pushed forward in local z so the pieces loop.
 */
using UnityEngine;

public class Fog : MonoBehaviour {
	public Vector3 dir;
    public float speed = 5;
    public float offset = 11;
    public Transform transformToUse;
	
	float scrollOffset;
	
	void Awake()
	{
		MeshRenderer[] children = GetComponentsInChildren<MeshRenderer>();
		if (children.Length > 0)
        {
			Bounds totalBounds = children[0].bounds;
			for (int i = 1; i < children.Length; i++)
            {
				totalBounds.Encapsulate(children[i].bounds);
			}
			scrollOffset = totalBounds.size.z;
		}
	}
	
	void Update()
	{
		if (transformToUse != null)
        {
						transformToUse.Translate(dir * speed * Time.deltaTime);
				}
	}
	
	void OnTriggerExit(Collider other)
    {
		if (other.tag == "Fog")
        {
			Vector3 tempVector3 = other.transform.localPosition;
			// The jump is the total depth of the child bounds minus offset: a depth of 30 with an
			// offset of 11 moves a piece 19 units.
			tempVector3.z += (scrollOffset - offset);
			other.transform.localPosition = tempVector3;
		}
	}
}
