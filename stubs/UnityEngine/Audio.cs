// Stand-in for Unity's AudioClip and AudioSource: playing prints the clip's name.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play()
		{
			Console.WriteLine("[audio] play " + (clip != null ? clip.name : "(no clip)"));
		}

		public void Stop()
		{
			Console.WriteLine("[audio] stop " + (clip != null ? clip.name : "(no clip)"));
		}
	}
}
