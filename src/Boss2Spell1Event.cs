/*
 * A boss spell that cycles between a 1 s dash and a 4 s firing phase, using f[4] and t[4]. In each
 * dash the boss moves 70% of the way toward the player while spraying bullets toward its
 * destination. In the firing phase it alternates between four aimed bullets carrying a shared
 * homing action and a triple staggered ring. The homing action is built once in Initialize and
 * reused by every bullet that gets it. The event ends when boss.life reaches zero.
 */
using UnityEngine;

public class Boss2Spell1Event : Event
{
	private BulletAction homing;
	// Use this for initialization
	public override void Initialize ()
	{
		IntializeBoss(220);

		boss.MoveTo(0f,0f,Var.v.gameHeight*3f/4f,1f);

		homing = new BulletAction();
		homing.actionTime = 0f;
		homing.actionDuration = 100f;
		homing.actionType = BulletAction.bulletActionTypes.Cus;
		homing.customAction = delegate(Bullet parent) 
		{ 
			// Between 0.2 and 0.8 of bullet time, each frame re-aims the bullet at a blend of its
			// straight-ahead point, at the player's distance, and the player's position. The blend
			// weight is deltaTime*6, about 0.1 per frame at 60 fps, so the bullet turns gradually.
			if(parent.timer < 0.8f && parent.timer > 0.2f)
			{
				float dist = Vector3.Distance(parent.pos, p.ppos);
				parent.Tar(Vector3.Lerp(parent.pos + parent.dir * dist, p.ppos,Time.deltaTime * 6f));
			}
		};

		isInitialized = true;
	}
	
	// Update is called once per frame
	public override void Update ()
	{
		if(!isInitialized)
			Initialize();
		t[0] += Time.deltaTime;
		t[1] += Time.deltaTime;
		t[2] += Time.deltaTime;
		t[3] += Time.deltaTime;
		t[4] += Time.deltaTime;
		t[5] += Time.deltaTime;

		if(t[4] > 1f && !f[4])
		{
			f[4] = true;
			t[4] = 0f;
			t[2] = 0f;
			// Arming f[5] here makes the next dash phase pick a new target exactly once, at 576.
			f[5] = true;
		}
		else if(t[4] > 4f && f[4])
		{
			f[4] = false;
			t[4] = 0f;
			t[2] = 0f;
			// f[6] alternates homing volleys with ring volleys on each firing phase. f[7] flips
			// only when f[6] turns false, so the ring spin and types change every second cycle.
			f[6] = !f[6];
			if(!f[6])
				f[7] = !f[7];
		}
		// Since t[2] is zeroed at each f[4] switch, a 4 s firing phase runs 1 s idle, 2 s with
		// f[2] on, and 1 s idle, and shots fire only in the middle part.
		if(t[2] > 1f && !f[2])
		{
			f[2] = true;
			t[2] = 0f;
			f[3] = !f[3];
		}
		else if(t[2] > 2f && f[2])
		{
			f[2] = false;
			t[2] = 0f;
		}
		if(f[4])
		{
			if(t[1] > 0.15f && f[2])
			{
				t[1] = 0f;
				if(f[6])
				{
					// The integer Random.Range gives speeds 10 to 24 and a second SetType value of
					// 1 to 5.
					Var.v.bm.FireBulletAtTarg(epos,p.ppos,1f,Random.Range(10,25)).SetType(3,Random.Range(1,6)).Rot(Random.Range(0f,6.28f)+t[0]).AddAction(homing);
					Var.v.bm.FireBulletAtTarg(epos,p.ppos,1f,Random.Range(10,25)).SetType(3,Random.Range(1,6)).Rot(Random.Range(0f,6.28f)+t[0]).AddAction(homing);
					Var.v.bm.FireBulletAtTarg(epos,p.ppos,1f,Random.Range(10,25)).SetType(3,Random.Range(1,6)).Rot(Random.Range(0f,6.28f)+t[0]).AddAction(homing);
					Var.v.bm.FireBulletAtTarg(epos,p.ppos,1f,Random.Range(10,25)).SetType(3,Random.Range(1,6)).Rot(Random.Range(0f,6.28f)+t[0]).AddAction(homing);
				}
				else
				{
					
					Var.v.bm.FireBulletRing(epos,8,(f[7] ? 0.5f : -0.5f)*t[0],1f,22f).SetType(6,f[7] ? 7 : 12);
					Var.v.bm.FireBulletRing(epos,8,(f[7] ? 0.5f : -0.5f)*t[0] + 0.15f,1f,22f).SetType(6,f[7] ? 8 : 14);
					Var.v.bm.FireBulletRing(epos,8,(f[7] ? 0.5f : -0.5f)*t[0] + 0.3f,1f,22f).SetType(6,f[7] ? 9 : 2);
				}
			}
		}
		else
		{
			if(f[5])
			{
				f[5] = false;
				vtemp = Vector3.Lerp(epos,p.ppos,0.7f);
				boss.MoveTo(vtemp, 1f);
			}
			if(t[5] > 0.1f)
			{
				if(Vector3.Distance(vtemp,epos) > 1f)
				{
					for(int i = 0; i < 6; i++)
						Var.v.bm.FireBulletAtTarg(epos,vtemp,Random.Range(0.5f,1f),Random.Range(-30,-10)).SetType(2,9).Rot(Random.Range(-0.1f,0.1f));
				}
				t[5] = 0f;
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
