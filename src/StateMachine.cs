/*
 * Runs one current state for an owner. SetOwner must come first, and SetCurrentState enters the
 * first state. OnUpdate then drives that state on each call, and ChangeState exits the old state
 * and enters the new one.
 */
using UnityEngine;

public class StateMachine<t> 
{
	
	private State<t> currentState;
	private State<t> previousState;
	
	private t owner;

	/// <summary>
	/// Counts OnUpdate calls since the last ChangeState; SetCurrentState does not reset it.
	/// </summary>
	public int time;
	
	void Start () 
	{
		
	}
	
	public void OnUpdate () 
	{
		if (currentState != null)
		{
			currentState.OnUpdate(owner);
			time++;
		}
		else
		{
            Debug.Log("CurrentState not set");
		}
	}
	
	public void SetCurrentState(State<t> s)
	{
		// Runs no exit hook and records no previous state; a null state throws when OnEnter is
		// called.
		currentState = s;



        currentState.OnEnter(owner);

	}

    public void SetPreviousState(State<t> s)
    {
        previousState = s;
    }

    /// <summary>
    /// Requires a current state. The old state's OnExit runs before the new state's OnEnter.
    /// </summary>
    public void ChangeState(State<t>s)
	{
		// Changing to the same state runs its OnExit and then its OnEnter again, so callers
		// compare CurrentState first.
		previousState = currentState;


        currentState.OnExit(owner);

        time = 0;

        currentState = s;

        currentState.OnEnter(owner);
	}

	public void SetOwner(t e)
	{
		owner = e;
	}

    public State<t> CurrentState 
    {
        get { return currentState;}
    }

    public State<t> PreviousState
    {
        get { return previousState; }
    }
}
