/*
 * Moves a spell enemy along the Enemy move and drives its animator's Horz and Vert blend values
 * from the direction still left to travel. It finds the model's Animator lazily, trying each frame
 * until one exists.
 */
using UnityEngine;

public class SpellEnemy : Enemy
{
    public Transform model;
    public Animator animator;

    float horz;
    float vert;
    Vector2 animVec;

    void Awake()
    {
        at = new float[8];
        af = new bool[8];
        moveDest = new Vector3();
        moveOrigin = new Vector3();
        // moveProgress starts at 1, so the enemy stays put until MoveTo starts a move.
        moveProgress = 1;
        animVec = new Vector2();
    }
    
    // Update is called once per frame
    void Update() 
    {
        if (moveProgress < 1)
        {
            // With moveSpeed 0.5, progress reaches 1 after half a second.
            moveProgress = Mathf.Clamp(moveProgress + Time.deltaTime/moveSpeed, 0, 1);
            transform.position = Vector3.Lerp(moveOrigin, moveDest, moveProgress);
        }

        if (animator != null)
        {
            animVec.Set(0,0);
            // Gaps of 0.5 units or less count as 0, so the blend values settle near zero as the
            // enemy arrives.
            if (moveDest.x - transform.position.x < -0.5f)
            {
                animVec.x = -1;
            }
            else if (moveDest.x - transform.position.x > 0.5f)
            {
                animVec.x = 1;
            }

            if (moveDest.z - transform.position.z < -0.5f)
            {
                animVec.y = -1;
            }
            else if (moveDest.z - transform.position.z > 0.5f)
            {
                animVec.y = 1;
            }
            animVec.Normalize();
            // Normalizing first keeps diagonal travel at about 0.71 per axis, and SmoothStep eases
            // each value toward it over several frames.
            horz = Mathf.SmoothStep(horz, animVec.x, 0.3f);
            vert = Mathf.SmoothStep(vert, animVec.y, 0.3f);


            animator.SetFloat("Horz", horz);
            animator.SetFloat("Vert", vert);
        }
        else
        {
            // Once found, the Play state starts and later frames skip this lookup.
            animator = model.GetComponent<Animator>();
            if (animator != null)
            {
                animator.Play("Play");
            }
        }
    }

    void OnDestroy()
    {
        // While scoreFlag is set the enemy stays in the shared list, and a null Var.v skips the
        // removal as well.
        if (Var.v != null && !Var.v.st.scoreFlag)
        {
            Var.v.enm.enemies.Remove(this);
        }
    }
}
