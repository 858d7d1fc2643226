using UnityEngine;

/// <summary>
/// Full-screen fade: an overlay that covers the screen (Faded) or is clear (Unfaded).
/// </summary>
public class TransitionManager : MonoBehaviour
{
	// Faded comes first, so it is the default: the game starts covered.
	public enum TransitionState
	{
		Faded,
		FadingIn,
		Unfaded,
		FadingOut
	}

	public TransitionState state;
	public CanvasGroup overlay;
	// Seconds a fade takes.
	public float fadeTime = 0.5f;

	/// <summary>
	/// Clears the overlay; ends Unfaded.
	/// </summary>
	public void TransitionIn()
	{
		if (state != TransitionState.Unfaded)
			state = TransitionState.FadingIn;
	}

	/// <summary>
	/// Covers the screen; ends Faded.
	/// </summary>
	public void TransitionOut()
	{
		if (state != TransitionState.Faded)
			state = TransitionState.FadingOut;
	}

	void Update()
	{
		if (state == TransitionState.FadingIn)
		{
			overlay.alpha = Mathf.Clamp(overlay.alpha - Time.deltaTime / fadeTime, 0f, 1f);
			if (overlay.alpha <= 0f)
				state = TransitionState.Unfaded;
		}
		else if (state == TransitionState.FadingOut)
		{
			overlay.alpha = Mathf.Clamp(overlay.alpha + Time.deltaTime / fadeTime, 0f, 1f);
			if (overlay.alpha >= 1f)
				state = TransitionState.Faded;
		}
	}
}
