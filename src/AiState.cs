/*
 * Base state with empty enter, update and exit hooks for subclasses to override.
 */
using UnityEngine;

public class AiState : MonoBehaviour {
	public virtual void OnEnter(Ai ai){}
	public virtual void OnUpdate(Ai ai){}
	public virtual void OnExit(Ai ai){}
}
