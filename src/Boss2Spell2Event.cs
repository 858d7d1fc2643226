/*
 * Runs a boss spell in which six unhittable familiar enemies circle a moving centre and shoot
 * toward it. For the first five seconds the centre chases the player while the ring widens. After
 * that it drifts toward random low targets, each bubble fires twin curved shots every 0.05
 * seconds, and the boss relocates every bubbleMoveTime seconds while alternating aimed and ring
 * volleys. Update calls Initialize on first use, and once the boss's life reaches zero it records
 * t[0] for score and Terminate clears the bubbles.
 */
using UnityEngine;
using UnityEngine.UI;

public class Boss2Spell2Event : Event
{
	/// <summary>
	/// The bubbles orbit bubblePos at bubbleRadius, and bubblePos eases toward bubbleTarg a fixed
	/// fraction each frame.
	/// </summary>
	FamiliarEnemy[] bubble;
	int bubbleCount;
	Vector3 bubblePos;
	Vector3 bubbleTarg;
	float bubbleRadius;

	float bubbleMoveTime = 2f;

	public Boss2Spell2Event ()
	{
	}

	public override void Initialize ()
	{
		Var.v.gameCanvas.SetInfo("B2S2");

		IntializeBoss (220);

		boss.MoveTo (0, 0, Var.v.gameHeight * 3/4, 1);

		bubblePos = new Vector3 ();
		bubblePos = boss.transform.position;

		bubbleCount = 6;
		bubble = new FamiliarEnemy[bubbleCount];
		for (int i = 0; i < bubbleCount; i++) {
			bubble [i] = Var.v.enm.CreateFamiliarEnemy ();
			bubble [i].transform.position = epos;
			bubble [i].isUnhittable = true;
		}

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

		for (int i = 0; i < bubbleCount; i++) {
			// Spin swings between -12 and 12 radians on a sine of t[0], so the ring turns, slows
			// and reverses. The angle term spaces the bubbles about 1.047 radians apart, since
			// 6.283 is roughly two pi.
			float spin = Mathf.Sin(t[0] / 2) * 12;
			float angle = i * 6.283f / bubbleCount;
			vtemp.Set(Mathf.Sin(spin + angle) * bubbleRadius, 0, Mathf.Cos(spin + angle) * bubbleRadius);
			bubble[i].transform.position = bubblePos + vtemp;
		}

		if (t[0] > 5) {
			if (!f[1] && Vector3.Distance(Var.v.pm.ppos, bubblePos) < 2) {
				f[1] = true;
			}
			bubblePos = Vector3.Lerp(bubblePos, bubbleTarg, 0.005f);
			// The radius shrinks over time and stops at t[0]=20. At 5 seconds it is (60-5)/50*10 =
			// 11, and from 20 seconds on it is (60-20)/50*10 = 8, so it jumps up from the 9
			// reached at the end of the opening phase.
			bubbleRadius = (60 - Mathf.Clamp(t[0], 0, 20)) / 50 * 10;

			if (t[1] > 0.05f) {
				t[1] = 0;
				for (int i = 0; i < bubbleCount; i++) {
					Var.v.bm.FireBulletAtTarg(bubble[i].transform.position, bubblePos, 1, -40).Rot(1.7f).SetType(2, 5);
					Var.v.bm.FireBulletAtTarg(bubble[i].transform.position, bubblePos, 1, -40).Rot(-1.7f).SetType(2, 2);
				}
			}

			if (t[4] > bubbleMoveTime) {
				t[4] = 0;
				bubbleTarg = new Vector3(Random.Range(-Mathf.Abs(epos.x), Mathf.Abs(epos.x)), 0, Random.Range(0, Var.v.gameHeight / 5));

				// The boss heads for the half opposite the player: with the player at positive x
				// the base x is -gameWidth/2, shifted by up to a quarter width either way.
				Vector3 targ = new Vector3((Var.v.pm.ppos.x > 0 ? -Var.v.gameWidth / 2 : Var.v.gameWidth  / 2) + Random.Range(-Var.v.gameWidth / 4, Var.v.gameWidth / 4), 0, Random.Range(Var.v.gameHeight * 3 / 5, Var.v.gameHeight * 4 / 5));
				boss.MoveTo(targ, 2);
			}

			if (t[5] > 2) {
				// Flipping f[5] alternates the two-second volleys between aimed bullets and three
				// rotating rings, with an extra side spread once t[0] passes 10.
				f[5] = !f[5];
				if (f[5]) {
					Var.v.bm.FireBulletAtTarg(epos, Var.v.pm.ppos, 1, 17).SetType(4, 4);
					Var.v.bm.FireBulletAtTarg(epos, Var.v.pm.ppos, 1, 19).SetType(4, 4);
					Var.v.bm.FireBulletAtTarg(epos, Var.v.pm.ppos, 1, 21).SetType(4, 4);
					Var.v.bm.FireBulletAtTarg(epos, Var.v.pm.ppos, 1, 23).SetType(4, 4);
					Var.v.bm.FireBulletAtTarg(epos, Var.v.pm.ppos, 1, 25).SetType(4, 4);
					if (t[0] > 10) {
						Var.v.bm.FireBulletAtTarg(epos, Var.v.pm.ppos, 1, 21).SetType(4, 12).Rot(0.15f);
						Var.v.bm.FireBulletAtTarg(epos, Var.v.pm.ppos, 1, 19).SetType(4, 13).Rot(0.3f);
						Var.v.bm.FireBulletAtTarg(epos, Var.v.pm.ppos, 1, 17).SetType(4, 14).Rot(0.45f);

						Var.v.bm.FireBulletAtTarg(epos, Var.v.pm.ppos, 1, 21).SetType(4, 12).Rot(-0.15f);
						Var.v.bm.FireBulletAtTarg(epos, Var.v.pm.ppos, 1, 19).SetType(4, 13).Rot(-0.3f);
						Var.v.bm.FireBulletAtTarg(epos, Var.v.pm.ppos, 1, 17).SetType(4, 14).Rot(-0.45f);
					}
				} else {
					Var.v.bm.FireBulletRing(epos, 16, -t[0], 1, 16).SetType(7, 7);
					Var.v.bm.FireBulletRing(epos, 16, -t[0] + 0.1f, 1, 14).SetType(7, 8);
					Var.v.bm.FireBulletRing(epos, 16, -t[0] + 0.2f, 1, 12).SetType(7, 9);
				}
				t[5] = 0;
			}
		} else {
			// For the opening five seconds the centre chases the player's position one frame
			// behind, while the radius opens from 0 to 9.
			bubblePos = Vector3.Lerp(bubblePos, bubbleTarg, 0.025f);
			bubbleRadius = Mathf.Lerp(0, 9, t[0] / 5f);
			bubbleTarg = Var.v.pm.ppos;
		}

		if (boss.life <= 0) {
			Var.v.st.AddEndStageScore(t[0]);
			Terminate ();
		}
	}

	public override void Terminate ()
	{
		for (int i = 0; i < bubbleCount; i++) {
			if (bubble [i] != null) {
				Var.v.enm.ClearEnemy (bubble [i]);
			}
		}

		isComplete = true;
	}
}
