/*
 * Caches a CanvasScaler from Start into a static field; GetReferenceResolution reads it, so it
 * fails if called before any Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class cGetUIReferenceRes : MonoBehaviour {

    [HideInInspector]
    public static CanvasScaler m_CanvasScaler;

	// Use this for initialization
	void Start () {
        m_CanvasScaler = GetComponent<CanvasScaler>();	
	}

    public static void GetReferenceResolution(ref Vector2 referenceResolution)
    {
        referenceResolution = m_CanvasScaler.referenceResolution;
    }
}
