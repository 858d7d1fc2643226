/*
 * Four boss spells, each driven once per frame by Update, with timers in the inherited t array and
 * flags in f. Each initializes lazily on its first Update and finishes through Terminate, which
 * clears any familiars it made and sets isComplete. Three spells end when the boss's life reaches
 * zero and then add elapsed time t[0] to the end-stage score; the fourth ends after four scripted
 * spawning phases. Bullet behaviour after launch comes from BulletAction delegates that read and
 * rewrite each bullet's own timer.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Six unhittable familiars circle the boss at radius 5 and fire in bursts. The boss lobs a
/// bursting mortar at the player every two seconds, and lasers track the player in short windows.
/// </summary>
public class Boss5Spell1Event : Event {
	// [0] - Elapsed time
	// [1] - fire timer
  // [2] - mortar timer
  // [3] - laser timer
  // [5] - move timer
	private FamiliarEnemy[] fam;
	public BulletAction mortar;
    public BulletAction mortarPiece;

	public Boss5Spell1Event() {}

    public override void Initialize () {
		// Boss Init
		IntializeBoss(220)
				.MoveTo(0,0,Var.v.gameHeight*4/5,1f);

		// Spell Init
		fam = new FamiliarEnemy[6];
		for(int i = 0; i<fam.Length; i++) {
			fam[i] = Var.v.enm.CreateFamiliarEnemy();
			fam[i].isUnhittable = true;
			fam[i].SetPos(epos);
		}

        // Each frame this subtracts 2·Δt from the z of the fragment's direction, bending fragments
        // steadily toward −z the longer they fly.
        mortarPiece = new BulletAction {
            actionType = BulletAction.bulletActionTypes.Cus,
            actionTime = 0,
            actionDuration = 100f,
            customAction = delegate (Bullet parent) {
                vtemp.Set(0f, 0f, -Time.deltaTime * 2f);
                parent.Dir(parent.dir + vtemp);
            }
        };

        mortar = new BulletAction {
            actionType = BulletAction.bulletActionTypes.Cus,
            actionTime = 0,
            actionDuration = 100f,
            customAction = delegate (Bullet parent) {
                // After 0.8 s of flight the shell changes type and bursts into ten fragments along
                // its own direction, at random speeds of 12–20 and random turns of ±2.
                if (parent.timer > 0.8f) {
                    parent.SetType(16, 2);

                    for (int i = 0; i < 10; i++) {
                        Var.v.bm.FireBulletInDir(parent.pos,parent.dir,1f,UnityEngine.Random.Range(12f, 20f)).
                            SetType(2, UnityEngine.Random.Range(0, 8)).Rot(UnityEngine.Random.Range(-2f, 2f)).AddAction(mortarPiece);
                    }

                    // Moves the timer to 200, past both the 0.8 trigger and the action's duration
                    // of 100.
                    parent.timer = 200;
                }
            }
        };

        isInitialized=true;
    }

    public override void Update () {
	    if(!isInitialized) {Initialize();}

		for(int i = 0; i<fam.Length; i++) {
			vtemp.Set(Mathf.Sin(t[0]*5f+i/6f*Mathf.PI*2f)*5,0,Mathf.Cos(t[0]*5f+i/6f*Mathf.PI*2f)*5);
			fam[i].transform.position = vtemp + epos;
		}

		t[0] += Time.deltaTime;
    	t[1] += Time.deltaTime;
		t[2] += Time.deltaTime;
		t[3] += Time.deltaTime;
		t[4] += Time.deltaTime;
		t[5] += Time.deltaTime;

		// Movement cycle: f[4] is false for 1 s, then true for 0.4 s of familiar fire. The boss
		// then hops to a random point in the top fifth of the field, and the cycle restarts.
		if(t[5]>1f && !f[4]) {
			t[5] = 0;
			f[4] = true;
		}
		else if(t[5]>0.4f && f[4]) {
			t[5] = 0;
			f[4] = false;
			boss.MoveTo(
				UnityEngine.Random.Range(-Var.v.gameWidth/2f,Var.v.gameWidth/2f),
				0,
				UnityEngine.Random.Range(Var.v.gameHeight*4/5,Var.v.gameHeight),
				1f
			);
		}

		// Inside the 0.4 s window each familiar fires every 0.02 s along its line to the boss,
		// with a negative speed from −25 to −15.
		if(f[4] && t[1]>0.02f) {
			for(int i = 0; i<fam.Length; i++) {
				Var.v.bm.FireBulletAtTarg(fam[i].pos,epos,1f,UnityEngine.Random.Range(-25f,-15f))
					.SetType(10,UnityEngine.Random.Range(0,8));
			}
			t[1] = 0;
		}

		if(t[2] > 2) {
			t[2] = 0;
            Var.v.bm.FireBulletAtTarg(epos, p.ppos, 2, 15).SetType(12, 4).Rot(UnityEngine.Random.Range(-.5f, 0.5f)).AddAction(mortar);
		}

	    // Lasers run in windows: f[3] is off for 4 s, then on for 1 s, with one laser at the
	    // player every 0.2 s while on.
	    if(t[3] > 4f && !f[3]) {
			f[3] = true;
			t[3] = 0;
		}
		else if (t[3] > 1f && f[3]) {
			f[3] = false;
			t[3] = 0;
		}

        if(f[3] && t[4]>0.2f) {
            t[4] = 0;
            Var.v.bm.FireLaserAtTar(epos,p.ppos,1f,1f,1.3f);
        }
    
    	if(boss.life<=0) {
			Var.v.st.AddEndStageScore(t[0]);
        	Terminate();
        }
    }

    public override void Terminate () {
	    for (int i = 0; i < fam.Length; i++) {
	        Var.v.enm.ClearEnemy(fam[i]);
	    }

        isComplete = true;
    }
}

/// <summary>
/// Four unhittable familiars spiral out from the field centre and leave bullets along their trails.
/// The spell cycles through three patterns chosen by t[9] (0, 1, 2) until the boss's life reaches
/// zero.
/// </summary>
public class Boss5Spell2Event : Event {
	// [0] - Elapsed time
	// [1] - fire timer
	// [2] - dly timer
    // [3] - phase timer
	// [9] - Phase
	// [f9] - begin next
	// [f2] - fire bul next cycle
	private FamiliarEnemy[] fam;
	private int famCount = 4;

	private BulletAction wave;

	// Create a delegate and a method that refers to it in BulletAction
	static BulletAction.CustomActionDelegate waveCustomAction = delegate (Bullet parent) {
		// Timer values mark stages. After 1 s the bullet turns once by up to ±0.4, and the timer
		// jumps to 100 to record that the turn is done.
		if(parent.timer > 1f && parent.timer < 100f) {
			parent.Rot(UnityEngine.Random.Range(-0.4f,0.4f));
			parent.timer = 100f;
		}
		else if (parent.timer > 100f && parent.timer < 110f) {
			// Between 100 and 110 the speed ramps at 5 per second, under a cap redrawn each frame
			// from 8–12; at timer 101 the speed is 5.
			parent.Mag(Mathf.Min((parent.timer-100f)*5f,UnityEngine.Random.Range(8f,12f)));
		}
		else {
			
		}
	};

    public Boss5Spell2Event() {}

    public override void Initialize () {
		// Boss Init
		IntializeBoss(500)
				.MoveTo(0,0,Var.v.gameHeight*1/2,1f);

		// Spell Init
		fam = new FamiliarEnemy[famCount];
		for(int i = 0; i<famCount; i++) {
			fam[i] = Var.v.enm.CreateFamiliarEnemy();
			fam[i].isUnhittable = true;
			fam[i].transform.position = epos;
		}

		// Action Init
		wave = new BulletAction {
			actionType = BulletAction.bulletActionTypes.Cus,
			actionTime = 0,
			actionDuration = 110,
			customAction = waveCustomAction
		};
	
        isInitialized=true;
    }

    public override void Update () {
	    if(!isInitialized) {Initialize();}

		t[0] += Time.deltaTime;
		if(t[0]>1f) {
			t[1] += Time.deltaTime;
			t[2] += Time.deltaTime;
		}

		switch (Mathf.RoundToInt(t[9])) {
			case 0:
				Phase1();
				break;
			case 1 :
				Phase2();
				break;
			case 2 :	
				Phase3();
				break;
		}

		// A phase raises f[9] when it is done. Clearing f[1] and t[3] here lets the next phase
		// re-prime itself on its first call.
		if(f[9]) {
			f[9] = false;
			f[1] = false;
			t[3] = 0f;
			t[9] = (t[9]+1f)%3f;
		}

		if(boss.life<=0) {
			Var.v.st.AddEndStageScore(t[0]);
        	Terminate();
        }
    }

	private void Phase1() {
		// FLOWER
		if(!f[1]) {
			f[1]=true;
			t[1]=3f;
		}

		if(t[1]>4f) {  // Strafe stage
			 for (int i = 0; i < fam.Length; i++) {
				 fam[i].SetPos(epos);
			 }

			t[1] = 0;
			f[3] = !f[3];
			t[3]++;
		}
		else {
			if(t[2]>0.1f) {
				f[2] = true;
				t[2] = 0f;
			}

			// vtemp keeps the familiar's position from before this frame's move, so bullets are
			// aimed back along the path it just travelled.
			for (int i = 0; i < fam.Length; i++) {
				vtemp.Set(fam[i].pos.x,0,fam[i].pos.z);

				// The radius is t[1]·10 around (0, gameHeight/2), and the angle also advances with
				// t[1]; at t[1] = 2 each familiar is 20 units out.
				fam[i].SetPos(
				t[1]*10f*Mathf.Cos(t[1]+Mathf.PI*2f*i/fam.Length),
				0,
				t[1]*10f*Mathf.Sin(t[1]+Mathf.PI*2f*i/fam.Length)+Var.v.gameHeight*1/2
				);

				if(f[2]) {
					if(f[3]) {
						Var.v.bm.FireBulletAtTarg(fam[i].pos,vtemp,1f,5f)
							.SetType(3,5);
					}
					else {
						Var.v.bm.FireBulletAtTarg(fam[i].pos,vtemp,1f,5f)
							.SetType(3,7).Rot(1.7f);
						Var.v.bm.FireBulletAtTarg(fam[i].pos,vtemp,1f,5f)
							.SetType(3,9).Rot(-1.7f);
					}
				}
			}

			f[2] = false;
		}

		if(t[3]>2) {
			f[9] = true;
		}
	}

	private void Phase2() {
		if(!f[1]) {
			f[1]=true;
			t[1]=3f;
		}

		if(t[1]>4f) {  // Strafe stage
			 for (int i = 0; i < fam.Length; i++) {
				 fam[i].SetPos(epos);
			 }

			t[1] = 0;
			// A fresh random angle in ±3 rad is fixed for each spiral, so in this phase the
			// familiars fly out along straight spokes.
			t[4] = UnityEngine.Random.Range(-3f,3f);
			t[3]++;
		}
		else {
			if(t[2]>0.15f) {
				f[2] = true;
				t[2] = 0f;
			}

			for (int i = 0; i < fam.Length; i++) {
				vtemp.Set(fam[i].pos.x,0,fam[i].pos.z);

				fam[i].SetPos(
				t[1]*10f*Mathf.Cos(t[4]+Mathf.PI*2f*i/fam.Length),
				0,
				t[1]*10f*Mathf.Sin(t[4]+Mathf.PI*2f*i/fam.Length)+Var.v.gameHeight*1/2
				);

				if(f[2]) {
					Var.v.bm.FireBulletAtTarg(fam[i].pos,vtemp,1f,1f)
						 .SetType(3,2).Rot(2.4f).AddAction(wave);
					Var.v.bm.FireBulletAtTarg(fam[i].pos,vtemp,1f,1f)
						 .SetType(3,4).Rot(-2.4f).AddAction(wave);
				}
			}

			f[2] = false;
		}

		if(t[3]>2) {
			f[9] = true;
		}
	}

	private void Phase3() {
		// SWITCH
		if(!f[1]) {
			f[1]=true;
			t[1]=3f;
		}

		if(t[1]>4f) {
			for (int i = 0; i < fam.Length; i++) {
				fam[i].SetPos(epos);
			}

			t[1] = 0;
			f[3] = !f[3];
			t[3]++;
			// The int overload of Random.Range gives 0–11, used as the bullet variant for the
			// whole next spiral.
			t[7] = UnityEngine.Random.Range(0,12);
		}
		else {
			if(t[2]>0.1f) {
				f[2] = true;
				t[2] = 0f;
			}

			for (int i = 0; i < fam.Length; i++) {
				vtemp.Set(fam[i].pos.x,0,fam[i].pos.z);

				// The familiars span only a half turn (π·i/4), and the spoke turns at −2 rad/s as
				// it grows.
				fam[i].SetPos(
				t[1]*10f*Mathf.Cos(-t[1]*2f+Mathf.PI*i/fam.Length),
				0,
				t[1]*10f*Mathf.Sin(-t[1]*2f+Mathf.PI*i/fam.Length)+Var.v.gameHeight*1/2
				);

				if(f[2]) {
					Var.v.bm.FireBulletAtTarg(fam[i].pos,vtemp,1f,5f)
						.SetType(3,Mathf.RoundToInt(t[7]));
				}
			}

			f[2] = false;
		}

		if(t[3]>2) {
			f[9] = true;
		}
	}

    public override void Terminate () {
	    // Remove any existing uneeded enemies
	    for (int i = 0; i < fam.Length; i++) {
		    if (fam[i] != null) {
			    Var.v.enm.ClearEnemy(fam[i]);
		    }
	    }
	
        isComplete = true;
    }
}

/// <summary>
/// Four scripted phases of spawned minor enemies, with no boss setup. The spell ends once the phase
/// counter passes 3.
/// </summary>
public class Boss5Spell3Event : Event { // BITS
	// [0] - Elapsed time
	// [1] - Generic Timer
	// [2] - Direction specification
	// [3] - Time spent in phase
    private int phase;


	public Boss5Spell3Event() {}

    public override void Initialize () {
	    phase = 0;
    	
        isInitialized=true;
    }

    public override void Update () {
	    if (!isInitialized) {
		    Initialize();
		    // Loading t[1] above 0.8 makes Phase0 spawn on the very first frame.
		    t[1] = 6f;
	    }

	    t[0] += Time.deltaTime;

	    if (phase == 0) {
		    Phase0();
	    }
	    else if (phase == 1) {
		    Phase1();
	    }
	    else if (phase == 2) {
		    Phase2();
	    }
	    else if (phase == 3) {
		    Phase3();
	    }

	    CheckPhaseProgress();

	    if (phase > 3) {
		    Var.v.st.AddEndStageScore(t[0]);
		    Terminate();
	    }
    }

    /** Check to see if a phase is complete, also resets the current phase */
    private void CheckPhaseProgress() {
	    if (f[0]) {
		    phase++;
		    Debug.Log("Phase " + phase);

		    // Resets every flag and the matching timer but the elapsed time t[0]; t is assumed to be
		    // at least as long as f.
		    for (int i = 0; i < f.Length; i++) {
			    f[i] = false;
			    if (i > 0) t[i] = 0f;
		    }
	    }
    }

    /** The phase where bit circles come from above slowly spinning */
    public void Phase0() {
	    t[1] += Time.deltaTime;

	    // Each 0.8 s step spawns at an x chosen by t[2] (12, 11, 10, 8, 4, 1, −2, −5), with the
	    // sign flipped by f[2]. The phase ends on the 21st step.
	    if (t[1] > 0.8f) {
		    t[3]++;
		    t[1] = 0;

		    switch ((int) t[2]) {
			    case 0:
				    Var.v.enm.CreateDropDownEnemy(12 * (f[2] ? 1 : -1), 5);
				    break;
			    case 1:
				    Var.v.enm.CreateDropDownEnemy(11 * (f[2] ? 1 : -1), 5);
				    break;
			    case 2:
				    Var.v.enm.CreateDropDownEnemy(10 * (f[2] ? 1 : -1), 5);
				    break;
			    case 3:
				    Var.v.enm.CreateDropDownEnemy(8 * (f[2] ? 1 : -1), 5);
				    break;
			    case 4:
				    Var.v.enm.CreateDropDownEnemy(4 * (f[2] ? 1 : -1), 5);
				    break;
			    case 5:
				    Var.v.enm.CreateDropDownEnemy(1 * (f[2] ? 1 : -1), 5);
				    break;
			    case 6:
				    Var.v.enm.CreateDropDownEnemy(-2 * (f[2] ? 1 : -1), 5);
				    break;
			    case 7:
				    Var.v.enm.CreateDropDownEnemy(-5 * (f[2] ? 1 : -1), 5);
				    break;
			    case 8:
				    // Setting t[2] to −2 and then incrementing leaves −1, which matches no case.
				    // One more step stays silent before the sequence restarts at 0 on the other
				    // side.
				    t[2] = -2;
				    f[2] = !f[2];
				    break;
		    }

		    t[2]++;
		}

	    if (t[3] > 20) {
		    f[0] = true;
		    Debug.Log("PhaseDone");
	    }
	}

    /** The phase where a wall of flashing bitslines falls down */
    public void Phase1() {
	    t[1] += Time.deltaTime;

	    if (t[1] > 0.8f) {
		    t[3]++;
		    t[1] = 0;

		    switch ((int) t[2]) {
			    case 0:
				    Var.v.enm.CreateSlideAcrossEnemy(f[2], 5);
				    break;
			    case 1:
				    Var.v.enm.CreateSlideAcrossEnemy(f[2], 5);
				    break;
			    case 2:
				    Var.v.enm.CreateSlideAcrossEnemy(f[2], 5);
				    break;
			    case 3:
				    Var.v.enm.CreateSlideAcrossEnemy(f[2], 5);
				    break;
			    case 4:
				    Var.v.enm.CreateSlideAcrossEnemy(f[2], 5);
				    break;
			    case 5:
				    Var.v.enm.CreateSlideAcrossEnemy(f[2], 5);
				    break;
			    case 6:
				    Var.v.enm.CreateSlideAcrossEnemy(f[2], 5);
				    break;
			    case 7:
				    Var.v.enm.CreateSlideAcrossEnemy(f[2], 5);
				    break;
			    case 8:
				    t[2] = -2;
				    f[2] = !f[2];
				    Var.v.enm.CreateDropDownCircleEnemy(f[2] ? -6 : 6, 35);
				    break;
			}

		    t[2]++;
		}

	    if (t[3] > 20) {
		    f[0] = true;
	    }
	}

	/** The phase where bitslines come down, hitstop (forming falling stairs) */
    public void Phase2() {
    	t[1] += Time.deltaTime;

    	if(t[1]>0.2f) {
    		t[1] = 0;

    		if(!f[2]) {
    			t[2] ++;
    		}
    		else{
    			t[2] --;
    		}

    		// x = gameWidth/4·t[2] − gameWidth, so t[2] = 1 gives −0.75·gameWidth, 4 gives 0 and 8
    		// gives +gameWidth.
    		Var.v.enm.CreateDropStopEnemy(Var.v.gameWidth*2f/8f*t[2] - Var.v.gameWidth,25f,2f,5);

    		// At either end (8 or 0), t[1] = −3 adds a 3 s pause, the sweep reverses and a pyramid
    		// drops at the centre. The fifth end finishes the phase.
    		if(t[2]>7f || t[2]<1f) {
    			t[1] = -3;
    			f[2] = !f[2];
    			Var.v.enm.CreateDropDownPyramidEnemy(0,20);
    			t[3] ++;
    		}
    	}

    	if(t[3]>4) {
			f[0] = true;
		}
    }

    /** The phase where stops are thrown it, making a vortex-y area */
    public void Phase3() {
    	t[1] += Time.deltaTime;

    	if(t[1] > 0.2f) {
    		t[1] = 0;

    		Var.v.enm.CreateDropStopEnemy(UnityEngine.Random.Range(-13f,13f),5f,UnityEngine.Random.Range(0.5f,0.9f),5);

    		t[2] ++;
    	}

    	// At 0.2 s per stop, 51 stops (about 10 s) bring two pyramids at ±6 once, guarded by f[2].
    	// 101 stops end the phase.
    	if(t[2]>50f && !f[2]) {
    		Var.v.enm.CreateDropDownPyramidEnemy(-6,40);
    		Var.v.enm.CreateDropDownPyramidEnemy(6,40);
    		f[2] = true;
    	}

    	if(t[2]>100f) {
    		f[0] = true;
    	}
    }

    public override void Terminate() {
        isComplete = true;
    }
}

/// <summary>
/// Two unhittable familiars patrol the top edge, one on each side. They rain bullets along
/// Vector3.back, with random fill in the strips outside them, while the boss lobs proximity bombs
/// at the player.
/// </summary>
public class Boss5Spell4Event : Event {
	// [0] - Elapsed time
	// [1] - Bullet firing timer
	// [2] - Boss hop timer
	// [3] - Rand fire timer
	// [4] - Color Timer
	// [5] - Father Timer
	private FamiliarEnemy FamiliarEnemy1;
	private FamiliarEnemy FamiliarEnemy2;
	private BulletAction bombPiece;
	private BulletAction bomb;
	/// <summary>
	/// Assigned but never read.
	/// </summary>
	private Vector3 bulletExit;

	static BulletAction.CustomActionDelegate bw;

    public Boss5Spell4Event() {}

    public override void Initialize () {
		// Boss Init
		IntializeBoss(220)
				.MoveTo(0,0,Var.v.gameHeight*4/5,1f);
		
		//Creation of starting Variables
		bulletExit = new Vector3(Var.v.gameWidth*2, 0,Var.v.gameHeight*2);

		// Spell Init
		FamiliarEnemy1 = Var.v.enm.CreateFamiliarEnemy();
		FamiliarEnemy2 = Var.v.enm.CreateFamiliarEnemy();
		FamiliarEnemy1.isUnhittable = true;
		FamiliarEnemy2.isUnhittable = true;
		FamiliarEnemy1.SetPos(epos);
		FamiliarEnemy2.SetPos(epos);
		FamiliarEnemy1.MoveTo(Var.v.gameWidth/2, 0, Var.v.gameHeight, 1f);
		FamiliarEnemy2.MoveTo(-Var.v.gameWidth/2, 0, Var.v.gameHeight, 1f);

		
		
		bombPiece = new BulletAction {
			actionType = BulletAction.bulletActionTypes.Cus,
			actionTime = 0,
			actionDuration = 6f,
			customAction = delegate (Bullet parent) {
				// Fragments slow to speed 1 after 0.1 s and vanish at 1.5 s.
				if (parent.timer > 1.5f) {
					parent.active = false;
				}
				else if (parent.timer > 0.1f) {
					parent.Mag(1f);
				}
			}
		};
		
		bomb = new BulletAction {
			actionType = BulletAction.bulletActionTypes.Cus,
			actionTime = 0,
			actionDuration = 100f,
			customAction = delegate (Bullet parent) {
				// Resetting the timer makes the proximity check run every 0.2 s. Within 6 units of
				// the player the bomb bursts into a 16-bullet ring, adds three aimed shots at 0
				// and ±2.1 after 15 s, then deactivates.
				if (parent.timer > 0.2f) {
					parent.timer = 0;
					if (Vector3.Distance(parent.pos, p.ppos) < 6f) {
						Var.v.bm.FireBulletRing(parent.pos, 16, 0f, 1.3f, 30f).AddAction(bombPiece)
							.SetType(3, UnityEngine.Random.Range(0, 8));
						if (t[0] > 15f) {
							Var.v.bm.FireBulletAtTarg(parent.pos, p.ppos, 1, 10f)
								.SetType(3, UnityEngine.Random.Range(0, 8));
							Var.v.bm.FireBulletAtTarg(parent.pos, p.ppos, 1, 10f)
								.SetType(3, UnityEngine.Random.Range(0, 8)).Rot(2.1f);
							Var.v.bm.FireBulletAtTarg(parent.pos, p.ppos, 1, 10f)
								.SetType(3, UnityEngine.Random.Range(0, 8)).Rot(-2.1f);
						}

						parent.active = false;
					}
				}
			}
		};
	
        isInitialized=true;
    }

    public override void Update () {
	    if(!isInitialized) {Initialize();}

		t[0] += Time.deltaTime;
		if(t[0]>1f) {
			t[1] += Time.deltaTime;
			t[2] += Time.deltaTime;
			t[3] += Time.deltaTime;
			t[4] += Time.deltaTime;
        	t[5] += Time.deltaTime;
		}
		
		if (t[4] > 1f) {
			// The int overload gives 1–10. t[6] stays 0 until the first roll, about 2 s in.
			t[6] = UnityEngine.Random.Range(1, 11);
			t[4] = 0;
		}

		// Staggered Bullets 
		if (t[1] > 0.1f) {
			Var.v.bm.FireBulletInDir(FamiliarEnemy1.pos, Vector3.back, 1f, 20f).SetType(3, (int) t[6]);
			Var.v.bm.FireBulletInDir(FamiliarEnemy2.pos, Vector3.back, 1f, 20f).SetType(3, (int) t[6]);

			// Fill x lies between the right familiar and the right edge, then between the left
			// edge and the left familiar.
			vtemp.Set(UnityEngine.Random.Range(FamiliarEnemy1.pos.x, Var.v.gameWidth), 0, Var.v.gameHeight);
			Var.v.bm.FireBulletInDir(vtemp, Vector3.back, 1f, 20f).SetType(2, (int)t[6]+1);
			vtemp.Set(UnityEngine.Random.Range(-Var.v.gameWidth, FamiliarEnemy2.pos.x), 0, Var.v.gameHeight);
			Var.v.bm.FireBulletInDir(vtemp, Vector3.back, 1f, 20f).SetType(2, (int)t[6]+1);
			t[1] = 0;
		}

		//Father Timer and movement
		if (t[2] > 1f) {
			float rightX = UnityEngine.Random.Range(Var.v.gameWidth/2, Var.v.gameWidth);
			float leftX = UnityEngine.Random.Range(-Var.v.gameWidth, -Var.v.gameWidth/2);
			 FamiliarEnemy1.MoveTo(rightX, 0, Var.v.gameHeight, 1f);
			FamiliarEnemy2.MoveTo(leftX, 0, Var.v.gameHeight, 1f);
			t[2] = 0;
		}

		// t[9] sets the bomb interval: one per second for the first 10 s, then two per second.
		if (t[0] < 10f) {
			t[9] = 1f;
		}
		else {
			t[9] = 0.5f;
		}
		
		if(t[3]>t[9]) {
			Var.v.bm.FireBulletAtTarg(epos,p.ppos,1f,15f).SetType(2, 4).AddAction(bomb).Rot(UnityEngine.Random.Range(-0.5f,0.5f));
			t[3] = 0;
		}

		if(boss.life<=0) {
			Var.v.st.AddEndStageScore(t[0]);
        	Terminate();
        }
    }

    public override void Terminate () {
	    if (FamiliarEnemy1 != null) {
		    Var.v.enm.ClearEnemy(FamiliarEnemy1);
	    }
	    if (FamiliarEnemy2 != null) {
		    Var.v.enm.ClearEnemy(FamiliarEnemy2);
	    }

        isComplete = true;
    }
}
