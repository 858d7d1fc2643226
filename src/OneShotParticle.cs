using UnityEngine;

public class OneShotParticle : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Destroys the whole GameObject once playback time reaches the set duration.
		if(GetComponent<ParticleSystem>().time >= GetComponent<ParticleSystem>().duration)
		{
			Destroy(this.gameObject);
		}
	}
}
