/*
 * Runs a scripted enemy-wave stage of four timed phases that spawn waypoint enemies carrying their
 * own attack delegates. Update advances the stage clock t[0], runs the current phase, then lets
 * CheckPhaseProgress move on once that phase sets f[0]; the stage terminates when t[0] passes
 * endTime, 120 seconds, whether or not the phases are done. Phases keep their state in t[1] to
 * t[3] and f[2], which are cleared between phases. Each spawn helper hands waypoints and matching
 * delays to the enemy manager.
 */
using UnityEngine;

/// <summary>
/// Tutorial stage pattern used to test enemy and event patterns.
/// </summary>
public class Stage1Event : Event
{
    private float moveTime;
    private float endTime;

    private int phase;

    /// <summary>
    /// Initialize the first boss spell.
    /// </summary>
    public override void Initialize()
    {
        Debug.Log("Test Spell");
        moveTime = 2f;
        endTime = 120f;
        isInitialized = true;
    }

    /// <summary>
    /// Run the first boss spell.
    /// </summary>
    public override void Update()
    {
        if (!isInitialized)
        {
            Initialize();
            // Presetting t[1] past Phase0's 0.8-second interval spawns the first enemy on the
            // first frame.
            t[1] = 6f;
        }

        t[0] += Time.deltaTime;

        // After Phase3 ends, phase is 4 and matches no branch, so the stage idles until endTime.
        if (phase == 0)
            Phase0();
        else if (phase == 1)
            Phase1();
        else if (phase == 2)
            Phase2();
        else if (phase == 3)
            Phase3();

        CheckPhaseProgress();

        if (t[0] > endTime)
        {
            Terminate();
        }
    }

    /// <summary>
    /// Check end conditions of phases and moves to next loop and initializes new phase.
    /// </summary>
    private void CheckPhaseProgress()
    {
        // Phases signal their end through f[0]; every flag up to f.Length and every timer but the
        // stage clock t[0] is then cleared, so the shared arrays must only hold per-phase state.
        if (f[0])
        {
            // The reset also clears f[0], so each signal advances the phase once.
            phase++;
            Debug.Log("Phase " + phase);
            /// Fresh timers
            for (int i = 0; i < f.Length; i++)
            {
                f[i] = false;
                if (i > 0)
                    t[i] = 0f;
            }
        }
    }

    /// <summary>
    /// First wiggle pattern.
    /// </summary>
    public void Phase0()
    {
        t[1] += Time.deltaTime;

        if (t[1] > 0.8f)
        {
            t[3]++;
            t[1] = 0f;
            // Every 0.8 s t[3] counts a tick and t[2] picks x = 12, 11, 10, 8, 4, 1, -2, -5,
            // negated while f[2] is false. Case 8 sets t[2] to -2, incremented to -1, so that tick
            // and the next spawn nothing before the mirrored sweep. t[3] passes 20 on the 21st
            // tick, ending the phase.
            switch ((int) t[2])
            {
                case 0:
                    CreateDropDownEnemy(12 * (f[2] ? 1 : -1));
                    break;
                case 1:
                    CreateDropDownEnemy(11 * (f[2] ? 1 : -1));
                    break;
                case 2:
                    CreateDropDownEnemy(10 * (f[2] ? 1 : -1));
                    break;
                case 3:
                    CreateDropDownEnemy(8 * (f[2] ? 1 : -1));
                    break;
                case 4:
                    CreateDropDownEnemy(4 * (f[2] ? 1 : -1));
                    break;
                case 5:
                    CreateDropDownEnemy(1 * (f[2] ? 1 : -1));
                    break;
                case 6:
                    CreateDropDownEnemy(-2 * (f[2] ? 1 : -1));
                    break;
                case 7:
                    CreateDropDownEnemy(-5 * (f[2] ? 1 : -1));
                    break;
                case 8:
                    t[2] = -2;
                    f[2] = !f[2];
                    break;
            }
            t[2]++;
        }

        if (t[3] > 20f)
            f[0] = true;
    }

    public void Phase1()
    {
        t[1] += Time.deltaTime;

        if (t[1] > 0.8f)
        {
            t[3]++;
            t[1] = 0f;
            // Same ticks and idle steps as Phase0, but slide-across enemies enter from the side
            // f[2] picks; the flip also drops one circle enemy, at -6 after switching to true, 6
            // otherwise.
            switch ((int) t[2])
            {
                case 0:
                    CreateSlideAcrossEnemy(f[2]);
                    break;
                case 1:
                    CreateSlideAcrossEnemy(f[2]);
                    break;
                case 2:
                    CreateSlideAcrossEnemy(f[2]);
                    break;
                case 3:
                    CreateSlideAcrossEnemy(f[2]);
                    break;
                case 4:
                    CreateSlideAcrossEnemy(f[2]);
                    break;
                case 5:
                    CreateSlideAcrossEnemy(f[2]);
                    break;
                case 6:
                    CreateSlideAcrossEnemy(f[2]);
                    break;
                case 7:
                    CreateSlideAcrossEnemy(f[2]);
                    break;
                case 8:
                    t[2] = -2;
                    f[2] = !f[2];
                    CreateDropDownCircleEnemy(f[2] ? -6 : 6);
                    break;
            }
            t[2]++;
        }

        if (t[3] > 20f)
            f[0] = true;
    }

    public void Phase2()
    {
        t[1] += Time.deltaTime;

        if (t[1] > 0.2f)
        {
            t[1] = 0f;
            if (!f[2])
                t[2]++;
            else
                t[2]--;
            // x = gameWidth*(t[2]/4 - 1): t[2] 1 gives -0.75 width, 4 gives 0, 8 the full width,
            // so a spawn every 0.2 s walks the column across.
            CreateDropStopEnemy(Var.v.gameWidth * 2f / 8f * t[2] - Var.v.gameWidth, 25f, 2f);
            // The end column spawns before this check; reaching 8 or 0 sets t[1] to -3 for a
            // 3.2-second pause, reverses direction and drops a centre pyramid. t[3] counts sweeps,
            // ending the phase after the fifth.
            if (t[2] > 7f  || t[2] < 1f)
            {
                t[1] = -3f;
                f[2] = !f[2];
                CreateDropDownPyramidEnemy(0f);

                t[3]++;
            }
        }

        if (t[3] > 4f)
            f[0] = true;
    }

    /// <summary>
    /// Final wiggle pattern.
    /// </summary>
    public void Phase3()
    {
        t[1] += Time.deltaTime;

        if (t[1] > 0.2f)
        {
            t[1] = 0f;
            // t[2] counts these spawns: after 50 two pyramids appear once, guarded by f[2], and
            // after 100 the phase ends.
            CreateDropStopEnemy(Random.Range(-13f, 13f), 5f, Random.Range(0.5f, 0.9f));
            t[2]++;
        }

        if (t[2] > 50f && !f[2])
        {
            CreateDropDownPyramidEnemy(-6f);
            CreateDropDownPyramidEnemy(6f);
            f[2] = true;
        }

        if (t[2] > 100f)
            f[0] = true;
    }

    /// <summary>
    /// Dropdown enemy with amazing pattern.
    /// </summary>
    public void CreateDropDownEnemy(float x)
    {
        Vector3 [] waypoints = {
            new Vector3(x, 0, 42),
            new Vector3(x, 0, -5),
            new Vector3(x, 0, -20) };

        float[] delay = {
            1f,
            6f,
            6f
        };

        WaypointEnemy newEnemy = Var.v.enm.CreateWaypointEnemy(waypoints, delay) as WaypointEnemy;
        newEnemy.speed = 0.1f;


        // Attacks start after the first waypoint. af[0] alternates a 0.3-second firing window with
        // a 0.6-second pause, timed by at[0]; in the window at[1] fires at the player every 0.06
        // s.
        newEnemy.attackPattern = delegate {
            if(newEnemy.currentWaypoint > 0)
            {
                newEnemy.at[0] += Time.deltaTime;
                newEnemy.at[1] += Time.deltaTime;
                if (newEnemy.at[0] > 0.3f && newEnemy.af[0])
                {
                    newEnemy.at[0] = 0f;
                    newEnemy.af[0] = false;
                }
                else if (newEnemy.at[0] > 0.6f && !newEnemy.af[0])
                {
                    newEnemy.at[0] = 0f;
                    newEnemy.af[0] = true;
                }
                if (newEnemy.af[0] && newEnemy.at[1] > 0.06f)
                {
                    newEnemy.at[1] = 0;

                    Var.v.bm.FireBulletAtTarg(
                        newEnemy.transform.position,
                        Var.v.pm.ppos,
                        1f, 15f).SetType(3,6);

                }
            }
        };
    }

    /// <summary>
    /// Dropdown enemy with amazing pattern that dances a bit.
    /// </summary>
    public void CreateDropDownCircleEnemy(float x)
    {
        Vector3[] waypoints = {
            new Vector3(x, 0, 40),
            new Vector3(x, 0, 25),
            new Vector3(x, 0, -20) };

        float[] delay = {
            1f,
            6f,
            12f
        };

        WaypointEnemy newEnemy = Var.v.enm.CreateWaypointEnemy(waypoints, delay) as WaypointEnemy;

        // Same burst timing but only at waypoint 1, firing 8-bullet rings; t[0] is this event's
        // stage clock captured by the delegate.
        newEnemy.attackPattern = delegate {
            if (newEnemy.currentWaypoint == 1)
            {
                newEnemy.at[0] += Time.deltaTime;
                newEnemy.at[1] += Time.deltaTime;
                if (newEnemy.at[0] > 0.3f && newEnemy.af[0])
                {
                    newEnemy.at[0] = 0f;
                    newEnemy.af[0] = false;
                }
                else if (newEnemy.at[0] > 0.6f && !newEnemy.af[0])
                {
                    newEnemy.at[0] = 0f;
                    newEnemy.af[0] = true;
                }
                if (newEnemy.af[0] && newEnemy.at[1] > 0.06f)
                {
                    newEnemy.at[1] = 0;

                    Var.v.bm.FireBulletRing(newEnemy.transform.position,
                        8,
                        t[0],
                        1f, 15f).SetType(4, 2);
                }
            }
        };
    }

    /// <summary>
    /// Dropdown enemy that does a bullet pyramid and locks on (poorly).
    /// </summary>
    public void CreateDropDownPyramidEnemy(float x)
    {
        Vector3[] waypoints = {
            new Vector3(x, 0, 40),
            new Vector3(x, 0, 25),
            new Vector3(x, 0, -20) };

        float[] delay = {
            1f,
            30f,
            12f
        };

        WaypointEnemy newEnemy = Var.v.enm.CreateWaypointEnemy(waypoints, delay) as WaypointEnemy;

        // At waypoint 1, bursts last 0.4 s with 1 s pauses. The player position is sampled into
        // at[5] and at[4] while af[6] is clear; each burst start clears af[6] and at[2], so every
        // burst aims afresh.
        newEnemy.attackPattern = delegate {
            if (newEnemy.currentWaypoint == 1)
            {
                if (!newEnemy.af[6])
                {
                    newEnemy.af[6] = true;
                    newEnemy.at[5] = Var.v.pm.ppos.x;
                    newEnemy.at[4] = Var.v.pm.ppos.z;
                }
                newEnemy.at[0] += Time.deltaTime;
                newEnemy.at[1] += Time.deltaTime;
                if (newEnemy.at[0] > 0.4f && newEnemy.af[0])
                {
                    newEnemy.at[0] = 0f;
                    newEnemy.af[0] = false;
                }
                else if (newEnemy.at[0] > 1f && !newEnemy.af[0])
                {
                    newEnemy.at[0] = 0f;
                    newEnemy.af[0] = true;
                    newEnemy.af[6] = false;
                    newEnemy.at[2] = 0f;
                }
                if (newEnemy.af[0] && newEnemy.at[1] > 0.06f)
                {
                    newEnemy.at[1] = 0;
                    // Each shot fires at[2] bullets rotated by i*0.1 - at[2]*0.05, and at[2] grows
                    // per shot into a widening pyramid: at[2]=3 gives -0.15, -0.05 and 0.05; the
                    // first shot, at 0, fires none.
                    for (int i = 0; i < newEnemy.at[2]; i++)
                    {
                        Temp.t.vTemp.Set(newEnemy.at[5], 0, newEnemy.at[4]);
                        Var.v.bm.FireBulletAtTarg(
                            newEnemy.transform.position,
                            Temp.t.vTemp,
                            1f, 20f).SetType(4, 2).Rot(i * 0.1f - newEnemy.at[2] * 0.05f);
                    }
                    newEnemy.at[2]++;
                }
            }
        };
    }

    /// <summary>
    /// Dropdown enemy with amazing pattern.
    /// </summary>
    public void CreateSlideAcrossEnemy(bool dir)
    {
        // dir mirrors the path: true enters at x 8, steps to 6 and slides to -32 at depth 28;
        // false runs the other way.
        Vector3[] waypoints = {
            new Vector3(dir ? 8 : -8, 0, 40),
            new Vector3(dir ? 8 : -8, 0, 30),
            new Vector3(dir ? 6 : -6, 0, 28),
            new Vector3(dir ? -32 : 32, 0, 28) };

        float[] delay = {
            1f,
            1f,
            1f,
            6f
        };


        WaypointEnemy newEnemy = Var.v.enm.CreateWaypointEnemy(waypoints, delay) as WaypointEnemy;
        newEnemy.attackPattern = delegate {
            if (newEnemy.currentWaypoint > 0)
            {
                newEnemy.at[0] += Time.deltaTime;
                newEnemy.at[1] += Time.deltaTime;
                if (newEnemy.at[0] > 0.3f && newEnemy.af[0])
                {
                    newEnemy.at[0] = 0f;
                    newEnemy.af[0] = false;
                }
                else if (newEnemy.at[0] > 0.6f && !newEnemy.af[0])
                {
                    newEnemy.at[0] = 0f;
                    newEnemy.af[0] = true;
                }
                if (newEnemy.af[0] && newEnemy.at[1] > 0.06f)
                {
                    newEnemy.at[1] = 0;

                    Var.v.bm.FireBulletAtTarg(
                        newEnemy.transform.position,
                        Var.v.pm.ppos,
                        1f, 15f).SetType(3, 6);

                }
            }
        };
    }

    /// <summary>
    /// Crazy, delayed flurry of fast bullets enemy.
    /// </summary>
    public void CreateDropStopEnemy(float x, float y, float t)
    {
        Vector3[] waypoints = {
            new Vector3(x, 0, 42),
            new Vector3(x, 0, y),
            new Vector3(x, 0, 42) };

        float[] delay = {
            0.01f,
            t,
            6f
        };

        WaypointEnemy newEnemy = Var.v.enm.CreateWaypointEnemy(waypoints, delay) as WaypointEnemy;
        newEnemy.speed = 0.2f;

        // Parameter t shadows the timer array and is the pause at the lowest waypoint. One
        // 8-bullet ring fires when currentWaypoint reaches 2, af[0] preventing repeats, with x as
        // the ring's third argument.
        newEnemy.attackPattern = delegate {
            if (newEnemy.currentWaypoint == 2 && !newEnemy.af[0])
            {
                newEnemy.af[0] = true;
                Var.v.bm.FireBulletRing(newEnemy.transform.position, 8, x, 1f, 30f).SetType(6,2);
            }
        };
    }

    public override void Terminate()
    {
        Debug.Log("Test Stage End");
        isComplete = true;
    }

}
