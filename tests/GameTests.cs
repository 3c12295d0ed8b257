/*
 * Drives the whole game through GameScene and checks it through the engine's statics, PlayerPrefs
 * and object lookups. Start clears prefs, seeds Random with 1 and zeroes tilt before starting, so
 * each test begins on the game level with only the prefs it names and the same random draws.
 * Engine, Input and PlayerPrefs are static, so values a test leaves behind carry into the next one
 * unless Start resets them. Output swaps Console.Out to capture what the game logs.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

// Each test starts the game as the start does, on the example's scene, and runs frames.
public class GameTests {

	// Prefs as name, value pairs; runs the first scene's frame and the game scene's first.
	static Road Start(params string[] prefs) {
		// Replacing the in-memory prefs also keeps them from loading PlayerPrefs.txt, so only the
		// pairs given here exist; an odd count reaches past the array's end.
		PlayerPrefs.DeleteAll();
		for (int i = 0; i < prefs.Length; i += 2) PlayerPrefs.SetString(prefs[i], prefs[i + 1]);
		// A fixed seed repeats the random draws, so the InRange checks on spawn positions see the
		// same values each run.
		Random.seed = 1;
		// Tilt is static and survives level loads, so one left by an earlier test would steer.
		Input.acceleration = new Vector3();
		GameScene.Start();
		GameScene.Run(2);
		return (Road)Object.FindObjectOfType(typeof(Road));
	}

	static string Output(Action action) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		action();
		Console.SetOut(console);
		return output.ToString();
	}

	static Transform Player(Road road) => road.PlayerPrefabs[PlayerPrefs.GetInt("cur_player")].transform;
	static Animation Animation(Road road) => Player(road).GetComponent<Animation>();
	static float BoxY(Road road) => Player(road).GetComponent<BoxCollider>().center.y;
	static AudioSource Store() => GameObject.Find("AudioStore").transform.GetComponent<AudioSource>();

	[Fact]
	public void StartLaysTheRoadCountsTheGameAndRemovesTheIntro() {
		Road road = null;
		string log = Output(() => road = Start("TotalGames", "4"));
		Assert.Equal(30, Application.targetFrameRate);
		// Forty road pieces one unit apart from z 0, and a railing every 10 units.
		Assert.Equal(Enumerable.Range(0, 40), road.roadPaths.Select(p => (int)p.position.z));
		Assert.Equal(new[] { 0, 10, 20, 30 }, road.railingPaths.Select(p => (int)p.position.z));
		Assert.Equal(50, road.rotatingCoins.Distinct().Count(c => c != null));
		Assert.Contains("Games played: 5", log);
		Assert.Equal(5, PlayerPrefs.GetInt("TotalGames"));
		Assert.True(Store().isPlaying);
		Assert.Equal("monstersound", Store().clip.name);
		Assert.Equal(GameSetting.sndVolume, Store().volume);
		// Counting game-level frames, this is 115 here and 125 below, about 3.8 and 4.2 s at 1/30
		// s a frame, so the scenery goes in between; Find gives null for inactive and removed
		// objects alike.
		GameScene.Run(114);
		Assert.NotNull(GameObject.Find("sceneSurroundings"));
		GameScene.Run(10);
		Assert.Null(GameObject.Find("sceneSurroundings"));
		Assert.NotNull(GameObject.Find("monster"));
		GameScene.Run(30);
		Assert.Null(GameObject.Find("monster"));
	}

	[Fact]
	public void CameraWatchesThePlayerComeThenSnapsBehindIt() {
		Road road = Start();
		GameScene.Run(1);
		Transform camera = Camera.main.transform, player = Player(road);
		Assert.Equal(new Vector3(0.2f, 0.9f, 6), camera.position);
		Assert.Null(camera.parent);
		GameScene.Run(40);
		Vector3 look = camera.rotation * new Vector3(0, 0, 1), toPlayer = player.position - camera.position;
		// look is the camera's forward axis; it must point at the player within 0.01, and a
		// negative z means it faces back down the road.
		Assert.True((look - toPlayer / toPlayer.magnitude).magnitude < 0.01f);
		Assert.True(look.z < 0);
		GameScene.Run(120);
		Assert.Same(road.transform, camera.parent);
		Assert.Equal(new Vector3(0, 1, -0.6f), camera.localPosition);
		Assert.Equal(Quaternion.Euler(15, 0, 0), camera.rotation);
	}

	[Fact]
	public void RunLaysRoadAheadScoresAndSaves() {
		Road road = Start();
		GameScene.Run(160);
		float ahead = road.roadPaths.Max(p => p.position.z) - Camera.main.transform.position.z;
		Assert.InRange(ahead, 28.9f, 30);
		Assert.All(road.railingPaths, p => Assert.Equal(0, (int)p.position.z % 10));
		Assert.All(road.rotatingCoins.Where(c => c.position.z > 0).GroupBy(c => c.position.x), row => Assert.InRange(row.Count(), 10, 14));
		int score = road.score;
		GameScene.Run(10);
		Assert.Equal(score + 20, road.score);
		Assert.Equal(road.startPositionValue * 2, PlayerPrefs.GetInt("Distance"));
		Assert.Equal(road.startPositionValue * 2, PlayerPrefs.GetInt("LongestDistance"));
		Assert.Equal(road.score, PlayerPrefs.GetInt("LastScore"));
		Assert.Equal(road.score, PlayerPrefs.GetInt("HighScore"));
	}

	[Fact]
	public void SpeedRisesTenEachTenThousandPointsUpTo240() {
		Road road = Start();
		// 230 plus one 10000-point step gives 240 in one frame; at 20000 it holds at the cap.
		road.speed = 230;
		road.score = 10000;
		GameScene.Run(1);
		Assert.Equal(240, road.speed);
		road.score = 20000;
		GameScene.Run(1);
		Assert.Equal(240, road.speed);
	}

	// Inside maxPos tilt steers; outside it, only tilt back toward it moves sideways.
	[Fact]
	public void TiltSteersInsideMaxPosAndOnlyBackOutside() {
		Road road = Start();
		Input.acceleration = new Vector3(0.5f, 0, 0);
		GameScene.Run(3);
		// Tilt 0.5 moves the road from x 0.5 to 1 in three frames, 1/6 a frame, the step checked
		// again below.
		Assert.Equal(1, road.transform.position.x, 3);
		foreach (float side in new[] { 1, -1 }) {
			// 1.5 and -0.5 lie outside the -0.3 to 1.2 maxPos; tilting further out leaves x alone,
			// though z still advances.
			road.transform.position = new Vector3(side > 0 ? 1.5f : -0.5f, 0, road.transform.position.z);
			Vector3 before = road.transform.position;
			Input.acceleration = new Vector3(side * 0.5f, 0, 0);
			GameScene.Run(1);
			Assert.Equal(before.x, road.transform.position.x);
			Assert.True(road.transform.position.z > before.z);
			Input.acceleration = new Vector3(-side * 0.5f, 0, 0);
			GameScene.Run(1);
			Assert.Equal(before.x - side / 6, road.transform.position.x, 3);
		}
	}

	[Fact]
	public void DifficultyPrefsHideAndShowObjects() {
		Start();
		Assert.NotNull(GameObject.Find("fire"));
		Assert.Null(GameObject.Find("horrorTree"));
		// A second Start reloads the game level, dropping every object from the first.
		string log = Output(() => Start("Easy", "On", "Medium", "On", "Hard", "On"));
		Assert.Null(GameObject.Find("fire"));
		Assert.Contains("Medium difficulty", log);
		Assert.Null(GameObject.Find("disableZombie"));
		Assert.NotNull(GameObject.Find("horrorTree"));
		Assert.NotNull(GameObject.Find("zombieGirl"));
	}

	[Fact]
	public void WeatherPrefsSetSkyLightAndSound() {
		Road road = Start("Rain", "On");
		Assert.Same(road.rainMaterial, Camera.main.GetComponent<Skybox>().material);
		Assert.Equal("thunderRain", Store().clip.name);
		Assert.NotNull(GameObject.Find("rain"));
		// The list is static and kept across tests.
		Assert.Contains("ACHIEVEMENT_ID_PLACEHOLDER", PlayGameServices.unlocked);
		road = Start("Rain", "On", "Day", "On", "Sunset", "On");
		Assert.Same(road.overcastMaterial, Camera.main.GetComponent<Skybox>().material);
		Assert.Equal(0.7f, road.dayLight.intensity);
		Assert.Equal(road.sunsetColor, RenderSettings.ambientLight);
	}

	[Fact]
	public void TouchPlaysRoadSoundAndEscapeLeavesForTheMenu() {
		Road road = Start();
		Assert.False(road.audio.isPlaying);
		GameScene.Finger(TouchPhase.Began, 10, 10);
		Assert.True(road.audio.isPlaying);
		// Stopping the sound by hand shows that the Ended phase starts it again too.
		road.audio.Stop();
		GameScene.Finger(TouchPhase.Ended, 10, 10);
		Assert.True(road.audio.isPlaying);
		GameScene.Press(KeyCode.Escape);
		Assert.Equal("_menu", Application.loadedLevelName);
	}

	[Fact]
	public void KeysJumpAndSlideThenRunAgain() {
		Road road = Start();
		Assert.True(Player(road).gameObject.activeInHierarchy);
		Assert.False(road.PlayerPrefabs[1].activeInHierarchy);
		foreach (KeyCode key in new[] { KeyCode.Space, KeyCode.UpArrow }) {
			GameScene.Press(key);
			Assert.True(Animation(road).IsPlaying("jump"));
			// The box centre rises to 0.9 for a jump and returns to 0 once the 0.8 s clip ends
			// within the 30 frames.
			Assert.Equal(0.9f, BoxY(road));
			GameScene.Run(30);
			Assert.True(Animation(road).IsPlaying("run"));
			Assert.Equal(0, BoxY(road));
		}
		GameScene.Press(KeyCode.DownArrow);
		Assert.True(Animation(road).IsPlaying("slide"));
	}

	[Fact]
	public void VerticalSwipesPastMinMovementJumpOrSlide() {
		Road road = Start("cur_player", "1");
		GameScene.Finger(TouchPhase.Began, 100, 100);
		// Each call is one frame: 15 up, then 60 across and 10 up from the start, and neither
		// leaves run.
		GameScene.Finger(TouchPhase.Moved, 100, 115);
		GameScene.Finger(TouchPhase.Moved, 160, 110);
		Assert.True(Animation(road).IsPlaying("run"));
		GameScene.Finger(TouchPhase.Began, 100, 100);
		GameScene.Finger(TouchPhase.Moved, 100, 50);
		Assert.True(Animation(road).IsPlaying("slide"));
		// A 50-unit downward swipe slides and moves the box centre to 0.6.
		Assert.Equal(0.6f, BoxY(road));
		// Thirty frames let the 0.8 s slide end before the next swipe, 30 up, which jumps.
		GameScene.Run(30);
		GameScene.Finger(TouchPhase.Began, 100, 100);
		GameScene.Finger(TouchPhase.Moved, 100, 130);
		Assert.True(Animation(road).IsPlaying("jump"));
	}

	[Fact]
	public void ObstaclesMoveAheadByTheirGapsOnlyWhenOutOfRange() {
		Start("Hard", "On");
		Transform bat = GameObject.Find("bat").transform, car = GameObject.Find("car").transform;
		Transform zombie = GameObject.Find("zombie").transform, girl = GameObject.Find("zombieGirl").transform;
		// Start's frames have already moved each obstacle from z -100 to a spot ahead, and each
		// class's static lastPosition records it.
		Assert.Equal(Bats.lastPosition, bat.position.z);
		Assert.InRange(bat.position.z, 21, 25);
		Assert.InRange(car.position.z, 21, 30);
		Assert.InRange(zombie.position.z, 21, 40);
		Assert.InRange(girl.position.z, 15, 19);
		Assert.Equal(new[] { TrafficController.lastPosition, ZombieGenerate.lastPosition, ZombieGirl.lastPosition }, new[] { car.position.z, zombie.position.z, girl.position.z });
		float last = TrafficController.lastPosition, batLast = Bats.lastPosition;
		// While in range nothing moves; once the car is put behind at z -20, the next frame places
		// it 21 to 30 past its last spot.
		GameScene.Run(1);
		Assert.Equal(last, car.position.z);
		Assert.Equal(batLast, bat.position.z);
		car.position = new Vector3(0, 0, -20);
		GameScene.Run(1);
		Assert.InRange(car.position.z - last, 21, 30);
	}

	[Fact]
	public void TouchedCoinCountsOnceAndIsSavedAtTheEnd() {
		Road road = Start("total_coin", "5");
		road.showCoins = 1000;
		// Moving every laid coin to y -10 leaves only coin 49 within reach.
		foreach (Transform laid in road.rotatingCoins) laid.position = new Vector3(0, -10, 0);
		Transform coin = road.rotatingCoins[49];
		coin.position = Player(road).position + new Vector3(0, 0.2f, 1);
		int coins = road.coins;
		// Pairs are reported only when they start to overlap, and the coin then drops to y -10, so
		// the touch counts once.
		GameScene.Run(15);
		Assert.Equal(coins + 1, road.coins);
		Assert.Equal(-10, coin.position.y);
		coins = road.coins;
		GameObject.Find("zombie").transform.position = Player(road).position + new Vector3(0, 0, 1);
		GameScene.Run(100);
		Assert.Equal("_menu", Application.loadedLevelName);
		Assert.Equal(coins, PlayerPrefs.GetInt("cur_coin"));
		Assert.Equal(coins + 5, PlayerPrefs.GetInt("total_coin"));
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void HittingAnObstacleEndsTheRun(int character) {
		// With high_score_0 preset to 100000, character 0's score is expected in high_score_1.
		Road road = Start("cur_player", character.ToString(), "high_score_0", "100000");
		GameScene.Run(10);
		GameObject.Find("car").transform.position = Player(road).position + new Vector3(0, 0, 1);
		// Up to 30 frames for the road to carry the player into the car.
		for (int i = 0; i < 30 && !road.stopGame; i++) GameScene.Run(1);
		Assert.True(Animation(road).IsPlaying("death"));
		GameScene.Run(2);
		Assert.False(Store().isPlaying);
		Assert.True(road.audio.isPlaying);
		Assert.True(road.speed < 100);
		// rotation.z is the quaternion's component, so above 0 means some turn about z, and y
		// below 0 means the road has sunk.
		Assert.True(road.transform.rotation.z > 0 && road.transform.position.y < 0);
		int score = road.score;
		GameScene.Run(100);
		// The two characters end differently: 0 goes to the menu with the cur_score and high_score
		// keys, 1 goes to level 4 with Last Score and High Score.
		if (character == 0) {
			Assert.Equal("_menu", Application.loadedLevelName);
			Assert.Equal(score, PlayerPrefs.GetInt("cur_score"));
			Assert.Equal(score, PlayerPrefs.GetInt("high_score_1"));
			Assert.Equal(0, PlayerPrefs.GetInt("Last Score"));
		}
		else {
			Assert.Equal(4, Application.loadedLevel);
			Assert.Equal(score, PlayerPrefs.GetInt("Last Score"));
			Assert.Equal(score, PlayerPrefs.GetInt("High Score"));
			Assert.Equal(0, PlayerPrefs.GetInt("cur_score"));
		}
	}

	[Fact]
	public void ShadowsFollowThePref() {
		Start("Shadows", "areOff");
		Assert.Equal(0, QualitySettings.shadowDistance);
		Start();
		Assert.Equal(10, QualitySettings.shadowDistance);
	}
}
