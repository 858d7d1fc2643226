/*
 * Controls a score panel's fade and records which button was pressed. Update fades the CanvasGroup
 * alpha toward 1 or 0 depending on visible. The click handlers only set scoreExitCode. Initialize
 * resets the code to NONE and hides the panel instantly.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreUI : MonoBehaviour
{
	public enum scoreExitCodes
	{
		NONE,
		RESTART,
		RETURN,
		NEXT
	}

	public scoreExitCodes scoreExitCode;

	public Text scoreInfoText;
	public Text scoreText;
	public Text hiscoreText;
	public Button nextButton;
	public Text nextButtonText;

	public CanvasGroup cg;
	public bool visible;

	public float alpha
	{
		get{ return cg.alpha; }
		set{ cg.alpha = value; }
	}

	public void Initialize()
	{
		scoreExitCode = scoreExitCodes.NONE;
		visible = false;
		alpha = 0f;
	}

	void Update ()
	{
		if(visible)
		{
			// Adding deltaTime each frame and clamping makes a full fade in or out take one
			// second.
			alpha = Mathf.Clamp(alpha + Time.deltaTime,0f,1f);
		}
		else
		{
			alpha = Mathf.Clamp(alpha - Time.deltaTime,0f,1f);
		}
	}

	public void NextClick()
	{
		scoreExitCode = scoreExitCodes.NEXT;
	}

	public void RestartClick()
	{
		scoreExitCode = scoreExitCodes.RESTART;
	}

	public void ReturnClick()
	{
		scoreExitCode = scoreExitCodes.RETURN;
	}
}
