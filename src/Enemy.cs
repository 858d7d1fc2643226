/*
 * Base enemy state: two eight-element arrays, at and af, hit points, and a linear move from
 * moveOrigin to moveDest tracked by moveProgress. SetPos jumps to a point and MoveTo starts a
 * move, while the subclasses shown advance moveProgress in their own Update. Destroying an enemy
 * removes it from Var.v.enm.enemies.
 */
using UnityEngine;
using System.Collections.Generic;

/***
 * Enemy 
 * Base Class for Enemy Types
 */
public class Enemy : MonoBehaviour
{
    public float[] at;
    public bool[] af;
    public int life;
    public bool isUnhittable;

    public Vector3 moveOrigin;
    public Vector3 moveDest;
    public float moveProgress;
    public float moveSpeed;
    
    public delegate void BulletUpdate();
    public BulletUpdate attackPattern;

    public Vector3 pos
    {
        get
        {
            return transform.position;
        }
        set
        {
            transform.position = value;
        }
    }
    /**
     * This resets the timers and health
     */
    void Awake()
    {
        at = new float[8];
        af = new bool[8];
        life = 1;
    }

	void Update () 
    {
	}

    void OnDestroy()
    {
        if (Var.v != null)
        {
            Var.v.enm.enemies.Remove(this);
        }
    }

    public void SetPos(float x, float y, float z)
    {
        moveDest.Set(x, y, z);
        moveOrigin.Set(x, y, z);
        transform.position = moveDest;
        moveSpeed = 1.0f;
        // A progress of 0.999 leaves one more Update running the Lerp, which lands on the same
        // point because origin and destination match.
        moveProgress = 0.999f;
    }

    public void SetPos(Vector3 v)
    {
        SetPos(v.x, v.y, v.z);
    }

    public void MoveTo(float x, float y, float z, float speed = 1.0f)
    {
        moveDest.Set(x, y, z);
        // Starts from the current position, so a move begun partway through another carries on
        // from where the enemy is now.
        moveOrigin = transform.position;
        moveSpeed = speed;
        moveProgress = 0;
    }

    public void MoveTo(Vector3 newDest, float speed = 1.0f)
    {
        MoveTo(newDest.x, newDest.y, newDest.z, speed);
    }
}
