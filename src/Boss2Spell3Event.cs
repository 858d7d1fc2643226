/*
 * Runs a boss spell whose bullets rebound once off the play area's edges through a shared custom
 * bullet action. After a one-second delay the boss fires a 32-bullet ring every four seconds and
 * moves. After twelve seconds it adds bursts of 8-bullet rings, and the spin direction alternates
 * from burst to burst. Defeat records t[0] for score.
 */
using UnityEngine;
using UnityEngine.UI;

public class Boss2Spell3Event : Event
{
	public BulletAction reflect;

	public Boss2Spell3Event ()
	{
	}

	public override void Initialize ()
	{
		IntializeBoss (220);

		boss.MoveTo (0, 0, Var.v.gameHeight * 3/4, 1);

		reflect = new BulletAction ();
		reflect.actionType = BulletAction.bulletActionTypes.Cus;
		reflect.actionTime = 0;
		reflect.actionDuration = 100;
		reflect.customAction = delegate(Bullet parent) {
			// Each axis flips only while the bullet is outside and still heading outward. The x
			// and z checks are separate, so a corner hit can flip both.
			if (parent.pos.x < -Var.v.gameWidth && parent.dir.x < 0) {
				vtemp.Set (-parent.dir.x, 0, parent.dir.z);
				parent.Dir (vtemp);
				parent.SetType (7, 6);
				// Setting timer to 200 is past actionDuration of 100, which ends the
				// action so each bullet bounces only once.
				parent.timer = 200;
			} else if (parent.pos.x > Var.v.gameWidth && parent.dir.x > 0) {
				vtemp.Set (-parent.dir.x, 0, parent.dir.z);
				parent.Dir (vtemp);
				parent.SetType (7, 6);
				parent.timer = 200;
			}
			if (parent.pos.z < 0 && parent.dir.z < 0) {
				vtemp.Set (parent.dir.x, 0, -parent.dir.z);
				parent.Dir (vtemp);
				parent.SetType (7, 6);
				parent.timer = 200;
			} else if (parent.pos.z > Var.v.gameHeight && parent.dir.z > 0) {
				vtemp.Set (parent.dir.x, 0, -parent.dir.z);
				parent.Dir (vtemp);
				parent.SetType (7, 6);
				parent.timer = 200;
			}
		};

		// Starting t[1] at 3 makes the first ring fire about two seconds in, because t[1] rises
		// only after t[0] passes 1 and the ring fires above 4.
		t [1] = 3;

		isInitialized = true;
	}

	public override void Update ()
	{
		if (!isInitialized) {
			Initialize ();
		}

		t [0] += Time.deltaTime;
		if (t [0] > 1) {
			t [1] += Time.deltaTime;
			t [2] += Time.deltaTime;
			t [3] += Time.deltaTime;
			t [4] += Time.deltaTime;
			t [5] += Time.deltaTime;
		}
		if (t [1] > 4) {
			t [1] = 0;
			Var.v.bm.FireBulletRing (epos, 32, t [0], 1, 10).SetType (7, 2).AddAction (reflect);
			boss.MoveTo (Random.Range (-Var.v.gameWidth / 2, Var.v.gameWidth / 2), 0, Random.Range (Var.v.gameHeight / 2, Var.v.gameHeight * 5 / 6), 4);
		}

		if (t [0] > 12) {
			// After 12 seconds f[2] cycles off for 2 seconds and on for 0.5. Each switch on flips
			// f[3], so the next burst, one ring per 0.05 seconds, spins the other way.
			if (t [2] > 2 && !f [2]) {
				f [2] = true;
				t [2] = 0;
				f [3] = !f [3];
			} else if (t [2] > 0.5f && f [2]) {
				f [2] = false;
				t [2] = 0;
			}
			if (f [2]) {
				if (t [3] > 0.05f) {
					t [3] = 0;
					Var.v.bm.FireBulletRing (epos, 8, (f [3] ? 1 : -1) * t [0] / 3, 1, 15).SetType (7, 8).AddAction (reflect);
				}
			}
		}

		if (boss.life <= 0) {
			Var.v.st.AddEndStageScore(t[0]);
			Terminate ();
		}
	}

	public override void Terminate ()
	{
		isComplete = true;
	}
}
