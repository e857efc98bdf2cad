// Stand-in for UnityEngine's RaycastHit (filled in by Physics.Raycast).
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Vector3 point { get; set; }
    }
}
