using UnityEngine;

/// <summary>
/// Shortcuts to the scene's managers and settings, set in the scene; title and game are made by Main.
/// </summary>
public class Var : MonoBehaviour
{
	public static Var v;

	// The field spans x -gameWidth..gameWidth and z 0..gameHeight.
	public float gameWidth;
	public float gameHeight;

	public Title title;
	public Game game;

	public PlayerManager pm;
	public CameraManager cm;
	public BulletManager bm;
	public EnemyManager enm;
	public EventManager em;
	public GameState st;
	public Prefs prefs;
	public TransitionManager tm;
	public AudioManager aud;
	public Ads ad;

	public TitleUI titleCanvas;
	public GameUI gameCanvas;
	public ScoreUI scoreCanvas;

	public ParticleSystem hitParticle;
	public ParticleSystem playerDeathParticle;
	public Hitbox hitBox;
	public Bounds bn;
	// Scenery root, hidden on the score screen.
	public Transform om;

	void Awake()
	{
		v = this;
	}
}
