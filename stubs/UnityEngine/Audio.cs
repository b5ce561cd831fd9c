// Stand-in for Unity's audio (AudioSource, AudioClip, AudioListener): settings kept and play state
// recorded, no sound is made. A clip with a length stops playing once that much time has passed.
using System;

namespace UnityEngine
{
	public partial class AudioClip : Object
	{
		public float length;//seconds; 0 for the placeholder clips made here

		public AudioClip()
		{
		}
	}

	public partial class AudioSource : Behaviour
	{
		public AudioClip clip;

		public float volume = 1f;

		public float pitch = 1f;

		public bool loop;

		[NonSerialized]
		private bool _playing;

		[NonSerialized]
		private float _startedAt;

		[NonSerialized]
		private float _length;

		public bool isPlaying
		{
			get
			{
				if (_playing && !loop && _length > 0f && Time.time - _startedAt >= _length / Mathf.Max(Mathf.Abs(pitch), 0.0001f))
				{
					_playing = false;
				}
				return _playing;
			}
		}

		public void Play()
		{
			PlayDelayed(0f);
		}

		public void PlayDelayed(float delay)
		{
			_playing = true;
			_startedAt = Time.time + delay;
			_length = clip == null ? 0f : clip.length;
		}

	}

	public partial class AudioListener : Behaviour
	{
	}
}
