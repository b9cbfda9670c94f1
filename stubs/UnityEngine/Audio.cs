// Stand-in for the Unity engine's AudioSource: there is no sound device, so it records what would
// play (lastPlayed for Play, lastOneShot for PlayOneShot) for the host to show.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;

        bool m_Playing, m_Paused;

        public bool isPlaying => m_Playing && !m_Paused;
        public AudioClip lastPlayed { get; private set; }
        public AudioClip lastOneShot { get; private set; }

        public void Play() { m_Playing = true; m_Paused = false; lastPlayed = clip; }
        public void PlayOneShot(AudioClip clip) => lastOneShot = clip;
        public void Stop() { m_Playing = false; m_Paused = false; }
        public void Pause() => m_Paused = true;
        public void UnPause() => m_Paused = false;
    }
}
