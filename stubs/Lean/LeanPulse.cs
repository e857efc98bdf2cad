// Stand-in for Lean GUI's LeanPulse: a pulse shows the notification banner, which hides again after TimeInterval seconds.
using UnityEngine;

namespace Lean.Gui
{
    public class LeanPulse : MonoBehaviour
    {
        public float TimeInterval = 3f;  // seconds shown, in unscaled time
        public float RemainingTime;

        public void Pulse()
        {
            RemainingTime = TimeInterval;
            gameObject.SetActive(true);
        }

        void Update()
        {
            if (RemainingTime <= 0) return;
            RemainingTime -= Time.unscaledDeltaTime;
            if (RemainingTime <= 0) gameObject.SetActive(false);
        }
    }
}
