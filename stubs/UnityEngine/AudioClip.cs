// Stand-in for Unity's AudioClip: a named sound (no samples).
namespace UnityEngine
{
    /// <summary>A sound.</summary>
    public sealed class AudioClip : Object
    {
        private AudioClip() { }

        /// <summary>A named clip (the samples are not kept).</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name };
        }
    }
}
