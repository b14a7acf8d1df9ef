// Replacement for the virtual-joystick package (CnControls): the axes that the on-screen sticks set.
using System.Collections.Generic;

namespace CnControls
{
    public static class CnInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        // The registered virtual axis of that name, 0 if none.
        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        internal static void SetAxis(string axisName, float value) { axes[axisName] = value; }
        internal static void RemoveAxis(string axisName) { axes.Remove(axisName); }
    }
}
