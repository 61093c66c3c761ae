/*
 * Starts the main music, waits until more than m_DelayLoadingTime seconds have passed, then loads
 * MainScene asynchronously in a coroutine; m_StartedLoad ensures the load starts only once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class cLoadingScreen : MonoBehaviour
{
	public float m_DelayLoadingTime = 0.5f;
	private float m_Timer = 0f;
	private bool m_StartedLoad = false;
	// Use this for initialization
	void Start ()
	{
		Debug.Log("Start Loading Main Scene");
		cAudioManager.GetInstance().PlayMusic(cAudioManager.eMusic.MAIN_MUSIC);
	}

	void Update()
	{
		if(m_StartedLoad == false)
		{
			m_Timer += Time.deltaTime;

			if( m_Timer > m_DelayLoadingTime )
			{
				m_StartedLoad = true;
				StartCoroutine(LoadMainScene());
			}
		}
	}

	IEnumerator LoadMainScene()
	{
		AsyncOperation async = SceneManager.LoadSceneAsync("MainScene");

		// Yielding the AsyncOperation resumes the coroutine once loading is done.
		yield return async;

		Debug.Log("Loading MainScene complete");
	}

}
