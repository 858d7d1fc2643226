/*
 * A boss spell that spends its first 5 s dropping enemies at random x positions, then fires
 * spinning six-bullet rings. It builds three rotation actions that differ only in the sign of
 * their 6.283 extent and in actionTime. Two toggles shape the fire: f[3] flips every 4 s,
 * reversing ring spin, and f[4] gates a second ring stream. After 10 s a third, faster ring stream
 * joins. All timers advance from the first frame, and the event ends when boss.life reaches zero.
 */
using UnityEngine;

public class Boss1Spell4Event : Event
{
	private int phase = 0;
	private BulletAction bRot;
	private BulletAction bRot2;
	private BulletAction bRot3;
	// Use this for initialization
	public override void Initialize ()
	{
		IntializeBoss(220);

		boss.MoveTo(0f,0f,Var.v.gameHeight*3f/4f,1f);

		bRot = new BulletAction();
		bRot.actionType = BulletAction.bulletActionTypes.Rot;
		bRot.actionExtent = 6.283f;
		bRot.actionDuration = 0.9f;
		bRot.actionTime = 0.1f;

		bRot2 = new BulletAction();
		bRot2.actionType = BulletAction.bulletActionTypes.Rot;
		bRot2.actionExtent = -6.283f;
		bRot2.actionDuration = 0.9f;
		bRot2.actionTime = 0.2f;

		bRot3 = new BulletAction();
		bRot3.actionType = BulletAction.bulletActionTypes.Rot;
		bRot3.actionExtent = 6.283f;
		bRot3.actionDuration = 0.9f;
		bRot3.actionTime = 0.5f;

		isInitialized = true;
	}
	
	// Update is called once per frame
	public override void Update ()
	{
		if(!isInitialized)
		{
			Initialize(); 
			// t[1] starts at -3, so the first enemy drops at about 3.5 s, leaving room for about
			// three drops before the 5 s switch.
			t[1] = -3f;
			t[2] = -3f;
		}
		t[0] += Time.deltaTime;
		t[1] += Time.deltaTime;
		t[2] += Time.deltaTime;
		t[3] += Time.deltaTime;
		t[4] += Time.deltaTime;
		t[5] += Time.deltaTime;

		if(t[3] > 4f)
		{
			t[3] = 0f;
			f[3] = !f[3];
		}
		// f[4] stays off for 1 s, then on for 0.5 s. The bRot2 stream at 348 fires only during the
		// on half.
		if(t[4] > 1f && !f[4])
		{
			f[4] = true;
			t[4] = 0f;
		}
		else if(t[4] > 0.5f && f[4])
		{
			f[4] = false;
			t[4] = 0f;
		}
		if(t[0] < 5f)
		{
			if(t[1] > 0.5f)
			{
				t[1] = 0f;
				Var.v.enm.CreateDropDownCircleEnemy(Random.Range(-Var.v.gameWidth,Var.v.gameWidth),5);
			}
		}
		else
		{
			if(t[1] > 0.4f)
			{
				// Resetting to 0.08 instead of 0 shortens the next gap to 0.32 s, so ring cadence
				// differs between the two f[3] states.
				t[1] = f[3] ? 0f : 0.08f;
				float rot = t[0] / (f[3] ? 2 : -2);
				Var.v.bm.FireBulletRing(epos,6,rot,1f,17f).SetType(4,1).AddAction(bRot);
			}
			if(t[2] > 0.07f && t[0] > 10f && f[4])
			{
				t[2] = 0f;
				Var.v.bm.FireBulletRing(epos,6,t[0] / 2f,1f,14f).SetType(5,3).AddAction(bRot2);
			}
			if(t[5] > 0.1f && t[0] > 10f)
			{
				t[5] = !f[3] ? 0f : 0.08f;
				float rot = t[0] / (f[3] ? -2 : 2);
				Var.v.bm.FireBulletRing(epos,6,rot * 2f,1f,20f).SetType(6,7).AddAction(bRot3);
			}
		}

		if(boss.life <= 0)
		{
			Var.v.st.AddEndStageScore(t[0]);
			Terminate();
		}
	}
	
	public override void Terminate ()
	{
		isComplete = true;
	}
}
