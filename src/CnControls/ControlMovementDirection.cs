/*
 * Flag bits for movement axes; Both combines Horizontal and Vertical.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace CnControls
{
    [Flags]
    public enum ControlMovementDirection
    {
        Horizontal = 1,
        Vertical = 2,
        Both = Horizontal | Vertical
    }
}
