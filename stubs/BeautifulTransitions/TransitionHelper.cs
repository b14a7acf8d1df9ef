// Replacement for the transitions package (BeautifulTransitions): shows and hides an object by
// fading its CanvasGroup.
using UnityEngine;

namespace FlipWebApps.BeautifulTransitions.Scripts.Transitions
{
    public static class TransitionHelper
    {
        // Activates the object and fades its CanvasGroup's alpha up to 1.
        public static void TransitionIn(GameObject target)
        {
            target.SetActive(true);
            Fader(target).target = 1f;
        }

        // Fades its CanvasGroup's alpha down to 0.
        public static void TransitionOut(GameObject target)
        {
            Fader(target).target = 0f;
        }

        static CanvasGroupFader Fader(GameObject target)
        {
            return target.GetComponent<CanvasGroupFader>() ?? target.AddComponent<CanvasGroupFader>();
        }
    }

    // Moves the alpha toward its target in real time, over a third of a second.
    public class CanvasGroupFader : MonoBehaviour
    {
        public float target = 1f;
        const float Duration = 0.3f;

        void Update()
        {
            CanvasGroup group = GetComponent<CanvasGroup>();
            float step = Time.unscaledDeltaTime / Duration;
            group.alpha = group.alpha < target ? System.Math.Min(target, group.alpha + step) : System.Math.Max(target, group.alpha - step);
        }
    }
}
