/*
 * Moves a boss between points set through Enemy.MoveTo and feeds the travel direction to its
 * animator's Horz and Vert blend values. Until the model has an Animator, each frame looks one up
 * and starts its Play state.
 */
using UnityEngine;

public class BossEnemy : Enemy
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
        // A moveProgress of 1 means no move is pending, so Update leaves position alone until
        // MoveTo resets it to 0.
        moveProgress = 1;
        animVec = new Vector2();
    }
    
    // Update is called once per frame
    void Update() 
    {
        if (moveProgress < 1)
        {
            // Progress grows by deltaTime / moveSpeed, so a moveSpeed of 2 makes the move last 2
            // seconds.
            moveProgress = Mathf.Clamp(moveProgress + Time.deltaTime / moveSpeed, 0, 1);
            transform.position = Vector3.Lerp(moveOrigin, moveDest, moveProgress);
        }

        if (animator != null)
        {
            animVec.Set(0, 0);
            // Each axis becomes -1, 0 or 1 depending on whether the destination is more than 0.5
            // units away on it, with world z mapped to Vert.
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
            // SmoothStep with t 0.3 eases the value toward its target instead of jumping, e.g.
            // from 0 toward 1 it gives 0.216 on that frame.
            horz = Mathf.SmoothStep(horz, animVec.x, 0.3f);
            vert = Mathf.SmoothStep(vert, animVec.y, 0.3f);

            animator.SetFloat("Horz", horz);
            animator.SetFloat("Vert", vert);
        }
        else
        {
            // The model must be assigned, because this lookup repeats every frame until an
            // Animator is found.
            animator = model.GetComponent<Animator>();
            if (animator != null)
            {
                animator.Play("Play");
            }
        }
    }

    void OnDestroy()
    {
        // While scoreFlag is set, or once Var.v is null, the boss is left in the shared enemy
        // list.
        if (Var.v != null && !Var.v.st.scoreFlag)
        {
            Debug.Log("Boss Death");
            Var.v.enm.enemies.Remove(this);
        }
    }
}
