/*
 * Drives the visual of a beam tied to a Bullet and switches that bullet's hitRadius between -1 and
 * 1 as the beam moves through its phases. Each frame it adds deltaTime to life. Before prefireTime
 * the beam stays a thin telegraph and the bullet's hitRadius is -1; after that it widens and
 * hitRadius becomes 1. Once the parent bullet goes inactive, the beam shrinks in width, removes
 * itself from Var.v.bm.beams and destroys its GameObject.
 */
using UnityEngine;

public class Beam : MonoBehaviour
{
    private bool active;
    private Vector3 scale;
    private Vector3 rot;
    public Bullet parentBullet;
    public float life;
    public float prefireTime;

    void Awake()
    {
        scale = new Vector3(0.1f, 0.1f, 0.1f);
        transform.localScale = scale;
        active = true;
    }

    // Update is called once per frame
    void Update()
    {
        life += Time.deltaTime;
        
        // This runs only on the first frame the parent bullet is inactive: the beam switches to
        // shrinking and hitRadius is set to -1.
        if (!parentBullet.active && active)
        {
            active = false;
            parentBullet.hitRadius = -1;
        }

        if (active)
        {
            transform.eulerAngles = parentBullet.model.eulerAngles;
            transform.Rotate(parentBullet.dir, 1);

            if (life < prefireTime)
            {
                parentBullet.hitRadius = -1;
                // In the warning phase width grows by 1 per second, capped at 0.2, so starting
                // from 0.1 it reaches the cap after 0.1 s.
                scale.x = Mathf.Min(0.2f, scale.x + Time.deltaTime);
                scale.z = Mathf.Min(0.2f, scale.z + Time.deltaTime);
                scale.y = Mathf.Min(1, scale.y + Time.deltaTime);
            }
            else
            {
                parentBullet.hitRadius = 1;
                scale.x = Mathf.Min(2, scale.x + Time.deltaTime * 5.0f);
                scale.z = Mathf.Min(2, scale.z + Time.deltaTime * 5.0f);
                scale.y = Mathf.Min(1, scale.y + Time.deltaTime * 5.0f);
            }
        }
        else
        {
            scale.x = Mathf.Max(0, scale.x - Time.deltaTime * 5.0f);
            scale.z = Mathf.Max(0, scale.z - Time.deltaTime * 5.0f);
            // Width falls at 5 per second while length is held at no less than 1.
            scale.y = Mathf.Max(1, scale.y - Time.deltaTime * 5.0f);
        }
        
        transform.localScale = scale;
        
        // Removal depends on width alone; shrinking at 5 per second, a full width of 2 drops below
        // 0.01 in about 0.4 s.
        if (scale.x < 0.01f)
        {
            Debug.Log("Kill Beam");
            Var.v.bm.beams.Remove(this);
            Destroy(gameObject);
        }
    }
}
