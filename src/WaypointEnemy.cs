using UnityEngine;


public class WaypointEnemy : Enemy
{
    // Destination points the enemy moves through
    public Vector3[] waypoints;
    
    // Another container that acts as linear timers for each
    public float[] timings;
    public int currentWaypoint;
    float lifetime;
    public float speed;

    void Awake()
    {
        currentWaypoint = 0;
        at = new float[8];
        af = new bool[8];
        speed = 0.05f;
    }
    
    // Update is called once per frame
    void Update() 
    {
        
        // Holds at the first waypoint until its timing runs out.
        if (currentWaypoint == 0)
            transform.position = waypoints[0];

        lifetime += Time.deltaTime;
        // timings needs an entry for every waypoint index. After the last one runs out, the index
        // passes the end and the enemy destroys itself.
        if (lifetime > timings[currentWaypoint])
        {
            currentWaypoint++;
            lifetime = 0;
        }

        if (currentWaypoint < waypoints.Length)
            transform.position = Vector3.MoveTowards(transform.position, waypoints[currentWaypoint], speed * 60 * Time.deltaTime);
        else
            Destroy(gameObject);

        // This runs every frame, including the one that calls Destroy. It must be assigned.
        attackPattern();
    }

    void OnDestroy()
    {
        if (Var.v != null)
        {
            Var.v.enm.enemies.Remove(this);
        }
    }
}
