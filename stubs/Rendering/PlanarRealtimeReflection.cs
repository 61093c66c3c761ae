// Stand-in for the renderer's planar reflection script (PlanarRealtimeReflection): a plain component, nothing is drawn.
using UnityEngine;

/// <summary>A reflection script the field switches on and off (enabled) by quality; it has no work to do here.</summary>
public class PlanarRealtimeReflection : MonoBehaviour
{
}
