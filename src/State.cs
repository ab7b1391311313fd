/// <summary>
/// A base state whose enter, update and exit hooks are empty, so each state overrides only the ones
/// it needs.
/// </summary>
public class State<t>
{
	public virtual void OnEnter(t e)
	{
		
	}

	public virtual void OnUpdate(t e)
	{
		
	}

	public virtual void OnExit(t e)
	{
		
	}

}
