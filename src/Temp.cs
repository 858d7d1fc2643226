using UnityEngine;

/// <summary>
/// Scratch values shared to avoid allocations.
/// </summary>
public class Temp
{
	public static Temp t = new Temp();

	// Mutated in place with Set.
	public Vector3 vTemp;
	public Color Solid = new Color(1, 1, 1, 1);
}
