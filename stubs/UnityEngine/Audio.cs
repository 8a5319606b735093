// Stand-in for the Unity engine: AudioSource and AudioClip. There is no audio device: a source keeps its
// state and sounds nothing; a clip is a name and a length (0 for a blank placeholder file).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class AudioSource : Behaviour
    {
        [System.NonSerialized] bool m_Playing;
        float m_Started;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }

        /// <summary>Playing from Play until Stop, or until the clip's length has run out (in real time) when not looping.</summary>
        public bool isPlaying
        {
            get { return m_Playing && clip != null && (loop || Time.realtimeSinceStartup - m_Started < clip.length); }
        }

        public void Play()
        {
            m_Playing = true;
            m_Started = Time.realtimeSinceStartup;
        }

        public void Stop() { m_Playing = false; }
    }
}
