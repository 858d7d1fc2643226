/*
 * Bullet holds one projectile's data, while its model Transform holds position, rotation and
 * scale. Its fluent setters return the bullet, so a whole spawn can be set up in one chained
 * expression. Angles are in radians, measured from +z toward +x on the xz plane, and dir and the
 * model's yaw are kept in step. SetType chooses a sprite cell by shifting the material's texture
 * offset. BulletAction stores a timed change, and BulletGroup passes a few setters on to each
 * non-null bullet in its array.
 */
using System.Collections.Generic;
using UnityEngine;

public class Bullet
{
    public enum HitType
    {
        CIRCLE, LASER
    }

    public const int typeArrowO = 0;

    public string data;
    public Transform model;
    public Vector3 dir;
    public float mag;
    public float timer;
    public bool active;
    public bool doNotReuse;
    public bool doNotDestroy;
    public bool ignoreBounds;
    /// <summary>
    /// Siz sets this to half the visual size, and Beam sets it to -1 or 1 depending on its phase.
    /// </summary>
    public float hitRadius;
    public HitType hitType;
    public Material bulletMaterial;
    public List<BulletAction> actions = new List<BulletAction>();
    public float life = -1;
    private Color _color;
    private Vector2 textureOffset;
    public int typeId;
    public int colorId;

    public Vector3 pos
    {
        get
        {
            return model.position;
        }
        set
        {
            model.position = value;
        }
    }

    public Color color
    {
        get
        {
            return _color;
        }
        set
        {
            _color = value;
            // Writes _TintColor on bulletMaterial, so bulletMaterial must be assigned before color
            // or alpha is set.
            bulletMaterial.SetColor("_TintColor", _color);
        }
    }


    public float alpha
    {
        get
        {
            return _color.a;
        }
        set
        {
            _color.a = value;
            // Going through the color setter pushes the new alpha to the material too.
            color = _color;
        }
    }

    public Bullet Lif(float l)
    {
        life = l;
        return this;
    }

    public Bullet Ang(float a)
    {
        // Sin for x and cos for z make angle 0 point along +z and π/2 along +x.
        dir.Set(Mathf.Sin(a), 0, Mathf.Cos(a));
        // Dividing by 6.283 (about 2π) converts radians to degrees, and 180 is added to the yaw,
        // so a = π/2 gives a yaw of about 270.
        Temp.t.vTemp.Set(-90, 180 + a * 360 / 6.283f, 0);
        model.eulerAngles = Temp.t.vTemp;
        return this;
    }

    public float ang
    {
        get
        {
            // Atan only spans -π/2..π/2, so a negative z adds π: dir (0,0,-1) gives about π. A
            // zero z is nudged to 0.00001, so dir (1,0,0) yields about π/2.
            float y = dir.z;
            if (y == 0)
                y = 0.00001f;
            float result = Mathf.Atan(dir.x / y);

            if (y < 0)
                result += 3.141592f;

            return result;
        }
        set
        {
            Ang(value);
        }
    }

    public Bullet Rot(float a)
    {
        float y = dir.z;
        if (y == 0)
            y = 0.00001f;
        // The current heading is worked out the same way as in ang, then a is added and applied,
        // so repeated Rot(0.1) calls turn the bullet 0.1 rad each.
        float temp = Mathf.Atan(dir.x / y) + a;

        if (y < 0)
            temp += 3.141592f;

        dir.Set(Mathf.Sin(temp), 0, Mathf.Cos(temp));
        Temp.t.vTemp.Set(-90, 180 + temp * 360 / 6.283f, 0);
        model.eulerAngles = Temp.t.vTemp;
        return this;
    }

    public Bullet Dir(Vector3 v)
    {
        // Only the x and z of v count. v is a struct copy, so nudging its z does not touch the
        // caller's vector.
        if (v.z == 0)
            v.z = 0.00001f;
        float temp = Mathf.Atan(v.x / v.z);

        if (v.z < 0)
            temp += 3.141592f;

        Ang(temp);

        return this;
    }

    public Bullet Tar(Vector3 v)
    {
        // Aims from the model's current position, so Pos must come first in a chain.
        Dir(v - pos);
        return this;
    }

    public Bullet Dat(string dat)
    {
        data = dat;
        return this;
    }

    public Bullet Pos(Vector3 v)
    {
        pos = v;
        return this;
    }

    public Bullet Siz(float s)
    {
        // For example, Siz(0.4) gives a hitRadius of 0.2 and a uniform scale of 0.4.
        hitRadius = s / 2.0f;
        model.localScale = new Vector3(s, s, s);
        return this;
    }

    public Bullet Mag(float m)
    {
        mag = m;
        return this;
    }

    public Bullet SetType(int type, int color)
    {
        typeId = type;
        colorId = color;

        // Dividing by 512 and 768 turns pixel positions into UV fractions, with color picking the
        // column and type stepping down the rows. Type 2 with color 3 gives an offset of (0.09375,
        // -0.0417).
        if (type < 11)
        {
            textureOffset.Set(color*16f/512f, -type*16f/768f);
            model.GetComponent<Renderer>().materials[0].SetTextureScale("_MainTex", new Vector2(1,1));
        }
        else if (type < 19)
        {
            // Types 11 to 18 use 32-pixel cells starting eight columns in, so type 11 with color 0
            // gives (0.5, 0).
            textureOffset.Set((color+8) * 32f / 512f, (-type+11) * 32f / 768f);
            model.GetComponent<Renderer>().materials[0].SetTextureScale("_MainTex", new Vector2(2,2));

        }
        else
        {
            // Types 19 and up use the same 16-pixel layout as types below 11.
            textureOffset.Set(color * 16f / 512f, -type * 16f / 768f);
            model.GetComponent<Renderer>().materials[0].SetTextureScale("_MainTex", new Vector2(1,1));
        }

        model.GetComponent<Renderer>().materials[0].mainTextureOffset = textureOffset;
        return this;
    }

    public Bullet AddAction(BulletAction ba)
    {
        // Stores a copy, so one template action added to many bullets does not share progress
        // between them.
        actions.Add(ba.Copy());
        return this;
    }

    /// <summary>
    /// Builds a fresh action with progress 0 and stores time, duration and extent as given.
    /// </summary>
    public Bullet AddAction(float time, float dura, float ext, BulletAction.bulletActionTypes type)
    {
        BulletAction action = new BulletAction();
        action.actionTime = time;
        action.actionDuration = dura;
        action.actionExtent = ext;
        action.actionProgress = 0;
        action.actionType = type;
        actions.Add(action);
        return this;
    }
}

public class BulletAction
{
    public enum bulletActionTypes
    {
        Rot, Pos, Mag, Cus
    }
    public float actionTime;
    public float actionDuration;
    public float actionExtent;
    public float actionProgress;
    public float actionOrigin;
    public bool actionActive;
    public bulletActionTypes actionType;
    public CustomActionDelegate customAction = null;
    public delegate void CustomActionDelegate(Bullet parent);
    /// <summary>
    /// actionOrigin and actionActive are not copied, so copies start with them at their defaults.
    /// </summary>
    public BulletAction Copy()
    {
        return new BulletAction
        {
            actionTime = this.actionTime,
            actionDuration = this.actionDuration,
            actionExtent = this.actionExtent,
            actionProgress = this.actionProgress,
            actionType = this.actionType,
            customAction = this.customAction,
        };
    }
}


public class BulletGroup
{
    /// <summary>
    /// Slots start null; Set fills them by index, and the wrappers skip any that are still empty.
    /// </summary>
    public Bullet[] bulletGroupBullets;

    public BulletGroup(int count)
    {
        bulletGroupBullets = new Bullet[count];
    }

    public void Set(int index, Bullet item)
    {
        bulletGroupBullets[index] = item;
    }

    # region Wrappers
    public BulletGroup SetType(int type, int color)
    {
        for (int i = 0; i < bulletGroupBullets.Length; i++)
        {
            if (bulletGroupBullets[i] != null)
            {
                bulletGroupBullets[i].SetType(type, color);
            }
        }
        return this;
    }

    public BulletGroup Ang(float a)
    {
        for (int i = 0; i < bulletGroupBullets.Length; i++)
        {
            if (bulletGroupBullets[i] != null)
            {
                bulletGroupBullets[i].Ang(a);
            }
        }
        return this;
    }

    public BulletGroup Dat(string dat)
    {
        for (int i = 0; i < bulletGroupBullets.Length; i++)
        {
            if (bulletGroupBullets[i] != null)
            {
                bulletGroupBullets[i].Dat(dat);
            }
        }
        return this;
    }

    public BulletGroup AddAction(BulletAction ba)
    {
        for (int i = 0; i < bulletGroupBullets.Length; i++)
        {
            if (bulletGroupBullets[i] != null)
            {
                // Each bullet gets its own copy through Bullet.AddAction.
                bulletGroupBullets[i].AddAction(ba);
            }
        }
        return this;
    }

    #endregion Wrappers
}
