// Stand-in for the FirstPersonAIO player controller (walking is the host's part; only its pause state is kept).
using UnityEngine;

public class FirstPersonAIO : MonoBehaviour
{
    public bool controllerPauseState;

    public void ControllerPause() => controllerPauseState = true;
    public void ControllerUnpause() => controllerPauseState = false;
}
