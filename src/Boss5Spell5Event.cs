/*
 * Runs a boss spell in which two adjacent points just outside the play field take turns firing
 * bullet streams, while the boss fires lasers and, later, bullet rings. Initialize creates the
 * boss and three unhittable familiar markers; Update calls it on first use, then drives every
 * pattern from the shared timers, where t[0] is the spell clock and t[1] to t[5] count only after
 * its first second. Terminate removes the markers once the boss's life reaches zero.
 */
using UnityEngine;

public class Boss5Spell5Event : Event
{
    int source1;
    int source2;
    Vector3 [] sources;

    FamiliarEnemy marker1;
    FamiliarEnemy marker2;
    FamiliarEnemy marker3;

    public override void Initialize()
    {
        IntializeBoss().MoveTo(0, 0, Var.v.gameHeight * 1 / 2, 1);

        // Indices 0 to 3 lie just past the four field edges and are where streams start; 4 to 7
        // are interior points, and the marker for edge k parks at index k+4.
        sources = new Vector3[8];

        sources[0] = new Vector3(-Var.v.gameWidth / 2, 0, Var.v.gameHeight + 4);
        sources[1] = new Vector3(-Var.v.gameWidth - 4, 0, Var.v.gameHeight * 1 / 4);
        sources[2] = new Vector3(Var.v.gameWidth / 2, 0, -4);
        sources[3] = new Vector3(Var.v.gameWidth + 4, 0, Var.v.gameHeight * 3 / 4);
        sources[4] = new Vector3(-Var.v.gameWidth / 2, 0, Var.v.gameHeight * 3 / 4);
        sources[5] = new Vector3(-Var.v.gameWidth / 2, 0, Var.v.gameHeight * 1 / 4);
        sources[6] = new Vector3(Var.v.gameWidth / 2, 0, Var.v.gameHeight * 1 / 4);
        sources[7] = new Vector3(Var.v.gameWidth / 2, 0, Var.v.gameHeight * 3 / 4);

        // Random.Range with int arguments excludes its maximum, so source1 is 0 to 3; source2 is
        // the next edge round, e.g. 3 gives 0.
        source1 = Random.Range(0, 4);
        source2 = (source1 + 1) % 4;

        marker1 = Var.v.enm.CreateFamiliarEnemy();
        marker2 = Var.v.enm.CreateFamiliarEnemy();
        marker3 = Var.v.enm.CreateFamiliarEnemy();
        marker1.isUnhittable = true;
        marker2.isUnhittable = true;
        marker3.isUnhittable = true;
        // The markers cover edges source1, source1+1 and source1+2 modulo 4, leaving out the one
        // edge the lasers aim at.
        marker1.MoveTo(sources[source1 + 4], 1);
        marker2.MoveTo(sources[source2 + 4], 1);
        marker3.MoveTo(sources[((source2 + 1) % 4) + 4], 1);

        isInitialized = true;
    }

    public override void Update()
    {
        if(!isInitialized)
            Initialize();

        t[0] += Time.deltaTime;
        if (t[0] > 1)
        {
            t[1] += Time.deltaTime;
            t[2] += Time.deltaTime;
            t[3] += Time.deltaTime;
            t[4] += Time.deltaTime;
            t[5] += Time.deltaTime;
        }

        // t[1] has been counting since t[0] passed 1, so the first volley fires as soon as t[0]
        // exceeds 8, then every 4 seconds. The index wraps source1-1 into 0..3 (0 gives 3), the
        // edge with no marker; the lasers fan at ±0.4 and ±0.8.
        if (t[1] > 4 && t[0] > 8)
        {
            b.FireLaserAtTar(epos, sources[source1 - 1 < 0 ? source1 + 3 : source1 - 1], 1f, 1f, 1.5f).Rot(0.4f);
            b.FireLaserAtTar(epos, sources[source1 - 1 < 0 ? source1 + 3 : source1 - 1], 1f, 1f, 1.5f).Rot(0.8f);
            b.FireLaserAtTar(epos, sources[source1 - 1 < 0 ? source1 + 3 : source1 - 1], 1f, 1f, 1.5f).Rot(-0.4f);
            b.FireLaserAtTar(epos, sources[source1 - 1 < 0 ? source1 + 3 : source1 - 1], 1f, 1f, 1.5f).Rot(-0.8f);

            t[1] = 0;
        }

        // Rings start after 15 seconds and repeat every 2, with t[0] as each ring's third argument
        // so it drifts with the spell clock.
        if(t[4] > 2 && t[0] > 15)
        {
            t[4] = 0;
            b.FireBulletRing(epos, 8, t[0], 1, 10f).SetType(3, 5);
            b.FireBulletRing(epos, 8, t[0], 1, 11f).SetType(3, 6);
            b.FireBulletRing(epos, 8, t[0], 1, 12f).SetType(3, 7);
            b.FireBulletRing(epos, 8, t[0], 1, 13f).SetType(3, 8);
        }

        // t[2] runs a 4-second cycle: streams fire in its second half, then the edges are rerolled
        // and the markers move. The loop redraws until source1 changes.
        if (t[2] > 4)
        {
            t[2] = 0;
            int last = source1;
            while(source1 == last)
            {
                source1 = Random.Range(0, 4);
            }
            source2 = (source1 + 1) % 4;

            marker1.MoveTo(sources[source1 + 4], 1);
            marker2.MoveTo(sources[source2 + 4], 1);
            marker3.MoveTo(sources[((source2 + 1) % 4) + 4], 1);
        }
        else if (t[2] > 2 && t[3] > 0.1f)
        {
            t[3] = 0;

            // Every 0.1 s during seconds 2 to 4 of the cycle, each active edge fires four bullets
            // into the field.
            for(int i = 0; i < 4; i++)
            {
                Vector3 dir;
                // Edges 0 and 2 spread their start along x across the full width, edges 1 and 3
                // along z within 30% of the height; each moves perpendicular to its edge.
                switch (source1)
                {
                    case 0:
                        dir = Vector3.back;
                        vtemp.Set(Random.Range(-Var.v.gameWidth / 2, Var.v.gameWidth / 2), 0, 0);
                        break;
                    case 1:
                        dir = Vector3.right;
                        vtemp.Set(0, 0, Random.Range(-Var.v.gameHeight * 0.3f, Var.v.gameHeight * 0.3f));
                        break;
                    case 2:
                        dir = Vector3.forward;
                        vtemp.Set(Random.Range(-Var.v.gameWidth / 2, Var.v.gameWidth / 2), 0, 0);
                        break;
                    default:
                        dir = Vector3.left;
                        vtemp.Set(0, 0, Random.Range(-Var.v.gameHeight * 0.3f, Var.v.gameHeight * 0.3f));
                        break;
                }

                b.FireBulletInDir(sources[source1] + vtemp, dir, 1, Random.Range(30f, 50)).SetType(2, 2 + source1);
            }

            for (int i = 0; i < 4; i++)
            {
                Vector3 dir;
                switch (source2)
                {
                    case 0:
                        dir = Vector3.back;
                        vtemp.Set(Random.Range(-Var.v.gameWidth / 2, Var.v.gameWidth / 2), 0, 0);
                        break;
                    case 1:
                        dir = Vector3.right;
                        vtemp.Set(0, 0, Random.Range(-Var.v.gameHeight * 0.3f, Var.v.gameHeight * 0.3f));
                        break;
                    case 2:
                        dir = Vector3.forward;
                        vtemp.Set(Random.Range(-Var.v.gameWidth / 2, Var.v.gameWidth / 2), 0, 0);
                        break;
                    default:
                        dir = Vector3.left;
                        vtemp.Set(0, 0, Random.Range(-Var.v.gameHeight * 0.3f, Var.v.gameHeight * 0.3f));
                        break;
                }

                b.FireBulletInDir(sources[source2] + vtemp, dir, 1, Random.Range(30f, 50)).SetType(2, 5 + source2);
            }
        }

        // The spell clock t[0] is passed as elapsed time for scoring.
        if (boss.life <= 0)
        {
            Var.v.st.AddEndStageScore(t[0]);
            Terminate();
        }
    }

    public override void Terminate()
    {
        // The null checks let Terminate run even if Initialize never created the markers.
        if (marker1 != null)
            Var.v.enm.ClearEnemy(marker1);
        if (marker2 != null)
            Var.v.enm.ClearEnemy(marker2);
        if (marker3 != null)
            Var.v.enm.ClearEnemy(marker3);
        isComplete = true;
    }
}
