/*
 * Drives one touchable locker through a purchase-then-open cycle and shows a spinning team item
 * inside it. The owning cLockerManager registers itself, fills the contents, and previews or
 * closes the locker. While the manager allows touches, a press on the door starts a store purchase
 * of a key. On success, a key icon or a ball animation runs to the door, and Update then moves
 * through OPENING to OPEN, plays effects and reports the opened team back to the manager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ElneRex;
using ElneRex.SaveData;
using ElneRex.Store;

public class cLocker : MonoBehaviour, iStoreItem
{
	/// <summary>
	/// Progress of a single locker. Only CLOSED accepts touches, and PURCHASE_ATTEMPTED blocks
	/// further presses until a store callback moves the locker on.
	/// </summary>
	public enum eState
	{
		CLOSED = 0,
		PURCHASE_ATTEMPTED,
		WAITING_TO_OPEN,
		OPENING,
		OPEN,
	}

	[Header("Door")]
	public RectTransform	m_Door = null;
	public RectTransform	m_KeyIcon = null;
	public ParticleSystem	m_OpenEffect = null;
	public ParticleSystem	m_HeadEffect = null;

	[Header("Contents")]
	public Transform		m_LockerContentsContainer = null;
	private GameObject		m_LockerItem = null;
	private Transform		m_LockerItemTransform = null;
	private cCharacterManager.cCharacterItem m_HelmentTeam = null;
	public Animation		m_BallAnim;

	private ParticleSystem m_HelmetParticleSystem = null;

	private eState m_State = eState.CLOSED;
	private cLockerManager m_LockerManager = null;

	public float m_KeySpeed = 0.6f;
	private Vector3 m_KeyEndPos = Vector3.zero;
	private Vector3 m_KeyMovement = Vector3.zero;
	/// <summary>
	/// Distance from the key icon to the door on the previous frame, used to detect an overshoot.
	/// It is reset to a large value before each key flight so that the first frame cannot count as
	/// one.
	/// </summary>
	private float m_LastMagnitude = 999999f;
	
	void OnEnable()
	{
		if(m_HeadEffect != null)
		{
			m_HeadEffect.Stop(true); m_HeadEffect.gameObject.SetActive(false);
		}
	}

	void Update()
	{
		switch (m_State)
		{
		case eState.CLOSED:
			{
				// Input is read only during the manager's player-choice phase, so presses during
				// the preview, closing or shuffle are ignored.
				if (m_LockerManager != null && m_LockerManager.PlayerCanTouch())
				{
					float nPosX = 0f;
					float nPosY = 0f;
					if (cMasterManager.GetInstance().m_InputManager.IsPressed(out nPosX, out nPosY))
					{
						if(RectTransformUtility.RectangleContainsScreenPoint(m_Door, new Vector2(nPosX, nPosY), cMasterManager.GetInstance().m_UIMAnager.m_UICamera))
						{
							PurchaseItem();
						}
					}
				}
			}
			break;
		case eState.WAITING_TO_OPEN:
			if (m_KeyIcon != null)
			{
				// Each frame moves the key by a fraction dt/m_KeySpeed of the full start-to-door
				// offset, so it arrives in about m_KeySpeed seconds. With 0.6 and a 60 fps frame,
				// that is about 2.8% of the way per frame.
				m_KeyIcon.position += (m_KeyMovement * (Time.deltaTime / m_KeySpeed));

                float magnitude = (m_KeyIcon.position - m_KeyEndPos).magnitude;
                // The flight ends when the key is within 0.1 of the door or when the distance
                // grows again, which happens when a long frame carries the key past the door.
                if(magnitude < 0.1f || magnitude > m_LastMagnitude)
                {
                    m_KeyIcon.gameObject.SetActive(false);
				    SetState(eState.OPENING);
                }
                m_LastMagnitude = magnitude;
			}
            else if(m_BallAnim)
            {
                // Without a key icon, opening waits for the ball animation that SetState started
                // to finish.
                if(!m_BallAnim.isPlaying)
                {
                    SetState(eState.OPENING);
                }
            }
			else
			{
				SetState(eState.OPENING);
			}
			break;
		case eState.OPENING:
			// OPEN is set before OpenLocker so that the manager's OpenedLocker, which counts
			// lockers reporting IsLockerOpen, includes this one.
			SetState(eState.OPEN);
			OpenLocker();
			break;
		case eState.OPEN:
			break;
		default:
			break;
		}

		if(m_LockerItem != null && m_LockerItemTransform != null)
		{
			m_LockerItemTransform.localEulerAngles = new Vector3(m_LockerItemTransform.localEulerAngles.x, m_LockerItemTransform.localEulerAngles.y + Time.deltaTime * 60.0f, m_LockerItemTransform.localEulerAngles.z);
		}
	}

	public void SetState(eState state)
	{
		m_State = state;
		switch (m_State)
		{
		case eState.CLOSED:
			break;
		case eState.OPEN:
			break;
		case eState.OPENING:
			break;
		case eState.WAITING_TO_OPEN:
			if(m_BallAnim)
			{
				m_BallAnim.Play("Hoop_Ball_Anim");
			}
		break;
		default:
			break;
		}
	}

	public bool IsLockerOpen()
	{
		return (m_State == eState.OPEN);
	}

	/// <summary>
	/// The manager calls this on each enable. It puts the locker back to CLOSED with the key and
	/// open effect hidden, and destroys the previous item.
	/// </summary>
	public void RegisterLockerManager(cLockerManager lockerManager)
	{
		SetState(eState.CLOSED);

		// Reset all things to 'off' state
		if(m_KeyIcon != null)
		{
			m_KeyIcon.gameObject.SetActive(false);
		}
		if(m_OpenEffect != null)
		{
			m_OpenEffect.gameObject.SetActive(false);
		}

		// Set the parent controller
		m_LockerManager = lockerManager;

		// Destroy the last item
		if (m_LockerItem != null)
		{
			GameObject.DestroyObject(m_LockerItem);

			m_HelmetParticleSystem = null;
		}
	}

	/// <summary>
	/// Builds a fresh item for the team, moves it to the UI layer, places it in the contents
	/// container at a fixed pose and a scale of 100, applies team colours, and keeps its particles
	/// stopped until the locker opens.
	/// </summary>
	public void SetLockerContents(cCharacterManager.cCharacterItem team)
	{
		// Destroy the old helmet
		if(m_LockerItem != null)
		{
			// The old item is destroyed immediately so that it cannot linger beside the new one
			// for the rest of the frame.
			GameObject.DestroyImmediate(m_LockerItem); m_LockerItem = null;

			m_HelmetParticleSystem = null;
		}

		// Create our helmet
		m_HelmentTeam = team;
		SetupLockerShirtType();

		int nLayerID = LayerMask.NameToLayer("UI");
		if (m_LockerItem != null)
		{
			SetLayerRecursively(m_LockerItem, nLayerID);

			m_LockerItemTransform = m_LockerItem.transform;
			m_LockerItemTransform.SetParent(m_LockerContentsContainer, true); 
			m_LockerItemTransform.localPosition = new Vector3(0,0,-50);
			m_LockerItemTransform.localScale = new Vector3(100,100,100);
			m_LockerItemTransform.localEulerAngles = new Vector3(280 , 166 , 0);

			cLockerItemColours nLockerItemColours = m_LockerItem.GetComponent<cLockerItemColours>();
			if(nLockerItemColours)
			{
				nLockerItemColours.UpdateColours(team.m_TeamColours);
			}

			m_HelmetParticleSystem = m_LockerItemTransform.GetComponentInChildren<ParticleSystem>();
			if (m_HelmetParticleSystem != null) {m_HelmetParticleSystem.Stop(true);}
		}
	}

	/// <summary>
	/// Used for the preview. Marking the locker OPEN makes IsLockerOpen true until CloseLocker
	/// resets it.
	/// </summary>
	public void ShowContents()
	{
		m_LockerContentsContainer.gameObject.SetActive(true);
		SetState(eState.OPEN);
	}

	public void OpenLocker()
	{
		// When the manager decides to help, the contents are swapped for the cheat team before the
		// team is reported, so the shown item and the counted team match.
		if (m_LockerManager.ShouldItCheat())
		{
			SetLockerContents(m_LockerManager.CheatTeam());
		}

		if (m_OpenEffect != null)
		{
			m_OpenEffect.gameObject.SetActive(true);
			m_OpenEffect.Play();
		}
		if(m_HeadEffect != null)
		{
			m_HeadEffect.Stop(true); m_HeadEffect.gameObject.SetActive(false);
		}

		m_LockerManager.OpenedLocker(m_HelmentTeam);

		if (m_HelmetParticleSystem != null) {m_HelmetParticleSystem.Play();}
		m_LockerContentsContainer.gameObject.SetActive(true);

		cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.PRIZE_SELECT);
	}

	/// <summary>
	/// The closing sound and head effect play only when the locker leaves a non-CLOSED state, so
	/// the manager can call this every frame during its staggered close without repeating them.
	/// </summary>
	public void CloseLocker(bool playSound = true)
	{
		bool bLockerIsAlreadyClosed = (m_State == eState.CLOSED);

		if (bLockerIsAlreadyClosed == false && playSound == true)
		{
			cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.HOOP_CLOSING);

			if (m_HeadEffect != null && m_HeadEffect.isPlaying == false)
			{
				m_HeadEffect.gameObject.SetActive(true);
				m_HeadEffect.Play();
			}
		}

		SetState(eState.CLOSED);
		m_LockerContentsContainer.gameObject.SetActive(false);
	}

	// Store item interface
	public void PurchaseItem()
	{
		// Are we currently able to accept input (aka are we waiting for the player to pick a locker)
		if(m_State == eState.CLOSED)
		{
			// Are we waiting for any other items to be purchased before allowing our purchase to start?
			if(cMasterManager.GetInstance().m_CharacterManager.IsWaitingForPurchaseToComplete() == false)
			{
				// PURCHASE_ATTEMPTED makes the CLOSED check fail on repeat presses, and the shared
				// waiting flag stops any locker from starting another purchase until a callback
				// clears it.
				SetState(eState.PURCHASE_ATTEMPTED);

				cMasterManager.GetInstance().m_CharacterManager.SetIsWaitingForPurchaseToComplete(true);
				cMasterManager.GetInstance().m_StoreManager.StartPurchaseItem("door_open_01", false, OnPurchaseStart, OnPurchaseSuccess, OnPurchaseFailed);
			}
		}
	}

	public void OnPurchaseStart()
	{
	}

	/// <summary>
	/// Starts the key at the marker whose index equals the key balance, clamped to the last marker.
	/// With 3 markers and a balance of 5, the key starts at index 2.
	/// </summary>
	public void OnPurchaseSuccess()
	{
		if (m_KeyIcon != null)
		{
			m_KeyIcon.gameObject.SetActive(true);

			int numberOfIndicators = m_LockerManager.m_KeyStartPositions.Length;
			int nBalence = cMasterManager.GetInstance().m_StoreManager.GetItemBalance("currency_keys");
			int nPosIndex = nBalence;
			if(nPosIndex >= numberOfIndicators)
			{
				nPosIndex = numberOfIndicators - 1;
			}

			m_KeyIcon.position = m_LockerManager.m_KeyStartPositions[nPosIndex].position;

			if(m_Door != null)
			{
				m_KeyEndPos = m_Door.position; 
			}

			m_KeyMovement = m_KeyEndPos - m_KeyIcon.position;
		}
		m_LastMagnitude = 999999f;

		cMasterManager.GetInstance().m_CharacterManager.SetIsWaitingForPurchaseToComplete(false);
		SetState(eState.WAITING_TO_OPEN);

		cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.HOOP_SELECT);
	}

	/// <summary>
	/// Clears the shared waiting flag and returns to CLOSED so that the locker can be tried again.
	/// </summary>
	public void OnPurchaseFailed()
	{
		cMasterManager.GetInstance().m_CharacterManager.SetIsWaitingForPurchaseToComplete(false);
		SetState(eState.CLOSED);
	}

	private void SetLayerRecursively(GameObject obj, int newLayer)
	{
		if (null == obj)
		{
			return;
		}

		obj.layer = newLayer;

		foreach (Transform child in obj.transform)
		{
			if (null == child)
			{
				continue;
			}
			SetLayerRecursively(child.gameObject, newLayer);
		}
	}

	/// <summary>
	/// Instantiates the team's item prefab. Every renderer, including inactive ones, that is not
	/// tagged MARKER_NUMBER and casts no shadows gets the team shirt material.
	/// </summary>
	private void SetupLockerShirtType()
	{
		// Gather the renderers we need to go through.
		List<Renderer> markedRenderers = new List<Renderer>();
		
		// Instantiate whoever we need to go through.
		m_LockerItem = GameObject.Instantiate(m_HelmentTeam.m_HelmentPrefab);
		
		// Set the materials of each renderer correctly
		Renderer[] allRenderers = m_LockerItem.GetComponentsInChildren<Renderer>(true);
		for(int i = 0; i < allRenderers.Length; i++)
		{
			if(allRenderers[i].CompareTag("MARKER_NUMBER"))
			{
				continue;
			}
		
			markedRenderers.Add(allRenderers[i]);
		}

		for(int i = 0; i < markedRenderers.Count; i++)
		{
            if (markedRenderers[i].shadowCastingMode == UnityEngine.Rendering.ShadowCastingMode.Off)
            {
                markedRenderers[i].material = m_HelmentTeam.m_ShirtMaterial;
            }
		}
	}
}
