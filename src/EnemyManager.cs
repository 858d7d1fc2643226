/*
 * Creates enemies from prefabs, gives each one a model and registers it in enemies so ClearAll and
 * ClearEnemy can remove it. The helpers in the region build waypoint enemies on fixed paths and
 * attach an attackPattern closure that fires through the bullet manager. Each closure keeps its
 * state in the enemy's at timers and af flags, so each pattern defines what those slots mean.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyManager : MonoBehaviour {

	public List<Enemy> enemies;

	public Transform[] enemyTypes;
	public Transform[] bossTypes;

	public WaypointEnemy waypointEnemyPrefab;
	public Enemy enemyPrefab;
	public SpellEnemy spellEnemyPrefab;
	public FamiliarEnemy familiarEnemyPrefab;
	public Animator defaultBossAnimator;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public Enemy CreateMinorEnemy(int type = 0, int hp = 10) {

		// Type 0 is replaced by a random type from 0 to 4, so 0 can still result.
		if (type == 0)
		type = Random.Range(0,5);

		SpellEnemy e = Instantiate(spellEnemyPrefab);
		e.model = Instantiate(enemyTypes[1]);
		e.model.parent = e.transform;
		e.life = hp;
		enemies.Add(e);

		// Each type shifts the texture 0.2 horizontally, so type 3 gives an offset of 0.6, with
		// the scale reset to 1.
		Vector2 vt = new Vector2(type*25.6f/128, 0);

		e.model.GetComponentInChildren<Renderer>().materials[0].SetTextureScale ("_MainTex",new Vector2(1,1));
		e.model.GetComponentInChildren<Renderer>().materials[0].mainTextureOffset = vt;


		return e;
	}

	public Enemy CreateWaypointEnemy(Vector3[] waypoints, float[] timings)
	{
		WaypointEnemy e = Instantiate(waypointEnemyPrefab);

		Transform t = Instantiate(enemyTypes[1]);
		// The enemy and its child model are placed at 100 on each axis; the waypoint path decides
		// where it goes from there.
		e.transform.position = Vector3.one * 100;
		t.transform.position = e.transform.position;
		t.parent = e.transform;

		e.waypoints = waypoints;
		e.timings = timings;

		enemies.Add(e);
		
		return e;
	}

	public BossEnemy CreateBossEnemy(int type = 0) {
		BossEnemy e = Instantiate(enemyPrefab) as BossEnemy;
		e.model = Instantiate(enemyTypes[0]);
		e.model.parent = e.transform;

		enemies.Add(e);

		Vector2 vt = new Vector2(type*25.6f/128, 0);
		
		e.model.GetComponentInChildren<Renderer>().materials[0].SetTextureScale ("_MainTex",new Vector2(1,1));
		e.model.GetComponentInChildren<Renderer>().materials[0].mainTextureOffset = vt;

		return e;
	}

	public FamiliarEnemy CreateFamiliarEnemy()
	{

		FamiliarEnemy e = Instantiate(familiarEnemyPrefab);
		Transform t = Instantiate(enemyTypes[2]);
		t.parent = e.transform;
		
		enemies.Add(e);
		
		return e;
	}

	public void ClearAll() {
		// Destroyed entries compare equal to null and are skipped; hit particles appear only while
		// the player is alive.
		foreach (Enemy e in Var.v.enm.enemies) {
			if (e != null) { 
				if (!Var.v.st.playerDeathFlag) {
					ParticleSystem particle = Instantiate(Var.v.hitParticle);
					particle.transform.position = e.transform.position;
				}
				Destroy(e.gameObject);
			}
		}
	}

	public void ClearEnemy(Enemy e)
	{
		if (e != null) { 
			if (!Var.v.st.playerDeathFlag) {
				ParticleSystem particle = Instantiate(Var.v.hitParticle);
				particle.transform.position = e.transform.position;
			}
			Destroy(e.gameObject);
		}
	}
	
	#region MINOR ENEMY FUNCTIONS

	public void CreateDropDownEnemy(float x, int elife) 
	{
		//set to waypoint enemy
		Vector3[] waypoints = new Vector3[3];
		waypoints [0] = new Vector3 (x, 0, 42);
		waypoints [1] = new Vector3 (x, 0, -5);
		waypoints [2] = new Vector3 (x, 0, -20);		
		float[] timings = new float[3];
		timings [0] = 1;
		timings [1] = 6;
		timings [2] = 6;
		WaypointEnemy e = Var.v.enm.CreateWaypointEnemy (waypoints, timings) as WaypointEnemy;
		e.life = elife;
		e.speed = 0.1f;
		e.attackPattern = delegate() {
			// Once past the first waypoint, af[0] turns firing on for 0.3 s and off for 0.6 s, and
			// at[1] spaces shots 0.06 s apart, so each burst fires about five bullets aimed at the
			// player.
			if (e.currentWaypoint > 0) {
				e.at [0] += Time.deltaTime;
				e.at [1] += Time.deltaTime;
				if (e.at [0] > 0.3f && e.af [0]) {
					e.at [0] = 0f;
					e.af [0] = false;
				} else if (e.at [0] > 0.6f && ! e.af [0]) {
					e.at [0] = 0f;
					e.af [0] = true;
				}
				if (e.af [0] && e.at [1] > 0.06f) {
					e.at [1] = 0;
					Bullet b = Var.v.bm.FireBulletAtTarg (e.transform.position, Var.v.pm.ppos, 1, 15);
					b.SetType (3, 6);
				}
			}
		};
	}

	public void CreateDropDownCircleEnemy(float x, int elife) 
	{
		Vector3[] waypoints = new Vector3[3];
		waypoints [0] = new Vector3 (x, 0, 40);
		waypoints [1] = new Vector3 (x, 0, 25);
		waypoints [2] = new Vector3 (x, 0, -20);		
		float[] timings = new float[3];
		timings [0] = 1;
		timings [1] = 6;
		timings [2] = 12;
		WaypointEnemy e = Var.v.enm.CreateWaypointEnemy (waypoints, timings) as WaypointEnemy;
		e.life = elife;
		
		e.attackPattern = delegate() {
			
			// at[2] accumulates all elapsed time and is used as the ring offset, so successive
			// 8-bullet rings rotate over time.
			e.at [2] += Time.deltaTime;
			if (e.currentWaypoint == 1) {
				
				e.at [0] += Time.deltaTime;
				e.at [1] += Time.deltaTime;
				if (e.at [0] > 0.3f && e.af [0]) {
					e.at [0] = 0f;
					e.af [0] = false;
				} else if (e.at [0] > 0.6f && ! e.af [0]) {
					e.at [0] = 0f;
					e.af [0] = true;
				}
				if (e.af [0] && e.at [1] > 0.06f) {
					e.at [1] = 0;
					BulletGroup b = Var.v.bm.FireBulletRing(e.transform.position,8,e.at[2],1,15);
					b.SetType (4, 2);
				}
			}
		};
	}

	public void CreateDropDownPyramidEnemy(float x, int elife) 
	{
		Vector3[] waypoints = new Vector3[3];
		waypoints [0] = new Vector3 (x, 0, 40);
		waypoints [1] = new Vector3 (x, 0, 25);
		waypoints [2] = new Vector3 (x, 0, -20);		
		float[] timings = new float[3];
		timings [0] = 1;
		timings [2] = 12;
		timings[1] = 30;
		WaypointEnemy e = Var.v.enm.CreateWaypointEnemy (waypoints, timings) as WaypointEnemy;
		e.life = elife;
		
		e.attackPattern = delegate() {
			if (e.currentWaypoint == 1) {
				
				// af[6] latches the player position into at[5] and at[4] once per burst, so the
				// whole burst aims where the player was when it began.
				if (!e.af[6])
				{
					e.af[6] = true;
					e.at [5] = Var.v.pm.ppos.x;
					e.at [4] = Var.v.pm.ppos.z;
				}

				e.at [0] += Time.deltaTime;
				e.at [1] += Time.deltaTime;
				if (e.at [0] > 0.4f && e.af [0]) {
					e.at [0] = 0f;
					e.af [0] = false;
				} else if (e.at [0] > 1f && ! e.af [0]) {
					e.at [0] = 0f;
					e.af [0] = true;
					// Starting a new burst clears the latch and resets the volley size to 0.
					e.af[6] = false;
					e.at[2] = 0;
				}
				if (e.af [0] && e.at [1] > 0.06f) {
					e.at [1] = 0;

					// at[2] is the volley size and grows by one per shot, with bullets fanned 0.1
					// apart: at[2] = 3 gives offsets -0.15, -0.05 and 0.05. The first volley of a
					// burst is empty.
					for (int i = 0; i < e.at[2];i++)
					{


					Temp.t.vTemp.Set(e.at[5],0,e.at[4]);
					
					Var.v.bm.FireBulletAtTarg(e.transform.position,Temp.t.vTemp,1,20).SetType(4,2).Rot (i*0.1f-e.at[2]*0.05f);


					}

					e.at[2] ++;


				}
			}
		};
	}

	public void CreateSlideAcrossEnemy(bool dir, int elife) 
	{
		//set to waypoint enemy
		Vector3[] waypoints = new Vector3[4];
		// With dir true the enemy enters at x = 8 and leaves toward x = -32; false mirrors this.
		waypoints [0] = new Vector3 (dir ? 8 : -8, 0, 40);
		waypoints [1] = new Vector3 (dir ? 8 : -8, 0, 30);
		waypoints [2] = new Vector3 (dir ? 6 : -6, 0, 28);	
		waypoints [3] = new Vector3 (dir ? -32 : 32, 0, 28);	
		float[] timings = new float[4];
		timings [0] = 1;
		timings [1] = 1;
		timings [2] = 1;
		timings [3] = 6;
		WaypointEnemy e = Var.v.enm.CreateWaypointEnemy (waypoints, timings) as WaypointEnemy;
		e.life = elife;
		e.attackPattern = delegate() {
			if (e.currentWaypoint > 0) {
				e.at [0] += Time.deltaTime;
				e.at [1] += Time.deltaTime;
				if (e.at [0] > 0.3f && e.af [0]) {
					e.at [0] = 0f;
					e.af [0] = false;
				} else if (e.at [0] > 0.6f && ! e.af [0]) {
					e.at [0] = 0f;
					e.af [0] = true;
				}
				if (e.af [0] && e.at [1] > 0.06f) {
					e.at [1] = 0;
					Bullet b = Var.v.bm.FireBulletAtTarg (e.transform.position, Var.v.pm.ppos, 1, 15);
					b.SetType (3, 6);
				}
			}
		};
	}
	public void CreateDropStopEnemy(float x,float y, float t, int elife) 
	{
		//set to waypoint enemy
		Vector3[] waypoints = new Vector3[3];
		waypoints [0] = new Vector3 (x, 0, 42);
		waypoints [1] = new Vector3 (x, 0, y);
		waypoints [1] = new Vector3 (x, 0, y);
		waypoints [2] = new Vector3 (x, 0, 42);		
		float[] timings = new float[3];
		timings [0] = 0.01f;
		timings [1] = t;
		timings [2] = t;
		timings [2] = 6;
		WaypointEnemy e = Var.v.enm.CreateWaypointEnemy (waypoints, timings) as WaypointEnemy;
		e.life = elife;
		e.speed = 0.2f;
		e.attackPattern = delegate() {
			// af[0] makes this a one-shot: a single ring fires on reaching waypoint 2, with x
			// reused as the ring's angle offset.
			if (e.currentWaypoint == 2 && !e.af [0]) {
				e.af [0] = true;
				Var.v.bm.FireBulletRing(e.transform.position,8,x,1,30).SetType (6, 2);
			}
		};
	}

	#endregion

}
