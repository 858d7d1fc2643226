using UnityEngine;

/// <summary>
/// One attempt at the code chosen on the title: the spell phase, then the score phase.
/// </summary>
public class Game : State
{
	public override void Init()
	{
		int code = Var.v.titleCanvas.titleActionCode;
		Var.v.st.Reset();
		// Code 1 is Shuffle; any other is boss*10+spell.
		if (code == 1)
		{
			Var.v.em.SetRandomSpellEvent();
		}
		else
		{
			int[] spellId = Var.v.em.ConvertFromSpellId(code);
			Var.v.em.SetSpellEvent(spellId[0], spellId[1]);
		}
		Var.v.em.ScoreEvent = new ScoreEvent();
		Var.v.em.Init();

		Var.v.titleCanvas.gameObject.SetActive(false);
		Var.v.gameCanvas.gameObject.SetActive(true);
		// Shuffle sets the label itself for each spell.
		if (code != 1)
			Var.v.gameCanvas.SetStageInfo();

		// The player starts at the bottom middle of the field.
		Var.v.pm.ppos = new Vector3(0, 0, Var.v.gameHeight / 8f);
		Var.v.pm.gameObject.SetActive(true);
		Var.v.hitBox.gameObject.SetActive(true);
		Var.v.bn.gameObject.SetActive(true);

		Var.v.cm.setPos(Var.v.cm.gamePos);
		Var.v.cm.setFoc(Var.v.cm.gameFoc);
		Var.v.tm.TransitionIn();
		isComplete = false;
	}

	public override void Update()
	{
		// The score phase completes only on Return; Next and Restart start a new attempt instead.
		if (Var.v.em.ScoreEvent.isComplete)
			isComplete = true;
	}
}
