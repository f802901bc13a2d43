/*
 * Builds the game's content in code. Register fixes the screen size, lists the three scene
 * builders in order and stores the prefab objects. The engine runs a builder when its scene loads,
 * and the builder creates that scene's objects with their components and inspector values.
 * Textures are blank but named, and those names are what the recorded GUI draws print.
 */
using UnityEngine;

/// <summary>
/// What the editor holds for the game: the three scenes and the three prefabs, each built with the
/// objects that the scripts look up, blank placeholder art and the inspector values
/// </summary>
public static class Scenes {
	/// <summary>
	/// Sets the screen and registers the scenes (menu 0, tutorial 1, main_level 2) and the prefabs
	/// </summary>
	public static void Register () {
		// Frame flips a tap's y against this height to make touch positions, so it must be set
		// before any frame.
		Screen.width = 800;
		Screen.height = 480;
		// LoadLevel by name only finds scenes added here, so Register must come first; the order
		// of adding gives each scene's index.
		Engine.scenes.Add (("menu", Menu));
		Engine.scenes.Add (("tutorial", Tutorial));
		Engine.scenes.Add (("main_level", MainLevel));
		// The GameObject constructor puts each new object into the current scene. Prefab takes it
		// out again, so the template gets no engine messages, while copies made from
		// Resources.Load join the scene.
		Engine.Prefab ("prefabs/stone", Obstacle ("stone", 1, 1));
		Engine.Prefab ("prefabs/log", Obstacle ("log", 2, 0.5f));
		// A trigger box: its overlaps send trigger messages and never push anything.
		var particle = Box ("particle", "Particle", 0.1f, 0.1f, true);
		particle.AddComponent<SpriteRenderer> ();
		var emitter = particle.AddComponent<Particle> ();
		emitter.emitSpeed = 3;
		emitter.gravityForce = 6;
		emitter.lifeTime = 1.5f;
		emitter.whiteSprite = new Sprite { name = "white" };
		emitter.yellowSprite = new Sprite { name = "yellow" };
		Engine.Prefab ("prefabs/particle", particle);
	}

	static void Menu () {
		var menu = new GameObject ("Menu");
		menu.AddComponent<AudioSource> ();
		var control = menu.AddComponent<MenuControl> ();
		control.logo = Art ("logo", 512, 256);
		control.playButton = Art ("play", 256, 208);
		control.rankButton = Art ("rank", 256, 208);
		control.signButton = Art ("sign", 200, 100);
		control.guiSkin = new GUISkin ();
		control.clickSound = new AudioClip { name = "click" };
		control.signBtnStyle = new GUIStyle { name = "sign" };
	}

	static void Tutorial () {
		var control = new GameObject ("Tutorial").AddComponent<TutorialControl> ();
		control.jumpButton = Art ("jump", 256, 256);
		control.throwButton = Art ("throw", 256, 256);
	}

	static void MainLevel () {
		new GameObject ("Main Camera").AddComponent<Camera> ().initZ = -10;

		var background = new GameObject ("Background");
		// Print shows this material's texture offset. The level test expects it to equal runSpeed
		// 0.1 times Time.time.
		background.transform.position = new Vector3 (0, 0, 10);
		background.AddComponent<Renderer> ().material = new Material { mainTexture = Art ("background", 1024, 512) };
		background.AddComponent<Background> ().runSpeed = 0.1f;

		// The ground is 1 high and centred at y -1, so its top is at -0.5 and the 1-high hero
		// comes to rest centred at y 0.
		Box ("Ground", "Obstacle", 40, 1, false).transform.position = new Vector3 (0, -1, 0);

		// This is the scene's only Rigidbody2D, so physics moves the hero and pushes it out of
		// solid boxes.
		var hero = Box ("Hero", "Player", 1, 1, false);
		hero.transform.position = new Vector3 (-4, 0, 0);
		hero.AddComponent<Rigidbody2D> ();
		hero.AddComponent<Animator> ();
		hero.AddComponent<AudioSource> ();
		var runner = hero.AddComponent<Hero> ();
		runner.jumpImpulse = 350;
		runner.lockPosition = -4;
		runner.jumpSound = new AudioClip { name = "jump" };

		// The egg is a trigger without a body: gravity never acts on it, and its overlaps send
		// OnTriggerEnter2D instead of collisions.
		var egg = Box ("Egg", "Egg", 0.5f, 0.5f, true);
		egg.AddComponent<Animator> ();
		egg.AddComponent<AudioSource> ();
		var toss = egg.AddComponent<Egg> ();
		toss.jumpImpulse = 8;
		toss.gravityForce = 12;
		toss.grabY = 1.2f;
		toss.throwSound = new AudioClip { name = "throw" };

		var control = new GameObject ("GameControl");
		control.AddComponent<AudioSource> ();
		// Send calls components in the order they were added, so within a frame the pool's Start
		// and Update run before GameControl's.
		var pool = control.AddComponent<ObjectPool> ();
		pool.numberOfStones = 4;
		pool.numberOfLogs = 4;
		pool.numberOfParticles = 20;
		var game = control.AddComponent<GameControl> ();
		game.egg = egg.transform;
		game.obstacleSpawnDelay = 0.7f;
		game.layerHeight = 1.5f;
		game.failSound = new AudioClip { name = "crash" };
		var gui = control.AddComponent<GUIControl> ();
		gui.logo = Art ("logo", 512, 256);
		gui.panel = Art ("panel", 512, 256);
		gui.restartButton = Art ("restart", 256, 192);
		gui.rankButton = Art ("rank", 256, 192);
		gui.guiSkin = new GUISkin ();
		gui.originalScreenHeight = 480;
		gui.clickSound = new AudioClip { name = "click" };
		gui.scoreStyle = new GUIStyle { fontSize = 40 };
		gui.scoreLabelStyle = new GUIStyle { fontSize = 60 };
		gui.yourScoreStyle = new GUIStyle { fontSize = 50 };
		gui.bestScoreStyle = new GUIStyle { fontSize = 50 };
		gui.yourLabelStyle = new GUIStyle { fontSize = 20 };
		gui.bestLabelStyle = new GUIStyle { fontSize = 20 };
		control.AddComponent<AdControl> ();
	}

	/// <summary>
	/// A blank placeholder texture
	/// </summary>
	static Texture2D Art (string name, int width, int height) {
		return new Texture2D (width, height) { name = name };
	}

	/// <summary>
	/// An object with a box collider
	/// </summary>
	static GameObject Box (string name, string tag, float width, float height, bool trigger) {
		// The size is the full width and height. Physics counts two boxes as touching when their
		// centres are no further apart than half the summed sizes on both axes.
		var box = new GameObject (name) { tag = tag };
		var collider = box.AddComponent<Collider2D> ();
		collider.size = new Vector2 (width, height);
		collider.isTrigger = trigger;
		return box;
	}

	static GameObject Obstacle (string name, float width, float height) {
		var box = Box (name, "Obstacle", width, height, false);
		var obstacle = box.AddComponent<Obstacle> ();
		// At speed 5 an obstacle moves 0.1 per 0.02 s frame, for example from -9.95 to -10.05,
		// past the x of -10 in destroyPosition.
		obstacle.speed = 5;
		obstacle.destroyPosition = new Vector2 (-10, 0);
		return box;
	}
}
