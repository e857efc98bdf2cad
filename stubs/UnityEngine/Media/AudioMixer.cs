// Stand-in for UnityEngine.Audio's AudioMixer (exposed parameters are kept by name).
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        // False (and 0) for a parameter never set.
        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}
