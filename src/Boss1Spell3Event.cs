/*
 * A boss spell that adds a new attack layer at 0, 4, 8 and 12 seconds of elapsed time t[0]. Each
 * layer fires on its own timer slot, and earlier layers keep firing. The first pair of circles is
 * 2.094 rad, a third of a turn, apart. The last layer is a laser aimed at the player once a
 * second. The event ends when boss.life reaches zero.
 */
using UnityEngine;

public class Boss1Spell3Event : Event
{
	private int phase = 0;
	// Use this for initialization
	public override void Initialize ()
	{
		IntializeBoss(250);

		boss.MoveTo(0f,0f,Var.v.gameHeight*3f/4f,1f);

		isInitialized = true;
	}
	
	// Update is called once per frame
	public override void Update ()
	{
		if(!isInitialized)
		{
			Initialize();
			// Starting these at -3, with the one-second warm-up gate, delays the first 0.2 s
			// volley to about 4.2 s. The 0.4 s volley is separately gated to start after 4 s.
			t[1] = -3f;
			t[2] = -3f;
		}
		t[0] += Time.deltaTime;
		if(t[0] > 1f)
		{
			t[1] += Time.deltaTime;
			t[2] += Time.deltaTime;
			t[3] += Time.deltaTime;
			t[4] += Time.deltaTime;
		}
		if(t[1] > 0.2f)
		{
			t[1] = 0f;
			Var.v.bm.FireBulletCircle(epos,Vector3.forward,6,1f,1f,20f).SetType(2,1).Ang(t[0]);
			Var.v.bm.FireBulletCircle(epos,Vector3.forward,6,1f,1f,20f).SetType(2,1).Ang(t[0] + 2.094f);
		}
		if(t[0] > 4f && t[2] > 0.4f)
		{
			t[2] = 0f;
			Var.v.bm.FireBulletCircle(epos,Vector3.forward,8,2.5f,1f,15f).SetType(2,4).Ang(t[0]);
			Var.v.bm.FireBulletCircle(epos,Vector3.forward,8,2.5f,1f,15f).SetType(2,4).Ang(t[0] - 2.094f);
		}
		if(t[0] > 8f && t[3] > 0.2f)
		{
			t[3] = 0f;
			Var.v.bm.FireBulletCircle(epos,Vector3.forward,8,Random.Range(0.6f,1.5f),1f,Random.Range(10f,15f)).SetType(2,7).Ang(t[0] * 4f);
		}
		if(t[0] > 12f && t[4] > 1f)
		{
			t[4] = 0f;
			Var.v.bm.FireLaserAtTar(epos,p.ppos,1f,1f,1.5f);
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
