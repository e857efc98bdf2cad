// Stand-in for UnityEngine's Mesh and MeshFilter (a mesh is only an object to point at).
namespace UnityEngine
{
    public sealed class Mesh : Object
    {
    }

    public sealed class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }
}
