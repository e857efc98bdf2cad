// Stand-in for Animation Rigging's RigBuilder (only enabled).
namespace UnityEngine.Animations.Rigging
{
    public class RigBuilder : MonoBehaviour
    {
    }
}
