/*
 * Holds score, power and flags for one attempt, which Reset zeroes.
 */
using UnityEngine;

/***
    Keep track of game state variables
    Clean game state after each attempt
 */
public class GameState : MonoBehaviour 
{
    public float power;
    public int score;
   
    public bool playerDeathFlag;
    public bool scoreFlag;
    public bool scoreDelayFlag;

    public GameState()
    {
    }

    public void Reset()
    {
        power = 0;
        score = 0;
        playerDeathFlag = false;
        scoreFlag = false;
        scoreDelayFlag = false;
    }

    public void AddEndStageScore(float time = 0)
    {
        // Time is rounded and capped at 100, so 37.6 earns 100 - 38 = 62 points, and any time over
        // 100 earns 0.
        int rounded = 100 - Mathf.Min(Mathf.RoundToInt(time), 100);
        score += rounded;
        Var.v.gameCanvas.ChangeScore(rounded);
    }
}
