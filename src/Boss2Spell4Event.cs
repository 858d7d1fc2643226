/*
 * Runs a boss spell of horizontal bullet walls that wobble through a shared custom action, plus
 * periodic aimed attacks. Every 0.2 seconds bullets enter from both side edges in rows around pZ,
 * and every 6 seconds the colour and pZ are re-rolled. Every 2 seconds the boss moves to a random
 * x and one second later fires either a five-laser fan or a triple seven-bullet fan, alternating.
 * Defeat records t[0] for score.
 */
using UnityEngine;
using UnityEngine.UI;

public class Boss2Spell4Event : Event
{
	BulletAction wave;
	float pZ;
	int waveColor;

	public Boss2Spell4Event ()
	{
	}

	public override void Initialize ()
	{
		IntializeBoss (220);

		boss.MoveTo (0, 0, Var.v.gameHeight * 4/5, 1);

		wave = new BulletAction ();
		wave.actionTime = 0;
		wave.actionDuration = 100;
		wave.actionType = BulletAction.bulletActionTypes.Cus;
		wave.customAction = delegate(Bullet parent) {
			// The offset is added to the model's position each frame. Since sin averages zero, the
			// -0.5 term adds a net drift of about -0.00625 per frame along z beneath the wobble.
			vtemp.Set(0, 0, (Mathf.Sin(parent.timer * 6f) - 0.5f) / 80f);
			parent.model.position += vtemp;
		};

		waveColor = 2;

		pZ = Var.v.gameHeight / 2f;

		isInitialized = true;
	}

	public override void Update ()
	{
		if (!isInitialized) {
			Initialize ();
		}

		t [0] += Time.deltaTime;
		t [1] += Time.deltaTime;
		t [2] += Time.deltaTime;
		t [3] += Time.deltaTime;
		t [4] += Time.deltaTime;
		t [5] += Time.deltaTime;

		if (t [2] > 6) {
			waveColor = Random.Range(0, 8);
			pZ = Random.Range(Var.v.gameHeight / 2f - 5f, Var.v.gameHeight / 2f + 5f);
			t [2] = 0;
		}

		if (t [1] > 0.2f) {
			t [1] = 0;
			vtemp.Set(Var.v.gameWidth, 0, pZ);
			for (int i = 0; i < 4; i++) {
				// Even i spawns 4 beyond the left edge and fires right, and odd i spawns 4 beyond
				// the right edge and fires left. Rows sit at pZ plus and minus 5i, so i=0 fires
				// two bullets on pZ itself.
				int d = i % 2 == 1 ? 1 : -1;
				vtemp.Set(d * Var.v.gameWidth + d * 4, 0, pZ + i * 5);
				Var.v.bm.FireBulletInDir(vtemp, i % 2 == 1 ? Vector3.left : Vector3.right, 1, 7f).SetType(3, waveColor).AddAction(wave);
				vtemp.Set(d * Var.v.gameWidth + d * 4, 0, pZ - i * 5);
				Var.v.bm.FireBulletInDir(vtemp, i % 2 == 1 ? Vector3.left : Vector3.right, 1, 7f).SetType(3, waveColor).AddAction(wave);
			}
			// One more bullet at z=0 comes from alternating sides on each volley.
			f[1] = !f[1];
			vtemp.Set((f[1]?1:-1) * Var.v.gameWidth, 0, 0);
			Var.v.bm.FireBulletInDir(vtemp, f[1]?Vector3.left : Vector3.right, 1, 7f).SetType(3, waveColor).AddAction(wave);
		}
		if (t [3] > 2) {
			t [3] = 0;
			t [4] = 0;
			f [4] = true;
			boss.MoveTo(Random.Range(-Var.v.gameWidth, Var.v.gameWidth), 0, Var.v.gameHeight * 4/5, 1);
		}
		if (f [4] && t [4] > 1) {
			f [4] = false;
			f [5] = !f [5];
			if (f [5]) {
				Var.v.bm.FireLaserAtTar (epos, p.ppos, 1, 1, 1.7f).Rot (-0.2f);
				Var.v.bm.FireLaserAtTar (epos, p.ppos, 1, 1, 1.7f).Rot (0.2f);
				Var.v.bm.FireLaserAtTar (epos, p.ppos, 1, 1, 1.7f).Rot (-0.4f);
				Var.v.bm.FireLaserAtTar (epos, p.ppos, 1, 1, 1.7f).Rot (0.4f);
				Var.v.bm.FireLaserAtTar (epos, p.ppos, 1, 1, 1.7f);
			} else {
				for (int i = 0; i < 3; i++) {
					Var.v.bm.FireBulletAtTarg (epos, p.ppos, 1, 20 - i * 1.5f).Rot (-0.6f).SetType (2, 7);
					Var.v.bm.FireBulletAtTarg (epos, p.ppos, 1, 20 - i * 1.5f).Rot (-0.4f).SetType (2, 7);
					Var.v.bm.FireBulletAtTarg (epos, p.ppos, 1, 20 - i * 1.5f).Rot (-0.2f).SetType (2, 7);
					Var.v.bm.FireBulletAtTarg (epos, p.ppos, 1, 20 - i * 1.5f).SetType (2, 7);
					Var.v.bm.FireBulletAtTarg (epos, p.ppos, 1, 20 - i * 1.5f).Rot (0.2f).SetType (2, 7);
					Var.v.bm.FireBulletAtTarg (epos, p.ppos, 1, 20 - i * 1.5f).Rot (0.4f).SetType (2, 7);
					Var.v.bm.FireBulletAtTarg (epos, p.ppos, 1, 20 - i * 1.5f).Rot (0.6f).SetType (2, 7);
				}
			}
		}
		if (boss.life <= 0) {
			Var.v.st.AddEndStageScore(t[0]);
			Terminate ();
		}
	}

	public override void Terminate ()
	{
		isComplete = true;
	}
}
