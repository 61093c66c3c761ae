/*
 * Shows a random locked character as a suggested purchase. Each time the panel is enabled, it
 * builds a posed, spinning 3D model with the character's name and price. It hides itself if no
 * locked character or model is available. Buying passes the panel to the character manager's
 * purchase call, and RefreshDisplay switches between the buy and owned buttons.
 */
using UnityEngine;
using TMPro;
using System.Linq;

public class cSuggestedPurchase : MonoBehaviour
{
	private cCharacterManager.cCharacterItem m_DisplayedItem;
	
	// UI
	public GameObject m_BuyButton;
	public GameObject m_OwnedButton;
	
	public TextMeshProUGUI m_ItemName;
	public TextMeshProUGUI m_ItemCost;
	
	// 3D Items
	public Transform m_CharacterPrefabContainer;
	public Transform m_CharacterItem;

	public float m_CharacterScale = 120;
	public float m_RotationSpeed = 60.0f;

	/// <summary>
	/// The model is rebuilt on every enable. Only the container's first child is destroyed, and
	/// Destroy takes effect at the end of the frame.
	/// </summary>
	private void OnEnable()
	{
		// Wipe last character
		if( cMasterManager.GetInstance().m_CharacterManager == null ||
			cMasterManager.GetInstance().m_StoreManager == null )
			return;
			
		if(m_CharacterPrefabContainer == null)
			return;
		
		if(m_CharacterPrefabContainer.childCount > 0)
		{
			Destroy(m_CharacterPrefabContainer.GetChild(0).gameObject);
			m_CharacterItem = null;
		}
			
		// If there is nothing locked to suggest, the panel deactivates itself.
		m_DisplayedItem = cMasterManager.GetInstance().m_CharacterManager.GetRandomLockedCharacter();
		
		if(m_DisplayedItem == null)
		{
			gameObject.SetActive(false);
			return;
		}
		
		GameObject newCharacterItem = Instantiate(m_DisplayedItem.m_CharacterPrefab);
		
		if(newCharacterItem == null)
		{
			gameObject.SetActive(false);
			return;
		}

		// The character's children move under an animation holder so the Animation component below
		// can find and play the idle clip. A copy of the child list is walked, as each move changes
		// it.
		GameObject anim_holder = Instantiate(cMasterManager.GetInstance().m_ObstaclesManager.m_AnimationTemplate);
		anim_holder.transform.SetParent(newCharacterItem.transform);
		foreach(Transform child in newCharacterItem.transform.Cast<Transform>().ToArray())
		{
			if(child != anim_holder.transform)
				child.SetParent(anim_holder.transform);
		}
		Transform characterTransform = newCharacterItem.transform;
		
		// Attach to pedestal
		characterTransform.SetParent(m_CharacterPrefabContainer, true);
		characterTransform.localPosition = new Vector3(0, -90, -150);
		characterTransform.localScale = new Vector3(m_CharacterScale, m_CharacterScale, m_CharacterScale);
		characterTransform.localEulerAngles = new Vector3(0, 158, 0);
		
		m_CharacterItem = characterTransform;
		
		cCharacterColours characterColours = newCharacterItem.GetComponent<cCharacterColours>();
		if(characterColours)
			characterColours.UpdateColours(m_DisplayedItem.m_ShirtMaterial, m_DisplayedItem.m_TeamColours, m_DisplayedItem.m_SkinColour, m_DisplayedItem.m_HairColour);
		
		cCharacterNumbers characterNumbers = newCharacterItem.GetComponent<cCharacterNumbers>();
		if(characterNumbers)
			characterNumbers.SetupMainCharacter(false);
		
		cRandomiseHead charHead = newCharacterItem.GetComponent<cRandomiseHead>();
		if(charHead)
		{	
			charHead.m_bAllowRandom = false;
			charHead.SetHead(m_DisplayedItem.m_HeadType);
		}
		
		// A layer set on a GameObject does not pass to its children, so the whole hierarchy is
		// walked to put every part on the UI layer.
		int uiLayer = LayerMask.NameToLayer("UI");
		
		SetLayerRecursively(newCharacterItem, uiLayer);
		
		Animation ani = newCharacterItem.GetComponentInChildren<Animation>();
		ani.Play("bball_player_character_select_idle");
		
		// Get Names and Cost
		if(m_ItemName != null)
			m_ItemName.text = cMasterManager.GetInstance().m_StoreManager.GetItemName(m_DisplayedItem.m_SoomlaID, false);
			
		if(m_ItemCost != null)
			m_ItemCost.text = cMasterManager.GetInstance().m_StoreManager.GetItemCost(m_DisplayedItem.m_SoomlaID);
		
		if( m_BuyButton != null )
		{
			m_BuyButton.SetActive(true);
		}
		
		if( m_OwnedButton != null )
		{
			m_OwnedButton.SetActive(false);
		}		
	}
	
	private void OnDisable()
	{
		m_DisplayedItem = null;
	}
	
	/// <summary>
	/// The model spins around its local Y axis. At the default speed of 60 degrees per second, a
	/// full turn takes six seconds.
	/// </summary>
	void Update ()
	{
		if(m_CharacterItem != null)
		{
			m_CharacterItem.localEulerAngles = new Vector3(m_CharacterItem.localEulerAngles.x, 
															m_CharacterItem.localEulerAngles.y + Time.deltaTime * m_RotationSpeed, m_CharacterItem.localEulerAngles.z);
		}
	}
	
	/// <summary>
	/// This returns at once for a null object and sets the parent before walking down through its
	/// children.
	/// </summary>
	void SetLayerRecursively(GameObject obj, int newLayer)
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
	/// This needs OnEnable to have chosen an item. After OnDisable, m_DisplayedItem is null.
	/// </summary>
	public void PurchaseItem()
	{
		cMasterManager.GetInstance().m_CharacterManager.PurchaseCharacter(m_DisplayedItem.m_SoomlaID, this);
	}
	
	/// <summary>
	/// The two buttons always show opposite states. Either button may be left unassigned.
	/// </summary>
	public void RefreshDisplay(bool isOwned)
	{
		if( m_BuyButton != null )
		{
			m_BuyButton.SetActive(!isOwned);
		}
		
		if( m_OwnedButton != null )
		{
			m_OwnedButton.SetActive(isOwned);
		}
	}
}
