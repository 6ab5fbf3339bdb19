// Stand-in for UnityEngine.AudioBehaviour, AudioSource and AudioClip (Unity engine): they keep what the code sets; no sound.
namespace UnityEngine
{
    public class AudioBehaviour : Behaviour { }

    public class AudioSource : AudioBehaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }
}
