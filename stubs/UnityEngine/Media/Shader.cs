// Stand-in for UnityEngine's Shader (only a name, so that a Material can be made).
namespace UnityEngine
{
    public sealed class Shader : Object
    {
        Shader() { }
    }
}
