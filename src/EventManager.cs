/*
 * Drives the spell event and then the score event. The spell runs until it completes or the player
 * dies, and 1.5 s later a screen transition starts. Once the transition reports Faded, the game
 * canvas is hidden, the spell is terminated and the score event runs until it completes. The
 * private timer and flags are reset only by Init. Update does nothing until both events are
 * assigned and the game is not complete.
 */
using UnityEngine;

public class EventManager : MonoBehaviour {

	public Event SpellEvent = null;
	public Event ScoreEvent = null;
	
	private float deathDelayTimer;
	private bool deathDelayFadeFlag;
	private bool addScoreEventFlag;
	
	public void Init() {
		deathDelayTimer = 0.0f;
		deathDelayFadeFlag = false;
		addScoreEventFlag = false;
	}

	// Update is called once per frame
	void Update () {
		if (!Var.v.game.isComplete && SpellEvent != null && ScoreEvent != null)
		UpdateEvents ();
	}

	void UpdateEvents() {

		if (!Var.v.st.scoreFlag) {
			if (!SpellEvent.isComplete)
				SpellEvent.Update ();

			// A player death and a completed spell start the same delay, so both lead to the score
			// phase.
			if (Var.v.st.playerDeathFlag && !Var.v.st.scoreDelayFlag) {
				Var.v.st.scoreDelayFlag = true;
			} 
			
			
			if (SpellEvent.isComplete && !Var.v.st.scoreDelayFlag) {
				Var.v.st.scoreDelayFlag = true;
			}

			if (Var.v.st.scoreDelayFlag && !Var.v.st.scoreFlag) {
				deathDelayTimer += Time.deltaTime;
				// deathDelayFadeFlag keeps TransitionOut from being called again on later frames.
				if (deathDelayTimer > 1.5f && !deathDelayFadeFlag) {
					deathDelayFadeFlag = true;
					Var.v.tm.TransitionOut();
				}

				if (deathDelayFadeFlag && !addScoreEventFlag) {
					// The score phase starts only once the transition reports Faded, so the canvas
					// swap happens while the screen is covered.
					if (Var.v.tm.state == TransitionManager.TransitionState.Faded) {
						Var.v.gameCanvas.gameObject.SetActive(false);
						addScoreEventFlag = true;
						Var.v.st.scoreFlag = true;
						SpellEvent.Terminate();
					}
				}

			}
		} 
		else if (Var.v.st.scoreFlag && !ScoreEvent.isComplete) {
			//Event in progress
			ScoreEvent.Update();
		}
		else
		{
			//Wait for pmenu to call next
		}
	}
	
	public void SetRandomSpellEvent() {
		SpellEvent = new RandomSpellEvent();
	}

	public void SetSpellEvent(int boss, int spell) {
		SpellEvent = GetEvent (boss, spell);
	}

	/// <summary>
	/// Integer Random.Range excludes its upper bound, so boss is 1 to 3 and spell 1 to 6; spell 6
	/// falls back to Boss1Spell1Event.
	/// </summary>
	public Event GetRandomEvent() {
		return GetEvent (Random.Range(1,4),Random.Range(1,7));
	}

	/// <summary>
	/// Splits into tens and units, so 23 gives boss 2 and spell 3; the round trip with
	/// ConvertToSpellId holds only for spells 0 to 9.
	/// </summary>
	public int[] ConvertFromSpellId(int spellId) {


		int spell = spellId%10;
		int boss = (spellId-spell)/10;

		return new int[2] {boss,spell};

	}

	public int ConvertToSpellId(int boss, int spell) {

		return boss*10 + spell;

	}

	/// <summary>
	/// Any boss or spell outside 1 to 5 yields Boss1Spell1Event.
	/// </summary>
	public Event GetEvent(int boss, int spell) {
		Event e;


		switch(boss)
		{

		case 1:
			switch(spell)
			{
			case 1:
				e = new Boss1Spell1Event();
				break;
			case 2:
				e = new Boss1Spell2Event();
				break;
			case 3:
				e = new Boss1Spell3Event();
				break;
			case 4:
				e = new Boss1Spell4Event();
				break;
			case 5:
				e = new Boss1Spell5Event();
				break;
			default:
				e= new Boss1Spell1Event();
				break;
			}
			break;
		case 2:
			switch(spell)
			{
			case 1:
				e = new Boss2Spell1Event();
				break;
			case 2:
				e = new Boss2Spell2Event();
				break;
			case 3:
				e = new Boss2Spell3Event();
				break;
			case 4:
				e = new Boss2Spell4Event();
				break;
			case 5:
				e = new Boss2Spell5Event();
				break;
			default:
				e= new Boss1Spell1Event();
				break;
			}
			break;	
		case 3:
			switch(spell)
			{
			case 1:
				e = new Boss3Spell1Event();
				break;
			case 2:
				e = new Boss3Spell2Event();
				break;
			case 3:
				e = new Boss3Spell3Event();
				break;
			case 4:
				e = new Boss3Spell4Event();
				break;
			case 5:
				e = new Boss3Spell5Event();
				break;
			default:
				e= new Boss1Spell1Event();
				break;
			}
			break;	
		case 4:
			switch(spell)
			{
			case 1:
				e = new Boss4Spell1Event();
				break;
			case 2:
				e = new Boss4Spell2Event();
				break;
			case 3:
				e = new Boss4Spell3Event();
				break;
			case 4:
				e = new Boss4Spell4Event();
				break;
			case 5:
				e = new Boss4Spell5Event();
				break;
			default:
				e= new Boss1Spell1Event();
				break;
			}
			break;	
		case 5:
			switch(spell)
			{
			case 1:
				e = new Boss5Spell1Event();
				break;
			case 2:
				e = new Boss5Spell2Event();
				break;
			case 3:
				e = new Boss5Spell3Event();
				break;
			case 4:
				e = new Boss5Spell4Event();
				break;
			case 5:
				e = new Boss5Spell5Event();
				break;
			default:
				e= new Boss1Spell1Event();
				break;
			}
			break;	
		default:
			e= new Boss1Spell1Event();
			break;
		}

		if (e == null)
			e = new Boss1Spell1Event();


		return e;
	}
}
