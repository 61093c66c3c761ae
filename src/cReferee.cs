/*
 * Caches the Animation component in Awake and plays one of two named clips on request.
 */
using UnityEngine;

public class cReferee : MonoBehaviour
{
	private Animation m_Animation = null;

	// Use this for initialization
	void Awake ()
	{
		m_Animation = GetComponent<Animation>();
	}
	
	public void ResetAnimation()
	{
		m_Animation.Play("hockey_player_reset");
	}

	public void PlayAnimation()
	{
		m_Animation.Play("referee_arm_raise");
	}
}
