// Stand-in for UnityEngine.Events' UnityEvent (the scripts only name its namespace; nothing invokes it here).
namespace UnityEngine.Events
{
    public class UnityEvent { }
}
