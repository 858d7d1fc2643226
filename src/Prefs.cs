using UnityEngine;

/// <summary>
/// Results kept per code in PlayerPrefs, and the debug switch set in the scene.
/// </summary>
public class Prefs : MonoBehaviour
{
	// Bosses die in one hit and the player is never hit.
	public bool debug;

	public int GetScore(int code)
	{
		return PlayerPrefs.GetInt("score" + code, 0);
	}

	public int GetSuccesses(int code)
	{
		return PlayerPrefs.GetInt("successes" + code, 0);
	}

	public int GetAttempts(int code)
	{
		return PlayerPrefs.GetInt("attempts" + code, 0);
	}

	/// <summary>
	/// Records one attempt, one success if success, and keeps the higher score; saved at once.
	/// </summary>
	public void SetScore(int code, bool success, int score)
	{
		PlayerPrefs.SetInt("attempts" + code, GetAttempts(code) + 1);
		if (success)
			PlayerPrefs.SetInt("successes" + code, GetSuccesses(code) + 1);
		if (score > GetScore(code))
			PlayerPrefs.SetInt("score" + code, score);
		PlayerPrefs.Save();
	}
}
