/*
 * Runs a boss spell frame by frame. The boss hops around the upper field while eighteen minor
 * enemies, in three rings of six, orbit it. A ring slot that reads as null gets a new enemy after
 * eight seconds. Timers live in the inherited t array and flags in f. Initialize runs lazily from
 * the first Update, and Terminate clears the remaining ring enemies when the boss's life reaches
 * zero.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Boss4Spell5Event : Event { // ROBOT REV
	// [0] - Elapsed time
	// [1] - Laser Timer
	// [2] - Bullet Dir Timer
  // [3] - Bullet Firing Timer
  // [8] - Enemy fire timer
  // [9] - Enemy move timer
  // [f2] - Bullet Spin dir
	private int ringCount;
	private SpellEnemy[,] ring;
	private float[,] ringRespawnTimer;
  
	public Boss4Spell5Event() {}

  public override void Initialize () {
    // Boss Init
    IntializeBoss(40)
			.MoveTo(0,0,Var.v.gameHeight*3/4,1f);

	ringCount = 6;
	ring = new SpellEnemy[3,ringCount];
	ringRespawnTimer = new float[3,ringCount];

	for(int i = 0; i<3; i++) {
		for(int j = 0; j<ringCount; j++) {
			ringRespawnTimer[i,j] = 0f;
      ring[i,j] = Var.v.enm.CreateMinorEnemy(i,19) as SpellEnemy;
			float u = UnityEngine.Random.Range(0,Mathf.PI*2f);
			vtemp.Set(Mathf.Cos(u)*Var.v.gameHeight*1.5f,
				0,Mathf.Sin(u)*Var.v.gameHeight*1.5f+Var.v.gameHeight/2
			);
			ring[i,j].pos = vtemp;
		}
	}

    isInitialized=true;
  }
  public override void Update () {
	  if(!isInitialized) {Initialize();}

		t[0] += Time.deltaTime;
		// Only t[0] runs during the first second, so lasers, rings, volleys and hops wait while
		// the boss moves into place.
		if(t[0]>1) {
			t[1] += Time.deltaTime;
			t[2] += Time.deltaTime;
			t[3] += Time.deltaTime;
			t[8] += Time.deltaTime;
			t[9] += Time.deltaTime;
		}

		for(int i = 0; i<3; i++) {
			float ringRadius;
			// Radius per ring index: 0 gives 4, 1 gives 8, 2 gives 12.
			switch(i) {
				case 0:
					ringRadius = 4;
					break;
				case 1:
					ringRadius = 8;
					break;
				case 3:
					ringRadius = 12;
					break;
				default:
					ringRadius = 12;
					break;
			}
			for(int j = 0; j<ringCount; j++) {
				// Members sit 60 degrees apart. Ring 0 turns by +t[0], ring 1 by −t[0] and ring 2
				// at twice the rate.
				float ringAngle = Mathf.PI*2f*j/ringCount;
				switch(i) {
					case 0:
						ringAngle+=t[0];
						break;
					case 1:
						ringAngle+=-t[0];
						break;
					case 3:
						ringAngle+=t[0]*2f;
						break;
					default:
						ringAngle+=t[0]*2f;
						break;
				}

				vtemp.Set(Mathf.Cos(ringAngle)*ringRadius+epos.x,0,Mathf.Sin(ringAngle)*ringRadius+epos.z);
				if(ring[i,j]!=null) {
					ring[i,j].MoveTo(vtemp,.4f);

					// Every live member fires on the same frame, because t[8] is only reset after
					// the loop. Volleys begin after five seconds.
					if(t[0]>5f && t[8] > 0.3f) {
						Var.v.bm.FireBulletAtTarg(ring[i,j].pos,epos,1f,UnityEngine.Random.Range(-20f,-10f))
							.SetType(4,14);
					}
				} else {
					ringRespawnTimer[i,j] += Time.deltaTime;

					// A respawned enemy appears above the field at z = 1.5 × gameHeight, and the
					// MoveTo above pulls it into formation on later frames.
					if(ringRespawnTimer[i,j]>8) {
		        ringRespawnTimer[i,j] = 0;
						float ang = UnityEngine.Random.Range(0,Mathf.PI*2f);
			      vtemp.Set(Var.v.gameWidth*UnityEngine.Random.Range(-1.5f,1.5f),
				      0,Var.v.gameHeight*1.5f
			      );

			      ring[i,j] = Var.v.enm.CreateMinorEnemy(i,19) as SpellEnemy;
						ring[i,j].pos = vtemp;
					}
				}
			}
		}

		if(t[8]>0.3f) {t[8] = 0;}

		if(t[9]>2f) {
			boss.MoveTo(Var.v.gameWidth*UnityEngine.Random.Range(-0.5f,0.5f),
				0,Var.v.gameHeight*UnityEngine.Random.Range(0.6f,0.8f),2f);
			t[9] = 0;
		}

		if(t[1] > 0.5f) {
			t[1] = 0;
			vtemp.Set(Mathf.Sin(t[0]),0,Mathf.Cos(t[0]));
			Var.v.bm.FireLaserInDir(epos,vtemp,1f,0.5f,2f);
		}

		// Cadence: f[3] stays off for 2 s, then on for 1 s, and each switch-on flips the spin sign
		// held in f[2].
		if(t[2] > 2f && !f[3]) {
			f[3] = true;
			f[2] = !f[2];
			t[2] = 0;
		}
		else if(t[2] > 1f && f[3]) {
			f[3] = false;
			t[2] = 0;
		}

		if(t[3] > 0.15f && f[3]) {
			// The speed grows through the burst; at t[2] = 0.5 a ring flies at 15.
			Var.v.bm.FireBulletRing(epos,8,(f[2]?1:-1)*t[0],1f,10f+t[2]*10f)
				.SetType(3,5);
			t[3] = 0;
		}


		if(boss.life<=0) {
			Var.v.st.AddEndStageScore(t[0]);
		  Terminate();
		}
  }
  public override void Terminate () {
	for(int i = 0; i<3; i++) {
		for(int j = 0; j<ringCount; j++) {
			if(ring[i,j]!=null) {
		      Var.v.enm.ClearEnemy(ring[i,j]);
		  }
		}
	}

    isComplete=true;
  }
}
