/*
 * A test pattern that switches every 3 seconds between bullet rings and aimed shots from a point
 * drifting toward random targets, ending after 30 seconds.
 */
using UnityEngine;

public class TestEvent : Event
{
    private float moveTime = 0;
    private float endTime = 0;

    /// <summary>
    /// Info for the test wait event.
    /// </summary>
    private Vector3 v0, v1, v2, v3;

    public override void Initialize ()
    {
        Debug.Log("Test Spell");
        moveTime = 2f;
        endTime = 30f;

        // Int Range excludes its maximum, so targets fall in x -5..4 and z 5..24; v2 and v3 start
        // on the targets and then trail them.
        v0 = new Vector3(Random.Range(-5, 5), 0, Random.Range(5, 25));
        v1 = new Vector3(Random.Range(-5, 5), 0, Random.Range(5, 25));
        v2 = new Vector3();
        v3 = new Vector3();

        v2.Set(v0.x, v0.y, v0.z);
        v3.Set(v1.x, v1.y, v1.z);
        isInitialized = true;
    }

    public override void Update ()
    {
        if(!isInitialized)
        {
            Initialize();
        }
        t[0] += Time.deltaTime;
        t[1] += Time.deltaTime;
        t[2] += Time.deltaTime;
        t[3] += Time.deltaTime;

        /// PATH WAITING TEST STUFF
        if(t[3] > 3f && !f[1])
        {
            f[1] = true;
            t[3] = 0;
        }
        else if(t[3] > 3f && f[1])
        {
            f[1] = false;
            t[3] = 0;
        }

        if(f[1])
        {
            // t[0] is reset here for retargeting, so t[1] is the timer that measures the whole
            // event.
            if (t[0] > moveTime)
            {
                /// PATH WAITING TEST STUFF
                t[0] = 0;
                v0.Set(Random.Range(-5, 5), 0, Random.Range(5, 25));
                v1.Set(Random.Range(-5, 5), 0, Random.Range(5, 25));
            }

            // Each frame covers 1% of the remaining distance, and only in ring mode, so v3 stays
            // put while aimed shots fire.
            v2 = Vector3.Lerp(v2, v0, 0.01f);
            v3 = Vector3.Lerp(v3, v1, 0.01f);

            if (t[2] > 0.15f)
            {
                t[2] = 0;

                b.FireBulletRing(v3, 8, Mathf.Sin(t[1] / 2f) * 2, 0.3f, 4f).SetType(1,3);

                b.FireBulletRing(v3, 8, Mathf.Sin(t[1] / 2f) * 3, 0.3f, 5f).SetType(1,4);
            }
        }
        else
        {
            if (t[2] > 0.1f)
            {
                t[2] = 0;

                b.FireBulletAtTarg(
                    v3,
                    p.ppos,
                    0.3f,
                    7f).SetType(4, 3);
            }
        }

        if (t[1] > endTime)
        {
            Terminate();
        }
}

    public override void Terminate()
    {
        Debug.Log("Test Spell End");
        b.ClearAll(v3);
        isComplete = true;
    }

}
