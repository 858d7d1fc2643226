/// <summary>
/// A screen of the game. Main runs Update until isComplete, and calls Init on every switch.
/// </summary>
public abstract class State
{
	public bool isComplete;

	public abstract void Init();
	public abstract void Update();
}
