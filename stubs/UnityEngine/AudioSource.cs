// Stand-in for Unity's AudioSource: the speaker prints "sound <clip> x<pitch>" through Host.Print.
using System.Globalization;

namespace UnityEngine
{
    /// <summary>Plays clips; each sound is printed as "sound &lt;clip name&gt; x&lt;pitch&gt;".</summary>
    public sealed class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_clip;
        [SerializeField] private float m_pitch = 1f;

        /// <summary>The clip Play plays.</summary>
        public AudioClip clip { get { return m_clip; } set { m_clip = value; } }
        /// <summary>Playback speed, 1 by default.</summary>
        public float pitch { get { return m_pitch; } set { m_pitch = value; } }

        /// <summary>Plays <see cref="clip"/>.</summary>
        public void Play() { Speak(m_clip); }

        /// <summary>Plays a clip once at this source's pitch.</summary>
        public void PlayOneShot(AudioClip clip) { Speak(clip); }

        private void Speak(AudioClip c)
        {
            if (c == null) return;
            Host.Print("sound " + c.name + " x" + m_pitch.ToString("0.00", CultureInfo.InvariantCulture));
        }
    }
}
