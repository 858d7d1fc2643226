using UnityEngine;

/// <summary>
/// Defines a boss spell. Abstract class implemented by boss spell implementations.
/// </summary>
public abstract class Event
{
    /// <summary>
    /// Shortcut variables to frequently accessed object references.
    /// </summary>
    protected BossEnemy boss;
    protected Vector3 vtemp;
    public bool isComplete = false;
    public bool isInitialized = false;

    public abstract void Initialize();
    public abstract void Update();
    public abstract void Terminate();

    /// <summary>
    /// Generic timer array.
    /// Initial timer value is time since the spell started.
    /// </summary>
    public float [] t = new float[32];
    /// <summary>
    /// Generic boolean flags.
    /// Initial values are false.
    /// </summary>
    public bool[] f = new bool[32];


    /// <summary>
    /// Shortcut to boss position.
    /// </summary>
    protected Vector3 epos 
    {
        get
        {
            // Returns the origin when no boss exists, so patterns fired without a boss come from
            // the origin.
            if (boss != null)
                return boss.pos;
            else
                return Vector3.zero;
        }
        set
        {
            if (boss != null)
                boss.pos = value;
        }
    }  

    /// <summary>
    /// Shortcut to player manager.
    /// </summary>
    public PlayerManager p 
    {
        get { return Var.v.pm; }
    }

    /// <summary>
    /// Shortcut to bullet manager.
    /// </summary>
    public BulletManager b 
    {
        get { return Var.v.bm; }
    }

    /// <summary>
    /// Creates a boss enemy with specified hp. This is a shortcut method to the EnemyManager's CreateBossEnemy method.
    /// </summary>
    public BossEnemy IntializeBoss(int hp = 220)
    {
        // Debug mode makes every boss die in one hit.
        if (Var.v.prefs.debug)
            hp = 1;
        // The boss model comes from the boss part of the current spell code, for example 3 for
        // code 34.
        boss = Var.v.enm.CreateBossEnemy(Var.v.em.ConvertFromSpellId(Var.v.titleCanvas.titleActionCode)[0]);
        boss.life = hp;
        // Spawns above the visible field, 6/5 of the height, at a random x before moving in.
        boss.SetPos(Random.Range(-Var.v.gameWidth / 2, Var.v.gameWidth / 2), 0, Var.v.gameHeight * 6 / 5);
        return boss;
    }
}
