// Stand-in for Unity's AudioSource and AudioClip (nothing is heard: the source remembers what it played).
using System.Collections.Generic;

namespace UnityEngine {
	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		/// Every clip played, in order (Play adds clip, PlayOneShot its own).
		public List<AudioClip> played = new List<AudioClip>();

		/// True from Play until Stop.
		public bool isPlaying { get; private set; }

		public void Play() {
			if (clip != null) played.Add(clip);
			isPlaying = true;
		}

		public void Stop() { isPlaying = false; }

		public void PlayOneShot(AudioClip clip) { if (clip != null) played.Add(clip); }
	}
}
