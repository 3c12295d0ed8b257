// Stand-in for the Unity engine's built-in components and assets that the scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Camera : Behaviour {
		/// <summary>
		/// Takes the first live Camera, tagged or not; Unity's main needs an enabled camera tagged
		/// MainCamera.
		/// </summary>
		public static Camera main { get { return (Camera)Object.FindObjectOfType(typeof(Camera)); } }
	}

	public class Skybox : Behaviour {
		public Material material;
	}

	public class Light : Behaviour {
		public float intensity = 1;
	}

	public class Material : Object { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool isPlaying;

		/// <summary>
		/// Only sets a flag: isPlaying stays true until Stop, where Unity's ends with a non-looping
		/// clip.
		/// </summary>
		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}
	}

	public class Collider : Component { }

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		// Axis-aligned: the boxes are not turned with their objects.
		internal bool Overlaps(BoxCollider other) {
			Vector3 a = transform.position + center, b = other.transform.position + other.center;
			return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x
				&& Math.Abs(a.y - b.y) * 2 < size.y + other.size.y
				&& Math.Abs(a.z - b.z) * 2 < size.z + other.size.z;
		}
	}

	public class AnimationState {
		public float speed = 1;
		public float length;
		public bool loop;
	}

	public class Animation : Behaviour {
		Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();
		Queue<string> queue = new Queue<string>();
		string current;
		float time;

		public AnimationState this[string name] { get { return clips[name]; } }
		public bool isPlaying { get { return current != null; } }

		public void AddClip(string name, float length, bool loop) {
			clips[name] = new AnimationState { length = length, loop = loop };
		}

		public void Play(string name) {
			queue.Clear();
			current = name;
			time = 0;
		}

		public void PlayQueued(string name) {
			if (current == null) Play(name);
			else queue.Enqueue(name);
		}

		public bool IsPlaying(string name) {
			return current == name;
		}

		// A clip that does not loop ends after its length and gives way to the next one queued.
		internal void Step(float deltaTime) {
			if (current == null || clips[current].loop) return;
			time += deltaTime * clips[current].speed;
			if (time < clips[current].length) return;
			current = queue.Count > 0 ? queue.Dequeue() : null;
			time = 0;
		}
	}
}
