using UnityEngine;

/// <summary>
/// Each frame the camera eases toward cpos and looks at cfoc, adding random jitter while a shake is
/// running.
/// </summary>
public class CameraManager : MonoBehaviour {
	
	/* Script for managing the scene camera, utility functions for animating camera speed, position and focus. Can be called in coroutines */
	
	//Camera positions
	public Vector3 gamePos;
	public Vector3 titlePos;
	public Vector3 titlePrePos;
	//Focus points
	public Vector3 gameFoc;


	public Vector3 titleFoc1;
	public Vector3 titleFoc2;
	public Vector3 titlePreFoc;
	//Machine Camera, current target pos
	public Vector3 cpos;
	public Vector3 cfoc;
	private Vector3 shakeFoc;
	private float shakeDuration;
	public void setPos(Vector3 v){ cpos.Set(v.x,v.y,v.z);}
	public void setFoc(Vector3 v){ cfoc.Set(v.x,v.y,v.z);}
	
	// Use this for initialization
	void Start () {
		transform.Rotate(90.0f,0,0);
		cpos = gamePos;
		transform.position = Vector3.Lerp(transform.position, cpos,0.9f);
		this.GetComponent<Camera>().transparencySortMode = TransparencySortMode.Orthographic;
		shakeFoc = new Vector3 (0, 0, 0);
	}
	
	// Update is called once per frame
	void Update () {
		// A lerp of 0.9 per frame means the camera covers 90% of the remaining distance each
		// frame, so the speed depends on the frame rate.
		transform.position = Vector3.Lerp(transform.position, cpos,0.9f);
		if (shakeDuration > 0) {
			transform.LookAt(cfoc+shakeFoc);
			shakeDuration-=Time.deltaTime;
			// The jitter is up to ±0.1 on each axis and is applied the following frame.
			shakeFoc.Set(Random.Range(-0.1f,0.1f),Random.Range(-0.1f,0.1f),Random.Range(-0.1f,0.1f));
		}
		else {
			transform.LookAt(cfoc);
		}
	}

	public void ShakeCam(float duration) {
		// This replaces any shake that is already running rather than adding to it.
		shakeDuration = duration;
	}
}
