/*
 * Shakes the object by jittering position and rotation around the pose captured in Shake.
 * Intensity drops by the decay each frame until it reaches zero. Then the pose is restored and the
 * component disables itself.
 */
using UnityEngine;

public class cCameraShake : MonoBehaviour
{
	Vector3 m_OriginalPosition;
	Quaternion m_OriginalRotation;

	float m_ShakeDecay;
	float m_ShakeIntensity;

	// Use this for initialization
	void Awake ()
	{
		if (cMasterManager.GetInstance() == null)
		{
			return;
		}
		cMasterManager.GetInstance().m_CameraManager.m_CameraShake = this;

		m_OriginalPosition = transform.position;
		m_OriginalRotation = transform.rotation;
	}

	// Update is called once per frame
	void LateUpdate ()
	{
		if (m_ShakeIntensity > 0)
		{
			transform.position = m_OriginalPosition + Random.insideUnitSphere * m_ShakeIntensity;
			transform.rotation = new Quaternion(
				m_OriginalRotation.x + Random.Range(-m_ShakeIntensity, m_ShakeIntensity) * 0.1f,
				m_OriginalRotation.y + Random.Range(-m_ShakeIntensity, m_ShakeIntensity) * 0.1f,
				m_OriginalRotation.z + Random.Range(-m_ShakeIntensity, m_ShakeIntensity) * 0.1f,
				m_OriginalRotation.w + Random.Range(-m_ShakeIntensity, m_ShakeIntensity) * 0.1f);
			// Decay is subtracted per frame, not scaled by time, so intensity 1 with decay 0.1
			// lasts about ten frames at any frame rate.
			m_ShakeIntensity -= m_ShakeDecay;
		}
		else
		{
			// The pose is restored only when there is a parent, but the component disables itself
			// either way.
			if (transform.parent != null)
			{
				transform.position = m_OriginalPosition;    
				transform.rotation = m_OriginalRotation;
			}
			enabled = false;
		}

	}

	public void Shake(float intensity, float decay)
	{
		m_OriginalPosition = transform.position;
		m_OriginalRotation = transform.rotation;

		m_ShakeIntensity = intensity;
		m_ShakeDecay = decay;

		enabled = true;
	}
}
