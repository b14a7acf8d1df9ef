using UnityEngine;

/// <summary>
/// Marks an inspector field that shows a value the script sets itself: [ReadOnly].
/// </summary>
public class ReadOnlyAttribute : PropertyAttribute
{
}
