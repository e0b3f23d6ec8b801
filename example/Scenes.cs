using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes in build order, as the Unity editor would have laid them out: 0 the
/// main menu, 1 to 5 the levels (one layout), then the other screens. Art is a blank texture named
/// after its field; a prefab is an inactive object that Instantiate copies.
/// </summary>
public static class Scenes
{
	public const int GroundLayer = 8;
	static readonly GUISkin skin = new GUISkin { name = "skin" };
	static GameObject myo;

	public static void Register()
	{
		EngineHost.AddScene("MainMenu", () => Page<MainMenu>("MainMenu").gameObject.AddComponent<MainMenuHighScoreSet>());
		for (int level = 1; level <= 5; level++)
			EngineHost.AddScene("Level" + level, Level);
		EngineHost.AddScene("LevelSelection", LevelSelection);
		EngineHost.AddScene("HighScores", () => Page<HighScores>("HighScores"));
		EngineHost.AddScene("Instructions", () => Page<InstructionsManager>("Instructions"));
		EngineHost.AddScene("PlayerSelection", () => Page<PlayerSelManager>("PlayerSelection"));
	}

	static GameObject Obj(string name, Vector3 position = default, GameObject parent = null, string tag = "Untagged")
	{
		var gameObject = new GameObject(name) { tag = tag };
		gameObject.transform.parent = parent?.transform;
		gameObject.transform.position = position;
		return gameObject;
	}

	/// <summary>Adds the script with its art, skin, sounds and myo filled in.</summary>
	static T Add<T>(GameObject gameObject) where T : Component, new()
	{
		var script = gameObject.AddComponent<T>();
		foreach (var field in typeof(T).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
		{
			if (field.FieldType == typeof(Texture))
				field.SetValue(script, new Texture { name = field.Name });
			else if (field.FieldType == typeof(AudioClip))
				field.SetValue(script, new AudioClip { name = field.Name });
			else if (field.FieldType == typeof(GUISkin))
				field.SetValue(script, skin);
			else if (field.Name == "myo")
				field.SetValue(script, myo);
		}
		return script;
	}

	/// <summary>The armband's hub, with the Myo on its child.</summary>
	static void Hub()
	{
		var hub = Obj("Hub");
		hub.AddComponent<ThalmicHub>();
		myo = Obj("Myo", default, hub);
		myo.AddComponent<ThalmicMyo>();
	}

	static T Page<T>(string name) where T : Component, new()
	{
		Hub();
		return Add<T>(Obj(name));
	}

	static BoxCollider2D Box(GameObject gameObject, float width, float height)
	{
		var box = gameObject.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		return box;
	}

	static GameObject Sprite(string name, Vector3 position, bool active = true)
	{
		var sprite = Obj(name, position);
		sprite.AddComponent<SpriteRenderer>();
		sprite.SetActive(active);
		return sprite;
	}

	static GameObject Prefab(string name) => Sprite(name, default, false);

	static GameObject ItemBox(string name, float x, out GameObject spawnLocation)
	{
		var box = Obj(name, new Vector3(x, 3));
		Box(box, 1, 1);
		spawnLocation = Obj("SpawnLocation", new Vector3(x, 4), box);
		return box;
	}

	/// <summary>Ground from x -5 to 55 with its top at y 0; the player starts at x 0 and the boxes
	/// float at x 4, 8 and 12, a jump above him; the stairs at x 16 lead onto the platform over x
	/// 19 to 25, top at y 3; the spike pipe stands at x 30.</summary>
	static void Level()
	{
		Hub();
		Box(Obj("Ground", new Vector3(25, -0.5f)), 60, 1).gameObject.layer = GroundLayer;
		Box(Obj("Platform", new Vector3(22, 2.5f)), 6, 1).gameObject.layer = GroundLayer;

		var player = Obj("Player", new Vector3(0, 0.5f), null, "Player");
		player.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
		var graphics = Obj("Graphics", new Vector3(0, 0.5f), player);
		graphics.AddComponent<SpriteRenderer>();
		graphics.AddComponent<Animator>();
		graphics.AddComponent<Animation>();
		var groundPoint = Obj("groundPoint", new Vector3(0, -0.1f), player);
		player.AddComponent<Rigidbody2D>();
		Box(player, 1, 1).offset = new Vector2(0, 0.2f);
		player.AddComponent<CircleCollider2D>().offset = new Vector2(0, -0.2f);
		player.AddComponent<AudioSource>();
		var status = Add<Player>(player);
		status.maxPlayerLifes = 5;
		status.playerGraphics = graphics;
		status.jumpVelocity = 8;
		status.normalColor = Color.white;
		status.alcoholColor = new Color(1, 0.5f, 0.5f);
		var controller = Add<PlayerController2D>(player);
		controller.moveSpeed = 4;
		controller.jumpHeight = 400;
		controller.playerGraphics = graphics;
		controller.groundPoint = groundPoint.transform;
		controller.radius = 0.2f;
		controller.groundMask = 1 << GroundLayer;

		var levelManager = Add<LevelManager>(Obj("LevelManager"));
		levelManager.currentCheckpoint = Obj("Checkpoint", new Vector3(0, 0.5f));
		levelManager.playerObject = player;
		levelManager.respawnDelay = 1;
		levelManager.deathParticles = Prefab("DeathParticles");
		levelManager.deathParticles.AddComponent<ParticleSystem>();
		levelManager.deathParticles.AddComponent<DestroyParticles>();

		var wall = Obj("Wall", new Vector3(-5, 0.5f));
		Box(wall, 1, 20);
		Add<NotBackMovingCollider>(wall).targetPlayer = player.transform;
		var camera = Obj("Main Camera", new Vector3(0, 1, -10), null, "MainCamera");
		camera.AddComponent<AudioListener>();
		var follow = Add<CameraFollow>(camera);
		follow.smoothTimeX = follow.smoothTimeY = 0.05f;
		follow.minCameraPos = new Vector3(0, 0, -10);
		follow.maxCameraPos = new Vector3(50, 10, -10);
		follow.backWardsMovingCollider = wall.transform;

		var score = Obj("Score", default, null, "Score");
		score.AddComponent<Text>();
		Add<ScoreManager>(score);
		Add<PauseMenu>(Obj("PauseMenu")).inGameUI = score;

		var coinBox = Add<SimpleItemBox>(ItemBox("SimpleItemBox", 4, out var coinSpawn));
		coinBox.Coin = Prefab("Coin");
		coinBox.SpawnLocation = coinSpawn;
		coinBox.timesToTake = 3;
		var powerBox = Add<PowerBox>(ItemBox("PowerBox", 8, out var powerSpawn));
		powerBox.Milk = Prefab("Milk");
		powerBox.Alcohol = Prefab("Alcohol");
		powerBox.SpawnLocation = powerSpawn;
		var lifeUpBox = Add<LifeUpBox>(ItemBox("LifeUpBox", 12, out var lifeSpawn));
		lifeUpBox.Pizza = Prefab("Pizza");
		lifeUpBox.SpawnLocation = lifeSpawn;

		var stairs = Obj("Stairs", new Vector3(16, 1));
		Box(stairs, 1, 2).isTrigger = true;
		stairs.AddComponent<AudioSource>();
		Add<Stairs>(stairs).destination = Obj("StairsDestination", new Vector3(22, 3.6f)).transform;
		var spikePipe = Obj("SpikePipe", new Vector3(30, 0.5f));
		spikePipe.AddComponent<Animation>();
		Add<Spike_Pipe_Up_Down>(spikePipe).delayTime = 2;
	}

	static void LevelSelection()
	{
		Hub();
		var locks = new GameObject[5];
		for (int i = 0; i < 5; i++)
			locks[i] = Sprite("Lock" + (i + 1), new Vector3(2 * i - 4, 0));
		var tick = Add<LevelSelManager>(Sprite("Tick", default));
		tick.locks = locks;
		tick.levelUnlocked = new bool[5];
	}
}
