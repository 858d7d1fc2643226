/*
 * An enemy with no animator that only glides along the move set by SetPos or MoveTo. Unlike the
 * boss and spell enemies, it leaves the shared enemy list on destroy even while scoreFlag is set.
 */
using UnityEngine;

public class FamiliarEnemy : Enemy
{
    public Transform model;
    float lifetime;
    public float speed;

    void Awake()
    {
        at = new float[8];
        af = new bool[8];
        speed = 0.05f;

        moveDest = new Vector3();
        moveOrigin = new Vector3();
        // With moveProgress at 1 it stays idle until MoveTo sets it to 0.
        moveProgress = 1;
    }
    
    // Update is called once per frame
    void Update() 
    {
        if (moveProgress < 1)
        {
            moveProgress = Mathf.Clamp(moveProgress + Time.deltaTime/moveSpeed, 0, 1);
            transform.position = Vector3.Lerp(moveOrigin, moveDest, moveProgress);
        }
    }

    void OnDestroy()
    {
        if (Var.v != null)
        {
            Debug.Log("Familiar Death");
            Var.v.enm.enemies.Remove(this);
        }
    }
}
