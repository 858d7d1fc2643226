/*
 * A boss spell that alternates between two phases. Update calls Initialize on its first frame.
 * Initialize calls IntializeBoss with 150, moves the boss and builds two bullet actions that are
 * reused by every bullet fired later. In the flag-off phase the boss hops between left and right
 * and fires rotating rings and a rear stream. In the flag-on phase it drops enemies and fires
 * rings that lunge at the player. All timing lives in the shared t and f arrays, and the event
 * ends once boss.life falls to zero.
 */
using UnityEngine;

public class Boss1Spell1Event : Event
{
	private BulletAction rot1;
	private BulletAction speed2;
	// Use this for initialization
	public override void Initialize ()
	{
		IntializeBoss(150);

		boss.MoveTo(Var.v.gameWidth/2f,0f,Var.v.gameHeight*4f/5f,1f);

		vtemp = epos;

		rot1 = new BulletAction();
		rot1.actionType = BulletAction.bulletActionTypes.Rot;
		rot1.actionExtent = 1f;
		rot1.actionTime = 0.2f;
		rot1.actionDuration = 3f;

		speed2 = new BulletAction();
		speed2.actionType = BulletAction.bulletActionTypes.Cus;
		speed2.actionTime = 0f;
		speed2.actionDuration = 50f;
		// Once a bullet's timer passes 0.5 its magnitude drops to 2. After 0.8 it jumps to 25 and
		// aims at the player's current position.
		speed2.customAction = delegate(Bullet parent) 
		{ 
			if(parent.timer > 0.8f)
			{
				parent.Mag(25f); 
				parent.Tar(p.ppos);
				parent.timer = 75f; //just makes sure it doesn't get identified as never firing
			}
			else if(parent.timer > 0.5f)
			{
				parent.Mag(2f);
			}
		};

		// Starting t[1] at 10 makes the first side hop fire on the very first Update, before the
		// one-second warm-up gate lets t[1] advance.
		t[1] = 10f;

		isInitialized = true;
	}
	
	// Update is called once per frame
	public override void Update ()
	{
		if(!isInitialized)
			Initialize();
		t[0] += Time.deltaTime;
		if(t[0] > 1f)
		{
			t[1] += Time.deltaTime;
			t[2] += Time.deltaTime;
			t[3] += Time.deltaTime;

			t[4] += Time.deltaTime;
			t[5] += Time.deltaTime;
		}

		// f[8] flips when t[8] passes 4, that is after five counts. In the hopping phase a count
		// comes with each hop, about every 2 s, so the phase lasts about 10 s. In the other phase
		// a count comes every 0.5 s, so it lasts about 2.5 s.
		if(t[8] > 4f)
		{
			f[8] = f[8] ? false : true;
			t[8] = 0f;
		}
		if(!f[8])
		{
			if(t[1] > 2f)
			{
				if(f[1])
				{
					vtemp.Set(Var.v.gameWidth/2f,0f,Random.Range(Var.v.gameHeight*3f/5f,Var.v.gameHeight*4f/5f));
					boss.MoveTo(vtemp,0.5f);
				}
				else
				{
					vtemp.Set(-Var.v.gameWidth/2f,0f,Random.Range(Var.v.gameHeight*3f/5f,Var.v.gameHeight*4f/5f));
					boss.MoveTo(vtemp,0.5f);
				}
				// Flipping f[1] makes the next hop go to the opposite side of centre.
				f[1] = f[1] ? false : true;
				t[1] = 0f;
				t[8] += 1f;
			}
			if(t[2] > 0.1f && Vector3.Distance(epos, vtemp) > 4f)
			{
				t[2] = 0f;
				// The ring's starting angle follows elapsed time, and its sign depends on which
				// side the boss is heading to, so the spin reverses on each hop.
				Var.v.bm.FireBulletRing(epos,20,vtemp.x > 0 ? t[0] : -t[0],1f,15f).SetType(6,4).AddAction(rot1);
			}
			if(t[3] > 0.02f && Vector3.Distance(epos, vtemp) > 4f)
			{
				t[3] = 0f;
				Var.v.bm.FireBulletInDir(epos,Vector3.back,1f,13f).SetType(2,6).Rot(-epos.x/3f);
			}
		}
		else
		{
			if(t[2] > 0.5f)
			{
				f[2] = f[2] ? false : true;
				// Only the first two 0.5 s ticks of this phase, where t[8] is 0 or 1, spawn an
				// enemy. The remaining ticks just count toward the phase switch.
				if(t[8] < 2f)
					Var.v.enm.CreateDropDownEnemy((f[2] ? 1 : -1) * Var.v.gameWidth*3f/4f + Random.Range(-Var.v.gameWidth/5f,Var.v.gameWidth/5f),4);
				t[2] = 0f;
				t[8] += 1f;
			}
			if(t[3] > 0.3f)
			{
				if(t[8] < 2f)
					Var.v.bm.FireBulletRing(epos,8,t[0],1f,20f).SetType(2,2).AddAction(speed2);
				t[3] = 0f;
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
