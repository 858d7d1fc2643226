using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the example joins it.
/// </summary>
static class Play
{
	public static Var Scene(bool debug = false, string prefs = null)
	{
		Var v = Host.Build(debug, prefs ?? Path.GetTempFileName());
		Host.Wait(1);
		return v;
	}

	// From the title: clicks the code's button and lets the attempt begin.
	public static Var Spell(string button, bool debug = false, string prefs = null)
	{
		Var v = Scene(debug, prefs);
		Assert.Equal("clicked " + button, Host.Click(button));
		Host.Wait(0.5f);
		return v;
	}

	public static BossEnemy Boss(Var v)
	{
		foreach (Enemy e in v.enm.enemies)
		{
			if (e != null && e is BossEnemy && e.life > 0)
				return (BossEnemy)e;
		}
		return null;
	}

	// Keeps the player under the living boss, as a player dragging after it would.
	public static void Chase(Var v, float seconds)
	{
		for (float t = 0; t < seconds; t += Host.FrameTime)
		{
			BossEnemy boss = Boss(v);
			if (boss != null)
				v.pm.ppos.x = Mathf.Clamp(boss.pos.x, -v.gameWidth, v.gameWidth);
			Engine.RunFrame(Host.FrameTime);
		}
	}

	// Waits until the score screen shows, for at most the given seconds.
	public static void UntilScore(Var v, float seconds)
	{
		for (float t = 0; t < seconds && !v.scoreCanvas.gameObject.activeSelf; t += Host.FrameTime)
			Chase(v, Host.FrameTime);
	}
}
