/*
 * Builds the game's levels on the engine and steps its frames for the host and the tests. Start
 * gives Engine the level names and the Build callback, then loads "start". From then on Engine
 * calls Build with the name of every level it loads, including loads the game's scripts ask for.
 * Only "start" and "game" get objects: the first gets its two loader scripts, the second the road,
 * camera, sound store, templates, two characters, scenery and four obstacles, all wired into
 * Road's fields. Run steps frames until Over, and Press and Finger each set input for exactly one
 * of those frames.
 */
using UnityEngine;

/// <summary>
/// The engine's part of the game: builds each level the game loads, with a plain object for
/// each thing the scripts name, and runs frames.
/// </summary>
public static class GameScene {

	/// <summary>
	/// A load by index 4 lies past the three names, so Engine gives it an empty name and Build
	/// makes nothing for it; a load of "_menu" by name sets index 1.
	/// </summary>
	public static bool Over { get { return Application.loadedLevelName == "_menu" || Application.loadedLevel == 4; } }

	public static void Start() {
		Engine.levels = new[] { "start", "_menu", "game" };
		Engine.build = Build;
		Engine.Load("start");
	}

	public static void Run(int frames) {
		// Over is checked before each frame, and a requested level loads at that frame's end, so a
		// count that outlasts the game stops on the frame that leaves it.
		for (int i = 0; i < frames && !Over; i++) Engine.Frame();
	}

	// Holds a key for one frame.
	public static void Press(KeyCode key) {
		// Input.last is copied from keys at each frame's end, so the key reads as newly down in
		// this frame and as released in the next; two presses of one key back to back read as a
		// hold in the second.
		Input.keys.Add(key);
		Run(1);
		Input.keys.Clear();
	}

	// Finger 0 at (x, y) for one frame.
	public static void Finger(TouchPhase phase, float x, float y) {
		Input.touches = new[] { new Touch { phase = phase, position = new Vector2(x, y) } };
		Run(1);
		Input.touches = new Touch[0];
	}

	/// <summary>
	/// The position is set before the parent, and the parent setter keeps world position, so
	/// position is always in world space.
	/// </summary>
	static GameObject Make(string name, Vector3 position, Transform parent = null, bool active = true) {
		GameObject g = new GameObject(name);
		g.transform.position = position;
		g.transform.parent = parent;
		if (!active) g.SetActive(false);
		return g;
	}

	static GameObject Box(GameObject g, string tag, Vector3 size) {
		g.tag = tag;
		g.AddComponent<BoxCollider>().size = size;
		return g;
	}

	static void Build(string level) {
		if (level == "start") {
			new GameObject("loadGame").AddComponent<loadGame>();
			new GameObject("SetFPS").AddComponent<SetFPS>().setfpsAndroid = 30;
		}
		if (level != "game") return;
		GameObject road = Make("Road", new Vector3(0.5f, 0, 0));
		Road script = road.AddComponent<Road>();
		road.AddComponent<AudioSource>().clip = new AudioClip { name = "crash" };
		script.maxPos = new[] { -0.3f, 1.2f };
		GameObject camera = Make("Main Camera", new Vector3(0.5f, 1, -0.6f), road.transform);
		camera.transform.rotation = Quaternion.Euler(15, 0, 0);
		camera.AddComponent<Camera>();
		camera.AddComponent<Skybox>();
		camera.AddComponent<ShadowRenderer>();
		GameObject store = Make("AudioStore", new Vector3());
		store.AddComponent<AudioSource>();
		store.AddComponent<AudioStore>().clips = new[] { new AudioClip { name = "monstersound" }, new AudioClip { name = "thunderRain" } };
		// Templates the road copies, kept below the ground.
		script.roadPath = Make("road", new Vector3(0, -10, 0)).transform;
		script.surrouding1 = Make("railing", new Vector3(0, -10, 0)).transform;
		GameObject coin = Box(Make("coin", new Vector3(0, -10, 0)), "coin", new Vector3(0.3f, 0.3f, 0.3f));
		coin.AddComponent<coin_rotation>();
		script.rotatingCoin = coin.transform;
		script.PlayerPrefabs = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			GameObject player = Make(i == 0 ? "CharacterOne" : "CharacterTwo", road.transform.position, road.transform, false);
			Animation animation = player.AddComponent<Animation>();
			animation.AddClip("run", 0.7f, true);
			// Lengths are seconds of animation time: at 30 frames a second and speed 1, a 0.8 s
			// jump or slide ends after 24 frames, within the 30 the tests wait before expecting
			// run again.
			animation.AddClip("jump", 0.8f, false);
			animation.AddClip("slide", 0.8f, false);
			// Character one dies before Road has slowed to a stop, character two after.
			animation.AddClip("death", i == 0 ? 0.1f : 1, false);
			animation.Play("run");
			player.AddComponent<BoxCollider>().size = new Vector3(0.4f, 1, 0.4f);
			if (i == 0) player.AddComponent<CharacterOneAnimation>();
			else player.AddComponent<CharacterTwoAnimation>();
			player.AddComponent<PlayerCollision>();
			script.PlayerPrefabs[i] = player;
		}
		script.dayLight = Make("dayLight", new Vector3(0, 10, 0)).AddComponent<Light>();
		script.dayLight.intensity = 0.3f;
		script.rainMaterial = new Material { name = "rain" };
		script.dayMaterial = new Material { name = "day" };
		script.overcastMaterial = new Material { name = "overcast" };
		script.sunsetColor = new Color(1, 0.5f, 0.2f);
		script.rain = Make("rain", new Vector3(0, 5, 20), null, false);
		script.monster = Make("monster", new Vector3(0.5f, 0, -3));
		script.sceneSurroundings = Make("sceneSurroundings", new Vector3(0, 0, 3));
		script.fire = Make("fire", new Vector3(-1, 0, 15));
		script.horrorTree = Make("horrorTree", new Vector3(2, 0, 25), null, false);
		script.disableZombie = Make("disableZombie", new Vector3(-1, 0, 30));
		// Obstacles start out of range, so each moves ahead at once. A jump clears the low bat.
		Vector3 tall = new Vector3(0.3f, 2, 0.3f);
		script.zombieGirl = Box(Make("zombieGirl", new Vector3(0, 0, -100), null, false), "obstacle", tall);
		script.zombieGirl.AddComponent<ZombieGirl>();
		// Worked through: with the player's box centred at y 0, the gap to the bat is 0.5, and 1 <
		// 1 + 1.1, so they meet; a jump box centred at 0.9 leaves a gap of 1.4, and 2.8 is not
		// below 2.1.
		Box(Make("bat", new Vector3(0, -0.5f, -100)), "obstacle", new Vector3(0.3f, 1.1f, 0.3f)).AddComponent<Bats>();
		Box(Make("car", new Vector3(0, 0, -100)), "obstacle", tall).AddComponent<TrafficController>();
		Box(Make("zombie", new Vector3(0, 0, -100)), "obstacle", tall).AddComponent<ZombieGenerate>();
	}
}
