// Replacement for the virtual-joystick package (CnControls): an on-screen stick. The host plays the
// UI event system's pointer calls (press, drag, release at a screen position).
using UnityEngine;

namespace CnControls
{
    public class SimpleJoystick : MonoBehaviour
    {
        public float MovementRange = 50f;
        public string HorizontalAxisName = "Horizontal";
        public string VerticalAxisName = "Vertical";

        // The stick's offset from its centre, clamped to the movement range.
        [HideInInspector]
        public Vector3 difference;

        void OnEnable()
        {
            SetAxes(Vector3.zero);
        }

        void OnDisable()
        {
            CnInputManager.RemoveAxis(HorizontalAxisName);
            CnInputManager.RemoveAxis(VerticalAxisName);
        }

        public void OnPointerDown(Vector2 position) { OnDrag(position); }

        public void OnDrag(Vector2 position)
        {
            Vector3 offset = new Vector3(position.x, position.y, 0) - new Vector3(transform.position.x, transform.position.y, 0);
            if (offset.magnitude > MovementRange)
                offset = offset / offset.magnitude * MovementRange;
            SetAxes(offset);
        }

        public void OnPointerUp() { SetAxes(Vector3.zero); }

        void SetAxes(Vector3 offset)
        {
            difference = offset;
            CnInputManager.SetAxis(HorizontalAxisName, offset.x / MovementRange);
            CnInputManager.SetAxis(VerticalAxisName, offset.y / MovementRange);
        }
    }
}
