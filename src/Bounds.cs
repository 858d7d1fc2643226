/*
 * Draws the play-field border with the attached LineRenderer at y = 0, with x running from
 * -gameWidth to gameWidth and z from 0 to gameHeight.
 */
using UnityEngine;

public class Bounds : MonoBehaviour
{
    private LineRenderer lr;
    
    // Use this for initialization
    void Start () 
    {
        lr = GetComponent(typeof(LineRenderer)) as LineRenderer;
        lr.SetWidth(0.2f, 0.2f);
        // The nine points go once around the rectangle from (gameWidth, 0) and back to it, then
        // around again in reverse order.
        Vector3 vec = new Vector3(Var.v.gameWidth, 0, 0);
        lr.SetPosition(0, vec);
        vec.Set(Var.v.gameWidth, 0, Var.v.gameHeight);
        lr.SetPosition(1, vec);
        vec.Set(-Var.v.gameWidth , 0, Var.v.gameHeight);
        lr.SetPosition(2, vec);
        vec.Set(-Var.v.gameWidth, 0 , 0);
        lr.SetPosition(3, vec);
        vec.Set(Var.v.gameWidth, 0, 0);
        lr.SetPosition(4, vec);
        vec.Set(-Var.v.gameWidth, 0, 0);
        lr.SetPosition(5, vec);
        vec.Set(-Var.v.gameWidth, 0, Var.v.gameHeight);
        lr.SetPosition(6, vec);
        vec.Set(Var.v.gameWidth, 0, Var.v.gameHeight);
        lr.SetPosition(7, vec);
        vec.Set(Var.v.gameWidth, 0, 0);
        lr.SetPosition(8, vec);
    }
    
    // Update is called once per frame
    void Update () 
    {
    }
}
