using UnityEngine;

/// <summary>
/// Holds the game's sound clips and plays the one named in a "playSound" message at the volume
/// set by "SetVolume".
/// </summary>
public class AudioStore : MonoBehaviour {

	public AudioClip[] clips;
	private float volume=1;

	public void SetVolume(float value) {
		volume=value;
	}

	public void playSound(string clipName) {
		foreach(AudioClip clip in clips)
		{
			if(clip.name==clipName)
			{
				audio.clip=clip;
				audio.volume=volume;
				audio.Play();
			}
		}
	}
}
