// The start: runs the game on the engine stand-in, one typed command a line (see README.md).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

// Invariant culture makes float.Parse read "0.5" and the vector and colour texts print a dot,
// whatever the machine's locale.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
string[] clips = { "run", "jump", "slide", "death" };
GameScene.Start();
string line;
// Over is tested before reading, so no further line is read once the game has left for the menu or
// level 4.
while (!GameScene.Over && (line = Console.ReadLine()) != null) {
	string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (word.Length == 0) continue;
	// Numbers are tried first because Enum.TryParse would also take "5" as a KeyCode value.
	if (int.TryParse(word[0], out int frames)) GameScene.Run(frames);
	else if (word[0] == "tilt" && word.Length == 2) Input.acceleration = new Vector3(float.Parse(word[1]), 0, 0);
	else if (word[0] == "touch" && word.Length == 4 && Enum.TryParse(word[1], out TouchPhase phase))
		GameScene.Finger(phase, float.Parse(word[2]), float.Parse(word[3]));
	else if (word[0] == "show") Show();
	else if (Enum.TryParse(word[0], out KeyCode key)) GameScene.Press(key);
	else {
		// An unknown command prints no status line.
		Console.WriteLine("unknown command: " + line);
		continue;
	}
	Console.WriteLine(Status());
}
Console.WriteLine("level loaded: " + Level());
PlayerPrefs.Save();
Console.Write(File.ReadAllText("PlayerPrefs.txt"));

string Level() {
	// A load by index 4 leaves the name empty, so the index is printed instead.
	return Application.loadedLevelName != "" ? Application.loadedLevelName : Application.loadedLevel.ToString();
}

string Status() {
	string status = $"frame {Time.frameCount} time {Time.time:F2} level {Level()}";
	Road road = (Road)Object.FindObjectOfType(typeof(Road));
	if (road != null) status += $" road {road.transform.position} speed {road.speed} score {road.score} coins {road.coins}";
	// Only active objects are searched, so this finds the chosen character's Animation, not the
	// other, inactive one.
	Animation animation = (Animation)Object.FindObjectOfType(typeof(Animation));
	// Gives none when no clip in the list is current, as when a non-looping clip has ended with
	// nothing queued.
	if (animation != null) status += $" animation {clips.FirstOrDefault(animation.IsPlaying) ?? "none"} box {animation.GetComponent<BoxCollider>().center.y:F2}";
	if (Camera.main != null) status += $" camera {Camera.main.transform.position}";
	return status;
}

void Show() {
	foreach (GameObject g in Engine.objects.Where(g => g.activeInHierarchy)) Console.WriteLine($"  {g.name} {g.transform.position}");
	Light light = (Light)Object.FindObjectOfType(typeof(Light));
	Console.WriteLine($"  skybox {Camera.main?.GetComponent<Skybox>().material?.name ?? "none"} light {light?.intensity} ambient {RenderSettings.ambientLight} shadow distance {QualitySettings.shadowDistance}");
	foreach (AudioSource audio in Object.FindObjectsOfType(typeof(AudioSource)))
		Console.WriteLine($"  {audio.gameObject.name} sound {(audio.isPlaying ? audio.clip.name : "none")} volume {audio.volume}");
}
