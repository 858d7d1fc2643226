/*
 * Runs a boss spell in which twelve unhittable familiars, split into two mirrored groups of six,
 * serve as bullet emitters while the boss itself does not fire. Update is a three-phase cycle kept
 * in t[9]: the left group fires, then the right group fires, then both groups move into one of
 * three random formations and fire together. Timers t[] and flags f[] are shared by all phases, so
 * each phase resets the slots it uses before handing over. Initialize must run before any other
 * member; Update calls it on its first frame, and Terminate removes the familiars once the boss's
 * life reaches zero.
 */
using UnityEngine;

public class Boss2Spell5Event : Event {
	private FamiliarEnemy[] arc1;
	private FamiliarEnemy[] arc2;
	private int bubbleCount;
	/// <summary>
	/// Six arc slots, all at full width or inset, with heights from 1/5 up to 4.8/5 of gameHeight;
	/// arc1 uses each slot's negated x and arc2 the x as stored, so the two groups mirror each
	/// other across x = 0.
	/// </summary>
	private Vector3[] arcPos1;
	private Vector3[] arcPos2;

	public Boss2Spell5Event()
	{
	}
	public override void Initialize() 
	{
		IntializeBoss(300);

		boss.MoveTo(0, 0, Var.v.gameHeight * 3 / 4, 1);

		bubbleCount = 6;
		arc1 = new FamiliarEnemy[bubbleCount];
		arc2 = new FamiliarEnemy[bubbleCount];
		arcPos1 = new Vector3[bubbleCount];
		arcPos2 = new Vector3[bubbleCount];

		arcPos1[0] = new Vector3(Var.v.gameWidth, 0, Var.v.gameHeight * 1 / 5);
		arcPos1[1] = new Vector3(Var.v.gameWidth, 0, Var.v.gameHeight * 2 / 5);
		arcPos1[2] = new Vector3(Var.v.gameWidth, 0, Var.v.gameHeight * 3 / 5);
		arcPos1[3] = new Vector3(Var.v.gameWidth, 0, Var.v.gameHeight * 4 / 5);
		arcPos1[4] = new Vector3(Var.v.gameWidth * 3 / 4, 0, Var.v.gameHeight * 4.6f / 5);
		arcPos1[5] = new Vector3(Var.v.gameWidth / 4, 0, Var.v.gameHeight * 4.8f / 5);

		// Two familiars per slot give 2 × bubbleCount = 12 emitters, which Terminate later clears
		// by the same indices.
		for(int i = 0; i < bubbleCount; i++) {
			arc1[i] = Var.v.enm.CreateFamiliarEnemy();
			arc2[i] = Var.v.enm.CreateFamiliarEnemy();

			vtemp.Set(-arcPos1[i].x, 0, arcPos1[i].z);
			arc1[i].transform.position = epos;
			arc1[i].isUnhittable = true;

			vtemp.Set(arcPos1[i].x, 0, arcPos1[i].z);
			arc2[i].transform.position = epos;
			arc2[i].isUnhittable = true;
		}

		isInitialized = true;
	}
	
	public override void Update() 
	{
		if(!isInitialized) Initialize();

		// t[0] is the total spell time and becomes the end score; t[1], the volley clock, only
		// starts counting after the first second.
		t[0] += Time.deltaTime;
		if(t[0] > 1) t[1] += Time.deltaTime;

		// Phase 0: t[2] is both the volley count and the index of the arc1 familiar that fires, so
		// six volleys walk through familiars 0 to 5 in order.
		if(t[9] == 0) {// bubble 1
			if(!f[1]) {
				f[1] = true;
				// t[3] is zeroed so each volley waits 1.2 s for the MoveTo started below, which
				// takes 1 s.
				t[3] = 0;
				for(int i = 0; i < arc1.Length; i++) {
					arc1[i].MoveTo(-arcPos1[i].x, 0, arcPos1[i].z, 1);
					arc2[i].MoveTo(arcPos1[i].x, 0, arcPos1[i].z, 1);
				}
			}

			t[3] += Time.deltaTime;
			if(t[1] > 0.4f && t[3] > 1.2f) {
				t[1] = 0;
				// Each volley fires 24 bullets from one familiar; f[4], flipped at the end of each
				// formation phase, switches between aimed bullets (toward p.ppos, last argument 20
				// + i) and random scatter.
				for(int i = 0; i < 24; i++) {
					if(f[4]) {
						Var.v.bm.FireBulletAtTarg(arc1[(int)t[2]].pos, p.ppos, 1, 20+i).SetType(12, 2);
					} else {
						Var.v.bm.FireBulletInDir(arc1[(int)t[2]].pos, Vector3.back, Random.Range(0.8f, 2f), 10).SetType(12, 2).Rot(Random.Range(0, 6.28f));
					}
				}
				t[2]++;
				// Once t[2] reaches 6 it is past the last index 5, so the phase ends before an
				// out-of-range familiar can be read.
				if(t[2] > 5) {
					f[2] = true;
				}
			}

			if(f[2]) {
				// Taking the value modulo 3 moves 0 to 1, 1 to 2 and 2 back to 0; f[1] is cleared
				// so the next phase runs its one-time setup.
				t[9] = (t[9]+1)%3;
				f[1] = f[2] = false;
				t[1] = t[2] = 0;
			}
		}
		else if(t[9] == 1) {// bubble 2
			if(!f[1]) {
				f[1] = true;
				for(int i = 0; i < arc1.Length; i++) {
					arc1[i].MoveTo(-arcPos1[i].x, 0, arcPos1[i].z, 1);
					arc2[i].MoveTo(arcPos1[i].x, 0, arcPos1[i].z, 1);
				}
			}

			t[3] += Time.deltaTime;
			if(t[1] > 0.4f && t[3] > 1.2f) {
				t[1] = 0;
				for(int i = 0; i < 24; i++) {
					if(f[4]) {
						Var.v.bm.FireBulletAtTarg(arc2[(int)t[2]].pos, p.ppos, 1, 20+i).SetType(12, 2);
					} else {
						Var.v.bm.FireBulletInDir(arc2[(int)t[2]].pos, Vector3.back, Random.Range(0.8f, 2f), 10).SetType(12, 2).Rot(Random.Range(0, 6.28f));
					}
				}
				t[2]++;
				if(t[2] > 5) {
					f[2] = true;
				}
			}

			if(f[2]) {
				t[9] = (t[9]+1)%3;
				f[1] = f[2] = false;
				t[1] = t[2] = 0;
			}
		}
		else if(t[9] == 2) {// start new formation
			if(!f[1]) {
				f[1] = true;
				// choose formation
				t[8] = Random.Range(0, 3);
				if(t[8] == 0) {
				// single clusters
					boss.MoveTo(0, 0, Var.v.gameHeight * 4 / 5, 1);
					arc1[0].MoveTo(0, 0, Var.v.gameHeight * 3.5f / 5, 1);
					arc1[1].MoveTo(-Var.v.gameWidth / 2, 0, Var.v.gameHeight * 2.8f / 5, 1);
					arc1[2].MoveTo(-Var.v.gameWidth * 1 / 4, 0, Var.v.gameHeight * 1.4f / 5, 1);
					arc1[3].MoveTo(-Var.v.gameWidth * 3 / 4, 0, Var.v.gameHeight * 1.8f / 5, 1);
					arc1[4].MoveTo(-Var.v.gameWidth * 1 / 4, 0, Var.v.gameHeight * 0.3f / 5, 1);
					arc1[5].MoveTo(-Var.v.gameWidth * 3 / 4, 0, Var.v.gameHeight * 0.6f / 5, 1);
					arc2[0].MoveTo(Var.v.gameWidth / 2, 0, Var.v.gameHeight * 2.8f / 5, 1);
					arc2[1].MoveTo(0, 0, Var.v.gameHeight * 2.2f / 5, 1);
					arc2[2].MoveTo(Var.v.gameWidth * 1 / 4, 0, Var.v.gameHeight * 1.4f / 5, 1);
					arc2[3].MoveTo(Var.v.gameWidth * 3 / 4, 0, Var.v.gameHeight * 1.8f / 5, 1);
					arc2[4].MoveTo(Var.v.gameWidth * 1 / 4, 0, Var.v.gameHeight * 0.3f / 5, 1);
					arc2[5].MoveTo(Var.v.gameWidth * 3 / 4, 0, Var.v.gameHeight * 0.6f / 5, 1);
				} else if(t[8] == 1) {
				// ring
					boss.MoveTo(0, 0, Var.v.gameHeight / 2, 1);
					// Ring placement: x = sin(angle) × radius and z = cos(angle) × radius +
					// gameHeight / 2, so angle 0 is directly above the centre. arc1 sits at radius
					// gameWidth / 2 and arc2 at 0.9 × gameWidth, each in six steps of about 60°;
					// for example, i = 3 gives about π and puts the familiar at (0, gameHeight / 2
					// − radius).
					arc1[0].MoveTo(Mathf.Sin(0 * 6.283f / 6) * (Var.v.gameWidth / 2), 0, Mathf.Cos(0 * 6.283f / 6) * (Var.v.gameWidth / 2) + Var.v.gameHeight / 2, 1);
					arc1[1].MoveTo(Mathf.Sin(1 * 6.283f / 6) * (Var.v.gameWidth / 2), 0, Mathf.Cos(1 * 6.283f / 6) * (Var.v.gameWidth / 2) + Var.v.gameHeight / 2, 1);
					arc1[2].MoveTo(Mathf.Sin(2 * 6.283f / 6) * (Var.v.gameWidth / 2), 0, Mathf.Cos(2 * 6.283f / 6) * (Var.v.gameWidth / 2) + Var.v.gameHeight / 2, 1);
					arc1[3].MoveTo(Mathf.Sin(3 * 6.283f / 6) * (Var.v.gameWidth / 2), 0, Mathf.Cos(3 * 6.283f / 6) * (Var.v.gameWidth / 2) + Var.v.gameHeight / 2, 1);
					arc1[4].MoveTo(Mathf.Sin(4 * 6.283f / 6) * (Var.v.gameWidth / 2), 0, Mathf.Cos(4 * 6.283f / 6) * (Var.v.gameWidth / 2) + Var.v.gameHeight / 2, 1);
					arc1[5].MoveTo(Mathf.Sin(5 * 6.283f / 6) * (Var.v.gameWidth / 2), 0, Mathf.Cos(5 * 6.283f / 6) * (Var.v.gameWidth / 2) + Var.v.gameHeight / 2, 1);
					arc2[0].MoveTo(Mathf.Sin(0 * 6.283f / 6) * (Var.v.gameWidth * 0.9f), 0, Mathf.Cos(0 * 6.283f / 6) * (Var.v.gameWidth * 0.9f) + Var.v.gameHeight / 2, 1);
					arc2[1].MoveTo(Mathf.Sin(1 * 6.283f / 6) * (Var.v.gameWidth * 0.9f), 0, Mathf.Cos(1 * 6.283f / 6) * (Var.v.gameWidth * 0.9f) + Var.v.gameHeight / 2, 1);
					arc2[2].MoveTo(Mathf.Sin(2 * 6.283f / 6) * (Var.v.gameWidth * 0.9f), 0, Mathf.Cos(2 * 6.283f / 6) * (Var.v.gameWidth * 0.9f) + Var.v.gameHeight / 2, 1);
					arc2[3].MoveTo(Mathf.Sin(3 * 6.283f / 6) * (Var.v.gameWidth * 0.9f), 0, Mathf.Cos(3 * 6.283f / 6) * (Var.v.gameWidth * 0.9f) + Var.v.gameHeight / 2, 1);
					arc2[4].MoveTo(Mathf.Sin(4 * 6.283f / 6) * (Var.v.gameWidth * 0.9f), 0, Mathf.Cos(4 * 6.283f / 6) * (Var.v.gameWidth * 0.9f) + Var.v.gameHeight / 2, 1);
					arc2[5].MoveTo(Mathf.Sin(5 * 6.283f / 6) * (Var.v.gameWidth * 0.9f), 0, Mathf.Cos(5 * 6.283f / 6) * (Var.v.gameWidth * 0.9f) + Var.v.gameHeight / 2, 1);
				} else if(t[8] == 2) {
				// spear
					boss.MoveTo(0, 0, Var.v.gameHeight / 2, 1);
					// The angle step is 2π / 12, so arc1 takes angles 0 to 5 and arc2 angles 6 to
					// 11. Together the twelve familiars fill one full circle of radius 0.8 ×
					// gameWidth around the centre.
					arc1[0].MoveTo(Mathf.Sin(0 * 6.283f / 12) * (Var.v.gameWidth * 0.8f), 0, Mathf.Cos(0 * 6.283f / 12) * (Var.v.gameWidth * 0.8f) + Var.v.gameHeight / 2, 1);
					arc1[1].MoveTo(Mathf.Sin(1 * 6.283f / 12) * (Var.v.gameWidth * 0.8f), 0, Mathf.Cos(1 * 6.283f / 12) * (Var.v.gameWidth * 0.8f) + Var.v.gameHeight / 2, 1);
					arc1[2].MoveTo(Mathf.Sin(2 * 6.283f / 12) * (Var.v.gameWidth * 0.8f), 0, Mathf.Cos(2 * 6.283f / 12) * (Var.v.gameWidth * 0.8f) + Var.v.gameHeight / 2, 1);
					arc1[3].MoveTo(Mathf.Sin(3 * 6.283f / 12) * (Var.v.gameWidth * 0.8f), 0, Mathf.Cos(3 * 6.283f / 12) * (Var.v.gameWidth * 0.8f) + Var.v.gameHeight / 2, 1);
					arc1[4].MoveTo(Mathf.Sin(4 * 6.283f / 12) * (Var.v.gameWidth * 0.8f), 0, Mathf.Cos(4 * 6.283f / 12) * (Var.v.gameWidth * 0.8f) + Var.v.gameHeight / 2, 1);
					arc1[5].MoveTo(Mathf.Sin(5 * 6.283f / 12) * (Var.v.gameWidth * 0.8f), 0, Mathf.Cos(5 * 6.283f / 12) * (Var.v.gameWidth * 0.8f) + Var.v.gameHeight / 2, 1);
					arc2[0].MoveTo(Mathf.Sin(6 * 6.283f / 12) * (Var.v.gameWidth * 0.8f), 0, Mathf.Cos(6 * 6.283f / 12) * (Var.v.gameWidth * 0.8f) + Var.v.gameHeight / 2, 1);
					arc2[1].MoveTo(Mathf.Sin(7 * 6.283f / 12) * (Var.v.gameWidth * 0.8f), 0, Mathf.Cos(7 * 6.283f / 12) * (Var.v.gameWidth * 0.8f) + Var.v.gameHeight / 2, 1);
					arc2[2].MoveTo(Mathf.Sin(8 * 6.283f / 12) * (Var.v.gameWidth * 0.8f), 0, Mathf.Cos(8 * 6.283f / 12) * (Var.v.gameWidth * 0.8f) + Var.v.gameHeight / 2, 1);
					arc2[3].MoveTo(Mathf.Sin(9 * 6.283f / 12) * (Var.v.gameWidth * 0.8f), 0, Mathf.Cos(9 * 6.283f / 12) * (Var.v.gameWidth * 0.8f) + Var.v.gameHeight / 2, 1);
					arc2[4].MoveTo(Mathf.Sin(10 * 6.283f / 12) * (Var.v.gameWidth * 0.8f), 0, Mathf.Cos(10 * 6.283f / 12) * (Var.v.gameWidth * 0.8f) + Var.v.gameHeight / 2, 1);
					arc2[5].MoveTo(Mathf.Sin(11 * 6.283f / 12) * (Var.v.gameWidth * 0.8f), 0, Mathf.Cos(11 * 6.283f / 12) * (Var.v.gameWidth * 0.8f) + Var.v.gameHeight / 2, 1);
				}
				// Zeroed after the MoveTo calls so that firing starts 2.4 s later, once the 1 s
				// moves are over.
				t[3] = 0;
			}

			t[3] += Time.deltaTime;
			if(t[3] > 2.4f) {
				if(t[8] == 0) {
					// Every 0.1 s, all twelve familiars fire together, and each burst increments
					// t[2].
					if(t[1] > 0.1f) {
						for(int i = 0; i < bubbleCount; i++) {
							Var.v.bm.FireBulletInDir(arc1[i].pos, Vector3.back, Random.Range(1, 3f), 30).SetType(12, 6).Rot(Random.Range(-0.9f, 0.9f));
							Var.v.bm.FireBulletInDir(arc2[i].pos, Vector3.back, Random.Range(1, 3f), 30).SetType(12, 6).Rot(Random.Range(-0.9f, 0.9f));
						}
						t[1] = 0;
						t[2]++;
					}
				} else if(t[8] == 1) {
				// target boss
					if(t[1] > 0.1f) {
						for(int i = 0; i < bubbleCount; i++) {
							// epos is the boss position, so these bullets converge on the boss.
							// The −40 and 40 pairs get different rotation spreads: ±0.5 and ±0.1.
							Var.v.bm.FireBulletAtTarg(arc1[i].pos, epos, 1, -40).SetType(12, 5).Rot(Random.Range(-0.5f, 0.5f));
							Var.v.bm.FireBulletAtTarg(arc2[i].pos, epos, 1, -40).SetType(12, 5).Rot(Random.Range(-0.5f, 0.5f));
							Var.v.bm.FireBulletAtTarg(arc1[i].pos, epos, 1, 40).SetType(12, 5).Rot(Random.Range(-0.1f, 0.1f));
							Var.v.bm.FireBulletAtTarg(arc2[i].pos, epos, 1, 40).SetType(12, 5).Rot(Random.Range(-0.1f, 0.1f));
						}
						t[1] = 0;
						t[2]++;
					}
				} else if(t[8] == 2) {
					if(t[1] > 0.1f) {
						for(int i = 0; i < bubbleCount; i++) {
							Var.v.bm.FireBulletAtTarg(arc1[i].pos, epos, Random.Range(1, 3f), -30).SetType(12, 4).Rot(Random.Range(-1f, 1f));
							Var.v.bm.FireBulletAtTarg(arc2[i].pos, epos, Random.Range(1, 3f), -30).SetType(12, 4).Rot(Random.Range(-1f, 1f));
						}
						t[1] = 0;
						t[2]++;
					}
				}
			}
			// Nine bursts, at t[2] = 9, end the phase; f[4] is flipped below, so the aimed and
			// scatter variants of phases 0 and 1 alternate from one cycle to the next.
			if(t[2] > 8) {
				f[2] = true;
			}

			if(f[2]) {
				f[4] = !f[4];
				t[9] = (t[9]+1)%3;
				f[1] = f[2] = false;
				t[1] = t[2] = 0;
			}
		}

		// The check runs after the phase logic every frame, and t[0] is passed in as the score.
		if(boss.life <= 0) {
			Var.v.st.AddEndStageScore(t[0]);
			Terminate();
		}
	}
	
	public override void Terminate()
	{
		// Removes both groups of familiars through the enemy manager; a slot that was never filled
		// is skipped by its null check.
		for(int i = 0; i < bubbleCount; i++) {
			if(arc1[i] != null) {
				Var.v.enm.ClearEnemy(arc1[i]);
			}
			if(arc2[i] != null) {
				Var.v.enm.ClearEnemy(arc2[i]);
			}
		}
		isComplete = true;
	}
}
