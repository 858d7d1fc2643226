/*
 * Plays the game end to end: each test builds a scene on a temporary prefs file, clicks buttons by
 * label through Host.Click, runs time with Host.Wait or single Engine.RunFrame calls, and checks
 * the returned Var and the text lines of Host.Look. Play.Spell waits 1 s on the title and 0.5 s
 * after its click, so most tests start mid-spell. Debug scenes give bosses 1 life and spare the
 * player, so spells are cleared quickly while Play.Chase keeps ppos.x under the boss.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays each part of the game through the example's scene.
/// </summary>
public class GameTests
{
	[Fact]
	public void StartShowsTitleFadingInWithMusic()
	{
		Var v = Host.Build(false, Path.GetTempFileName());
		Assert.Equal(TransitionManager.TransitionState.Faded, v.tm.state);
		Host.Wait(1);
		Assert.True(v.titleCanvas.gameObject.activeInHierarchy);
		Assert.False(v.gameCanvas.gameObject.activeInHierarchy);
		Assert.Equal(TransitionManager.TransitionState.Unfaded, v.tm.state);
		Assert.Equal(0, v.tm.overlay.alpha);
		Assert.True(v.aud.bgm.isPlaying);
		Assert.Equal(v.cm.titlePos, v.cm.transform.position);
		Assert.Contains("text B3S4Label: B3S4", Host.Look());
	}

	[Fact]
	public void EverySpellBringsItsBossAndFires()
	{
		for (int boss = 1; boss <= 5; boss++)
		{
			for (int spell = 1; spell <= 5; spell++)
			{
				Var v = Play.Spell("B" + boss + "S" + spell);
				// code packs boss and spell into two digits, B3S4 giving 34, which is the
				// numbering that titleActionCode and the prefs keys also use.
				int code = boss * 10 + spell;
				// most keeps the peak bullet count over the 360 frames, so a spell that fires in
				// bursts passes even if the field ends empty.
				int most = 0;
				bool seen = false;
				for (int i = 0; i < 360; i++)
				{
					Engine.RunFrame(Host.FrameTime);
					most = Mathf.Max(most, Host.ActiveBullets());
					// B5S3 is a spell without a boss: minor enemies fire instead.
					foreach (Enemy e in v.enm.enemies)
						seen |= e != null && (code == 53 ? e is WaypointEnemy : e is BossEnemy);
				}
				Assert.True(seen, "no enemy in " + code);
				Assert.True(most > 0, "no bullets in " + code);
			}
		}

		// B1S4's ring spin still flips every 4 s once the third stream starts at 10 s.
		Var b1s4 = Play.Spell("B1S4", debug: true);
		// Debug bosses start at 1 life, so 1000 keeps this one alive until t[0] passes 13.
		Play.Boss(b1s4).life = 1000;
		Event spin = b1s4.em.SpellEvent;
		while (spin.t[0] < 13)
			Engine.RunFrame(Host.FrameTime);
		Assert.True(spin.f[3]);
	}

	[Fact]
	public void ChosenSpellShowsItsInfo()
	{
		Var v = Play.Spell("B1S1");
		Assert.IsType<Boss1Spell1Event>(v.em.SpellEvent);
		// The fresh temporary prefs file is why the high score and both tallies read 0.
		Assert.Equal("B1S1 : HI 0 : 0W / 0L", v.gameCanvas.infoLabel.text);
		Assert.False(v.titleCanvas.gameObject.activeInHierarchy);
	}

	[Fact]
	public void ShuffleRunsSpellsOneAfterAnother()
	{
		Random.InitState(7);
		Var v = Play.Spell("Shuffle", debug: true);
		Assert.IsType<RandomSpellEvent>(v.em.SpellEvent);
		int first = v.titleCanvas.titleActionCode;
		Assert.InRange(first, 11, 55);
		// The label opens with the code split into digits: 34 would give B3S4 : .
		Assert.Contains("B" + first / 10 + "S" + first % 10 + " : ", v.gameCanvas.infoLabel.text);
		Play.Chase(v, 8);
		Assert.NotEqual(first, v.titleCanvas.titleActionCode);
		Assert.False(v.st.scoreFlag);
	}

	[Fact]
	public void DragMovesThePlayerInsideTheField()
	{
		Var v = Play.Spell("B1S1", debug: true);
		Vector3 start = v.pm.ppos;
		// 480 pixels span the field's 24 units.
		Host.Drag(60, 100);
		// At 24/480 units per pixel, 60 px moves x by 3 and 100 px moves z by 5, so vertical drags
		// move along z.
		Assert.Equal(start.x + 3, v.pm.ppos.x, 3);
		Assert.Equal(start.z + 5, v.pm.ppos.z, 3);
		// Oversized drags pin ppos to the corners, x from -12 to 12 and z from 0 to 40, with y
		// kept at 0.
		Host.Drag(-2000, -2000);
		// Assert.Equal on Vector3 goes through its Equals, which uses the tolerant ==, so small
		// float error still passes.
		Assert.Equal(new Vector3(-12, 0, 0), v.pm.ppos);
		Host.Drag(4000, 4000);
		Assert.Equal(new Vector3(12, 0, 40), v.pm.ppos);
		Assert.Equal(v.pm.ppos, v.pm.transform.position);
	}

	[Fact]
	public void ShotsHitEnemiesAheadButNotUnhittableOnes()
	{
		Var v = Play.Spell("B1S1", debug: true);
		Enemy minor = v.enm.CreateMinorEnemy(1, 3);
		minor.SetPos(v.pm.ppos.x + 0.5f, 0, 10);
		FamiliarEnemy familiar = v.enm.CreateFamiliarEnemy();
		familiar.SetPos(v.pm.ppos.x, 0, 12);
		familiar.isUnhittable = true;
		familiar.life = 5;
		Enemy behind = v.enm.CreateMinorEnemy(1, 3);
		behind.SetPos(v.pm.ppos.x, 0, v.pm.ppos.z - 1);
		Host.Wait(0.5f);
		// Only the enemy ahead is gone; the unhittable one keeps 5 life and the one behind keeps
		// 3, so shots go forward and skip isUnhittable.
		Assert.True(minor == null);
		Assert.DoesNotContain(minor, v.enm.enemies);
		Assert.Equal(5, familiar.life);
		Assert.Equal(3, behind.life);
	}

	[Fact]
	public void HitCostsScoreAndPowerThenKills()
	{
		Var v = Play.Spell("B1S1");
		v.st.score = 25;
		// The slot last held a bullet that was kept on a hit.
		Bullet kept = v.bm.GetBullet();
		kept.doNotDestroy = true;
		kept.active = false;
		kept.alpha = 0;
		Bullet shot = v.bm.FireBulletInDir(v.pm.ppos, Vector3.forward, 1, 0);
		Engine.RunFrame(Host.FrameTime);
		Assert.Same(kept, shot);
		Assert.False(shot.active);
		// Fired from ppos itself, the bullet hits on the first frame and takes 10 off 25, matching
		// the -10 label.
		Assert.Equal(15, v.st.score);
		Assert.Equal(-1, v.st.power);
		Assert.True(v.st.playerDeathFlag);
		Assert.Contains("text ScoreChangeLabel: -10", Host.Look());
		Assert.True(v.playerDeathParticle.isPlaying);
		Assert.Equal(v.pm.ppos, v.playerDeathParticle.transform.position);
		Assert.False(v.hitBox.gameObject.activeSelf);
		Assert.Equal(v.aud.deathSound, v.aud.sfx.clip);
		Assert.True(v.aud.sfx.isPlaying);
	}

	[Fact]
	public void ClearingASpellAddsTimeScore()
	{
		Var v = Play.Spell("B1S1", debug: true);
		// One frame per pass, capped at 300, so a spell that never completes fails the assert
		// rather than looping on.
		for (int i = 0; i < 300 && !v.em.SpellEvent.isComplete; i++)
			Play.Chase(v, Host.FrameTime);
		Assert.True(v.em.SpellEvent.isComplete);
		// The score starts at 0 here, so the plus label equals the whole score.
		Assert.InRange(v.st.score, 97, 100);
		Assert.Contains("text ScoreChangeLabel: +" + v.st.score, Host.Look());

		// B5S3 ends with its phases, and its whole time counts too.
		v = Play.Spell("B5S3", debug: true);
		Play.UntilScore(v, 90);
		Assert.InRange(v.st.score, 1, 40);
	}

	[Fact]
	public void ScoreScreenSavesAndLocksNext()
	{
		string prefs = Path.GetTempFileName();
		Var v = Play.Spell("B1S1", prefs: prefs);
		// Set by hand, these end the attempt as a loss with 40 points, without a real hit.
		v.st.score = 40;
		v.st.power = -1;
		v.st.playerDeathFlag = true;
		Host.Wait(3.5f);
		Assert.True(v.scoreCanvas.visible);
		Assert.True(v.ad.adBanner.IsShown);
		Assert.Equal("B1S1", v.scoreCanvas.scoreInfoText.text);
		Assert.Equal("40", v.scoreCanvas.scoreText.text);
		Assert.Equal("40", v.scoreCanvas.hiscoreText.text);
		Assert.Equal("can't click Next: disabled", Host.Click("Next"));
		Assert.Equal(v.titleCanvas.StageSelectTextDisabledColor, v.scoreCanvas.nextButtonText.color);
		// Results are keyed by the two-digit code, so B1S1's attempts are saved as attempts11.
		Assert.Contains("attempts11=1", File.ReadAllText(prefs));
		Assert.False(v.gameCanvas.gameObject.activeSelf);
		Assert.False(v.pm.gameObject.activeSelf);

		Host.Click("Return");
		Host.Wait(3);
		Assert.False(v.ad.adBanner.IsShown);
		Assert.True(v.titleCanvas.gameObject.activeSelf);

		// The last spell and Shuffle have no Next.
		v = Play.Spell("B5S5", debug: true, prefs: prefs);
		Play.UntilScore(v, 10);
		Assert.Equal("can't click Next: hidden", Host.Click("Next"));
	}

	[Fact]
	public void NextRestartAndReturnAfterTheGuard()
	{
		Var v = Play.Spell("B2S5", debug: true);
		Play.UntilScore(v, 10);
		Assert.Equal("clicked Next", Host.Click("Next"));
		Assert.Equal(v.titleCanvas.StageSelectTextActiveColor, v.scoreCanvas.nextButtonText.color);
		// Nothing happens until 3 s into the score phase.
		Host.Wait(1);
		Assert.True(v.scoreCanvas.gameObject.activeSelf);
		Host.Wait(2.5f);
		// Next after B2S5 crosses to the following boss: code 25 becomes 31, not 26.
		Assert.Equal(31, v.titleCanvas.titleActionCode);
		Assert.IsType<Boss3Spell1Event>(v.em.SpellEvent);

		Play.UntilScore(v, 10);
		Host.Click("Restart");
		Host.Wait(3.5f);
		Assert.Equal(31, v.titleCanvas.titleActionCode);
		Assert.True(v.gameCanvas.gameObject.activeSelf);
		Assert.True(v.pm.gameObject.activeSelf);
		Assert.Equal("B3S1 : HI " + v.prefs.GetScore(31) + " : 1W / 1L", v.gameCanvas.infoLabel.text);

		Play.UntilScore(v, 10);
		Host.Click("Return");
		Host.Wait(3.5f);
		Assert.True(v.titleCanvas.gameObject.activeSelf);
		// Return resets the code to 0, and the title buttons take clicks again.
		Assert.Equal(0, v.titleCanvas.titleActionCode);
		Assert.Equal("clicked B1S2", Host.Click("B1S2"));
	}

	[Fact]
	public void ResultsAreKeptBetweenRuns()
	{
		string prefs = Path.GetTempFileName();
		Var v = Play.Spell("B1S3", debug: true, prefs: prefs);
		Play.UntilScore(v, 10);
		int score = v.st.score;
		v = Play.Spell("B1S3", prefs: prefs);
		Assert.Equal("B1S3 : HI " + score + " : 1W / 1L", v.gameCanvas.infoLabel.text);
	}

	[Fact]
	public void DebugBossesDieInOneHitAndThePlayerIsNeverHit()
	{
		Var v = Play.Scene(debug: true);
		Host.Click("B1S1");
		// Two frames, without Play.Spell's half-second wait, bring the boss in with its debug life
		// of 1.
		Engine.RunFrame(Host.FrameTime);
		Engine.RunFrame(Host.FrameTime);
		Assert.Equal(1, Play.Boss(v).life);
		v.bm.FireBulletInDir(v.pm.ppos, Vector3.forward, 1, 0);
		Host.Wait(2);
		Assert.Equal(0, v.st.power);
		Assert.False(v.st.playerDeathFlag);
	}

	[Fact]
	public void SceneryAndEffectsRun()
	{
		// The scenery runs on the title too.
		Var v = Play.Scene();
		// Cloud z falls frame by frame, so any rise marks a wrap; lowest, starting at 0, bounds
		// how far the cloud goes before wrapping.
		Transform cloud = v.om.GetChild(1).GetChild(0);
		float lowest = 0;
		bool wrapped = false;
		for (int i = 0; i < 700; i++)
		{
			float z = cloud.position.z;
			Engine.RunFrame(Host.FrameTime);
			lowest = Mathf.Min(lowest, cloud.position.z);
			wrapped |= cloud.position.z > z;
		}
		Assert.True(wrapped);
		Assert.True(lowest >= -501);

		RiverPrefab river = v.om.GetChild(0).GetComponent<RiverPrefab>();
		Assert.NotEqual(0, river.animLayer1.GetComponent<Renderer>().materials[0].mainTextureOffset.x);
		Assert.True(v.aud.bgm.isPlaying);
		v.aud.bgm.Stop();
		Engine.RunFrame(Host.FrameTime);
		Assert.True(v.aud.bgm.isPlaying);

		Host.Click("B1S1");
		Host.Wait(0.5f);
		LineRenderer lines = v.bn.GetComponent<LineRenderer>();
		// Positions 2 and 8 are the corners that ppos was clamped to in the drag test.
		Assert.Equal(new Vector3(-12, 0, 40), lines.GetPosition(2));
		Assert.Equal(new Vector3(12, 0, 0), lines.GetPosition(8));

		Transform orb = v.hitBox.transform.GetChild(0);
		Quaternion before = orb.localRotation;
		Engine.RunFrame(Host.FrameTime);
		Assert.NotEqual(before.w, orb.localRotation.w);
		Assert.Equal(v.pm.ppos, v.hitBox.transform.position);
		Assert.Equal(v.cm.gamePos, v.cm.transform.position);

		ParticleSystem hit = Object.Instantiate(v.hitParticle);
		Assert.True(hit.isPlaying);
		Host.Wait(0.6f);
		Assert.True(hit == null);
	}

	[Fact]
	public void CameraShakesOnAHit()
	{
		Var v = Play.Spell("B1S1");
		Vector3 steady = v.cm.transform.eulerAngles;
		v.cm.ShakeCam(0.2f);
		Host.Wait(0.1f);
		Assert.NotEqual(steady, v.cm.transform.eulerAngles);
		// By 0.3 s the 0.2 s shake is over and the angles match within Vector3's tolerance.
		Host.Wait(0.2f);
		Assert.Equal(steady, v.cm.transform.eulerAngles);
	}

	[Fact]
	public void StageAndTestEventsRunInEventManager()
	{
		// Handed over before the chosen spell's first frame.
		Var v = Play.Scene(debug: true);
		Host.Click("B1S1");
		Engine.RunFrame(Host.FrameTime);
		v.em.SpellEvent = new Stage1Event();
		Host.Wait(3);
		Assert.Contains("enemy WaypointEnemy", Host.Look());
		Assert.DoesNotContain("bullets 0", Host.Look());

		v.em.SpellEvent = new TestEvent();
		Host.Wait(31);
		Assert.True(v.em.SpellEvent.isComplete);

		// The stage ends 120 s after it starts, its phases done or not.
		v = Play.Scene(debug: true);
		Host.Click("B1S1");
		Engine.RunFrame(Host.FrameTime);
		v.em.SpellEvent = new Stage1Event();
		// 121 s is one second past the stage's 120 s limit.
		Host.Wait(121);
		Assert.True(v.em.SpellEvent.isComplete);
	}
}
