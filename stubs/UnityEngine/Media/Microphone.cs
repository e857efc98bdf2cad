// Stand-in for UnityEngine's Microphone: a device that records silence unless the host feeds it samples.
namespace UnityEngine
{
    public static class Microphone
    {
        static AudioClip recording;
        static bool looping, on;
        static int position;

        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            recording = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
            on = true;
            looping = loop;
            position = 0;
            return recording;
        }

        // The write position in samples: it advances only as samples are fed.
        public static int GetPosition(string deviceName) => position;

        // Host side: the device hears these samples next; they are written at the position, which wraps
        // to 0 at the clip's end (a clip that does not loop stops recording there).
        public static void Feed(float[] samples)
        {
            foreach (float s in samples)
            {
                if (!on) return;
                recording.Write(position++, s);
                if (position == recording.samples) { position = 0; on = looping; }
            }
        }

        internal static void Reset() { recording = null; on = false; position = 0; }
    }
}
