/*
 * Runs a boss spell with three unhittable familiars and a three-phase attack cycle kept in t[30].
 * The phases are an aimed fan of bullets that re-aim themselves, an 8 s rotating spray, and a
 * phase where the familiars scatter and fire rings. In every phase except the ring phase, the
 * familiars circle the boss. Initialize builds the shared re-aim action once, and the fan phase
 * attaches it to each bullet. Terminate clears the familiars once the boss's life reaches zero.
 */
using UnityEngine;

public class Boss3Spell2Event : Event {
	private int famcount = 3;
	private FamiliarEnemy[] fam;
	private BulletAction retarget;
	private static BulletAction.CustomActionDelegate bi;
	
	public Boss3Spell2Event()
	{

	}
	public override void Initialize() 
	{
		IntializeBoss(220);
		boss.MoveTo(0, 0, Var.v.gameHeight * 3 / 4, 1);
		fam = new FamiliarEnemy[famcount];
		for(int i = 0; i < famcount; i++) {
			fam[i] = Var.v.enm.CreateFamiliarEnemy();
			fam[i].isUnhittable = true;
			fam[i].transform.position = epos;
		}
		retarget = new BulletAction();
		retarget.actionType = BulletAction.bulletActionTypes.Cus;
		retarget.actionTime = 0;
		// The custom action fires once a bullet's timer passes 0.5 s: it turns the bullet by up to
		// ±0.5 radians and sets a random speed from 8 to 20. It then sets the timer to 101, beyond
		// the actionDuration of 100.
		retarget.actionDuration = 100;
		retarget.customAction = delegate(Bullet parent)
		{
			if(parent.timer > 0.5f) {
				parent.Rot(1.25f * Random.Range(-0.4f, 0.4f));
				parent.Mag(Random.Range(8, 20));
				parent.timer = 101;
			}
		};

		isInitialized = true;
	}
	
	public override void Update() 
	{
		if(!isInitialized) Initialize();
		t[0] += Time.deltaTime;
		// The phase timers t[1] to t[5] are held at zero for the first second of the spell.
		if(t[0] > 1) t[1] += Time.deltaTime;
		if(t[0] > 1) t[2] += Time.deltaTime;
		if(t[0] > 1) t[3] += Time.deltaTime;
		if(t[0] > 1) t[4] += Time.deltaTime;
		if(t[0] > 1) t[5] += Time.deltaTime;

		// Orbit at radius 5 around the boss, 2π / 3 apart, with the angle advancing with t[0]. The
		// short 0.2 move time lets the familiars track the boss as it moves.
		if(t[30] != 2)for(int i = 0; i < famcount; i++) {
			fam[i].MoveTo(Mathf.Sin(t[0] + i * 6.28f / famcount) * 5 + epos.x,
				0,
				Mathf.Cos(t[0] + i * 6.28f / famcount) * 5 + epos.z,
				0.2f);
		}
		if(t[30] == 0) {// retargetting fan burst
			if(t[1] > 0.5f) {
				Var.v.bm.FireBulletAtTarg(epos, p.ppos, 1, 20).AddAction(retarget).SetType(4, 1);
				// The fan widens as the phase goes on: the upper bound is max(t[2] × 12, 4). At
				// t[2] = 0, the loop runs i = 1 to 3, giving 7 bullets, and at t[2] = 2, it runs i
				// = 1 to 23, giving 47 bullets spaced 0.1 radians apart.
				for(int i = 1; i < Mathf.Max(t[2]*12, 4); i++) {
					Var.v.bm.FireBulletAtTarg(epos, p.ppos, 1, 20).Rot(i * 0.1f).AddAction(retarget).SetType(4, 1);
					Var.v.bm.FireBulletAtTarg(epos, p.ppos, 1, 20).Rot(i * -0.1f).AddAction(retarget).SetType(4, 1);
				}

				t[1] = 0;
			}
			if(t[2] > 4) {
				t[1] = t[2] = 0;
				t[30] = 1;
			}
		} else if(t[30] == 1) {// rotation cloud, 8s
			
			if(t[1] > 8) {
				t[30] = 2;
				// t[1] starts at 2 instead of 0 so the ring phase's one-second scatter triggers on
				// its first frame.
				t[1] = 2;
				t[2] = 0;
				vtemp.Set(Random.Range(-Var.v.gameWidth, Var.v.gameWidth), 0, Random.Range(Var.v.gameHeight*4/5, Var.v.gameHeight));
				boss.MoveTo(vtemp, 1);
			}
			
			if(t[2] > 0.1f) {
				// Every 0.1 s, the loop fires 12 bullets: four at each of the speeds 17, 19 and
				// 21, with rotations ±3 × t[1] and offsets of 0.2, so two arms turn in opposite
				// directions.
				for(int i = 1; i < 4; i++) {
					Var.v.bm.FireBulletInDir(epos, Vector3.back, 1, 15 + i * 2).Rot(t[1] * 3).SetType(7, 1);
					Var.v.bm.FireBulletInDir(epos, Vector3.back, 1, 15 + i * 2).Rot(-t[1] * 3).SetType(7, 1);
					Var.v.bm.FireBulletInDir(epos, Vector3.back, 1, 15 + i * 2).Rot(t[1] * 3 + 0.2f).SetType(7, 1);
					Var.v.bm.FireBulletInDir(epos, Vector3.back, 1, 15 + i * 2).Rot(-t[1] * 3 + 0.2f).SetType(7, 1);
				}
				t[2] = 0;
			}
		}else if(t[30] == 2) {// regular shotgun 
			if(t[1] > 1) {
				t[1] = 0;
				for(int i = 0; i < famcount; i++) {
					vtemp.Set(Random.Range(-Var.v.gameWidth, Var.v.gameWidth), 0, Random.Range(Var.v.gameHeight*4/5, Var.v.gameHeight));
					fam[i].MoveTo(vtemp, 1);
				}
				t[22] ++;
			}

			if(t[2] > 0.4f) {
				t[2] = 0;
				// The integer range leaves out famcount, so num is always a valid drone index.
				int num = Random.Range(0, famcount);
				int col = Random.Range(0, 8);
				// Three 16-bullet rings with a shared colour leave the same familiar at speeds 15,
				// 18 and 21. Passing t[0] as an argument varies each ring from one shot to the
				// next.
				Var.v.bm.FireBulletRing(fam[num].pos, 16, t[0], 1, 15).SetType(6, col);
				Var.v.bm.FireBulletRing(fam[num].pos, 16, t[0], 1, 18).SetType(6, col);
				Var.v.bm.FireBulletRing(fam[num].pos, 16, t[0], 1, 21).SetType(6, col);
			}
			// t[22] counts familiar moves, once per second, so after nine moves the cycle returns
			// to the fan phase.
			if(t[22] > 8) {
				t[30] = 0;
				t[22] = t[1] = t[2] = 0;
			}
		}else {
			// Any unexpected phase value falls back to the fan phase.
			t[30] = 0;
		}

		if(boss.life <= 0) {
			Var.v.st.AddEndStageScore(t[0]);
			Terminate();
		}
	}
	
	public override void Terminate()
	{
		for(int i = 0; i < famcount; i++) {
			if(fam[i] != null) {
				Var.v.enm.ClearEnemy(fam[i]);
			}
		}
		
		isComplete = true;
	}
}
