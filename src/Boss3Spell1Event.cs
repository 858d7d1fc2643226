/*
 * Runs a boss spell that combines a steady rain of bullets from the top edge with a spinning
 * formation of twelve bullets that charges at the player. Two long-lived "seed" bullets serve as
 * moving anchors: every 3 s, one of them is sent from the boss toward the player, and fresh
 * formation bullets are spawned. Each frame, Update then places those bullets on two
 * counter-rotating circles around whichever seed is active. Terminate clears the flags that kept
 * these bullets alive.
 */
using UnityEngine;

public class Boss3Spell1Event : Event {
	private float bubbleMoveTime = 2.0f;
	private Bullet[] bubble1;
	private Bullet[] bubble2;
	private int bubbleCount;
	private Vector3 bubblePos;
	private Vector3 bubbleTarg;
	private float bubbleRadius;

	private Bullet seed1;
	private Bullet seed2;

	public Boss3Spell1Event()
	{
	}
	public override void Initialize() 
	{
		IntializeBoss(220);
		boss.MoveTo(0, 0, Var.v.gameHeight * 3 / 4, 1);

		bubblePos = boss.pos;
		
		bubbleCount = 6;
		bubble1 = new Bullet[bubbleCount];
		bubble2 = new Bullet[bubbleCount];

		// The seeds start at (4 × gameWidth, 2 × gameHeight) with a zero direction, so they stay
		// out of play until first launched. The three flags keep them from being culled, reused or
		// destroyed while this spell holds them.
		vtemp.Set(Var.v.gameWidth * 4, 0, Var.v.gameHeight * 2);
		seed1 = Var.v.bm.FireBulletInDir(vtemp, Vector3.zero, 2.0f, 0.00001f).SetType(16, 1);
		seed2 = Var.v.bm.FireBulletInDir(vtemp, Vector3.zero, 2.0f, 0.00001f).SetType(16, 2);
		seed1.ignoreBounds = true;
		seed2.ignoreBounds = true;
		seed1.doNotReuse = true;
		seed2.doNotReuse = true;
		seed1.doNotDestroy = true;
		seed2.doNotDestroy = true;

		isInitialized = true;
	}
	
	public override void Update() 
	{
		if(!isInitialized) Initialize();

		t[0] += Time.deltaTime;
		t[1] += Time.deltaTime;
		t[2] += Time.deltaTime;
		t[3] += Time.deltaTime;
		t[4] += Time.deltaTime;
		t[5] += Time.deltaTime;
		
		// Every 0.1 s, one rain bullet falls from a random x above the top edge. After 10 s, each
		// gets a random rotation of up to ±1, and after 12 s, every seventh rain bullet (when t[7]
		// reaches 7) is accompanied by a laser.
		if(t[2] > 0.1f) {// rain
			vtemp.Set(Random.Range(-Var.v.gameWidth, Var.v.gameWidth), 0, Var.v.gameHeight * 1.1f);
			Var.v.bm.FireBulletInDir(vtemp, Vector3.back, 0.7f, Random.Range(8.0f, 15)).SetType(2, Random.Range(1, 7)).Rot((t[0] > 10 ? Random.Range(-1f, 1f) : 0));
			t[7]++;
			if(t[0] > 12 && t[7] > 6) {
				t[7] = 0;
				Var.v.bm.FireLaserInDir(vtemp, Vector3.back, 1, 1, 2).Rot(Random.Range(-1f, 1f));
			}
			t[2] = 0;
		}
		
		if(t[1] > 3) {// bee charge pass continue
			boss.MoveTo(Var.v.gameWidth * Random.Range(-0.8f, 0.8f), 0, Var.v.gameHeight * Random.Range(0.7f, 0.9f), 2);
			t[1] = 0;
			f[6] = !f[6];
			// f[6] flips each charge, so seed1 and seed2 alternate. The seed's timer is reset
			// because it drives the formation's spin angle below.
			if(f[6]) {
				seed1.Pos(epos).Mag(14).Tar(p.ppos);
				seed1.timer = 0;
			} else {
				seed2.Pos(epos).Mag(14).Tar(p.ppos);
				seed2.timer = 0;
			}
			// The array slots are refilled with new bullets on each charge, and doNotReuse keeps
			// them from being recycled while their positions are still written every frame.
			for(int i = 0; i < bubbleCount; i++) {
				bubble1[i] = Var.v.bm.FireBulletAtTarg(epos, Var.v.pm.ppos, 1, 0.001f).SetType(3, 6);
				bubble2[i] = Var.v.bm.FireBulletAtTarg(epos, Var.v.pm.ppos, 1, 0.001f).SetType(3, 7);
				bubble1[i].doNotReuse = true;
				bubble1[i].pos = epos;
				bubble2[i].doNotReuse = true;
				bubble2[i].pos = epos;
			}
		}

		// bubble formation movement
		if(f[6]) {
			bubblePos = seed1.pos;
		} else {
			bubblePos = seed2.pos;
		}
		// bubble formation radius and fire control
		bubbleRadius = Mathf.Clamp((t[1]) * 1.5f, 0.1f, 4) * 2;
		for(int i = 0; i < bubbleCount; i++) {
			// Angle = timer² × 2 for seed1 and −timer² × 4 for seed2, so the spin speeds up over
			// time and turns the other way, twice as fast, on alternate charges. bubble2 uses
			// −angle to counter-rotate.
			float angle = (f[6] ? seed1.timer * seed1.timer * 2 : seed2.timer * seed2.timer * -4);
			float offset = i * 6.283f / bubbleCount;

			// The slots stay null until the first charge at t[1] > 3, so the checks skip placement
			// before then.
			if(bubble1[i] != null) {
				vtemp.Set(Mathf.Sin(angle + offset) * bubbleRadius, 0, Mathf.Cos(angle + offset) * bubbleRadius);
				bubble1[i].pos = bubblePos + vtemp;
			}
			if(bubble2[i] != null) {
				vtemp.Set(Mathf.Sin(-angle + offset) * bubbleRadius * 2, 0, Mathf.Cos(-angle + offset) * bubbleRadius * 2);
				bubble2[i].pos = bubblePos + vtemp;
			}
		}

		// stopping condition
		if(boss.life <= 0) {
			Var.v.st.AddEndStageScore(t[0]);
			Terminate();
		}
	}
	
	public override void Terminate()
	{
		// Clearing doNotReuse and the seeds' other flags hands these bullets back to the bullet
		// manager's normal handling.
		for(int i = 0; i < bubbleCount; i++) {
			if(bubble1[i] != null) {
				bubble1[i].doNotReuse = false;
			}
			if(bubble2[i] != null) {
				bubble2[i].doNotReuse = false;
			}
		}
		if(seed1 != null) {
			seed1.ignoreBounds = false;
			seed1.doNotReuse = false;
			seed1.doNotDestroy = false;
		}
		if(seed2 != null) {
			seed2.ignoreBounds = false;
			seed2.doNotReuse = false;
			seed2.doNotDestroy = false;
		}
		isComplete = true;
	}
}
