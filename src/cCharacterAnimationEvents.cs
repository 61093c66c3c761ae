/*
 * Receives animation event callbacks for a character and turns them into game effects. It finds
 * the cObstacle two hierarchy levels up and uses its feet for footstep particles. It plays
 * footstep, squeak, dunk, pass, bounce and jump sounds through the audio manager. It also drives
 * the ball manager and the chosen shooter's animation state when a dunk releases the ball.
 */
using UnityEngine;

public class cCharacterAnimationEvents : MonoBehaviour
{
	cObstacle m_Obstacle = null;

	// The references
	public Animation m_Animations = null;

	void Awake()
	{
	}

	void Start()
	{
		UpdateReferences();
	}

	/// <summary>
	/// Adds an event that calls functionName at the given time on the named clip. It does nothing
	/// if the clip is missing or already has an event with that function name, so repeated calls do
	/// not stack duplicates.
	/// </summary>
	void SetAnimationEvent(string animName, string functionName, float time, int parameter)
	{
		AnimationClip clip = m_Animations.GetClip(animName);
		if (clip == null)
		{
			return;
		}
		int size = clip.events.Length;
		for (int i = 0; i < size; ++i)
		{
			if (clip.events[i].functionName == functionName)
			{
				return;
			}
		}
		AnimationEvent evt = new AnimationEvent();
		evt.functionName = functionName;
		evt.intParameter = parameter;
		evt.time = time;
		clip.AddEvent(evt);
	}

	void UpdateReferences()
	{
		// Searches under the grandparent, so the object must sit at least two levels deep. The
		// result may be null, which only the footstep handlers check.
		m_Obstacle = transform.parent.parent.GetComponentInChildren<cObstacle>();
	}

	public void FootStepLeft()
	{
		if (m_Obstacle != null && m_Obstacle.isActiveAndEnabled)
		{
			PlayFootStepSound(1);
			Vector3 position = m_Obstacle.GetLeftFoot().position;
			// The particle sits at a fixed height just above the ground, not at the foot's height.
			position.y = 0.05f;
			cMasterManager.GetInstance().m_ParticlesManager.SetActive(cParticle.ePFX.FOOTSTEP, true, position);
		}
	}

	public void FootStepRight()
	{
		if (m_Obstacle != null && m_Obstacle.isActiveAndEnabled)
		{
			Transform t = m_Obstacle.GetRightFoot();
			PlayFootStepSound(0);
			Vector3 position = t.position;
			position.y = 0.05f;
			cMasterManager.GetInstance().m_ParticlesManager.SetActive(cParticle.ePFX.FOOTSTEP, true, position);
		}
	}

	/// <summary>
	/// A value of 0 plays the right footstep and any other value the left, so FootStepLeft passes 1
	/// and FootStepRight passes 0.
	/// </summary>
	public void PlayFootStepSound(int left)
	{
		if (cMasterManager.GetInstance().m_RunManager.GetState() == cRunManager.eState.RUNNING ||
			cMasterManager.GetInstance().m_RunManager.GetState() == cRunManager.eState.SHOOTING)
		{
			// Range(0, 100) yields 0 to 99, so with chance 45 a squeak plays 45% of the time while
			// running and always while shooting.
			int random = Random.Range(0, 100);
			bool squeak = false;
			int chance = 45;
			if (cMasterManager.GetInstance().m_RunManager.GetState() == cRunManager.eState.SHOOTING)
			{
				chance = 100;
			}
			if (random < chance)
			{
				squeak = true;
			}

			cAudioManager.GetInstance().TryPlaySound(left == 0 ? cAudioManager.eSound.FOOTSTEP_RIGHT : cAudioManager.eSound.FOOTSTEP_LEFT);

			if (squeak)
			{
				// The integer upper bound is exclusive, so this picks 0 or 1 with equal odds.
				int squeakVariant = Random.Range(0, 2);
				cAudioManager.GetInstance().TryPlaySound((squeakVariant == 0 ? cAudioManager.eSound.FOOTSTEP_SQUEAK_1 : cAudioManager.eSound.FOOTSTEP_SQUEAK_2));
			}
		}
	}

	public void StealBall()
	{
		m_Obstacle.SetRunnerState(cObstacle.eRunnerState.STOLEN, false);
	}

	public void DunkBallEffect()
	{
		cMasterManager.GetInstance().m_BallManager.ActivateGreenBallEffect();
	}

	public void DunkBallRelease()
	{
		cBallManager ballManager = cMasterManager.GetInstance().m_BallManager;

		// The marker is removed and gravity is turned on before the score effect, and the chosen
		// player is then marked as finished lerping.
		ballManager.RemoveMarker();
		ballManager.ActivateGravity(true, true);
		ballManager.ActivateGreenScoreEffect();

		cMasterManager.GetInstance().m_ShootingManager.GetChosenPlayer().SetShootingAnimState(cObstacle.eShootingAnimState.FINISHED_LERPING);

		cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.CROWD_CHEER);

		// Picks one of the four dunk sounds, 0 to 3, with equal odds.
		int random = Random.Range(0, 4);
		switch (random)
		{
			case 0:
			{
				cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.DUNK_1);
				break;
			}
			case 1:
			{
				cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.DUNK_2);
				break;
			}
			case 2:
			{
				cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.DUNK_3);
				break;
			}
			case 3:
			{
				cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.DUNK_4);
				break;
			}
		}
	}

	public void ReleaseBallFor3Pointer()
	{
		m_Obstacle.Release3PointerBall();
		PlayPassSFX();
	}

	public void PlayPassSFX()
	{
		cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.PLAYER_PASS);
	}

	public void PlayBallBounceSFX()
	{
		cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.BALL_BOUNCE);
	}

	public void PlayJumpSFX()
	{
		int random = Random.Range(0, 4);
		switch (random)
		{
			case 0:
			{
				cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.JUMP_1);
				break;
			}
			case 1:
			{
				cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.JUMP_2);
				break;
			}
			case 2:
			{
				cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.JUMP_3);
				break;
			}
			case 3:
			{
				cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.JUMP_4);
				break;
			}
		}
	}
}
