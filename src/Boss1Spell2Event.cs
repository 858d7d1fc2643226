/*
 * A boss spell with three overlapping ring patterns, all timed from the shared t array. Pairs of
 * counter-rotating 6-bullet rings fire every 0.15 s, and a 24-bullet ring fires every second.
 * After 10 s a 24-bullet ring with a random second SetType value is added each time t[3] passes 1.
 * The event ends when boss.life reaches zero.
 */
using UnityEngine;

public class Boss1Spell2Event : Event
{
	private int phase = 0;
	// Use this for initialization
	public override void Initialize ()
	{
		IntializeBoss(220);

		boss.MoveTo(0f,0f,Var.v.gameHeight*3f/4f,1f);

		isInitialized = true;
	}
	
	// Update is called once per frame
	public override void Update ()
	{
		if(!isInitialized)
		{
			Initialize();
			// Because t[1] starts at -3 and only advances after the first second, the first small
			// rings appear at about 1 + 3 + 0.15 = 4.15 s.
			t[1] = -3f;
		}
		t[0] += Time.deltaTime;
		if(t[0] > 1f)
		{
			t[1] += Time.deltaTime;
			t[2] += Time.deltaTime;
			t[3] += Time.deltaTime;
		}
		if(t[3] > 10f && !f[3])
		{
			f[3] = true;
			t[3] = 0f;
		}
		else if(t[3] > 10f && f[3])
		{
			f[3] = false;
			t[3] = 0f;
		}
		if(t[1] > 0.15f)
		{
			t[1] = 0f;
			Var.v.bm.FireBulletRing(epos,6,t[0],1f,15f).SetType(1,2);
			Var.v.bm.FireBulletRing(epos,6,-t[0],1f,15f).SetType(1,2);
		}
		if(t[2] > 1f)
		{
			t[2] = 0f;
			Var.v.bm.FireBulletRing(epos,24,t[0] * 2f,1f,10f).SetType(4,6);
		}
		if(t[0] > 10f && t[3] > 1f)
		{
			t[3] = 0f;
			Var.v.bm.FireBulletRing(epos,24,t[0],1f,20f).SetType(12,Random.Range(0,8));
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
