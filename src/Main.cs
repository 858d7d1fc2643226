/*
 * Holds the two shared states, Title and Game, and runs whichever is current each frame. When the
 * current state sets isComplete, Main switches to the other state and calls its Init, so the game
 * loops title to game to title.
 */
using UnityEngine;

public class Main : MonoBehaviour
{
	public State currentState;
	// Use this for initialization
	void Start ()
	{
		// Only the Windows standalone player is forced to a 480x800 windowed resolution. Other
		// platforms keep their defaults.
		if(Application.platform == RuntimePlatform.WindowsPlayer)
		{
			Screen.SetResolution(480,800,false);
		}
		Var.v.title = new Title();
		Var.v.game = new Game();
		currentState = Var.v.title;
		currentState.Init();
	}
	
	// Update is called once per frame
	void Update ()
	{
		currentState.Update();
		if(currentState == Var.v.title && currentState.isComplete)
		{
			currentState = Var.v.game;
			currentState.Init();
			Debug.Log("Switch to Game");
		}
		else if(currentState == Var.v.game && currentState.isComplete)
		{
			currentState = Var.v.title;
			currentState.Init();
			Debug.Log("Switch to Title");
		}
	}
}
