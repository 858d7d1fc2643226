/*
 * A boss spell in which the boss repeatedly teleports to a low point on one side and glides to a
 * high point on the other. The four fixed points are set in Initialize. All attacks run only
 * during the first second after each teleport, the window flagged by f[2]. Elapsed time t[0]
 * unlocks more fire: curving pairs from the start, 5-bullet rings after 15 s, and six-shot aimed
 * bursts after 22 s. The event ends when boss.life reaches zero.
 */
using UnityEngine;

public class Boss1Spell5Event : Event
{
	private int phase = 0; 
	private BulletAction bRot;
	private BulletAction bRot2;
	private Vector3 v1;
	private Vector3 v2;
	private Vector3 v3;
	private Vector3 v4;

	public override void Initialize ()
	{
		v1 = new Vector3(-18f,0f,30f);
		v2 = new Vector3(-18f,0f,20f);
		v3 = new Vector3(18f,0f,30f);
		v4 = new Vector3(18f,0f,20f);
		IntializeBoss(120);

		boss.MoveTo(v3,1f);

		bRot = new BulletAction();
		bRot.actionType = BulletAction.bulletActionTypes.Rot;
		bRot.actionExtent = 180f * Mathf.Deg2Rad;
		bRot.actionDuration = 0.9f;
		bRot.actionTime = 0.1f;

		bRot2 = new BulletAction();
		bRot2.actionType = BulletAction.bulletActionTypes.Rot;
		bRot.actionExtent = 180f * Mathf.Deg2Rad;
		bRot2.actionDuration = 0.9f;
		bRot2.actionTime = 0.2f;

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

		// The teleport interval shrinks from 2 s to 1 s over the first 10 s. At t[0] = 5 it is 2 -
		// 0.5 = 1.5 s.
		if(t[1] > 2f - Mathf.Min(t[0]/10f,1f))
		{
			t[1] = 0f;
			f[1] = !f[1];
			// With f[1] true the boss jumps to (18,0,20) and glides to (-18,0,30). With f[1] false
			// it crosses the other way, from (-18,0,20) to (18,0,30).
			boss.transform.position = f[1] ? v4 : v2;
			boss.MoveTo(f[1] ? v1 : v3,1f);
			f[2] = true;
			t[2] = 0f;
		}
		if(f[2])
		{
			if(t[3] > 0.15f)
			{
				t[3] = 0f;
				for(int i = 0; i < 2; i++)
				{
					float offbullx = Random.Range(-0.4f,0.4f);
					// The integer overload of Random.Range excludes its maximum, so speed is a
					// whole number from 7 to 11.
					float speed = Random.Range(7,12);
					Var.v.bm.FireBulletAtTarg(boss.transform.position,boss.transform.position + Vector3.forward,1f,speed).SetType(4,f[1] ? 7 : 3).Rot(offbullx).AddAction(0.1f,0.9f,((f[1] ? 1 : -1) * 3.1415f) - offbullx*2f,BulletAction.bulletActionTypes.Rot).
					AddAction(0.1f,0.4f,-5,BulletAction.bulletActionTypes.Mag).AddAction(0.7f,1.5f,10,BulletAction.bulletActionTypes.Mag);
				}
				
			}
			if(t[2] > 1f)
				f[2] = false;
			if(t[0] > 15f && t[4] > 0.3f)
			{
				t[4] = 0f;
				Var.v.bm.FireBulletRing(boss.transform.position, 5, t[0],1f,10f).SetType(3,5);
			}
			if(t[0] > 22f)
			{
				// A burst starts once t[5] exceeds 0.5 with f[5] off. Each shot adds one to t[6],
				// so the sixth shot makes t[6] = 6 > 5 and ends the burst. The next burst waits
				// another 0.5 s.
				if(t[5] > 0.04f && f[5])
				{
					t[5] = 0f;
					t[6] += 1f;
					Var.v.bm.FireBulletAtTarg(boss.transform.position,p.ppos,1f,20f).SetType(1,6);
				}
				if(t[6] > 5f)
				{
					f[5] = false;
					t[6] = 0f;
				}
				if(!f[5] && t[5] > 0.5f)
					f[5] = true;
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
