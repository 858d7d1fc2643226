/*
 * Shows the score and a pool of floating "+n" and "-n" labels. Awake creates scoreChangeLabelCount
 * hidden copies of the prefab under this transform. ChangeScore shows a free label at the start of
 * its path, and Update moves each visible one upward while fading it. SetStageInfo builds the info
 * line from the title screen's action code and the stored records.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUI : MonoBehaviour 
{
    public Text scoreLabel;
    public Text infoLabel;
    private Text[] scoreChangeLabels;
    private Color[] scoreChangeLabelColors;
    public int scoreChangeLabelCount;

    public Text ScoreChangeLabelPrefab;

    void Awake()
    {
        scoreChangeLabels = new Text[scoreChangeLabelCount];
        scoreChangeLabelColors = new Color[scoreChangeLabelCount];
        for (int i = 0; i < scoreChangeLabelCount; i++)
        {
            scoreChangeLabels[i] = Instantiate(ScoreChangeLabelPrefab);
            scoreChangeLabels[i].gameObject.SetActive(false);
            scoreChangeLabels[i].transform.parent = transform;
            scoreChangeLabels[i].rectTransform.localScale = new Vector3(1, 1, 1);
            scoreChangeLabels[i].rectTransform.anchoredPosition = new Vector2(-10, 75);
            scoreChangeLabelColors[i] = new Color(1, 1, 1, 1);
            scoreChangeLabels[i].color = scoreChangeLabelColors[i];
        }
        ChangeScore(5);
    }

	void Update () 
    {
        scoreLabel.text = "" + Var.v.st.score;

        for (int i = 0; i < scoreChangeLabelCount; i++)
        {
            if (scoreChangeLabels[i].IsActive())
            {
                // Labels rise 48 units per second and lose 1 alpha per second, so a fresh label
                // hides after about 0.9 s and 43 units.
                scoreChangeLabels[i].rectTransform.Translate(0, Time.deltaTime * 48, 0);
                scoreChangeLabelColors[i].a = Mathf.Clamp(scoreChangeLabelColors[i].a - Time.deltaTime, 0, 1);
                scoreChangeLabels[i].color = scoreChangeLabelColors[i];
                if (scoreChangeLabels[i].color.a < 0.1f)
                {
                    scoreChangeLabels[i].gameObject.SetActive(false);
                }
            }
        }
	}

    public void ChangeScore(int value)
    {
        int index = 0;
        // Takes the last inactive label; if every label is active, index stays 0 and the first
        // label is reused partway through its fade.
        for (int i = 0; i < scoreChangeLabelCount; i++)
        {
            if (!scoreChangeLabels[i].IsActive())
            {
                index = i;
            }
        }
        scoreChangeLabels[index].rectTransform.anchoredPosition = new Vector2(-10, 40);
        scoreChangeLabels[index].gameObject.SetActive(true);
        // Single-digit non-negative values get the 12-point font, so +7 uses 12 while +62 and -3
        // use 16.
        if (value < 10 && value >= 0)
            scoreChangeLabels[index].fontSize = 12;
        else
            scoreChangeLabels[index].fontSize = 16;
        if (value >= 0)
        {
            scoreChangeLabels[index].text = "+" + value;
            scoreChangeLabelColors[index] = new Color(1, 1, 1, 1);
        }
        else
        {
            // Negating through long keeps int.MinValue from overflowing.
            scoreChangeLabels[index].text = "-" + (-(long)value);
            scoreChangeLabelColors[index] = new Color(1, 0, 0, 1);
        }
        scoreChangeLabels[index].color = scoreChangeLabelColors[index];
    }

    public void SetInfo(string info)
    {
        infoLabel.text = info;
    }

    public void SetStageInfo()
    {
        // The ones digit is the stage and the rest is the sequence, so a code of 23 gives the text
        // "B2S3 : HI ..." with wins labelled W and attempts labelled L.
        int stage = Var.v.titleCanvas.titleActionCode % 10;
        int sequence = (Var.v.titleCanvas.titleActionCode - stage) / 10;
        
        Var.v.gameCanvas.SetInfo(
        "B" + sequence + 
        "S" + stage + " : " + 
        "HI " + Var.v.prefs.GetScore(Var.v.titleCanvas.titleActionCode) + " : " + 
        Var.v.prefs.GetSuccesses(Var.v.titleCanvas.titleActionCode) + "W / " + 
        Var.v.prefs.GetAttempts(Var.v.titleCanvas.titleActionCode) + "L");
    }
}
