/*
 * Four more boss spell patterns that use the same loop: Initialize on first Update, a timer array,
 * flag-driven phases, and AddEndStageScore plus Terminate once boss.life reaches 0. The first
 * alternates short firing and aiming phases, and the second cycles through three states held in
 * t[9]. The last two place four unhittable familiars, around the boss or at the corners, which
 * fire alongside it; their Terminate calls remove the familiars through Var.v.enm. The last two
 * Update methods advance timers after their checks, so those checks see the previous frame's
 * values.
 */
using UnityEngine;

public class Boss4Spell1Event : Event
{
    public Boss4Spell1Event() : base()
    {
    }

    public override void Initialize()
    {
		IntializeBoss(220).MoveTo(0f, 0f, Var.v.gameHeight * 3 / 4, 1);
        isInitialized = true;
    }

    public override void Update()
    {
        if (!isInitialized)
        {
            Initialize();
        }

		t[0] += Time.deltaTime;
		if (t[0] > 1)
		{
			t[1] += Time.deltaTime;
			t[2] += Time.deltaTime;
			t[3] += Time.deltaTime;
			t[4] += Time.deltaTime;
			t[5] += Time.deltaTime;
		}

		// Two alternating phases on t[2]: f[2] true lasts 0.8 seconds and false lasts 1.5.
		// Entering the true phase snapshots the player into vtemp, shifts the boss up to a quarter
		// width sideways (clamped to plus or minus gameWidth), flips the pattern in f[3], and
		// picks color t[6] from 1 to 9 and angle t[7].
		if (t[2] > 0.8f && f[2])
		{
			t[2] = 0f;
			f[2] = false;
		}
		else if (t[2] > 1.5f && !f[2])
		{
			t[2] = 0f;
			f[2] = true;

			vtemp.Set(p.ppos.x, 0f, p.ppos.z);

			boss.MoveTo(new Vector3(Mathf.Clamp(Random.Range(epos.x - Var.v.gameWidth / 4f, epos.x + Var.v.gameWidth / 4f), -Var.v.gameWidth, Var.v.gameWidth), 0f, Random.Range(Var.v.gameHeight * 3.5f / 5f, Var.v.gameHeight * 4.5f / 5f)), 1f);
			f[3] = !f[3];
			t[6] = Random.Range(1, 10);
			t[7] = Random.Range(0f, 6.28f);
		}
		if (f[2])
		{
			if (t[1] > 0.1f)
			{
				t[1] = 0f;
				if (f[3])
				{
					// Three arms 2.094 radians apart, each mirrored about its own direction; the
					// count grows with t[2], the time into this phase. At t[2] of 0.5, i runs from
					// 0 to 4, giving 3 bullets for i of 0 and 6 for each other value, 27 in all.
					for (int i = 0; i < t[2] * 9; ++i)
					{
						Var.v.bm.FireBulletInDir(epos, Vector3.back, 1f, 15f).SetType(4, (int)t[6]).Rot(i / 4f);
						Var.v.bm.FireBulletInDir(epos, Vector3.back, 1f, 15f).SetType(4, (int)t[6]).Rot(2.094f + i / 4f);
						Var.v.bm.FireBulletInDir(epos, Vector3.back, 1f, 15f).SetType(4, (int)t[6]).Rot(-2.094f + i / 4f);
						if (i != 0)
						{
							Var.v.bm.FireBulletInDir(epos, Vector3.back, 1f, 15f).SetType(4, (int)t[6]).Rot(-i / 4f);
							Var.v.bm.FireBulletInDir(epos, Vector3.back, 1f, 15f).SetType(4, (int)t[6]).Rot(2.094f - i / 4f);
							Var.v.bm.FireBulletInDir(epos, Vector3.back, 1f, 15f).SetType(4, (int)t[6]).Rot(-2.094f - i / 4f);
						}
					}
				}
				else
				{
					Var.v.bm.FireBulletRing(epos, 12, t[7] + Random.Range(-0.1f, 0.1f), 1f, Random.Range(16f, 24f)).SetType(6, (int)t[6]);
					Var.v.bm.FireBulletRing(epos, 12, t[7] + Random.Range(-0.1f, 0.1f), 1f, Random.Range(16f, 24f)).SetType(6, (int)t[6]);
				}
			}
		}
		else
		{
			if (t[1] > 0.1f)
			{
				t[1] = 0f;
				if (f[3])
				{
					// Aims at vtemp, the player position captured when the last firing phase
					// began, not the live position; the fan wobbles with the sine of t[0].
					Var.v.bm.FireBulletAtTarg(epos, vtemp, 1.3f, 25f).SetType(2, (int)t[6] + 2).Rot(Mathf.Sin(t[0] * 6f) * 0.2f);
					Var.v.bm.FireBulletAtTarg(epos, vtemp, 1.3f, 25f).SetType(2, (int)t[6] + 2).Rot(0.5f + Mathf.Sin(t[0] * 6f) * 0.2f);
					Var.v.bm.FireBulletAtTarg(epos, vtemp, 1.3f, 25f).SetType(2, (int)t[6] + 2).Rot(-0.5f + Mathf.Sin(t[0] * 6f) * 0.2f);
					Var.v.bm.FireBulletAtTarg(epos, vtemp, 1.3f, 25f).SetType(2, (int)t[6] + 2).Rot(1f + Mathf.Sin(t[0] * 6f) * 0.2f);
					Var.v.bm.FireBulletAtTarg(epos, vtemp, 1.3f, 25f).SetType(2, (int)t[6] + 2).Rot(-1f + Mathf.Sin(t[0] * 6f) * 0.2f);
				}
				else
				{
					// Ring speed grows through the phase, from 10 at its start to 30 after one
					// second.
					Var.v.bm.FireBulletRing(epos, 16, t[0] / 8f, 1f, 10f + t[2] * 20f).SetType(6, (int)t[6]);
				}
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

public class Boss4Spell2Event : Event
{
	BulletAction tar;

    public Boss4Spell2Event() : base()
    {
    }

    public override void Initialize()
    {
		IntializeBoss(220).MoveTo(0f, 0f, Var.v.gameHeight * 3 / 4, 1);

		tar = new BulletAction();
		tar.actionType = BulletAction.bulletActionTypes.Cus;
		tar.actionTime = 0f;
		tar.actionDuration = 100f;
		// After 1 second each ring bullet turns toward the player's position at that moment and
		// moves at speed 25; its timer then jumps past the 100-second actionDuration.
		tar.customAction = delegate(Bullet parent)
		{
			if (parent.timer > 1f)
			{
				parent.Tar(p.ppos).Mag(25f);
				parent.timer = 101f;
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
		t[3] += Time.deltaTime;
		t[5] += Time.deltaTime;
		// State machine in t[9]. State 0 fires a homing 16-ring each second and moves the boss
		// after the fifth. State 1 fires six 6-rings 0.1 seconds apart. State 2 fires sixteen
		// volleys of four aimed bullets, then returns to state 0. t[1], t[3] and t[5] run in every
		// state, so each state's first shot comes at once.
		if (t[9] == 0)
		{
			if (t[1] > 1f)
			{
				Var.v.bm.FireBulletRing(epos, 16, 0f, 1f, 8f).SetType(7, 5).AddAction(tar);
				t[1] = 0f;
				t[2]++;
			}
			if (t[2] > 4f)
			{
				t[2] = 0;
				t[9] = 1;
				vtemp.Set(Var.v.gameWidth * Random.Range(-0.8f, 0.8f), 0f, Var.v.gameHeight * Random.Range(0.6f, 0.8f));
				boss.MoveTo(vtemp, 1f);
			}
		}
		else if (t[9] == 1)
		{
			if (t[3] > 0.1f)
			{
				t[3] = 0f;
				Var.v.bm.FireBulletRing(epos, 6, t[0] * 2f, 1f, 20f).SetType(3, 7);
				t[4]++;
			}
			if (t[4] > 5f)
			{
				t[4] = 0;
				t[9] = 2;
			}
		}
		else if (t[9] == 2)
		{
			if (t[5] > 0.1f)
			{
				Var.v.bm.FireBulletAtTarg(epos, p.ppos, Random.Range(0.5f, 1.2f), Random.Range(13f, 18f)).SetType(2, Random.Range(1, 7)).Rot(Random.Range(-0.6f, 0.6f));
				Var.v.bm.FireBulletAtTarg(epos, p.ppos, Random.Range(0.5f, 1.2f), Random.Range(13f, 18f)).SetType(2, Random.Range(1, 7)).Rot(Random.Range(-0.6f, 0.6f));
				Var.v.bm.FireBulletAtTarg(epos, p.ppos, Random.Range(0.5f, 1.2f), Random.Range(13f, 18f)).SetType(2, Random.Range(1, 7)).Rot(Random.Range(-0.6f, 0.6f));
				Var.v.bm.FireBulletAtTarg(epos, p.ppos, Random.Range(0.5f, 1.2f), Random.Range(13f, 18f)).SetType(2, Random.Range(1, 7)).Rot(Random.Range(-0.6f, 0.6f));
				t[6]++;
				t[5] = 0f;
			}
			if (t[6] > 15f)
			{
				t[6] = 0;
				t[9] = 0;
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

public class Boss4Spell3Event : Event
{
	FamiliarEnemy[] fam;

    public Boss4Spell3Event() : base()
    {
    }

    public override void Initialize()
    {
		IntializeBoss(220).MoveTo(0f, 0f, Var.v.gameHeight * 3 / 4, 1);

		fam = new FamiliarEnemy[4];

		for (int i = 0; i < fam.Length; ++i)
		{
			fam[i] = Var.v.enm.CreateFamiliarEnemy();
			fam[i].isUnhittable = true;
			fam[i].transform.position = epos;
		}

        isInitialized = true;
    }

    public override void Update()
    {
        if (!isInitialized)
        {
            Initialize();
        }

		// Familiars hold fixed offsets from the boss: two are 8 units to either side at z -2, and
		// two are 5 to either side at z +4.
		for (int i = 0; i < 4; ++i)
		{
			vtemp.Set(-8f, 0f, -2f);
			fam[0].MoveTo(epos + vtemp, 0.3f);
			vtemp.Set(8f, 0f, -2f);
			fam[1].MoveTo(epos + vtemp, 0.3f);
			vtemp.Set(-5f, 0f, 4f);
			fam[2].MoveTo(epos + vtemp, 0.3f);
			vtemp.Set(5f, 0f, 4f);
			fam[3].MoveTo(epos + vtemp, 0.3f);
		}

		if (t[1] > 1f)
		{
			t[1] = 0f;

			vtemp.Set(Random.Range(-Var.v.gameWidth / 3f, Var.v.gameWidth / 3f), 0f, Random.Range(Var.v.gameHeight * 3f / 5f, Var.v.gameHeight * 4f / 5f));
			boss.MoveTo(vtemp, 2f);
		}
		// Every 0.45 seconds each familiar fires three streams about 2.1 radians apart, three
		// bullets per stream, each one slightly slower and turned 0.05 further, for 36 bullets.
		// The two pairs spin opposite ways with t[0], and the second pair is offset by a quarter
		// turn.
		if (t[2] > 0.45f)
		{
			for (int b = 0; b < 3; ++b)
			{
				Var.v.bm.FireBulletInDir(fam[0].pos, Vector3.forward, 1f, 20 - b).Rot(t[0] + b * 0.05f).SetType(7, 3);
				Var.v.bm.FireBulletInDir(fam[0].pos, Vector3.forward, 1f, 20 - b).Rot(t[0] + 2.1f + b * 0.05f).SetType(7, 3);
				Var.v.bm.FireBulletInDir(fam[0].pos, Vector3.forward, 1f, 20 - b).Rot(t[0] + 4.2f + b * 0.05f).SetType(7, 3);

				Var.v.bm.FireBulletInDir(fam[1].pos, Vector3.forward, 1f, 20 - b).Rot(-t[0] - b * 0.05f).SetType(7, 3);
				Var.v.bm.FireBulletInDir(fam[1].pos, Vector3.forward, 1f, 20 - b).Rot(-t[0] + 2.1f - b * 0.05f).SetType(7, 3);
				Var.v.bm.FireBulletInDir(fam[1].pos, Vector3.forward, 1f, 20 - b).Rot(-t[0] + 4.2f - b * 0.05f).SetType(7, 3);

				Var.v.bm.FireBulletInDir(fam[2].pos, Vector3.forward, 1f, 16 - b).Rot(t[0] + 1.57f + b * 0.05f).SetType(7, 7);
				Var.v.bm.FireBulletInDir(fam[2].pos, Vector3.forward, 1f, 16 - b).Rot(t[0] + 1.57f + 2.1f + b * 0.05f).SetType(7, 7);
				Var.v.bm.FireBulletInDir(fam[2].pos, Vector3.forward, 1f, 16 - b).Rot(t[0] + 1.57f + 4.2f + b * 0.05f).SetType(7, 7);

				Var.v.bm.FireBulletInDir(fam[3].pos, Vector3.forward, 1f, 16 - b).Rot(-t[0] + 1.57f - b * 0.05f).SetType(7, 7);
				Var.v.bm.FireBulletInDir(fam[3].pos, Vector3.forward, 1f, 16 - b).Rot(-t[0] + 1.57f + 2.1f - b * 0.05f).SetType(7, 7);
				Var.v.bm.FireBulletInDir(fam[3].pos, Vector3.forward, 1f, 16 - b).Rot(-t[0] + 1.57f + 4.2f - b * 0.05f).SetType(7, 7);
			}
			
			 t[2] = 0f;
		}
		// After 5 seconds the boss fires four bullets at speeds 25 to 28 along angle t[4], which
		// sweeps between about -0.8 and 0.8 below.
		if (t[3] > 0.3f && t[0] > 5f)
		{
			t[3] = 0f;
			for (int c = 0; c < 4; ++c)
			{
				Var.v.bm.FireBulletInDir(epos, Vector3.back, 1.2f, 25 + c).Rot(t[4]).SetType(2, 2);
			}
		}

		// After 10 seconds, once t[6] passes 3, a laser burst starts: every 0.2 seconds t[8] picks
		// familiar 0, 1, 2, then 3 to fire at the player. Resetting t[6] to 2 after 15 seconds
		// cuts the wait for the next burst from 3 seconds to 1.
		if (t[6] > 3f && !f[6] && t[0] > 10f)
		{
			f[6] = true;
			t[7] = 0f;
			t[8] = 0f;
		}

		if (f[6] && t[7] > 0.2f)
		{
			t[7] = 0f;
			Var.v.bm.FireLaserAtTar(fam[Mathf.RoundToInt(t[8] % 4f)].pos, p.ppos, 1f, 1f, 1.2f);
			t[8]++;
			if (t[8] > 3f)
			{
				t[8] = 0f;
				f[6] = false;
				t[6] = (t[0] < 15f) ? 0 : 2;
			}
		}

		t[0] += Time.deltaTime;

		if (t[0] > 1)
		{
			t[1] += Time.deltaTime;
			t[2] += Time.deltaTime;
			t[3] += Time.deltaTime;
			t[6] += Time.deltaTime;
			t[7] += Time.deltaTime;
		}

		// t[4] ramps up while f[4] is set and down otherwise, flipping past plus or minus 0.8, so
		// the boss stream swings back and forth.
		if (f[4])
		{
			t[4] += Time.deltaTime;
		}
		else
		{
			t[4] -= Time.deltaTime;
		}
		if (t[4] > 0.8f && f[4])
		{
			f[4] = false;
		}
		else if (t[4] < -0.8f && !f[4])
		{
			f[4] = true;
		}

        if (boss.life <= 0)
        {
            Var.v.st.AddEndStageScore(t[0]);
            Terminate();
        }
    }

    public override void Terminate()
    {
		// Clears each familiar created in Initialize and skips null slots.
		for (int i = 0; i < fam.Length; ++i)
		{
			if (fam[i] != null)
			{
				Var.v.enm.ClearEnemy(fam[i]);
			}
		}
        isComplete = true;
    }
}


public class Boss4Spell4Event : Event
{
	FamiliarEnemy[] fam;

	BulletAction spread;

    public Boss4Spell4Event() : base()
    {
    }

    public override void Initialize()
    {
		IntializeBoss(220).MoveTo(0f, 0f, Var.v.gameHeight * 3 / 4, 1);

		fam = new FamiliarEnemy[4];

		for (int i = 0; i < fam.Length; ++i)
		{
			fam[i] = Var.v.enm.CreateFamiliarEnemy();
			fam[i].isUnhittable = true;
			fam[i].pos = epos;
		}

		spread = new BulletAction();
		spread.actionType = BulletAction.bulletActionTypes.Cus;
		spread.actionTime = 1.5f;
		spread.actionDuration = 20f;
		// At 1.5 seconds each aimed bullet turns by a random angle of up to 1.5 radians either way
		// and takes a random color from 1 to 8; its timer then jumps past the 20-second duration.
		spread.customAction = delegate (Bullet parent)
		{
			parent.Rot(Random.Range(-1.5f, 1.5f)).SetType(4, Random.Range(1, 9));
			parent.timer = 25f;
		};

        isInitialized = true;
    }

    public override void Update()
    {
        if (!isInitialized)
        {
            Initialize();
        }

		// Familiars move to the four corners: x at plus or minus gameWidth, z at 0 and at
		// gameHeight.
		for (int i = 0; i < 4; ++i)
		{
			vtemp.Set(-Var.v.gameWidth, 0f, 0f);
			fam[0].MoveTo(vtemp, 0.3f);
			vtemp.Set(Var.v.gameWidth, 0f, 0f);
			fam[1].MoveTo(vtemp, 0.3f);
			vtemp.Set(-Var.v.gameWidth, 0f, Var.v.gameHeight);
			fam[2].MoveTo(vtemp, 0.3f);
			vtemp.Set(Var.v.gameWidth, 0f, Var.v.gameHeight);
			fam[3].MoveTo(vtemp, 0.3f);
		}

		if (t[1] > 1f)
		{
			t[1] = 0f;

			vtemp.Set(Random.Range(-Var.v.gameWidth / 3f, Var.v.gameWidth / 3f), 0f, Random.Range(Var.v.gameHeight * 3f / 5f, Var.v.gameHeight * 4f / 5f));
			boss.MoveTo(vtemp, 2f);
		}
		// Every 2.5 seconds the boss fires 20 bullets at the player with speeds from 11 to 22 and
		// colors 7 to 10 by i. After 15 seconds t[3] restarts at 1 instead of 0, so volleys come
		// every 1.5 seconds.
		if (t[3] > 2.5f)
		{
			for (int i = 0; i < 4; ++i)
			{
				Var.v.bm.FireBulletAtTarg(epos, p.ppos, 1f, 11 + i).SetType(4, 7 + i).AddAction(spread);
				Var.v.bm.FireBulletAtTarg(epos, p.ppos, 1f, 13 + i).SetType(4, 7 + i).AddAction(spread);
				Var.v.bm.FireBulletAtTarg(epos, p.ppos, 1f, 15 + i).SetType(4, 7 + i).AddAction(spread);
				Var.v.bm.FireBulletAtTarg(epos, p.ppos, 1f, 17 + i).SetType(4, 7 + i).AddAction(spread);
				Var.v.bm.FireBulletAtTarg(epos, p.ppos, 1f, 19 + i).SetType(4, 7 + i).AddAction(spread);
			}
			if (t[0] > 15f)
			{
				t[3] = 1f;
			}
			else
			{
				t[3] = 0f;
			}
		}
		// Every 2 seconds each corner familiar fires a 12-ring; the left-side familiars spin one
		// way with t[0] and the right-side ones the other.
		if (t[2] > 2f && t[0] > 1f)
		{
			Var.v.bm.FireBulletRing(fam[0].pos, 12, t[0], 1f, 8f).SetType(2, 2);
			Var.v.bm.FireBulletRing(fam[1].pos, 12, -t[0], 1f, 8f).SetType(2, 4);
			Var.v.bm.FireBulletRing(fam[2].pos, 12, t[0], 1f, 8f).SetType(2, 6);
			Var.v.bm.FireBulletRing(fam[3].pos, 12, -t[0], 1f, 8f).SetType(2, 8);
			t[2] = 0f;
		}

		t[0] += Time.deltaTime;

		t[1] += Time.deltaTime;
		t[2] += Time.deltaTime;
		t[3] += Time.deltaTime;

        if (boss.life <= 0)
        {
            Var.v.st.AddEndStageScore(t[0]);
            Terminate();
        }
    }

    public override void Terminate()
    {
		for (int i = 0; i < fam.Length; ++i)
		{
			Var.v.enm.ClearEnemy(fam[i]);
		}
        isComplete = true;
    }
}
