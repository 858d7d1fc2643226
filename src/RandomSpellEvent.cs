/*
 * Plays all twenty-five boss spells in a random order, one after another. Initialize builds and
 * shuffles the spell codes and starts the first; Update forwards frames to the current spell and,
 * a second after it completes, terminates it and starts the next, wrapping to the list's start
 * after the last.
 */
using UnityEngine;


public class RandomSpellEvent : Event
{
    private Event currEvent;

    private float spellTransitionTimer;
    private float spellTransitionDelay = 1f;

    private int[] spellList;
    private int spellIndex;

    public override void Initialize()
    {
        Debug.Log("Shuffle");

        /// shuffle all spells, set to title action id, call event spell
        spellList = new int[25];
        spellIndex = 0;

        /// arrange all spells in order
        for (int i = 1; i <= 5; i++)
        {
            for (int j = 1; j <= 5; j++)
            {
                // Codes are boss*10+spell: i=3, j=4 gives 34 at index 14, so the list holds 11 to
                // 55.
                spellList[(i - 1) * 5 + (j - 1)] = i * 10 + j;
            }
        }

        Shuffle(spellList);
        
        string spellListString = string.Empty;

        for (int i = 1; i <= 5; i++)
        {
            for (int j = 1; j <= 5; j++)
            {
                spellListString += "(" + (i - 1) * 5 + (j - 1) + ":" + spellList[(i - 1) * 5 + (j - 1)] + ")";
            }
        }

        Debug.Log(spellListString);
        
        int[] spellId = Var.v.em.ConvertFromSpellId(spellList[spellIndex]);
        currEvent = Var.v.em.GetEvent(spellId[0], spellId[1]);
        // Set before the new spell's first Update, where it initializes and IntializeBoss reads
        // this code to pick the boss.
        Var.v.titleCanvas.titleActionCode = spellList[spellIndex];
        Var.v.gameCanvas.SetStageInfo();
        spellIndex++;
        spellIndex = spellIndex % spellList.Length;
        isInitialized = true;
    }

    /// <summary>
    /// Randomly shuffles an array.
    /// </summary>
    /// <typeparam name="T">Type of array.</typeparam>
    /// <param name="array">Array to shuffle.</param>
    private void Shuffle <T>(T[] array)
    {
        int n = array.Length;  

        // Range(i, n) excludes n, so each slot swaps with a random slot at or after it, a
        // Fisher–Yates shuffle.
        for (int i = 0; i < n; i++) {  
            /// Randomize an index from i up to the end of the array
            int r = UnityEngine.Random.Range(i, n);
            T tmp = array[r];  
            array[r] = array[i];  
            array[i] = tmp;  
        }  
    }

    public override void Update()
    {
        if (!isInitialized)
            Initialize();
        if (currEvent.isComplete)
        {
            spellTransitionTimer += Time.deltaTime;
            // The delay counts only while the finished spell sits idle and resets after each
            // switch.
            if (spellTransitionTimer > spellTransitionDelay)
            {
                currEvent.Terminate();
                int[] spellId = Var.v.em.ConvertFromSpellId(spellList[spellIndex]);
                currEvent = Var.v.em.GetEvent(spellId[0], spellId[1]);
                Var.v.titleCanvas.titleActionCode = spellList[spellIndex];
                Var.v.gameCanvas.SetStageInfo();
                spellIndex++;
                spellIndex = spellIndex % spellList.Length;
                spellTransitionTimer = 0f;
            }
        }
        else
        {
            currEvent.Update();
        }
    }

    public override void Terminate()
    {
        Debug.Log("Shuffle Spell End");
        // Code 1 marks a shuffle run for the score screen.
        Var.v.titleCanvas.titleActionCode = 1;
        isComplete = true;
    }
}
