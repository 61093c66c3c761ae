/*
 * Builds a horizontally scrolling carousel of 3D character models inside a ScrollRect and keeps
 * its labels and buttons in step with whichever character sits nearest the centre. Setup builds
 * one model per character-manager entry, once, spaced m_StepSize apart, and OnEnable jumps the
 * scroll to the equipped character. Each Update moves the scroll in one of three ways: easing
 * toward m_TargetH, snapping after a drag ends, or re-applying a forced index. It then scales,
 * turns and shows or hides each model by its screen position and refreshes the UI for the nearest
 * index. Drag callbacks, the arrow buttons and the held-arrow repeat all work by setting m_Target,
 * m_TargetH and a few flags that Update reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


public class cCharacterSelectScreen : MonoBehaviour
{
	public RectTransform 					m_Panel;
	public GameObject 						m_CharacterContainer;
	public TMPro.TextMeshProUGUI 			m_CharacterName;
	public TMPro.TextMeshProUGUI 			m_CharacterCount;
	public GameObject 						m_LeftButton;
	public GameObject 						m_RightButton;
	public GameObject 						m_PurchaseButton;
	public GameObject 						m_SpecialPurchaseButton;
	public GameObject 						m_SelectButton;
	public GameObject 						m_DevCharacter;
	public TMPro.TextMeshProUGUI			m_CharacterPrice;
	public TMPro.TextMeshProUGUI 			m_CharacterOwned;
	/// <summary>
	/// Once a drag has ended, snapping waits until the absolute horizontal scroll velocity drops
	/// below this value.
	/// </summary>
	public float							m_StartSnapSpeed;
	public float							m_RotationSpeed;
	/// <summary>
	/// Seconds the nearest model must stay still and unlocked before it starts to spin.
	/// </summary>
	public float							m_RotationDelay;
	public GameObject						m_LockIcon;	

	public float m_SnapSpeed = 4.0f;

	public bool m_SnapInH = true;

	/// <summary>
	/// Fraction of half the screen width, measured from the centre, inside which models grow from
	/// m_SmallScale toward m_LargeScale.
	/// </summary>
	public float m_ScalePercentage = 0.4f;

	public int	m_SmallScale = 200;
	public int	m_LargeScale = 300;

	public int	m_SpaceAddition = 20;

	/// <summary>
	/// Local x spacing between neighbouring models.
	/// </summary>
	public float	m_StepSize = 10;

	private Canvas 							m_Canvas = null;
	private ScrollRect 						m_ScrollRect;
	/// <summary>
	/// Distance from the first model to the last; the scroll range maps 0..1 onto it.
	/// </summary>
	private float							m_TotalWidth;
	private bool 							m_LerpH = false;
	private float							m_TargetH = 0.0f;

	/// <summary>
	/// Index the scroll is easing toward or resting on; GetCurrentCharacter returns it.
	/// </summary>
	private int 							m_Target = 0;

	/// <summary>
	/// Nearest index when the current drag began; StartSnap compares against it to detect a short
	/// flick.
	/// </summary>
	private int 							m_DragStartNearest = 0;
	private bool 							m_DragInit = true;
	private bool							m_StartedSnap = false;

	/// <summary>
	/// -1 means no forced index; otherwise Update jumps to this index every frame until a drag or
	/// an arrow scroll clears it.
	/// </summary>
	private int 							m_ForceIndex = -1;
	
	
	private string							m_SelectedSoomlaID = string.Empty;

	private List<GameObject> 				m_Characters = new List<GameObject>();
	private List<GameObject> 				m_LockIcons = new List<GameObject>();

	private bool							m_bRotating 			= false;
	private float							m_fRotationDelayed 		= 0.0f;

	private float							m_fLockCheckTimer 		= 0.0f;

	private bool							m_HasBeenSetup 			= false;

	/// <summary>
	/// Nearest index from the previous frame; when it changes, the left/right sound plays.
	/// </summary>
	private int								m_LastNearest 			= 0;

	/// <summary>
	/// -1 when no arrow is held, 0 for the next arrow, 1 for the previous arrow.
	/// </summary>
	private int m_ScrollArrowButtonHeldDown = -1;
	private float m_ScrollArrowTimer = 0.0f;
	private float m_ScrollArrowInitialDelay = 0.75f;
	private float m_ScrollArrowSubsequentDelay = 0.04f;
	
	private bool m_bDoOnceOnEnable = false;
	/// <summary>
	/// Instantiates, parents, tints and positions one model and one lock icon per character, so
	/// m_Characters and m_LockIcons are indexed like the manager's character array.
	/// </summary>
	private void Setup()
	{
		if(m_HasBeenSetup == true)
		{
			return;
		}

		m_HasBeenSetup = true;

		m_Canvas = GetComponentInParent<Canvas>();
		m_ScrollRect = gameObject.GetComponent<ScrollRect>();
		m_ScrollRect.inertia = true;

		var currentCharacters = cMasterManager.GetInstance().m_CharacterManager.m_Characters;
		var numCharacters = currentCharacters.Length;

		var outterContainerTransform = GetComponent<RectTransform>();
		var innerContainerTransform = m_CharacterContainer.GetComponent<RectTransform>();

		// For example, 5 characters with a step of 10 give a total width of 40.
		m_TotalWidth = m_StepSize * (numCharacters - 1);

		// The container is one viewport wider than the spread, so scrolling from 0 to 1 moves the
		// content by exactly m_TotalWidth.
		innerContainerTransform.sizeDelta = new Vector2(m_TotalWidth + outterContainerTransform.rect.width, innerContainerTransform.rect.height);

		// Models are centred on x = 0; with a width of 40 they sit at -20, -10, 0, 10 and 20.
		var currentPos = ( m_TotalWidth / 2f) * -1;
		var targetY = -89f;

		var scale = new Vector3(1,1,1);

		// Get the Layer number for the UI
		var uiLayer = LayerMask.NameToLayer("UI");

		for(int i = 0; i < numCharacters; ++ i)
		{
			// Get each Character and initialise them
			var characterItem = cMasterManager.GetInstance().m_CharacterManager.m_Characters[i];

			var character = Instantiate(characterItem.m_CharacterPrefab);
			if(character == null)
			{
				continue;
			}

			// Animation is missing by default
			var animationBase = Instantiate(cMasterManager.GetInstance().m_ObstaclesManager.m_AnimationTemplate);
			animationBase.transform.SetParent(character.transform);

			// Moves every model child under the animation root, so the Animation found later
			// drives the whole model. A copy of the child list is walked, as each move changes it.
			foreach(Transform child in character.transform.Cast<Transform>().ToArray())
			{
				if(child != animationBase.transform)
					child.SetParent(animationBase.transform);
			}

			var characterTransform = character.transform;
			// This rotation only lasts until the first Update, which rewrites it as (0, angle, 0).
			characterTransform.SetParent(m_CharacterContainer.transform, true);
			characterTransform.localPosition = new Vector3(currentPos, targetY, -200);
			characterTransform.localScale = scale;
			characterTransform.localEulerAngles = new Vector3(270,158,0);

			var characterColours = character.GetComponent<cCharacterColours>();
			if(characterColours != null)
			{
				characterColours.UpdateColours(characterItem.m_ShirtMaterial, characterItem.m_TeamColours, characterItem.m_SkinColour, characterItem.m_HairColour);
			}

			var characterNumbers = character.GetComponent<cCharacterNumbers>();
			if(characterNumbers)
			{
				characterNumbers.SetupMainCharacter(false);
			}

			var characterRandomize = character.GetComponent<cRandomiseHead>();
			if(characterRandomize)
			{
				characterRandomize.m_bAllowRandom = false;
				characterRandomize.SetHead(characterItem.m_HeadType);
			}
			
			// Every descendant is moved to the UI layer, not just the root.
			SetLayerRecursively(character, uiLayer);

			var animation = character.GetComponentInChildren<Animation>();
			animation.Play("bball_player_character_select_idle");

			m_Characters.Add(character);

			// The icon is parented to the model, so it follows the model's position and scale.
			var lockIcon = Instantiate(m_LockIcon);
			if(lockIcon != null)
			{
				var lockIconTransform = lockIcon.transform;
				lockIconTransform.SetParent(characterTransform, true);
				lockIconTransform.localPosition = new Vector3(0.13f, 0.81f, 0.4f);
				lockIconTransform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
				lockIconTransform.localEulerAngles = new Vector3(0,0,0);

				m_LockIcons.Add(lockIcon);
			}


			currentPos += m_StepSize;
		}
	}

	void OnEnable ()
	{
		// when android comes back from sleep the app, hasn't reintialised
		if( cMasterManager.GetInstance().m_StoreManager == null )
		{
			return;
		}

		// Setup runs here, not in Awake, so the character list is recalculated before the models
		// are built.
		cMasterManager.GetInstance().m_CharacterManager.RecalculateNumUnlockedCharacters();
		Setup();		

		m_bRotating 				= true;
		m_fRotationDelayed 			= 0.0f;
		m_fLockCheckTimer			= 0.0f;
		
		var currentCharacters 		= cMasterManager.GetInstance().m_CharacterManager.m_Characters;
		var numCharacters 			= currentCharacters.Length;
		var equippedID 				= cMasterManager.GetInstance().m_CharacterManager.m_EquippedCharacter.m_SoomlaID;
		
		// If no character matches the equipped ID, the carousel opens on index 0.
		var scrollIndex 			= 0;
		for(var i = 0; i < numCharacters; ++ i)
		{
			if(String.Compare(cMasterManager.GetInstance().m_CharacterManager.m_Characters[i].m_SoomlaID, equippedID) == 0)
			{
				scrollIndex = i;
				break;
			}									
		}
		
		m_LastNearest = scrollIndex;
		SetScrollIndex (scrollIndex);
		// The equipped index is held as forced, so Update keeps pinning the scroll there until the
		// player drags or taps an arrow.
		m_ForceIndex = m_Target;
		RefreshElements (m_Target);
		cMasterManager.GetInstance().m_CharacterManager.EnterCharacterScreen();

		m_bDoOnceOnEnable = true;
	}

	// Update is called once per frame
	void Update () 
	{
		if(m_HasBeenSetup == false)
		{
			return;
		}

		// Repeat timing: the first repeat fires about 0.79 s after press-down, then the timer is
		// rewound to 0.75 s so that later repeats come about every 0.04 s, at most once per frame.
		if (m_ScrollArrowButtonHeldDown >= 0)
		{
			m_ScrollArrowTimer += Time.deltaTime;
			if (m_ScrollArrowTimer >= m_ScrollArrowInitialDelay)
			{
				if (m_ScrollArrowTimer - m_ScrollArrowInitialDelay >= m_ScrollArrowSubsequentDelay)
				{
					m_ScrollArrowTimer = m_ScrollArrowInitialDelay;
					if (m_ScrollArrowButtonHeldDown == 0)
					{
						Scroll(false);
					}
					else
					{
						Scroll(true);
					}
				}
			}

		}

		var currentNearest = FindNearest ();

		if (currentNearest != m_LastNearest)
		{
			cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.CHARACTER_SELECT_LEFT_RIGHT, null, true);
			m_LastNearest = currentNearest;
		}
	
		// The nearest model spins only while the scroll is nearly still, spinning has not been
		// stopped by a drag, and that character is unlocked.
		var shouldRotateModels = Mathf.Abs(m_ScrollRect.velocity.x) < 1.0f && m_bRotating 
			&& cMasterManager.GetInstance().m_CharacterManager.m_Characters[currentNearest].m_Unlocked == true;


		if(shouldRotateModels == true)
		{
			if(m_fRotationDelayed < m_RotationDelay)
			{
				m_fRotationDelayed += Time.deltaTime;
			}

			// The delay keeps counting across frames and is reset to zero the moment any condition
			// fails.
			if(m_fRotationDelayed < m_RotationDelay)
			{
				shouldRotateModels = false;
			}
		}
		else
		{
			m_fRotationDelayed = 0;
		}

		if (m_LerpH == true)
		{
			// Lerping by speed × deltaTime covers a fixed fraction of the remaining gap each
			// frame, so the motion eases out and ends on the Approximately check.
			m_ScrollRect.horizontalNormalizedPosition = Mathf.Lerp(m_ScrollRect.horizontalNormalizedPosition, m_TargetH, m_SnapSpeed * Time.deltaTime);

			if(Mathf.Approximately(m_ScrollRect.horizontalNormalizedPosition, m_TargetH))
			{
				m_LerpH = false;
			}
		}
		else if (m_DragInit == true && m_StartedSnap == false && Mathf.Abs(m_ScrollRect.velocity.x) < m_StartSnapSpeed)
		{
			if(m_ScrollRect.horizontalNormalizedPosition > 0 && m_ScrollRect.horizontalNormalizedPosition < 1)
			{
				StartSnap();
			}
			else
			{
				// At the ends of the range no snap is started; only the target is updated to the
				// nearest character.
				m_Target = currentNearest;
			}
		}
		else if (m_ForceIndex >= 0)
		{
			SetScrollIndex (m_ForceIndex);
		}

		var checkForUnlocks = m_fLockCheckTimer >= 1.0f;

		if(checkForUnlocks == true)
		{
			m_fLockCheckTimer	= 0.0f;
		}
		else
		{
			m_fLockCheckTimer += Time.deltaTime;
		}
		
		var numCharacters		= m_Characters.Count;
		var cameraUI 			= cMasterManager.GetInstance().m_UIMAnager.m_UICamera;
		var screenWidth			= Screen.width;
		
		for(var i = 0; i < numCharacters; ++ i)
		{
			// Screen distance from the horizontal centre, normalised so that 0 is the centre and 1
			// is a screen edge.
			var position = cameraUI.WorldToScreenPoint(m_Characters[i].transform.position);
			var distance = Mathf.Abs(position.x - screenWidth / 2f);
			distance /= screenWidth / 2f;
			
			if (distance >= m_ScalePercentage)
			{
				m_Characters[i].transform.localScale = Vector3.one * m_SmallScale;
			}
			else
			{
				// Example: at distance 0.2 with a percentage of 0.4 the raw value is 0.5,
				// SmoothStep keeps 0.5, and the scale becomes 200 + 100 × 0.5 = 250.
				var scale = 1.0f - (distance / m_ScalePercentage);
				scale = Mathf.SmoothStep(0.0f, 1.0f, scale);
				var characterScale = m_SmallScale + ((m_LargeScale - m_SmallScale) * (scale));
				m_Characters[i].transform.localScale = Vector3.one * characterScale;
			}
			
			var currentModelAngle = m_Characters[i].transform.localEulerAngles.y;
			
			if(shouldRotateModels == true && i == currentNearest)
			{
				currentModelAngle += m_RotationSpeed * Time.deltaTime;			
			}
			else
			{
				// Every other model, and the nearest one while spinning is off, eases back toward
				// 158 degrees.
				currentModelAngle = Mathf.Lerp(currentModelAngle, 158, Time.deltaTime * 5);
			}
			
			m_Characters[i].transform.localEulerAngles = new Vector3(0, currentModelAngle , 0);
			
			// The visibility test point is moved 25 px toward the screen centre, so a model at the
			// panel's edge is hidden once its centre is within 25 px of that edge.
			var sidesDistance = position.x;

			if(position.x < Screen.width / 2)
			{
				sidesDistance += 25;
			}
			else
			{
				sidesDistance -= 25;
			}

			var isVisible = RectTransformUtility.RectangleContainsScreenPoint(m_Panel, new Vector2(sidesDistance, Screen.height / 2), cameraUI);
			m_Characters[i].SetActive(isVisible);

			// Lock Icons
			if(isVisible == true)
			{
				// A lock icon is shown only on a visible model whose character is still locked.
				m_LockIcons[i].SetActive(cMasterManager.GetInstance().m_CharacterManager.m_Characters[i].m_Unlocked == false);
			}
			else
			{
				m_LockIcons[i].SetActive(false);
			}
		}
		
		
		RefreshElements (currentNearest);

		// On the first Update after each enable, the idle clip is restarted on every model, not
		// only when Setup builds them.
		if(m_bDoOnceOnEnable == true)
		{
			for(var i = 0; i < numCharacters; ++ i)
			{
				var animation = m_Characters[i].GetComponentInChildren<Animation>();
				animation.Play("bball_player_character_select_idle");
			}
			m_bDoOnceOnEnable = false;
		}
	}

	/// <summary>
	/// Descends depth-first through every child transform.
	/// </summary>
	private void SetLayerRecursively(GameObject obj, int newLayer) 
	{
		if (null == obj)
		{
			return;
		}
		
		obj.layer = newLayer;
		
		var children = obj.transform;
		var numChildren = children.childCount;
		for(var i = 0; i < numChildren; ++ i)
		{
			var child = children.GetChild(i);
			if(child == null)
			{
				continue;
			}

			SetLayerRecursively(child.gameObject, newLayer); 
		}
	}

	/// <summary>
	/// Re-arms the post-drag snap and lets the nearest model spin again.
	/// </summary>
	public void DragEnd()
	{
		m_DragInit = true;
		m_bRotating = true;
	}

	/// <summary>
	/// Runs on each drag event, but only the first event of a drag records the starting index.
	/// Every call cancels easing, the pending snap and any forced index, so the drag fully controls
	/// the scroll.
	/// </summary>
	public void OnDrag()
	{
		if (m_DragInit == true)
		{
			m_DragStartNearest = FindNearest ();
			m_DragInit = false;
		}

		m_LerpH = false;		
		m_StartedSnap = false;
		m_ForceIndex = -1;
		m_bRotating = false;
	}

	public void SelectCharacter()
	{
	}

	public void UnlockedCharacter()
	{
	}

	public void SpecialPurchaseCharacter()
	{
	}
	
	/// <summary>
	/// bLeft moves toward index 0. The target stops at either end, and m_TargetH is the target's
	/// normalised position; for example, target 3 of 5 gives 3 / 4 = 0.75.
	/// </summary>
	public void Scroll(bool bLeft)
	{
		if( bLeft == true )
		{
			if (m_Target > 0)
			{
				m_Target -= 1;
				m_TargetH = (float)m_Target / (float)(m_Characters.Count - 1);
				m_LerpH = true;
				m_ForceIndex = -1;
			}	

		}
		else
		{
			if (m_Target < m_Characters.Count - 1)
			{
				m_Target += 1;
				m_TargetH = (float)m_Target / (float)(m_Characters.Count - 1);
				m_LerpH = true;
				m_ForceIndex = -1;
			}	
		}
	
		m_bRotating = true;
		m_fRotationDelayed = 0;
	}
	
	public int GetCurrentCharacter()
	{
		return m_Target;
	}

	public float GetPanelWidth()
	{
		// The panel's rect width, less 6, scaled by the panel's local x scale and the canvas scale
		// factor.
		return (m_Panel.rect.width - 6) * m_Panel.transform.localScale.x * m_Canvas.scaleFactor;
	}

	public void OnCharacterUnlocked()
	{
		m_fLockCheckTimer			= 1.0f;
	}

	/// <summary>
	/// Picks the index to snap to after a drag, taking into account the drag's direction and
	/// distance.
	/// </summary>
	private void StartSnap()
	{
		m_Target = FindNearest ();

		// The drag ended near where it began, so it is treated as a flick. Negative velocity means
		// the content moves left, toward higher indices, so the target steps forward one; positive
		// velocity above 1 steps it back one.
		if (m_Target == m_DragStartNearest)
		{
			if (m_ScrollRect.velocity.x < 0)
			{
				m_Target = m_DragStartNearest + 1;
			}
			else if (m_ScrollRect.velocity.x > 1)
			{
				m_Target = m_DragStartNearest - 1;
			}

			m_Target = Mathf.Clamp(m_Target, 0, m_Characters.Count - 1);
		}
		else
		{
			// When the drag already reached a new nearest character, divFactor is a quarter of one
			// step. For 5 characters that is 0.0625: at target 2 (0.5) with position 0.58 and
			// leftward velocity, 0.5 < 0.5175, so the target advances to 3.
			var barrierValue = (float)m_Target / (float)(m_Characters.Count - 1);
			var divFactor = 1f / (m_Characters.Count - 1);
			divFactor *= 0.25f;

			if (m_ScrollRect.velocity.x < 0)
			{
				if (barrierValue < m_ScrollRect.horizontalNormalizedPosition - divFactor)
				{
					m_Target++;
				}
			}
			else if (m_ScrollRect.velocity.x > 1)
			{
				if (barrierValue > m_ScrollRect.horizontalNormalizedPosition + divFactor)
				{
					m_Target--;
				}
			}
		}

		// Easing is only started when horizontal scrolling and m_SnapInH are both on and the
		// position is strictly inside 0..1.
		if (m_ScrollRect.horizontal & m_SnapInH && m_ScrollRect.horizontalNormalizedPosition > 0 && m_ScrollRect.horizontalNormalizedPosition < 1)
		{
			m_TargetH = (float)m_Target / (float)(m_Characters.Count - 1);
			m_LerpH = true;
		}

		// Set even when no easing starts, so this snap cannot run again until the next drag resets
		// the flag.
		m_StartedSnap = true;
	}

	/// <summary>
	/// Returns the index whose normalised position is closest to the current scroll value; on a
	/// tie, the lower index wins.
	/// </summary>
	private int FindNearest()
	{
		var scrollH = m_ScrollRect.horizontalNormalizedPosition;
		var firstCharacter = GetCharacterPositionPercentage(0);
		var closestDistance = float.PositiveInfinity;
		
		var currentClosest = 0;
		var numCharacters = m_Characters.Count;
		for(var i = 0; i < numCharacters; ++ i)
		{
			// Local x divided by total width runs from -0.5 to 0.5; subtracting the first model's
			// value moves it to 0..1. For example, the middle of 5 models gives 0 - (-0.5) = 0.5.
			var diffBetweenPoints = Mathf.Abs(GetCharacterPositionPercentage(i) - firstCharacter - scrollH);
			if (diffBetweenPoints < closestDistance) 
			{
				closestDistance = diffBetweenPoints;
				currentClosest = i;
			}
		}

		return currentClosest;
	}

	private float GetCharacterPositionPercentage(int Index)
	{
		return m_Characters[Index].GetComponent<Transform>().localPosition.x / m_TotalWidth;
	}

	/// <summary>
	/// Ignores purchase updates that do not make the item owned, and refreshes the UI only when the
	/// updated character is the current target.
	/// </summary>
	public void RefreshElement(String SoomlaID, bool isOwned)
	{
		if(isOwned == false)
		{
			return;
		}

		var count = m_Characters.Count;
		for(var i = 0; i < count; ++ i)
		{
			

			try
			{
				if(String.Compare(SoomlaID, cMasterManager.GetInstance().m_CharacterManager.m_Characters[i].m_SoomlaID) == 0)
				{
					if(m_Target == i)
					{
						RefreshElements(m_Target);
					}				
					break;
				}
			}
			catch
			{
				Debug.LogWarning("Need to reload Soomla Store!");
				Soomla.Store.SoomlaStore.RefreshInventory();
				break;
			}
		}
	}

	/// <summary>
	/// Updates the counter, name, arrows and buttons for one index; Update calls it every frame
	/// with the nearest index.
	/// </summary>
	private void RefreshElements(int Index)
	{
		m_SelectedSoomlaID = cMasterManager.GetInstance().m_CharacterManager.m_Characters[Index].m_SoomlaID;
		// The escaped "\\" prints a single backslash, so the counter reads like 3\5.
		m_CharacterCount.text = (Index + 1) + "\\" + m_Characters.Count;
		m_CharacterName.text = cMasterManager.GetInstance().m_StoreManager.GetItemName(m_SelectedSoomlaID, false);
		if( m_CharacterOwned != null)
		{
			m_CharacterOwned.text = "Owned";
		}

		var isOwned = cMasterManager.GetInstance().m_StoreManager.GetItemBalance(m_SelectedSoomlaID) > 0;

		// At either end one arrow is hidden.
		if(Index == 0)
		{
			m_LeftButton.SetActive(false);
			m_RightButton.SetActive(true);
			// At either end one arrow is hidden, so a held repeat of that arrow is stopped because
			// its button-up event may never arrive.
			if (m_ScrollArrowButtonHeldDown == 1)
				MoveToPreviousCharacter_PointerUp();
		}
		else if(Index == (m_Characters.Count - 1))
		{
			m_LeftButton.SetActive(true);
			m_RightButton.SetActive(false);
			if (m_ScrollArrowButtonHeldDown == 0)
				MoveToNextCharacter_PointerUp();
		}
		else
		{
			m_LeftButton.SetActive(true);
			m_RightButton.SetActive(true);
		}

		// Ownership is read from the store balance. An owned character is also flagged m_Unlocked
		// in the manager's list, which Update reads to allow spinning and to hide the lock icon.
		if(isOwned == true)
		{
			// Selected Character is unlocked
			cMasterManager.GetInstance().m_CharacterManager.m_Characters[Index].m_Unlocked = true;
			m_SelectButton.SetActive(true);
			m_SelectButton.GetComponent<Button>().enabled = true;

			m_PurchaseButton.SetActive(false);

			if(m_SpecialPurchaseButton != null)
			{
				m_SpecialPurchaseButton.SetActive(false);
			}

			if(m_DevCharacter != null)
			{
				m_DevCharacter.SetActive(false);
			}
		}
		else
		{
			// Selected Character is not Unlocked
			m_SelectButton.SetActive(false);
			
			// A locked character shows the purchase button only when signed in; otherwise
			// m_DevCharacter is shown and both purchase buttons are hidden.
			var isLoggedIn = cMasterManager.GetInstance().m_GoogleServicesManager.IsLoggedIn();
			
			if(isLoggedIn == true)
			{
				if(m_DevCharacter != null)
				{
					m_DevCharacter.SetActive(false);
				}

				if(m_SpecialPurchaseButton != null)
				{
					m_SpecialPurchaseButton.SetActive(false);
				}

				m_PurchaseButton.SetActive(true);
				m_PurchaseButton.GetComponent<Button>().enabled = true;

				if(m_CharacterPrice != null && m_CharacterPrice.gameObject.activeSelf == true)
				{
					m_CharacterPrice.text = cMasterManager.GetInstance().m_StoreManager.GetItemCost(m_SelectedSoomlaID, "0.99");	
				}
			}
			else
			{
				if(m_DevCharacter != null)
				{
					m_DevCharacter.SetActive(true);
				}

				m_PurchaseButton.SetActive(false);
				
				if(m_SpecialPurchaseButton != null)
				{
					m_SpecialPurchaseButton.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Jumps straight to an index with no easing and ignores indexes out of range. The ends are set
	/// to exactly 0 and 1.
	/// </summary>
	private void SetScrollIndex(int Index)
	{
		if(Index >= 0 && Index < m_Characters.Count)
		{
			m_Target = Index;
			
			if (Index == 0)
			{
				m_ScrollRect.horizontalNormalizedPosition = 0;
			}
			else if (Index == m_Characters.Count - 1)
			{
				m_ScrollRect.horizontalNormalizedPosition = 1;
			}
			else
			{
				m_ScrollRect.horizontalNormalizedPosition = (float)m_Target / (float)(m_Characters.Count - 1);
			}
		
			m_LerpH = false;
			// These flags stop the post-drag snap branch from acting on a position set this way.
			m_DragInit = true;
			m_StartedSnap = true;
		}
	}
	
   public void MoveToNextCharacter()
   {
	   Scroll(false);
   }
   
   public void MoveToPreviousCharacter()
   {
		Scroll(true);
   }

	/// <summary>
	/// Scrolls once right away, then starts the hold-repeat timer that Update advances.
	/// </summary>
	public void MoveToNextCharacter_PointerDown()
	{
		m_ScrollArrowButtonHeldDown = 0;
		m_ScrollArrowTimer = 0.0f;
		Scroll(false);
	}
	
	public void MoveToNextCharacter_PointerUp()
	{
		m_ScrollArrowButtonHeldDown = -1;
		m_ScrollArrowTimer = 0.0f;
	}
	
	public void MoveToPreviousCharacter_PointerDown()
	{
		m_ScrollArrowButtonHeldDown = 1;
		m_ScrollArrowTimer = 0.0f;
		Scroll(true);
	}
	
	public void MoveToPreviousCharacter_PointerUp()
	{
		m_ScrollArrowButtonHeldDown = -1;
		m_ScrollArrowTimer = 0.0f;
	}

	/// <summary>
	/// Passes the manager the ID of the character currently shown, together with this screen.
	/// </summary>
	public void PurchaseCharacter()
	{
		cMasterManager.GetInstance().m_CharacterManager.PurchaseCharacter(m_SelectedSoomlaID, this);
	}
	
	/// <summary>
	/// Equips the character shown, since RefreshElements updates m_SelectedSoomlaID every frame.
	/// </summary>
	public void EquipCharacter()
	{
		cMasterManager.GetInstance().m_CharacterManager.EquipCharacter(m_SelectedSoomlaID);
	}
}
