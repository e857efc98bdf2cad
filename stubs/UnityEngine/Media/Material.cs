// Stand-in for UnityEngine's Material (named colors are kept).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material(Shader shader) { }
        public void SetColor(string name, Color value) => colors[name] = value;
    }
}
