// Stand-in for UnityEngine's AudioClip (a length and, for the microphone, a buffer of samples; nothing is decoded).
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        float[] data;
        AudioClip() { }

        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length => (float)samples / frequency;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };

        // Reads from offsetSamples on, wrapping around the end; unwritten samples are silence.
        public bool GetData(float[] data, int offsetSamples)
        {
            int total = samples * channels;
            for (int i = 0; i < data.Length; i++)
                data[i] = this.data == null ? 0f : this.data[(offsetSamples * channels + i) % total];
            return true;
        }

        internal void Write(int offset, float value) => (data ??= new float[samples * channels])[offset] = value;
    }
}
