using UnityEngine;

public class CloudManager : MonoBehaviour 
{
    public Transform[] clouds;
    public float cloudSpeed;

    // Use this for initialization
    void Start() 
    {
    }

    // Update is called once per frame
    void Update() 
    {
        for (int i = 0; i < clouds.Length; i++)
        {
            clouds[i].Translate(0, cloudSpeed, 0);
            // Clouds drift along local y. Once world z falls below -500, they jump back 600 local
            // units so the scroll loops.
            if (clouds[i].transform.position.z < -500)
            {
                clouds[i].Translate(0, -600, 0);
            }
        }
    }
}
