// Stand-in for UnityEngine's Animator (parameters are kept; no state machine runs).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        Dictionary<string, int> ints = new Dictionary<string, int>();
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public bool applyRootMotion { get; set; }
        /// <summary>
        /// Any name is kept here; Unity warns and ignores parameters its controller lacks.
        /// </summary>
        public void SetInteger(string name, int value) => ints[name] = value;
        public int GetInteger(string name) => ints.GetValueOrDefault(name);
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);

        internal override void OnCloned()
        {
            base.OnCloned();
            ints = new Dictionary<string, int>(ints);
            bools = new Dictionary<string, bool>(bools);
        }
    }
}
