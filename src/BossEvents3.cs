/*
 * Three boss spell patterns. Each Update runs Initialize the first time, advances timers in the
 * shared t array, switches phases with flags in f, and fires bullets through Var.v.bm. The first
 * makes the boss flicker between two drifting copies and dashes one of them at the player. The
 * second fires rings whose bullets split through a custom action, and the third sweeps two
 * unhittable familiars down the field. When boss.life reaches 0, t[0] goes to AddEndStageScore and
 * Terminate marks the event complete.
 */
using UnityEngine;

public class Boss3Spell3Event : Event
{
	/// <summary>
	/// Once f[0] is set, epos swaps between these two positions every 0.01 seconds, so the boss
	/// appears at both; each one drifts toward its own bossTar.
	/// </summary>
	private Vector3 bossPos1;
	private Vector3 bossPos2;

	private Vector3 bossTar1;
	private Vector3 bossTar2;

    public Boss3Spell3Event() : base()
    {
    }

    public override void Initialize()
    {
		IntializeBoss(220).MoveTo(0f, 0f, Var.v.gameHeight * 3 / 4, 1);
		bossPos1 = epos;
		bossPos2 = epos;
		bossTar1 = epos;
		bossTar2 = epos;
		t[9] = 2f;

        isInitialized = true;
    }

    public override void Update()
    {
        if (!isInitialized)
        {
            Initialize();
        }

		t[0] += Time.deltaTime;
		t[1] += Time.deltaTime;

		if (t[0] > 3f)
		{
			t[2] += Time.deltaTime;
		}
		t[4] += Time.deltaTime;

		if (t[1] > 0.01f && f[0])
		{
			t[1] = 0f;                                                
			f[1] = !f[1];
			if (f[1])
			{
				epos = bossPos1;
			}
			else
			{
				epos = bossPos2;
			}
		}

		// Starts a dash: f[4] picks which copy gets the player's current position as its target.
		// t[2] restarts here, so the next dash waits until f[2] clears and t[2] passes t[9] again.
		if (!f[2] && t[2] > t[9])
		{
			f[4] = !f[4];

			if (f[4])
			{
				bossTar1 = p.ppos;
			}
			else
			{
				bossTar2 = p.ppos;
			}

			f[2] = true;
			t[2] = 0f;
		}
		if (t[0] < 8f)
		{
			t[9] = 3f;
		}
		else if (t[0] < 15f)
		{
			t[9] = 2f;
		}
		else
		{
			t[9] = 1f;
		}

		if (t[0] > 1.3f)
		{
			// One-time setup after 1.3 seconds: both copies start at the boss's x and z and head
			// for x at plus and minus gameWidth/2.
			if (!f[0])
			{
				f[0] = true;
				bossPos1.Set(epos.x, 0f, epos.z);
				bossPos2.Set(epos.x, 0f, epos.z);

				bossTar1.Set(Var.v.gameWidth / 2f, 0f, Var.v.gameHeight * 3 / 4);
				bossTar2.Set(-Var.v.gameWidth / 2f, 0f, Var.v.gameHeight * 3 / 4);
			}

			// Each frame closes a fixed fraction of the remaining gap, 1 percent when idle and 5
			// percent while dashing; a 20-unit gap becomes 19 after one dashing frame.
			if (!f[2])
			{
				bossPos1 = Vector3.Lerp(bossPos1, bossTar1, 0.01f);
				bossPos2 = Vector3.Lerp(bossPos2, bossTar2, 0.01f);
			}
			else
			{
				bossPos1 = Vector3.Lerp(bossPos1, bossTar1, 0.05f);
				bossPos2 = Vector3.Lerp(bossPos2, bossTar2, 0.05f);
			}
		}

		if (f[2] && t[4] > 0.01f)
		{
			// Fires only while the displayed copy (f[1]) is the dashing one (f[4]). While more
			// than 4 units from its target it trails four random bullets; on arrival it bursts 16
			// bullets and a 12-bullet ring, and clearing f[2] ends the dash.
			if ((f[1] && f[4]) || (!f[1] && !f[4]))
			{
				if (Vector3.Distance(epos, (f[4]) ? bossTar1 : bossTar2) > 4f)
				{
					Var.v.bm.FireBulletAtTarg(epos, (f[4]) ? bossTar1 : bossTar2, Random.Range(0.4f, 1f), Random.Range(-55, -25)).Rot(Random.Range(-0.4f, 0.4f)).SetType(3, 2);
					Var.v.bm.FireBulletAtTarg(epos, (f[4]) ? bossTar1 : bossTar2, Random.Range(0.4f, 1f), Random.Range(-55, -25)).Rot(Random.Range(-0.4f, 0.4f)).SetType(3, 2);
					Var.v.bm.FireBulletAtTarg(epos, (f[4]) ? bossTar1 : bossTar2, Random.Range(0.4f, 1f), Random.Range(-55, -25)).Rot(Random.Range(-0.4f, 0.4f)).SetType(3, 2);
					Var.v.bm.FireBulletAtTarg(epos, (f[4]) ? bossTar1 : bossTar2, Random.Range(0.4f, 1f), Random.Range(-55, -25)).Rot(Random.Range(-0.4f, 0.4f)).SetType(3, 2);
				}
				else
				{
					for (int i = 0; i < 16; ++i)
					{
						Var.v.bm.FireBulletAtTarg(epos, (f[4]) ? bossTar1 : bossTar2, Random.Range(0.5f, 1.2f), Random.Range(8f, 32f)).SetType(3, Random.Range(0, 8)).Rot(Random.Range(-0.5f, 0.5f));
					}
					Var.v.bm.FireBulletRing(epos, 12, t[0], 0.8f, 8f).SetType(6, Random.Range(0, 8));
					f[2] = false;
				}
				t[4] = 0f;
			}
		}

        if (boss.life <= 0)
        {
            Var.v.st.AddEndStageScore(t[0]);
            Terminate();
        }
    }

    public override void Terminate()
    {
        isComplete = true;
    }
}

public class Boss3Spell4Event : Event
{
	/// <summary>
	/// Custom action shared by every ring bullet and all its children; it reads btype and bcolor
	/// when it runs, so a new bcolor also colors later splits of bullets already in flight.
	/// </summary>
	BulletAction split;

	int btype;
	int bcolor;

	BulletGroup group1;

    public Boss3Spell4Event() : base()
    {
    }

    public override void Initialize()
    {
		IntializeBoss(220).MoveTo(0f, 0f, Var.v.gameHeight * 3 / 4, 1);

		split = new BulletAction();
		split.actionType = BulletAction.bulletActionTypes.Cus;
		split.actionDuration = 10f;
		split.actionTime = 0f;
		// Each bullet pauses from 0.5 to 0.6 seconds on its timer, then relaunches at speed 15.
		// While the count held in data is under 5, it spawns a twin turned -0.8 and turns itself
		// +0.8. Starting from "1", each of the 7 ring bullets splits at counts 2, 3 and 4 into 8,
		// so 56 in all; data must parse as an integer.
		split.customAction = delegate(Bullet parent)
		{
			if (parent.timer > 0.5f && parent.timer < 0.6f)
			{
				parent.Mag(0).SetType(btype, 1);
			}
			else if (parent.timer > 0.6f)
			{
				int n = int.Parse(parent.data) + 1;
				string s = n.ToString();
				parent.Mag(15f).Siz(1f);
				if (n < 5)
				{
					Var.v.bm.FireBulletInDir(parent.pos, parent.dir, 1f, 15f).SetType(btype, bcolor).Rot(-0.8f).Dat(s).AddAction(split);
					parent.Rot(0.8f).Dat(s).SetType(btype, bcolor);
				}
				parent.timer = 0f;
			}
		};

		// Starting above 1 switches the firing phase on in the first frame; shots still wait for
		// t[1], which only runs after one second.
		t[4] = 10f;
		btype = 6;
		bcolor = 3;
		t[5] = 10f;

        isInitialized = true;
    }

    public override void Update()
    {
        if (!isInitialized)
        {
            Initialize();
        }

		t[0] += Time.deltaTime;

		if (t[0] > 1f)
		{
			t[1] += Time.deltaTime;
			t[2] += Time.deltaTime;
			t[3] += Time.deltaTime;
			t[4] += Time.deltaTime;
			t[5] += Time.deltaTime;
		}

		// Cycle of a 1-second pause and a 2-second firing phase held in f[4]; each firing phase
		// flips the spin direction in f[5], and each pause picks a new color and moves the boss.
		if (!f[4] && t[4] > 1f)
		{
			t[4] = 0f;
			f[4] = true;
			f[5] = !f[5];
		}
		else if (f[4] && t[4] > 2f)
		{
			t[4] = 0f;
			f[4] = false;
			bcolor = Random.Range(0, 8);
			boss.MoveTo(Random.Range(-Var.v.gameWidth / 2f, Var.v.gameWidth / 2f), 0f, Random.Range(Var.v.gameHeight * 3 / 5, Var.v.gameHeight * 4 / 5), 1);
		}

		if (t[1] > 0.25f && f[4])
		{
			t[1] = 0f;
			t[2] = 0f;
			f[2] = true;
			vtemp.Set(epos.x, 0f, epos.z);
			group1 = Var.v.bm.FireBulletRing(vtemp, 7, (f[5] ? 1 : -1) * t[0] / 8f, 1f, 10f).SetType(btype, bcolor).Dat("1").AddAction(split);
		}

        if (boss.life <= 0)
        {
            Var.v.st.AddEndStageScore(t[0]);
            Terminate();
        }
    }

    public override void Terminate()
    {
        isComplete = true;
    }
}

public class Boss3Spell5Event : Event
{
	FamiliarEnemy fam1;
	FamiliarEnemy fam2;

	float famX;

	BulletAction delay;
	BulletAction delay2;

    public Boss3Spell5Event() : base()
    {
    }

	public override void Initialize()
    {
		IntializeBoss(220).MoveTo(0f, 0f, Var.v.gameHeight * 3 / 4, 1);

		fam1 = Var.v.enm.CreateFamiliarEnemy();
		fam2 = Var.v.enm.CreateFamiliarEnemy();
		vtemp.Set(0f, 0f, -Var.v.gameHeight * 0.1f);
		fam1.pos = vtemp;
		fam2.pos = vtemp;
		fam1.isUnhittable = true;
		fam2.isUnhittable = true;

		delay = new BulletAction();
		delay.actionType = BulletAction.bulletActionTypes.Mag;
		delay.actionTime = 7f;
		delay.actionDuration = 2f;
		delay.actionExtent = 10f;

		delay2 = new BulletAction();
		delay2.actionType = BulletAction.bulletActionTypes.Cus;
		delay2.actionTime = 0f;
		delay2.actionDuration = 5f;
		delay2.actionExtent = 0.01f;
		delay2.customAction = delegate(Bullet parent)
		{
			if (parent.timer > 0.1f && parent.timer < 1f)
			{
				parent.Mag(0.01f);
			}
			else
			{
				parent.Mag(10f);
			}
		};

        isInitialized = true;
    }

    public override void Update()
    {
        if (!isInitialized)
        {
            Initialize();
        }
		t[0] += Time.deltaTime;
		t[1] += Time.deltaTime;
		t[2] += Time.deltaTime;
		t[3] += Time.deltaTime;
		t[4] += Time.deltaTime;
		t[5] += Time.deltaTime;

		// Familiars fall 6 units per second in z and weave half a turn out of phase: x swings 2
		// units about famX and y by 1.
		vtemp.Set(famX + Mathf.Sin(2f * t[0]) * 2f, Mathf.Sin(2f * t[0]), fam1.pos.z - 6 * Time.deltaTime);
		fam1.pos = vtemp;

		vtemp.Set(famX + Mathf.Sin(2f * t[0] + 3.1415f) * 2f, Mathf.Sin(2f * t[0] + 3.1415f), fam2.pos.z - 6 * Time.deltaTime);
		fam2.pos = vtemp;

		// When both pass z -10 they restart above the field at the player's x, and the boss moves
		// to an x between that column and the plus or minus gameWidth on the same side.
		if (fam1.pos.z < -10f && fam2.pos.z < -10f)
		{
			famX = p.ppos.x;
			vtemp.Set(famX, 0f, Var.v.gameHeight * 1.1f);
			fam1.pos = vtemp;
			fam2.pos = vtemp;

			if (famX < 0f)
			{
				boss.MoveTo(Random.Range(-Var.v.gameWidth, famX), 0f, Random.Range(Var.v.gameHeight * 3f / 5f, Var.v.gameHeight), 1);
			}
			else
			{
				boss.MoveTo(Random.Range(famX, Var.v.gameWidth), 0f, Random.Range(Var.v.gameHeight * 3f / 5f, Var.v.gameHeight), 1);
			}
		}

		if (t[2] > 0.05f)
		{
			// The boss shoots only while more than 1 unit from its destination in x, that is,
			// while travelling.
			if (Mathf.Abs(epos.x - boss.moveDest.x) > 1f)
			{
				Var.v.bm.FireBulletInDir(epos, Vector3.back, 1f, 10f).Rot(t[0] * 10f).SetType(4, 6).AddAction(delay2);
				Var.v.bm.FireBulletInDir(epos, Vector3.back, 1f, 10f).Rot(t[0] * 10f + 3.141592f).SetType(4, 7).AddAction(delay2);

				t[2] = 0f;
			}
		}
		if (t[1] > 0.1f)
		{
			t[1] = 0f;
			Var.v.bm.FireBulletInDir(fam1.pos, Vector3.back, 1f, 0.01f).Rot(t[0] * 10f).SetType(4, 4).AddAction(delay);
			Var.v.bm.FireBulletInDir(fam2.pos, Vector3.back, 1f, 0.01f).Rot(-t[0] * 10f).SetType(4, 7).AddAction(delay);
		}

        if (boss.life <= 0)
        {
            Var.v.st.AddEndStageScore(t[0]);
            Terminate();
        }
    }

    public override void Terminate()
    {
		Var.v.enm.ClearEnemy(fam1);
		Var.v.enm.ClearEnemy(fam2);

        isComplete = true;
    }
}
