// Stand-in for UnityEngine's legacy Animation (clips are named and recorded, not played).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        // Record: the names passed to Play, in order.
        public List<string> played { get; private set; } = new List<string>();

        public bool Play(string animation) { played.Add(animation); return true; }

        internal override void OnCloned() { base.OnCloned(); played = new List<string>(); }
    }
}
