/*
 * Records the finished run's score and drives the score screen through two fades. Initialize saves
 * the score and fills the labels and next button; Update waits for the screen to fade, clears the
 * field, fades back in and shows the score canvas, with f[0] and f[1] making each of those steps
 * run once. Once the player picks an exit and three seconds have passed, it fades out again and,
 * when faded, terminates and then advances, restarts or leaves according to the exit code.
 */
using UnityEngine;

public class ScoreEvent : Event
{
    private float scoreEventDelay = 3f;
    private bool fadeOut;

    public override void Initialize()
    {
        Debug.Log("Score Event");
        fadeOut = false;
        Var.v.scoreCanvas.scoreExitCode = ScoreUI.scoreExitCodes.NONE;
        // Success is recorded when no player death was flagged; the hi-score and success count
        // below are read after this call.
        Var.v.prefs.SetScore(
            Var.v.titleCanvas.titleActionCode,
            !Var.v.st.playerDeathFlag,
            Var.v.st.score);

        /// Labeled Shuffle
        if (Var.v.titleCanvas.titleActionCode == 1)
        {
            Var.v.scoreCanvas.scoreInfoText.text = "Shuffle";
            Var.v.scoreCanvas.nextButton.gameObject.SetActive(false);
        }
        ///Label title spell
        else 
        {
            // Splits a spell code like 34 into boss 3 and spell 4 for the "B3S4" label.
            int spellNumber = Var.v.titleCanvas.titleActionCode % 10;
            int bossNumber = (Var.v.titleCanvas.titleActionCode - spellNumber) / 10;  
            Var.v.scoreCanvas.scoreInfoText.text = string.Format("B{0}S{1}", bossNumber, spellNumber); 

            ///no next button for last spell
            if (Var.v.titleCanvas.titleActionCode == 55)
            {
                // Code 55, boss 5 spell 5, is the last spell, so there is nothing to advance to.
                Var.v.scoreCanvas.nextButton.gameObject.SetActive(false);
            }
            else
            {
                Var.v.scoreCanvas.nextButton.gameObject.SetActive(true);
                
                // The next button works only once this spell has at least one recorded success.
                if (Var.v.prefs.GetSuccesses(Var.v.titleCanvas.titleActionCode) > 0)
                {
                    Var.v.scoreCanvas.nextButton.interactable = true;
                    Var.v.scoreCanvas.nextButtonText.color = Var.v.titleCanvas.StageSelectTextActiveColor;
                }
                else
                {
                    Var.v.scoreCanvas.nextButton.interactable = false;
                    Var.v.scoreCanvas.nextButtonText.color = Var.v.titleCanvas.StageSelectTextDisabledColor;
                }
            }
        }

        Var.v.scoreCanvas.scoreText.text = "" + Var.v.st.score;
        Var.v.scoreCanvas.hiscoreText.text = "" + Var.v.prefs.GetScore(Var.v.titleCanvas.titleActionCode);       
        t[9] = 0f;
        isInitialized = true;
    }
    public override void Update()
    {
        if (!isInitialized)
            Initialize();
        
        t[0] += Time.deltaTime;

        /// fade out after a short delay
        if (Var.v.tm.state == TransitionManager.TransitionState.Faded && !f[0])
        {
            t[9] += Time.deltaTime;
            // The field is cleared half a second after the screen is fully faded, so the removal
            // stays hidden.
            if (t[9] > 0.5f)
            {    
                f[0] = true;
                Var.v.enm.ClearAll();
                Var.v.bm.ClearAll();
                Var.v.pm.gameObject.SetActive(false);
                Var.v.hitBox.gameObject.SetActive(false); 
                Var.v.tm.TransitionIn();

                Var.v.om.gameObject.SetActive(false);   
                Var.v.bn.gameObject.SetActive(false);
            }
        }

        /// wait until fully faded to stuff
        if (Var.v.tm.state == TransitionManager.TransitionState.Unfaded && !f[1])
        {
            f[1] = true;
            // The score canvas is set up only after the fade-in completes.
            Var.v.scoreCanvas.gameObject.SetActive(true);
            Var.v.scoreCanvas.Initialize();
            Var.v.scoreCanvas.visible = true;
            Var.v.ad.adBanner.Show();
        }
        
        // Exit choices are ignored for the event's first three seconds.
        if (ScoreUI.scoreExitCodes.NONE != Var.v.scoreCanvas.scoreExitCode && t[0] > scoreEventDelay)
        {
            fadeOut = true;
            Var.v.tm.TransitionOut();
        }

        if (fadeOut && Var.v.tm.state == TransitionManager.TransitionState.Faded)
        {
           Debug.Log("Terminate score");
           Terminate();
           
            Var.v.ad.adBanner.Hide();


            Var.v.om.gameObject.SetActive(true);
            switch (Var.v.scoreCanvas.scoreExitCode)
            {
                case ScoreUI.scoreExitCodes.NEXT:
                    int[] spellId = Var.v.em.ConvertFromSpellId(Var.v.titleCanvas.titleActionCode);
                    // Advances one spell, rolling to the next boss after spell 5: boss 2 spell 5
                    // becomes boss 3 spell 1, while boss 2 spell 3 becomes boss 2 spell 4.
                    if (spellId[1] >= 5)
                    {
                        spellId[0]++;
                        spellId[1] = 1;
                    }
                    else
                    {
                        spellId[1]++;
                    }
                    Var.v.titleCanvas.titleActionCode = Var.v.em.ConvertToSpellId(spellId[0], spellId[1]);
                    Var.v.game.Init();
                    break;
                case ScoreUI.scoreExitCodes.RESTART:
                    Terminate();
                    Var.v.game.Init();
                    break;
                case ScoreUI.scoreExitCodes.RETURN:
                    Terminate();
                    break;
                default:
                    Terminate();
                    break;
            }
        }
    }
    public override void Terminate()
    {
        Debug.Log("Score End");
        Var.v.scoreCanvas.gameObject.SetActive(false);
        isComplete = true;
    }

}
