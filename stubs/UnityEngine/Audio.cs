// Stand-in for the Unity engine: AudioClip and AudioSource, which play nothing but keep their state.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        bool playing;
        float startTime;

        // Nothing is heard: a clip "plays" for its length, or until Stop when it loops or has no length.
        public bool isPlaying
        {
            get { return playing && clip != null && (loop || clip.length <= 0 || Time.time - startTime < clip.length); }
        }

        public void Play() { playing = clip != null; startTime = Time.time; }
        public void Stop() { playing = false; }
    }
}
