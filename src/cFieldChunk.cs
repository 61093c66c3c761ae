/*
 * One pitch segment that can be switched on and off and re-skinned from the equipped pitch
 * settings; UpdatePitchMaterials gives every renderer under each of four object groups the
 * matching running, white, red or blue line material.
 */
using UnityEngine;

public class cFieldChunk : MonoBehaviour
{
	public float m_ChunkSize = 15f;

	public cFieldManager.eChunkType m_Type;

	public GameObject[] m_ObjectsToChangePitchOn;
	public GameObject[] m_ObjectsToChangeWhiteLineOn;
	public GameObject[] m_ObjectsToChangeRedLineOn;
	public GameObject[] m_ObjectsToChangeBlueLineOn;

	private bool m_Active = false;

	void Start ()
	{
	
	}
	
	public bool IsChunkActive()
	{
		return m_Active;
	}

	public void SetChunkActive(bool active)
	{
		m_Active = active;
		gameObject.SetActive(active);

		if (!m_Active)
		{
			// An inactive chunk is moved to local position (200, 0, 0); activating it does not
			// move it back, so it must be placed again after reactivation.
			transform.localPosition = new Vector3(200f, 0f, 0f);
		}
	}

	public void UpdatePitchMaterials()
	{
		var pitchParams = cMasterManager.GetInstance().m_PitchManager.m_EquippedPitch;

		for(int i = 0; i < m_ObjectsToChangePitchOn.Length; ++i )
		{
			// GetComponentsInChildren without the include-inactive flag skips inactive children,
			// so those keep their old material.
			var rs = m_ObjectsToChangePitchOn[i].GetComponentsInChildren<Renderer>();

			for(int j = 0; j < rs.Length; ++j)
			{
				rs[j].material = pitchParams.m_RunningMaterial;
			}
		}

		for(int i = 0; i < m_ObjectsToChangeWhiteLineOn.Length; ++i )
		{
			var rs = m_ObjectsToChangeWhiteLineOn[i].GetComponentsInChildren<Renderer>();

			for(int j = 0; j < rs.Length; ++j)
			{
				rs[j].material = pitchParams.m_LineWhite;
			}
		}

		for(int i = 0; i < m_ObjectsToChangeRedLineOn.Length; ++i )
		{
			var rs = m_ObjectsToChangeRedLineOn[i].GetComponentsInChildren<Renderer>();

			for(int j = 0; j < rs.Length; ++j)
			{
				rs[j].material = pitchParams.m_LineRed;
			}
		}

		for(int i = 0; i < m_ObjectsToChangeBlueLineOn.Length; ++i )
		{
			var rs = m_ObjectsToChangeBlueLineOn[i].GetComponentsInChildren<Renderer>();

			for(int j = 0; j < rs.Length; ++j)
			{
				rs[j].material = pitchParams.m_LineBlue;
			}
		}
	}
}
