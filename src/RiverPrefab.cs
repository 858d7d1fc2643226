/*
 * Animates two water layers by scrolling the main texture offset of each layer's first material,
 * using one slowly growing timer.
 */
using UnityEngine;

public class RiverPrefab : MonoBehaviour
{
	public Transform animLayer1;
	public Transform animLayer2;
	public Vector2 textureOffset;
	private float timer;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The offset grows by 1/40 per second, so one full texture repeat takes 40 s.
		timer += Time.deltaTime / 40f;
		textureOffset.Set(timer,timer);
		animLayer1.GetComponent<Renderer>().materials[0].mainTextureOffset = textureOffset;
		// The shared textureOffset field is reused. The second layer scrolls against the first in
		// x and at half speed in y.
		textureOffset.Set(-timer,timer/2f);
		animLayer2.GetComponent<Renderer>().materials[0].mainTextureOffset = textureOffset;
	}
}
