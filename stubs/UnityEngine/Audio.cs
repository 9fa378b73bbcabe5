// Stand-in for the Unity engine: named blank clips, and sources that print a line for each sound
// in place of the speakers.
using System;
using System.Globalization;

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
        public float volume = 1f;
        public bool loop;
        public float pitch = 1f;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Print("play", clip, volume);
        }

        public void Pause()
        {
            isPlaying = false;
            Print("pause", clip, volume);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
        {
            Print("play", clip, volume);
        }

        static void Print(string what, AudioClip clip, float volume)
        {
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[sound] {0} {1} volume {2}", what, clip == null ? "(no clip)" : clip.name, volume));
        }
    }
}
