/*
 * Checks the rules that bullets, lasers, beams, actions, clears, score labels, waypoint enemies,
 * spell ids and saved scores follow, each in its own test on a fresh scene or spell from Play.
 * Tests move time forward with Host.Wait or Engine.RunFrame and then read state. Vector results
 * are compared within a tolerance, and counts taken per frame are checked as ranges.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that play rests on.
/// </summary>
public class RuleTests
{
	/// <summary>
	/// Passes when the two vectors are less than 0.001 apart, and puts both values in the failure
	/// message.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(Vector3.Distance(expected, actual) < 0.001f, "expected " + expected + ", was " + actual);
	}

	[Fact]
	public void BulletHeadingInEachQuadrant()
	{
		// A bullet's heading is an angle measured from +z toward +x, so dir is (sin, 0, cos). The
		// model's yaw is that angle in degrees plus 180: 0 gives 180 and π/2 gives 270.
		Var v = Play.Scene(debug: true);
		Bullet b = v.bm.GetBullet().Pos(new Vector3(0, 0, 20));
		Near(Vector3.forward, b.Ang(0).dir);
		Assert.Equal(180, b.model.eulerAngles.y, 2);
		Near(Vector3.right, b.Ang(Mathf.PI / 2).dir);
		Assert.Equal(270, b.model.eulerAngles.y, 0);
		// A zero vector heads +z.
		Near(Vector3.forward, b.Dir(Vector3.zero).dir);
		// One direction from each quadrant. Dir and Tar must both give the normalized direction,
		// and ang must stay within [-π/2, 3π/2]. Rot then adds to ang, for example ang + 0.3.
		foreach (Vector3 d in new[] { new Vector3(1, 0, 2), new Vector3(2, 0, -1), new Vector3(-1, 0, -2), new Vector3(-2, 0, 1) })
		{
			Near(d.normalized, b.Dir(d).dir);
			Near(d.normalized, b.Tar(b.pos + d * 3).dir);
			Assert.InRange(b.ang, -Mathf.PI / 2, 3 * Mathf.PI / 2);
			float turned = b.ang + 0.3f;
			Near(new Vector3(Mathf.Sin(turned), 0, Mathf.Cos(turned)), b.Rot(0.3f).dir);
		}
	}

	[Fact]
	public void SetTypePicksTextureCells()
	{
		Var v = Play.Scene();
		Bullet b = v.bm.GetBullet();
		Material m = b.model.GetComponent<Renderer>().materials[0];
		b.SetType(2, 3);
		// The y offset of a cell is its first argument times -16/768, so SetType(2, 3) gives
		// -32/768.
		Assert.Equal(0.09375f, m.mainTextureOffset.x, 5);
		Assert.Equal(-2 * 16f / 768f, m.mainTextureOffset.y, 5);
		Assert.Equal(1, m.GetTextureScale("_MainTex").x);
		// Types 11 to 18 use 32-pixel cells from column 8.
		b.SetType(12, 1);
		Assert.Equal(0.5625f, m.mainTextureOffset.x, 5);
		Assert.Equal(-32f / 768f, m.mainTextureOffset.y, 5);
		// Types 11 to 18 double the texture's x scale, and type 20 returns it to 1.
		Assert.Equal(2, m.GetTextureScale("_MainTex").x);
		b.SetType(20, 0);
		Assert.Equal(-20 * 16f / 768f, m.mainTextureOffset.y, 5);
		Assert.Equal(1, m.GetTextureScale("_MainTex").x);
		// Each bullet has its own material.
		Assert.NotSame(m, v.bm.GetBullet().model.GetComponent<Renderer>().materials[0]);
	}

	[Fact]
	public void CollisionByCircleType17AndLaser()
	{
		Var v = Play.Scene();
		Bullet b = v.bm.GetBullet().Pos(Vector3.zero).Siz(2);
		// For size 2, a point 0.9 away hits and (0.8, 0, 0.8), about 1.13 away, misses, so the hit
		// circle lies between those distances.
		Assert.True(v.bm.Collides(b, new Vector3(0.9f, 0, 0)));
		Assert.False(v.bm.Collides(b, new Vector3(0.8f, 0, 0.8f)));
		// Type 17 hits within a quarter of the radius.
		b.SetType(17, 0);
		Assert.True(v.bm.Collides(b, new Vector3(0, 0, 0.2f)));
		Assert.False(v.bm.Collides(b, new Vector3(0, 0, 0.3f)));

		// The laser's hitRadius starts at -1, so a point on its path misses. With hitRadius 1 it
		// hits along +z from its origin within distance 1, even 300 units out, but not behind the
		// origin.
		Bullet laser = v.bm.FireLaserInDir(Vector3.zero, Vector3.forward, 1, 0.5f, 2);
		Assert.False(v.bm.Collides(laser, new Vector3(0, 0, 10)));
		laser.hitRadius = 1;
		Assert.True(v.bm.Collides(laser, new Vector3(0.5f, 0, 300)));
		Assert.False(v.bm.Collides(laser, new Vector3(1.5f, 0, 300)));
		Assert.False(v.bm.Collides(laser, new Vector3(0, 0, -2)));

		// In debug mode Collides returns false even at the bullet's centre.
		v.prefs.debug = true;
		Assert.False(v.bm.Collides(b, Vector3.zero));
	}

	[Fact]
	public void BeamWarnsThenHitsThenGoes()
	{
		Var v = Play.Scene(debug: true);
		Bullet laser = v.bm.FireLaserAtTar(new Vector3(0, 0, 10), new Vector3(0, 0, 30), 1, 0.5f, 1);
		Beam beam = v.bm.beams[0];
		// With a warning time of 0.5, hitRadius is still -1 at 0.25 s and is 1 at 0.75 s. Once the
		// bullet has ended, the Beam has been destroyed, so Unity's == reports it as null and
		// beams is empty.
		Host.Wait(0.25f);
		Assert.Equal(-1, laser.hitRadius);
		Host.Wait(0.5f);
		Assert.Equal(1, laser.hitRadius);
		Host.Wait(1);
		Assert.False(laser.active);
		Assert.True(beam == null);
		Assert.Empty(v.bm.beams);
	}

	[Fact]
	public void ExhaustedPoolHandsOutSlotZero()
	{
		Var v = Play.Scene();
		// Each of the bulletLimit slots is handed out in order.
		for (int i = 0; i < v.bm.bulletLimit; i++)
			Assert.Same(v.bm.bullets[i], v.bm.GetBullet().Pos(new Vector3(0, 0, 20)).Mag(3));
		// With every slot in use, slot 0 is handed out again with life reset to -1 and timer reset
		// to 0.
		Bullet again = v.bm.GetBullet();
		Assert.Same(v.bm.bullets[0], again);
		Assert.Equal(-1, again.life);
		Assert.Equal(0, again.timer);
	}

	[Fact]
	public void ActionsRunOnlyInsideTheirWindows()
	{
		Var v = Play.Scene(debug: true);
		// Rot runs from 0.2 s for 1 s and Mag from 0.2 s for 0.5 s, while Cus fires each frame
		// from 0.5 s for 0.5 s.
		BulletAction rot = new BulletAction { actionType = BulletAction.bulletActionTypes.Rot, actionTime = 0.2f, actionDuration = 1, actionExtent = 1 };
		int calls = 0;
		BulletAction cus = new BulletAction { actionType = BulletAction.bulletActionTypes.Cus, actionTime = 0.5f, actionDuration = 0.5f, customAction = delegate { calls++; } };
		Bullet b = v.bm.GetBullet().Pos(new Vector3(0, 0, 20)).Ang(0).Mag(0.001f).AddAction(rot).AddAction(cus)
			.AddAction(0.2f, 0.5f, 4, BulletAction.bulletActionTypes.Mag);
		Host.Wait(0.15f);
		Assert.Equal(0, b.ang, 3);
		Assert.Equal(0.001f, b.mag, 3);
		Assert.Equal(0, calls);
		// At 0.7 s, half of Rot's duration has passed, so ang is about 0.5. Mag is close to its
		// target of 4, and Cus has run about 0.2 s × 60 ≈ 12 frames.
		Host.Wait(0.55f);
		Assert.Equal(0.5f, b.ang, 1);
		Assert.InRange(b.mag, 3.5f, 4f);
		Assert.InRange(calls, 10, 13);
		float mag = b.mag;
		// At 1.7 s every window has closed. Rot has reached 1, mag no longer changes, and Cus has
		// run about 30 frames.
		Host.Wait(1);
		Assert.Equal(1, b.ang, 1);
		Assert.Equal(mag, b.mag);
		Assert.InRange(calls, 29, 31);
		// Each bullet gets its own copy of an action.
		Assert.Equal(0, rot.actionProgress);
	}

	[Fact]
	public void RadialClearGrowsFromItsCentre()
	{
		Var v = Play.Scene(debug: true);
		Bullet near = v.bm.GetBullet().Pos(new Vector3(0, 0, 22));
		Bullet far = v.bm.GetBullet().Pos(new Vector3(0, 0, 44));
		// The clear grows from (0, 5, 20). The near bullet, about 5.4 away, goes within 0.1 s, and
		// the far one, about 24.5 away, goes by 0.7 s.
		v.bm.ClearAll(new Vector3(0, 5, 20));
		Host.Wait(0.1f);
		Assert.False(near.active);
		Assert.True(far.active);
		Host.Wait(0.6f);
		Assert.False(far.active);
		// Cleared bullets fade out before their slot is handed out again.
		Assert.True(near.alpha == 0 && far.alpha > 0);
		Assert.NotSame(far, v.bm.GetBullet());

		// The full clear starts at radius 40 around the origin.
		Bullet b = v.bm.GetBullet().Pos(new Vector3(0, 0, 39));
		Host.Wait(1);
		v.bm.ClearAll();
		Engine.RunFrame(Host.FrameTime);
		Assert.False(b.active);
	}

	[Fact]
	public void SpellIdsAndEventFallback()
	{
		EventManager em = Play.Scene().em;
		// Spell id = boss × 10 + spell, and the conversion works both ways.
		Assert.Equal(new[] { 3, 4 }, em.ConvertFromSpellId(34));
		Assert.Equal(52, em.ConvertToSpellId(5, 2));
		Assert.IsType<Boss5Spell3Event>(em.GetEvent(5, 3));
		Assert.IsType<Boss4Spell2Event>(em.GetEvent(4, 2));
		// A boss and spell with no matching event fall back to Boss1Spell1Event.
		Assert.IsType<Boss1Spell1Event>(em.GetEvent(2, 6));
		Assert.IsType<Boss1Spell1Event>(em.GetEvent(6, 1));
	}

	[Fact]
	public void EndStageScoreRoundsAndFloors()
	{
		Var v = Play.Spell("B1S1", debug: true);
		v.st.score = 0;
		// Starting from 0, 37.4 yields 63 and 150 then adds nothing, so the award is rounded and
		// never negative.
		v.st.AddEndStageScore(37.4f);
		Assert.Equal(63, v.st.score);
		v.st.AddEndStageScore(150);
		Assert.Equal(63, v.st.score);
	}

	[Fact]
	public void ScoreLabelPoolReusesLabels()
	{
		Var v = Play.Spell("B1S1", debug: true);
		Host.Wait(1);
		System.Collections.Generic.List<UnityEngine.UI.Text> labels = new System.Collections.Generic.List<UnityEngine.UI.Text>();
		for (int i = 0; i < v.gameCanvas.transform.childCount; i++)
		{
			if (v.gameCanvas.transform.GetChild(i).name == "ScoreChangeLabel")
				labels.Add(v.gameCanvas.transform.GetChild(i).GetComponent<UnityEngine.UI.Text>());
		}
		// One label is created for each entry in scoreChangeLabelCount.
		Assert.Equal(v.gameCanvas.scoreChangeLabelCount, labels.Count);
		// The last free label is taken; when none is free, label 0 is taken again.
		v.gameCanvas.ChangeScore(3);
		Assert.Equal("+3", labels[labels.Count - 1].text);
		Assert.Equal(12, labels[labels.Count - 1].fontSize);
		// These calls take all the remaining labels, so -7 must reuse label 0. It is red and uses
		// font 16, where +3 used 12.
		for (int i = 1; i < labels.Count; i++)
			v.gameCanvas.ChangeScore(10);
		v.gameCanvas.ChangeScore(-7);
		Assert.Equal("-7", labels[0].text);
		Assert.Equal(new Color(1, 0, 0, 1), labels[0].color);
		Assert.Equal(16, labels[0].fontSize);
		Host.Wait(1);
		Assert.DoesNotContain(labels, label => label.IsActive());
	}

	[Fact]
	public void WaypointEnemyKeepsItsTimingsAndEnds()
	{
		Var v = Play.Scene();
		int frames = 0;
		WaypointEnemy e = (WaypointEnemy)v.enm.CreateWaypointEnemy(
			new[] { new Vector3(0, 0, 30), new Vector3(6, 0, 30), new Vector3(6, 0, 0) }, new[] { 0.5f, 1f, 0.5f });
		e.attackPattern = delegate { frames++; };
		// 0.1 per frame at 60 frames a second. The enemy holds at waypoint 0 for its 0.5 s and
		// then covers about 3 units in the next 0.5 s.
		e.speed = 0.1f;
		Host.Wait(0.4f);
		Near(new Vector3(0, 0, 30), e.pos);
		Assert.Equal(0, e.currentWaypoint);
		// 0.1 * 60 = 6 units a second toward the next waypoint.
		Host.Wait(0.6f);
		Assert.Equal(1, e.currentWaypoint);
		Assert.InRange(e.pos.x, 2.5f, 3.5f);
		Host.Wait(0.7f);
		Assert.Equal(2, e.currentWaypoint);
		Host.Wait(0.4f);
		// Unity's == reports the destroyed enemy as null. The attack pattern ran about once per
		// frame for roughly 2 s.
		Assert.True(e == null);
		Assert.DoesNotContain(e, v.enm.enemies);
		Assert.InRange(frames, 118, 124);
	}

	[Fact]
	public void ShuffleListsAllTwentyFiveCodes()
	{
		// Console output is redirected to capture the printed codes and is restored even if the
		// spell throws.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			Play.Spell("Shuffle", debug: true);
		}
		finally
		{
			Console.SetOut(console);
		}
		MatchCollection codes = Regex.Matches(log.ToString(), @"\(\d+:(\d\d)\)");
		Assert.Equal(25, codes.Count);
		int[] sorted = new int[25];
		for (int i = 0; i < 25; i++)
			sorted[i] = int.Parse(codes[i].Groups[1].Value);
		Array.Sort(sorted);
		// Sorted, the codes must be 11–15, 21–25, up to 51–55. For example, i = 7 gives (1 + 1) ×
		// 10 + 2 + 1 = 23.
		for (int i = 0; i < 25; i++)
			Assert.Equal((i / 5 + 1) * 10 + i % 5 + 1, sorted[i]);
	}

	[Fact]
	public void PrefsKeepTheHigherScoreAndCountAttempts()
	{
		Prefs prefs = Play.Scene().prefs;
		// The lower score that follows does not replace 70. Both calls count as attempts, only the
		// first as a success, and an unused id reports 0 attempts.
		prefs.SetScore(42, true, 70);
		prefs.SetScore(42, false, 30);
		Assert.Equal(70, prefs.GetScore(42));
		Assert.Equal(1, prefs.GetSuccesses(42));
		Assert.Equal(2, prefs.GetAttempts(42));
		Assert.Equal(0, prefs.GetAttempts(43));
	}
}
