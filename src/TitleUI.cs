using UnityEngine;

/// <summary>
/// The title canvas: its stage buttons set the code to play.
/// </summary>
public class TitleUI : MonoBehaviour
{
	// boss*10+spell (11..55), 1 for Shuffle, 0 while nothing is chosen.
	public int titleActionCode;

	public Color StageSelectTextActiveColor;
	public Color StageSelectTextDisabledColor;

	public void StageSelectClick(int code)
	{
		titleActionCode = code;
	}
}
