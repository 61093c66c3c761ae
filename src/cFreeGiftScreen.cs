/*
 * Drives the free gift screen as a per-frame state machine. OnEnable resets the UI, hides the key
 * transforms and waits for a press, which opens the box and starts the animator. Only
 * AnimationCompleted, called from cGiftAnimationTrigger, moves on to reading the gift's item id
 * and amount. Keys then fly one at a time with SmoothDamp to successive icons on the shared key
 * display. Once the last one lands, the store grants the full amount at once, the gift is marked
 * collected and the next button is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using TMPro;
using I2.Loc;

public class cFreeGiftScreen : MonoBehaviour
{
	/// <summary>
	/// PREPARE only holds while OnEnable runs, and OPEN_GIFT waits for AnimationCompleted to set
	/// GET_PRIZE.
	/// </summary>
	public enum eState
	{
		PREPARE,
		WAIT_TO_OPEN_GIFT,
		OPEN_GIFT,
		GET_PRIZE,
		DISPLAY_PRIZE,
		PRIZE_DISPLAYED,
		PRIZE_ANIMIATE,
        WAIT_FOR_PLAYER_TO_EXIT_SCREEN,
	}
    private eState                      m_State;


	[Header( "Animation" )]
	public Animator						m_Animator;

	[Header( "Next Button" )]
	public GameObject					m_NextButton;

	[Header( "Reward Text" )]
	public TextMeshProUGUI				m_RewardText;

	[Header( "Tap to Open Text" )]
	public GameObject					m_TapToOpen;

	[Header( "Keys" )]
	public Transform[]					m_Keys;
	/// <summary>
	/// One flag per key, set once that key has played its tick sound. It is rebuilt in OnEnable so
	/// its length matches m_Keys, which is indexed alongside it.
	/// </summary>
	public bool[]						m_KeySounds;
	public cKeyDisplay					m_KeyDisplay;

	private int							m_NumKeysMoved = 0;
	/// <summary>
	/// Index into m_KeyDisplay.m_KeyIcons of the icon the current key flies to. It starts at the
	/// display's active icon count and advances as each key lands.
	/// </summary>
	private int							m_KeyIconStartingIndex = 0;

	/// <summary>
	/// SmoothDamp velocity shared by each key in turn. It is zeroed when a key lands so the next
	/// key starts from rest.
	/// </summary>
	private Vector3						m_Velocity = Vector3.zero;

	private int							m_NumItemsToGive = 0;
	private string						m_SoomlaIDToGive = string.Empty;

	/// <summary>
	/// Seconds the current key has been flying. At 1 second the key is placed on its target.
	/// </summary>
	private float                       m_MovementTimer = 0;


	// Use this for initialization
	void OnEnable()
	{
		m_State = eState.PREPARE;

		m_SoomlaIDToGive = string.Empty;
		m_NumItemsToGive = 0;


		if ( m_NextButton != null )
		{
			m_NextButton.SetActive( false );
		}

		if ( m_RewardText != null )
		{
			m_RewardText.text = string.Empty;
		}

		if ( m_TapToOpen != null )
		{
			m_TapToOpen.SetActive( true );
		}

		int kNumKeys = m_Keys.Length;
		m_KeySounds = new bool[kNumKeys];
		for ( int k = 0; k < kNumKeys; ++k )
		{
			// Keys stay hidden until the box is opened.
			m_Keys[k].gameObject.SetActive( false );

			m_KeySounds[k] = false;
		}

		m_State = eState.WAIT_TO_OPEN_GIFT;
	}

	// Update is called once per frame
	void Update()
	{
		switch ( m_State )
		{
			case eState.PREPARE: break;

			case eState.WAIT_TO_OPEN_GIFT:
			{
				// Only a press in this state opens the gift. OPEN_GIFT ignores input and just
				// waits.
				if ( cMasterManager.GetInstance().m_InputManager.IsPressed() == true )
				{
					if ( m_Animator != null )
					{
						m_Animator.enabled = true;

						m_Animator.SetTrigger( "OpenBox" );
					}

					if ( m_TapToOpen != null )
					{
						m_TapToOpen.SetActive( false );
					}

					int numKeys = m_Keys.Length;
					for ( int k = 0; k < numKeys; ++k )
					{
						m_Keys[k].gameObject.SetActive( true );
					}

					cAudioManager.GetInstance().TryPlaySound( cAudioManager.eSound.GIFT_BOX_OPEN );

					m_State = eState.OPEN_GIFT;
				}

				break;
			}

			case eState.OPEN_GIFT: break;

			case eState.GET_PRIZE:
			{
				// Fills the item id and amount used by the later states. The store grant for them
				// is made separately, in PRIZE_ANIMIATE.
				cMasterManager.GetInstance().m_FreeGiftManager.GetAndAwardFreeGift( out m_SoomlaIDToGive, out m_NumItemsToGive, false );


				int numKeys = m_Keys.Length;
				for ( int k = 0; k < numKeys; ++k )
				{
					// Keys past the gift amount are hidden. For example, a gift of 2 with 5 key
					// transforms hides indices 2 to 4.
					if ( k >= m_NumItemsToGive )
					{
						m_Keys[k].gameObject.SetActive( false );
					}

				}

				for ( int k = 0; k < m_KeySounds.Length; ++k )
				{
					m_KeySounds[k] = false;
				}

				//  Find our starting point in our key item.
				m_KeyDisplay.SetNoEffect( true );
				// Keys land on the icons after those already active, so the first key targets the
				// icon at this count.
				m_KeyIconStartingIndex = m_KeyDisplay.KeyIconActiveCount();

				m_State = eState.DISPLAY_PRIZE;
			}
				break;


			case eState.DISPLAY_PRIZE:
			{
				if ( m_RewardText != null )
				{
					StringBuilder stringBuilder = new StringBuilder();

					if ( m_NumItemsToGive == 1 )
					{
						stringBuilder.Append( ScriptLocalization.In_Game_UI.KeyReward );
					}
					else
					{
						stringBuilder.Append( ScriptLocalization.In_Game_UI.KeysReward );
					}

					// The localized line holds an [amount] token. A gift of 3 picks the plural
					// string and puts "3" in its place.
					stringBuilder.Replace( "[amount]", m_NumItemsToGive.ToString() );
					m_RewardText.text = stringBuilder.ToString();
				}


				m_NumKeysMoved = 0;

				m_Keys[0].gameObject.SetActive( true );
				m_MovementTimer = 0;

				m_State = eState.PRIZE_ANIMIATE;
				break;
			}

			case eState.PRIZE_ANIMIATE:
			{
				// Clamping makes any extra keys land on the final icon. For example, with 3 icons
				// and an index of 3, the target becomes index 2.
				if ( m_KeyIconStartingIndex >= m_KeyDisplay.m_KeyIcons.Length )
				{
					m_KeyIconStartingIndex = m_KeyDisplay.m_KeyIcons.Length - 1;
				}

				Vector3 destination = m_KeyDisplay.m_KeyIcons[m_KeyIconStartingIndex].transform.position;

				// Exact equality becomes reachable because the per-axis snaps below set each
				// component to the destination once it is within 0.1.
				if ( m_Keys[m_NumKeysMoved].position != destination )
				{
					Vector3 newPosition = Vector3.SmoothDamp( m_Keys[m_NumKeysMoved].position, destination, ref m_Velocity, 0.15f );
					// The tick plays once per key, when its height comes within 0.2 of the target,
					// just before it lands.
					if ( m_KeySounds[m_NumKeysMoved] == false &&
						 Mathf.Abs( newPosition.y - destination.y ) < 0.2f )
					{
						cAudioManager.GetInstance().TryPlaySound( cAudioManager.eSound.KEYS_TICK_UP, 0.0f, false );
						m_KeySounds[m_NumKeysMoved] = true;
					}


					// After 1 second of flight the key is placed on the target, so the next frame
					// takes the landed branch.
					if ( m_MovementTimer >= 1.0f )
					{
						newPosition = destination;
						m_MovementTimer = 0.0f;
					}
					else
					{
                        m_MovementTimer += Time.deltaTime;
					}

					if ( Mathf.Abs( newPosition.x - destination.x ) < 0.1f )
					{
						newPosition.x = destination.x;
					}

					if ( Mathf.Abs( newPosition.y - destination.y ) < 0.1f )
					{
						newPosition.y = destination.y;
					}

					if ( Mathf.Abs( newPosition.z - destination.z ) < 0.1f )
					{
						newPosition.z = destination.z;
					}

					m_Keys[m_NumKeysMoved].position = newPosition;
				}
				else
				{
					m_MovementTimer = 0;
					m_Velocity = new Vector3( 0.0f, 0.0f, 0.0f );

					// The landed key is hidden, and the display count is raised by the number
					// landed so far, so the icon appears to absorb it.
					m_Keys[m_NumKeysMoved].gameObject.SetActive( false );

					++m_NumKeysMoved;
					++m_KeyIconStartingIndex;

					if ( m_KeyDisplay != null )
					{
						m_KeyDisplay.ArtificallyIncreaseKeyCount( m_NumKeysMoved );
					}


					// The store grant happens only once, after the last key lands, with the full
					// amount. No more keys fly than there are key transforms.
					if ( m_NumKeysMoved >= m_NumItemsToGive || m_NumKeysMoved >= m_Keys.Length )
					{
						cMasterManager.GetInstance().m_StoreManager.GiveItemForFree( m_SoomlaIDToGive, m_NumItemsToGive, "Free Gift" );

						m_State = eState.PRIZE_DISPLAYED;
					}
				}

				break;
			}

			case eState.PRIZE_DISPLAYED:
			{
				// Runs for a single frame, since the state is changed below. It also turns the key
				// display's effect back on after it was suppressed in GET_PRIZE.
				cMasterManager.GetInstance().m_FreeGiftManager.MarkGiftAsCollected();


				m_KeyDisplay.SetNoEffect( false );

				if ( m_NextButton != null )
				{
					m_NextButton.SetActive( true );

					// Both enabled and interactable are set, so the button is usable even if
					// either was left off.
					m_NextButton.GetComponent<Button>().enabled = true;
					m_NextButton.GetComponent<Button>().interactable = true;
				}

                m_State = eState.WAIT_FOR_PLAYER_TO_EXIT_SCREEN;
				
				break;
			}

		    case eState.WAIT_FOR_PLAYER_TO_EXIT_SCREEN:
			{
				break;
			}
		}
	}

	/// <summary>
	/// Stops the animator and hands control to GET_PRIZE on the next Update.
	/// </summary>
	public void AnimationCompleted()
	{
		if ( m_Animator != null )
		{
			m_Animator.enabled = false;
		}

		m_State = eState.GET_PRIZE;
	}



}
