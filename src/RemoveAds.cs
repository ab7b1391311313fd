/*
 * Defines only an empty Awake, so the component does nothing.
 */
using UnityEngine;

public class RemoveAds : MonoBehaviour
{
	private void Awake()
	{
	}
}
