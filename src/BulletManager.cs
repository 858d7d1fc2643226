/*
 * Runs a fixed pool of bullets. Start allocates the slots, and GetBullet hands one out for the
 * Fire helpers to set up through chained setters. Update moves each active bullet, runs its timed
 * actions, and removes it by lifetime, bounds or the growing clear circle. It also tests each
 * active bullet against the player to drain power and score. A removed bullet keeps drifting while
 * its alpha fades, and its slot is reused only once alpha reaches zero. Lasers also create a Beam
 * that is kept in beams so ClearBeams can destroy it.
 */
using UnityEngine;
using System.Collections.Generic;

public class BulletManager : MonoBehaviour {
	public int bulletLimit;
	public Transform[] bulletTypes;

	public int hits;
	
	public Bullet[] bullets;
	public List<Beam> beams;

	/// <summary>
	/// Sweep state shared by ClearAll and Update: while clear is set, clearRadius grows and active
	/// bullets within it of clearCenter are removed.
	/// </summary>
	bool clear;
	float clearRadius;
	Vector3 clearCenter;

	void Start () {
		// Each slot gets its own instance of bulletTypes[0] and caches its renderer's first
		// material; slots start inactive with alpha 0 so GetBullet can hand them out at once.
		bullets = new Bullet[bulletLimit];
		for (int i=0;i<bulletLimit;i++)
		{
			bullets[i] = new Bullet();
			bullets[i].model = Instantiate(bulletTypes[0]);
			bullets[i].bulletMaterial = bullets[i].model.GetComponent<Renderer>().materials[0];
			bullets[i].active = false;
			bullets[i].alpha = 0;
		}
	}
	
	// Update is called once per frame
	void Update () {

		if (clear)
		{
			// The radius grows 40 units per second and the sweep ends past 50, so a sweep from
			// ClearAll(Vector3) lasts about 1.25 s and one from ClearAll() about 0.25 s. Resetting
			// clearRadius to 0 is what lets ClearAll(Vector3) start another.
			clearRadius += Time.deltaTime*40;
			if (clearRadius > 50)
			{
				clear = false;
				clearRadius = 0;
			}
		}

		for (int i=0;i<bulletLimit;i++)
		{
			if (bullets[i].active) {

				if (clear)
				{
					// Swept bullets are only deactivated and keep their alpha, so they still go
					// through the fading branch below before their slot can be reused.
					if (Vector3.Distance(clearCenter,bullets[i].pos) < clearRadius)
					{
						bullets[i].active = false;
						bullets[i].doNotReuse = false;
						bullets[i].ignoreBounds = false;
						bullets[i].color = Temp.t.Solid;
						continue;
					}
				}

				bullets[i].timer += Time.deltaTime;
				if (bullets[i].life >= 0 && bullets[i].timer > bullets[i].life)
				{
					bullets[i].active = false;
					continue;
				}
				
				//auto destroy when outside of range
				if (!bullets[i].ignoreBounds) {
				// Bullets are removed 5 units past ±gameWidth on x or past the 0 to gameHeight
				// range on z; ignoreBounds exempts a bullet.
				if (bullets[i].pos.x > Var.v.gameWidth+5 || bullets[i].pos.x < -Var.v.gameWidth-5 || bullets[i].pos.z < -5 || bullets[i].pos.z > Var.v.gameHeight+5) {
					bullets[i].active = false;
					continue;
				}
				}

				//Process bullet event
				for (int k=0;k<bullets[i].actions.Count;k++)
				{
					BulletAction b = bullets[i].actions[k];
					// An action runs only while timer is strictly inside (actionTime, actionTime +
					// actionDuration); progress is advanced and clamped before use, so it is
					// already above zero on the first frame.
					if (bullets[i].timer > b.actionTime && bullets[i].timer < b.actionTime + b.actionDuration)
					{
						b.actionProgress = Mathf.Min(b.actionDuration,b.actionProgress + Time.deltaTime);
						switch(b.actionType)
						{
						    case BulletAction.bulletActionTypes.Rot:
							// On the first frame the current angle is captured as the start, then
							// interpolated linearly: origin 0, extent 1.57, duration 0.5 and
							// progress 0.25 give Ang(0.785).
							if (!b.actionActive)
							{
								b.actionOrigin = bullets[i].ang;
							}
							bullets[i].Ang(b.actionOrigin+b.actionExtent*b.actionProgress/b.actionDuration);
							break;
						    case BulletAction.bulletActionTypes.Pos:
							break;
						    case BulletAction.bulletActionTypes.Mag:
							if (!b.actionActive)
							{
								b.actionOrigin = bullets[i].mag;
							}
							bullets[i].Mag(b.actionOrigin+b.actionExtent*b.actionProgress/b.actionDuration);
							break;
						    case BulletAction.bulletActionTypes.Cus:
							b.customAction.Invoke(bullets[i]);
							break;
						}
						if (!b.actionActive)
						{
							b.actionActive = true;
						}
					}
				}

				//perform die speed update
				bullets[i].pos += bullets[i].dir*bullets[i].mag*Time.deltaTime;
				
				//perform render position update
				bullets[i].model.position = bullets[i].pos;
				
				// Collision
				if (!Var.v.st.playerDeathFlag && !Var.v.st.scoreFlag && Collides(bullets[i],Var.v.pm.ppos)) {
					
					// Circle hits cost one power at once and remove the bullet unless doNotDestroy
					// is set; lasers drain 8 power per second while the player overlaps them.
					if (bullets[i].hitType != Bullet.HitType.LASER)
					{
						if (!bullets[i].doNotDestroy)
							bullets[i].active = false;
						
						Var.v.st.power--;
						
					}
					else if (bullets[i].hitType == Bullet.HitType.LASER)
					{
						Var.v.st.power -= Time.deltaTime*8;
					}

					// This runs on every frame the hit holds, so a laser keeps spawning particles,
					// shaking the camera and taking 10 score, floored at 0, for each frame of
					// contact.
					ParticleSystem particle = Instantiate(Var.v.hitParticle);
					particle.transform.position = Var.v.pm.ppos;


					Var.v.cm.ShakeCam(0.2f);
				
					Var.v.st.score = Mathf.Max(Var.v.st.score-10,0);
					Var.v.gameCanvas.ChangeScore(-10);

					if (Var.v.st.power < 0)
					{

						Var.v.st.playerDeathFlag = true;
						//death event called here
						Var.v.playerDeathParticle.transform.position = Var.v.pm.ppos;
						Var.v.playerDeathParticle.Play();
						Var.v.hitBox.gameObject.SetActive(false);

						Var.v.aud.PlayDeathSound();
					}
				}
				
			}
			else if (bullets[i].alpha > 0)
			{
                if (Var.v.st.scoreFlag)
                {
                    bullets[i].alpha = 0;
                    continue;
                }

				bullets[i].pos += bullets[i].dir*bullets[i].mag*Time.deltaTime;
				bullets[i].model.position = bullets[i].pos;
				// Alpha falls by 2 per second, so a bullet at alpha 1 finishes fading in 0.5 s
				// while still moving along its last direction.
				bullets[i].alpha = Mathf.Max(0,bullets[i].alpha-Time.deltaTime*2);
			}
		}
		
	}

	float sqr(float x) { return x * x; }
	float dist2(Vector2 w, Vector2 v) { return sqr(v.x - w.x) + sqr(v.y - w.y); }
	/// <summary>
	/// t is p's projection onto the line through v and w as a fraction of the segment; below 0 or
	/// above 1 the nearer endpoint is used.
	/// </summary>
	float distToSegmentSquared(Vector2 p, Vector2 v, Vector2 w) {
		var l2 = dist2(v, w);
		var t = ((p.x - v.x) * (w.x - v.x) + (p.y - v.y) * (w.y - v.y)) / l2;
		if (t < 0) return dist2(p, v);
		if (t > 1) return dist2(p, w);
		return dist2(p, new Vector2(v.x + t * (w.x - v.x),
		                           v.y + t * (w.y - v.y)));
	}
	float distToSegment(Vector2 p, Vector2 v, Vector2 w) { return Mathf.Sqrt(distToSegmentSquared(p, v, w)); }

	public bool Collides(Bullet b, Vector3 t) {
		if (Var.v.prefs.debug) return false;

		if (b.hitType == Bullet.HitType.LASER)
		{

			// A laser is a segment from its position to 1000 units along dir, on the x/z plane.
			var v = new Vector2(b.pos.x+b.dir.x*1000,b.pos.z+b.dir.z*1000);
			var w = new Vector2(b.pos.x,b.pos.z);
			var p = new Vector2(t.x,t.z);
			return distToSegment(p, v, w) < b.hitRadius;

		}
		else
		{

		float dx = b.pos.x-t.x;
		float dy = b.pos.z-t.z;
		// Other bullets use a squared-distance circle test on x/z; type id 17 uses a quarter of
		// hitRadius.
		if (dx*dx+dy*dy < (b.typeId == 17 ? (b.hitRadius/4)*(b.hitRadius/4) : b.hitRadius*b.hitRadius))
		{
			return true;
		}
		}

		return false;
	}

	//Legacy BulletType 1
	public Bullet FireLaserInDir(Vector3 src, Vector3 dir, float size, float preduration, float duration)
	{
		//Laser support
		Bullet l = GetBullet().Pos(src).Dir(dir).Siz(size).Mag(0.0001f);
		l.hitType = Bullet.HitType.LASER;
		l.life = duration;
		l.hitRadius = -1; 

		Transform t = Instantiate(bulletTypes[1]);
		t.transform.position = l.pos;
		Temp.t.vTemp.Set(-90f,180+l.ang*360/6.283f,0.0f);
		t.eulerAngles = Temp.t.vTemp;
		t.gameObject.GetComponent<Beam>().parentBullet = l;
		t.gameObject.GetComponent<Beam>().prefireTime = preduration;

		beams.Add(t.gameObject.GetComponent<Beam>());

		return l;
	}

	//Legacy BulletType 1 with target
	public Bullet FireLaserAtTar(Vector3 src, Vector3 tar, float size, float preduration, float duration)
	{
		//Laser support
		Bullet l = GetBullet ().Pos(src).Tar(tar).Siz(size).Mag(0.0001f).SetType(16,1);
		l.hitType = Bullet.HitType.LASER;
		l.life = duration;
		l.hitRadius = -1; 
		
		Transform t = Instantiate(bulletTypes[1]);
		t.transform.position = l.pos;
		Temp.t.vTemp.Set(-90f,180+l.ang*360/6.283f,0.0f);
		t.eulerAngles = Temp.t.vTemp;
		t.gameObject.GetComponent<Beam>().parentBullet = l;
		t.gameObject.GetComponent<Beam>().prefireTime = preduration;
		
		beams.Add(t.gameObject.GetComponent<Beam>());
		
		return l;
	}
	
	//Legacy BulletType 3
	public Bullet FireBulletInDir(Vector3 src, Vector3 dir, float size, float magnitude)
	{
		Bullet b = GetBullet().Pos(src).Dir(dir).Siz(size).Mag(magnitude);
		return b;
	}
	
	public Bullet FireBulletAtTarg(Vector3 src, Vector3 targ, float size, float magnitude)
	{
		Bullet b = GetBullet().Pos(src).Tar(targ).Siz(size).Mag(magnitude);
		return b;
	}

	/// <summary>
	/// Spreads count bullets evenly over a full turn starting at offset; count 8 gives steps of
	/// about 0.785 rad, and count 0 an empty group.
	/// </summary>
	public BulletGroup FireBulletRing(Vector3 src, int count, float offset, float size, float magnitude)
	{
		BulletGroup bg = new BulletGroup(count);
		for (int i=0;i<count;i++)
		{
			bg.Set (i,FireBulletInDir(src, Vector3.forward, size, magnitude).Ang(i*(6.283f/count)+offset));
		}
		return bg;
	}

	public BulletGroup FireBulletCircle(Vector3 src, Vector3 targ, int count, float radius, float size, float magnitude)
	{
		BulletGroup bg = new BulletGroup(count);
		Vector3 offset = new Vector3();
		for (int i=0;i<count;i++)
		{
			offset.Set(Mathf.Cos(i*(6.283f/count))*radius,0,Mathf.Sin(i*(6.283f/count))*radius);
			bg.Set(i,FireBulletAtTarg(src, targ, size, magnitude).Pos(src+offset));
		}
		return bg;
	}

	public void ClearBeams() {
		foreach (Beam beam in beams) {
			Destroy(beam.gameObject);
		}
		beams.Clear ();
	}
	
	public void ClearAll(Vector3 v)
	{
		// A new sweep starts only when none is running and the last one has reset its radius to 0.
		if (!clear && clearRadius == 0)
		{
			clear = true;
			clearRadius = 0.0001f;
			clearCenter.Set(v.x,0,v.z);

			ClearBeams();
			
		}
		
	}
	
	public void ClearAll()
	{
		if (!clear)
		{
			clear = true;
			clearRadius = 40;
			clearCenter.Set(0,0,0);
			
			ClearBeams();
		}
		
	}
	
	public void ResetBullet(Bullet b)
	{   
		b.active = true;
		b.ignoreBounds = false;
		b.doNotReuse = false;
		b.doNotDestroy = false;
		b.color = Temp.t.Solid;
		b.hitType = Bullet.HitType.CIRCLE;
		b.Siz(1);
		b.timer = 0;
		b.life = -1;
		b.actions.Clear();
	}
	
	public Bullet GetBullet() 
	{
		// Takes the first slot that is inactive and fully faded and resets its flags, timer,
		// lifetime, size and actions; position, direction and speed are left for the caller.
		for (int i=0;i<bulletLimit;i++)
		{
			if (!bullets[i].active && bullets[i].alpha == 0)
			{
				bullets[i].active = true;
				bullets[i].ignoreBounds = false;
				bullets[i].doNotReuse = false;
				bullets[i].doNotDestroy = false;
				bullets[i].color = Temp.t.Solid;
				bullets[i].hitType = Bullet.HitType.CIRCLE;
				bullets[i].Siz(1);
				bullets[i].timer = 0;
				bullets[i].life = -1;
				bullets[i].actions.Clear();
				return bullets[i];
			}
		}
		// With no free slot, slot 0 is taken over even if still in flight.
		bullets[0].active = true;
		bullets[0].doNotReuse = false;
		bullets[0].doNotDestroy = false;
		bullets[0].ignoreBounds = false;
		bullets[0].color = Temp.t.Solid;
		bullets[0].hitType = Bullet.HitType.CIRCLE;
		bullets[0].Siz(1);
		bullets[0].timer = 0;
		bullets[0].life = -1;
		bullets[0].actions.Clear();
		return bullets[0];
	}

	public BulletGroup GetBulletsByData(string dat)
	{
		List<Bullet> bglist = new List<Bullet>();
		foreach (Bullet b in bullets)
		{
			if (b.data == dat)
			bglist.Add(b);
		}

		BulletGroup bg = new BulletGroup(bglist.Count);
		bg.bulletGroupBullets = bglist.ToArray();
		return bg;
	}
	
}
