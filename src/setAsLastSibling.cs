using UnityEngine;

/// <summary>
/// Moves this object to its parent's last place, so it draws on top of its siblings.
/// </summary>
public class setAsLastSibling : MonoBehaviour
{
    public void LastSibling()
    {
        transform.SetAsLastSibling();
    }
}
