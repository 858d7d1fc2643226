// The host's part, which Unity's editor and player would do: builds the scene the editor would
// hold out of the game's classes (blank placeholder art, the inspector's values), runs frames
// and carries out typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every method works on the two roots that Build creates, so Build must run before Wait, Click,
/// Drag, Look or Command. A second Build replaces both roots and resets the engine's list of
/// running components.
/// </summary>
public static class Host
{
	public const float FrameTime = 1f / 60f;

	/// <summary>
	/// Root of every object in the scene; Find, Click and Look search only below it.
	/// </summary>
	static GameObject scene;
	/// <summary>
	/// Inactive root outside the scene: objects under it never awake or run unless they are cloned
	/// or moved under the scene, as the player model is.
	/// </summary>
	static GameObject prefabs;

	/// <summary>
	/// Builds the scene and loads it; returns its Var.
	/// </summary>
	public static Var Build(bool debug, string prefsPath)
	{
		// Clears the engine's registered components and pending destructions, so a second Build
		// leaves none of the previous scene's scripts running.
		Engine.Reset();
		// Setting the path clears the held values and reloads them from that file if it exists.
		PlayerPrefs.Path = prefsPath;
		Screen.width = 480;
		Screen.height = 800;
		// The pointer rests at the centre of the 480 by 800 screen, with the button up.
		Input.SetMouse(new Vector3(240, 400, 0), false);

		// Everything is built inactive and awakes at once, as a scene loads.
		scene = new GameObject("Scene");
		// With the root inactive, components added below it don't awake yet; they awake when the
		// root is activated at the end of Build.
		scene.SetActive(false);
		prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);

		// Var is the scene's first child, so on activation its Awake sets Var.v before any later
		// object's Awake runs.
		Var v = Add<Var>("Var");
		v.gameWidth = 12;
		v.gameHeight = 40;
		v.st = Add<GameState>("GameState");
		v.em = Add<EventManager>("EventManager");

		v.enm = Add<EnemyManager>("EnemyManager");
		v.enm.enemies = new List<Enemy>();
		v.enm.enemyTypes = new Transform[] { Model("BossModel", true), Model("EnemyModel", true), Model("FamiliarModel", false) };
		v.enm.enemyPrefab = Prefab<BossEnemy>("BossEnemy");
		v.enm.waypointEnemyPrefab = Prefab<WaypointEnemy>("WaypointEnemy");
		v.enm.spellEnemyPrefab = Prefab<SpellEnemy>("SpellEnemy");
		v.enm.familiarEnemyPrefab = Prefab<FamiliarEnemy>("FamiliarEnemy");

		v.bm = Add<BulletManager>("BulletManager");
		v.bm.bulletLimit = 1500;
		v.bm.beams = new List<Beam>();
		Transform beam = Model("Beam", false);
		// The beam model stays under the inactive prefab root, so its Beam component runs only in
		// clones.
		beam.gameObject.AddComponent<Beam>();
		v.bm.bulletTypes = new Transform[] { Model("Bullet", false), beam };

		v.prefs = Add<Prefs>("Prefs");
		v.prefs.debug = debug;
		v.tm = Add<TransitionManager>("TransitionManager");
		v.tm.overlay = Add<CanvasGroup>("Fade");
		// Alpha 1 matches the manager's default Faded state, so the first TransitionIn fades from
		// a covered screen.
		v.tm.overlay.alpha = 1;

		v.aud = Add<AudioManager>("AudioManager");
		v.aud.bgm = v.aud.gameObject.AddComponent<AudioSource>();
		v.aud.sfx = v.aud.gameObject.AddComponent<AudioSource>();
		// At 44100 samples a second, the death sound lasts 1 s in one channel, and the menu tracks
		// last 60 s and 90 s in two.
		v.aud.deathSound = AudioClip.Create("Death", 44100, 1, 44100, false);
		v.aud.menuMusic = new AudioClip[] { AudioClip.Create("Menu1", 44100 * 60, 2, 44100, true), AudioClip.Create("Menu2", 44100 * 90, 2, 44100, true) };
		v.ad = Add<Ads>("Ads");

		// The camera looks straight down on the field, or slanted at the title.
		v.cm = Add<CameraManager>("Camera");
		v.cm.gameObject.AddComponent<Camera>();
		// The field's z runs from 0 to gameHeight 40, so both views aim at its middle, z 20: the
		// game camera from 60 units straight above, the title camera from 30 up and 50 behind.
		v.cm.gamePos = new Vector3(0, 60, 20);
		v.cm.gameFoc = new Vector3(0, 0, 20);
		v.cm.titlePos = new Vector3(0, 30, -30);
		v.cm.titleFoc1 = new Vector3(0, 0, 20);

		v.pm = Add<PlayerManager>("Player");
		// Moving the model under the player takes it out of the prefab root, so it awakes with the
		// player.
		Model("PlayerModel", false).parent = v.pm.transform;
		// The player, hitbox and bounds stay asleep until the game state activates them.
		v.pm.gameObject.SetActive(false);
		v.hitBox = Add<Hitbox>("Hitbox");
		Transform orb = Model("HitboxOrb", false);
		orb.gameObject.AddComponent<HitboxOrb>();
		orb.parent = v.hitBox.transform;
		v.hitBox.gameObject.SetActive(false);
		LineRenderer lines = Add<LineRenderer>("Bounds");
		lines.positionCount = 9;
		v.bn = lines.gameObject.AddComponent<Bounds>();
		v.bn.gameObject.SetActive(false);

		// Scenery: a river of two scrolling layers, and clouds drifting down the field.
		v.om = Add<Transform>("Scenery");
		RiverPrefab river = Add<RiverPrefab>("River");
		river.transform.parent = v.om;
		river.animLayer1 = Model("RiverLayer1", false);
		river.animLayer1.parent = river.transform;
		river.animLayer2 = Model("RiverLayer2", false);
		river.animLayer2.parent = river.transform;
		CloudManager clouds = Add<CloudManager>("Clouds");
		clouds.transform.parent = v.om;
		clouds.cloudSpeed = 1;
		clouds.clouds = new Transform[4];
		for (int i = 0; i < clouds.clouds.Length; i++)
		{
			// Local y points down the field (world -z).
			clouds.clouds[i] = Model("Cloud" + i, false);
			// For i from 0 to 3 this gives x -9, -3, 3, 9 and z 100, -50, -200, -350, all 10 below
			// the field's plane.
			clouds.clouds[i].position = new Vector3(i * 6 - 9, -10, 100 - i * 150);
			clouds.clouds[i].eulerAngles = new Vector3(270, 0, 0);
			clouds.clouds[i].parent = clouds.transform;
		}

		v.playerDeathParticle = Add<ParticleSystem>("PlayerDeathParticle");
		// The death effect waits to be played rather than firing when the scene activates.
		v.playerDeathParticle.playOnAwake = false;
		v.playerDeathParticle.duration = 2;
		v.hitParticle = Prefab<ParticleSystem>("HitParticle");
		v.hitParticle.duration = 0.5f;
		v.hitParticle.gameObject.AddComponent<OneShotParticle>();

		v.titleCanvas = Add<TitleUI>("TitleCanvas");
		v.titleCanvas.StageSelectTextActiveColor = new Color(1, 1, 1, 1);
		v.titleCanvas.StageSelectTextDisabledColor = new Color(0.5f, 0.5f, 0.5f, 1);
		TitleUI title = v.titleCanvas;
		for (int boss = 1; boss <= 5; boss++)
		{
			for (int spell = 1; spell <= 5; spell++)
			{
				// Declared inside the loop, so each listener captures its own value: B3S2 sets 32,
				// and codes run from 11 to 55.
				int code = boss * 10 + spell;
				ButtonWithLabel(title.transform, "B" + boss + "S" + spell).onClick.AddListener(() => title.StageSelectClick(code));
			}
		}
		ButtonWithLabel(title.transform, "Shuffle").onClick.AddListener(() => title.StageSelectClick(1));
		title.gameObject.SetActive(false);

		v.gameCanvas = Add<GameUI>("GameCanvas");
		v.gameCanvas.scoreLabel = Label(v.gameCanvas.transform, "ScoreLabel");
		v.gameCanvas.infoLabel = Label(v.gameCanvas.transform, "InfoLabel");
		v.gameCanvas.scoreChangeLabelCount = 8;
		// The score-change label lives under the prefab root, so only its clones show.
		v.gameCanvas.ScoreChangeLabelPrefab = Label(prefabs.transform, "ScoreChangeLabel");
		v.gameCanvas.gameObject.SetActive(false);

		ScoreUI score = Add<ScoreUI>("ScoreCanvas");
		v.scoreCanvas = score;
		score.cg = score.gameObject.AddComponent<CanvasGroup>();
		score.scoreInfoText = Label(score.transform, "ScoreInfoText");
		score.scoreText = Label(score.transform, "ScoreText");
		score.hiscoreText = Label(score.transform, "HiscoreText");
		score.nextButton = ButtonWithLabel(score.transform, "Next");
		score.nextButton.onClick.AddListener(score.NextClick);
		// ButtonWithLabel makes the label the button's only child, so child 0 holds its Text.
		score.nextButtonText = score.nextButton.transform.GetChild(0).GetComponent<Text>();
		ButtonWithLabel(score.transform, "Restart").onClick.AddListener(score.RestartClick);
		ButtonWithLabel(score.transform, "Return").onClick.AddListener(score.ReturnClick);
		score.gameObject.SetActive(false);

		// Main is added last, so when the scene activates it awakes after every object above it.
		Add<Main>("Main");
		// Activation awakes components depth-first in the order they were added; subtrees already
		// set inactive, such as the canvases and the player, wait until they are activated.
		scene.SetActive(true);
		return v;
	}

	static T Add<T>(string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.parent = scene.transform;
		// Each GameObject is made with a Transform already, so Add<Transform> returns that one
		// instead of adding another.
		return typeof(T) == typeof(Transform) ? (T)(Component)go.transform : go.AddComponent<T>();
	}

	// Prefabs sit under an inactive root, so they run only once instantiated.
	static T Prefab<T>(string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.parent = prefabs.transform;
		return go.AddComponent<T>();
	}

	// Blank placeholder art: an object with one renderer, and an animator where the scripts look for one.
	static Transform Model(string name, bool animated)
	{
		// Model objects start under the prefab root; callers that re-parent them into the scene
		// bring them to life.
		Renderer renderer = Prefab<Renderer>(name);
		if (animated)
			renderer.gameObject.AddComponent<Animator>();
		return renderer.transform;
	}

	/// <summary>
	/// Text is a Graphic, so the object also gets a RectTransform.
	/// </summary>
	static Text Label(Transform parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go.AddComponent<Text>();
	}

	static Button ButtonWithLabel(Transform parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		// The label's text is the button's name, which Look prints and Click takes.
		Label(go.transform, name + "Label").text = name;
		return go.AddComponent<Button>();
	}

	/// <summary>
	/// Runs frames of 1/60 s for the given seconds.
	/// </summary>
	public static void Wait(float seconds)
	{
		// Seconds become a whole number of frames, rounded: 1 gives 60 frames, 0.02 gives 1, 0.005
		// gives none, and a negative value runs none.
		int frames = (int)Math.Round(seconds / FrameTime);
		for (int i = 0; i < frames; i++)
			Engine.RunFrame(FrameTime);
	}

	/// <summary>
	/// The search is depth-first, so with duplicate names the first in hierarchy order wins;
	/// inactive objects are found too.
	/// </summary>
	static GameObject Find(Transform parent, string name)
	{
		foreach (Transform child in Children(parent))
		{
			if (child.name == name)
				return child.gameObject;
		}
		return null;
	}

	/// <summary>
	/// Yields every descendant but not the parent itself, each one before its own children.
	/// </summary>
	static IEnumerable<Transform> Children(Transform parent)
	{
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform child = parent.GetChild(i);
			yield return child;
			foreach (Transform grandChild in Children(child))
				yield return grandChild;
		}
	}

	/// <summary>
	/// Clicks the named button if it is shown and interactable.
	/// </summary>
	public static string Click(string name)
	{
		// Listeners run at once, without a frame; scripts that poll what they set, such as the
		// title's code, see it on the next frame.
		GameObject go = Find(scene.transform, name);
		Button button = go == null ? null : go.GetComponent<Button>();
		if (button == null)
			return "no button " + name;
		if (!go.activeInHierarchy)
			return "can't click " + name + ": hidden";
		if (!button.interactable)
			return "can't click " + name + ": disabled";
		button.onClick.Invoke();
		return "clicked " + name;
	}

	/// <summary>
	/// Holds the pointer, moves it by dx, dy screen pixels (y up) over ten frames, then lets go.
	/// </summary>
	public static void Drag(float dx, float dy)
	{
		// Runs 11 held frames at 0, 0.1 and so on up to the whole way, then one released frame.
		// PlayerManager's first held frame only records the pointer, so the player moves by the
		// full dx, dy: with width 12 on a 480-pixel screen, drag 48 0 moves it 2.4 units on x. The
		// pointer stays at the end, so the next drag starts there.
		Vector3 start = Input.mousePosition;
		for (int i = 0; i <= 10; i++)
		{
			Input.SetMouse(start + new Vector3(dx, dy, 0) * (i / 10f), true);
			Engine.RunFrame(FrameTime);
		}
		// One frame with the button up lets holders see the release.
		Input.SetMouse(Input.mousePosition, false);
		Engine.RunFrame(FrameTime);
	}

	/// <summary>
	/// The number of bullets in play.
	/// </summary>
	public static int ActiveBullets()
	{
		int count = 0;
		// Before the bullet manager has made its array, the count is 0.
		foreach (Bullet b in Var.v.bm.bullets ?? new Bullet[0])
		{
			if (b.active)
				count++;
		}
		return count;
	}

	/// <summary>
	/// What the screen shows.
	/// </summary>
	public static string Look()
	{
		Var v = Var.v;
		StringBuilder sb = new StringBuilder();
		// Lists every active Text below the scene, button labels included, in hierarchy order.
		foreach (Transform t in Children(scene.transform))
		{
			Text text = t.GetComponent<Text>();
			if (text != null && text.IsActive())
				sb.AppendLine("text " + t.name + ": " + text.text);
		}
		if (v.pm.gameObject.activeInHierarchy)
			sb.AppendLine("player " + v.pm.ppos);
		foreach (Enemy e in v.enm.enemies)
		{
			// Destroyed enemies compare equal to null, so those still left in the list are
			// skipped.
			if (e != null)
				sb.AppendLine("enemy " + e.GetType().Name + " " + e.pos + " life " + e.life);
		}
		sb.AppendLine("bullets " + ActiveBullets());
		sb.Append("fade " + v.tm.state);
		return sb.ToString();
	}

	/// <summary>
	/// Carries out one typed command and returns what it prints.
	/// </summary>
	public static string Command(string line)
	{
		// Tabs and repeated spaces separate words, and a blank line prints nothing.
		string[] words = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return null;
		try
		{
			// Command names are case-sensitive, and extra words are ignored.
			switch (words[0])
			{
				case "wait":
					Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
					return null;
				case "click":
					return Click(words[1]);
				case "drag":
					Drag(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
					return null;
				case "look":
					return Look();
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
		{
			// A missing word throws IndexOutOfRangeException and a non-number throws
			// FormatException; exceptions from game code during frames still pass out of Command.
			return "bad arguments: " + line.Trim();
		}
		// Reached only when no case matched.
		return "unknown command: " + words[0];
	}
}
