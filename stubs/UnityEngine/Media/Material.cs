// Stand-in for UnityEngine's Material (colours set on it are not drawn, so they are not kept).
namespace UnityEngine
{
    public class Material : Object
    {
        public Material(Shader shader) { }
        public void SetColor(string name, Color value) { }
    }
}
