// Stand-in for UnityEngine's Renderer and SkinnedMeshRenderer (visibility and blend shape weights are kept).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class SkinnedMeshRenderer : Renderer
    {
        Dictionary<int, float> weights = new Dictionary<int, float>();

        public void SetBlendShapeWeight(int index, float value) => weights[index] = value;
        public float GetBlendShapeWeight(int index) => weights.GetValueOrDefault(index);

        internal override void OnCloned() { base.OnCloned(); weights = new Dictionary<int, float>(weights); }
    }
}
