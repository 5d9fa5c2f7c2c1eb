// Stand-in for Unity's audio module: AudioClip holds its samples, and AudioSource records every
// PlayOneShot in AudioSource.Played ("clipName volume pitch") instead of making a sound.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        private float[] data = new float[0];

        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };

        public bool SetData(float[] data, int offsetSamples)
        {
            int start = offsetSamples * channels;
            if (data == null || start < 0 || start >= this.data.Length) return false;
            Array.Copy(data, 0, this.data, start, Math.Min(data.Length, this.data.Length - start));
            return true;
        }

        public bool GetData(float[] data, int offsetSamples)
        {
            int start = offsetSamples * channels;
            if (data == null || start < 0 || start >= this.data.Length) return false;
            Array.Copy(this.data, start, data, 0, Math.Min(data.Length, this.data.Length - start));
            return true;
        }
    }

    public class AudioSource : Behaviour
    {
        // One "clipName volume pitch" line per PlayOneShot; Engine.Reset clears it.
        public static List<string> Played = new List<string>();

        static AudioSource() { Engine.OnReset += () => Played.Clear(); }

        public float spatialBlend { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float pitch { get; set; } = 1f;
        public float volume { get; set; } = 1f;

        /// <summary>
        /// Unity plays the clip at the source's volume times volumeScale; this stub plays nothing,
        /// logs volumeScale alone and ignores volume and spatialBlend.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) =>
            Played.Add(FormattableString.Invariant($"{clip.name} {volumeScale:0.##} {pitch:0.##}"));
    }
}
