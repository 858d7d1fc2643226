using UnityEngine;

/// <summary>
/// The player: dragged with the pointer inside the field, and shooting straight ahead.
/// </summary>
public class PlayerManager : MonoBehaviour
{
	// The player's point on the field (y 0).
	public Vector3 ppos;
	// Seconds between shots.
	public float fireDelay = 0.1f;

	private float fireTimer;
	private bool held;
	private Vector3 lastPointer;

	void Update()
	{
		// Moves by the pointer's movement since the last frame; the screen's width spans the field's.
		if (Input.GetMouseButton(0))
		{
			if (held)
			{
				float scale = 2f * Var.v.gameWidth / Screen.width;
				ppos.x = Mathf.Clamp(ppos.x + (Input.mousePosition.x - lastPointer.x) * scale, -Var.v.gameWidth, Var.v.gameWidth);
				ppos.z = Mathf.Clamp(ppos.z + (Input.mousePosition.y - lastPointer.y) * scale, 0, Var.v.gameHeight);
			}
			held = true;
			lastPointer = Input.mousePosition;
		}
		else
		{
			held = false;
		}
		ppos.y = 0;
		transform.position = ppos;

		if (!Var.v.st.playerDeathFlag && !Var.v.st.scoreFlag)
		{
			fireTimer += Time.deltaTime;
			if (fireTimer >= fireDelay)
			{
				fireTimer = 0;
				Shoot();
			}
		}
	}

	/// <summary>
	/// Each live, hittable enemy ahead of the player and within 1 unit on x loses 1 life.
	/// </summary>
	void Shoot()
	{
		foreach (Enemy e in Var.v.enm.enemies)
		{
			if (e == null || e.isUnhittable)
				continue;
			if (e.pos.z > ppos.z && Mathf.Abs(e.pos.x - ppos.x) <= 1f)
			{
				e.life--;
				// A boss is left to its spell, which ends at life 0.
				if (e.life <= 0 && !(e is BossEnemy))
					Var.v.enm.ClearEnemy(e);
			}
		}
	}
}
