// Stand-ins for the Standard Assets first-person controller and mouse look (walking and looking are the host's part).
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : MonoBehaviour { }

    public class MouseLook : MonoBehaviour { }
}
