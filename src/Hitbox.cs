using UnityEngine;
public class Hitbox : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Moving first means LookAt aims from this frame's position, with world up kept as up.
		transform.position = Var.v.pm.ppos;
		transform.LookAt(Var.v.cm.cpos,Vector3.up);
	}
}
