using UnityEngine;

public class HitboxOrb : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Turns a fixed step per frame, so spin speed changes with frame rate.
		transform.Rotate(-0.5f,-0.5f,-0.5f);
	}
}
