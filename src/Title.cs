/// <summary>
/// Stage select: complete once a button has chosen a code.
/// </summary>
public class Title : State
{
	public override void Init()
	{
		Var.v.titleCanvas.gameObject.SetActive(true);
		Var.v.titleCanvas.titleActionCode = 0;
		isComplete = false;
		Var.v.cm.setPos(Var.v.cm.titlePos);
		Var.v.cm.setFoc(Var.v.cm.titleFoc1);
		Var.v.tm.TransitionIn();
	}

	public override void Update()
	{
		if (Var.v.titleCanvas.titleActionCode != 0)
			isComplete = true;
	}
}
