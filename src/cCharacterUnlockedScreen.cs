/*
 * When enabled, builds a posed 3D preview of the character the character manager last awarded, and
 * shows that character's name. It first clears any earlier preview from the container. It then
 * instantiates the character prefab, nests the prefab's children under a copy of the animation
 * template, and places, scales and rotates the result. Next it applies the item's colours, numbers
 * and head, puts the whole hierarchy on the UI layer and starts the idle animation. If nothing was
 * awarded or instantiation fails, the screen hides by deactivating its own object.
 */
using System.Linq;
using TMPro;
using UnityEngine;

public class cCharacterUnlockedScreen : MonoBehaviour
{
    public TextMeshProUGUI m_TeamName;
    public float         m_CharacterScale = 150.0f;
    public Transform     m_CharacterPrefabContainer = null;

    /// <summary>
    /// Item shown by the most recent enable, or null when nothing was awarded.
    /// </summary>
    cCharacterManager.cCharacterItem m_DisplayedItem = null;

    private void OnEnable()
    {
        // Both managers are read below; if either is missing, the method returns and leaves any
        // earlier preview in place.
        if ( cMasterManager.GetInstance().m_CharacterManager == null || cMasterManager.GetInstance().m_StoreManager == null)
        {
            return;
        }

        if( m_CharacterPrefabContainer == null )
        {
            return;
        }

        // Only the first child is destroyed, so the container should hold at most one preview.
        // Destroy is deferred to the end of the frame, so the old object still exists while the
        // new one is built.
        if (m_CharacterPrefabContainer.childCount > 0)
        {
            Destroy(m_CharacterPrefabContainer.GetChild(0).gameObject);
        }

        m_DisplayedItem = cMasterManager.GetInstance().m_CharacterManager.GetLastAwardedCharacter();
        if (m_DisplayedItem == null )
        {
            // Deactivating the screen's own object means OnEnable runs again the next time the
            // screen is shown, and it asks for the award again.
            gameObject.SetActive(false);
            return;
        }

        GameObject prefabInstance = Instantiate(m_DisplayedItem.m_CharacterPrefab);
        if ( prefabInstance == null )
        {
            gameObject.SetActive(false);
            return;
        }

        //==========================
        // add the animation template to it
        //==========================
        GameObject animTemplate = Instantiate(cMasterManager.GetInstance().m_ObstaclesManager.m_AnimationTemplate);
        // The template becomes a child first, so the loop below skips it; the children moved
        // under it are then animated by the template's Animation. A copy of the child list is
        // walked, as each move changes it.
        animTemplate.transform.SetParent(prefabInstance.transform);
        foreach (Transform childTransform in prefabInstance.transform.Cast<Transform>().ToArray())
        {
            if (childTransform != animTemplate.transform)
                childTransform.SetParent(animTemplate.transform);
        }

        //==========================
        // position it
        //==========================
        Transform trans = prefabInstance.transform;
        // Passing true keeps the world transform during reparenting. The local position, scale and
        // rotation are all overwritten straight after, so the final pose comes from these values
        // relative to the container.
        trans.SetParent(m_CharacterPrefabContainer,true);
        trans.localPosition = new Vector3(0, -260, -150);
        // Uniform scale taken from m_CharacterScale, 150 by default.
        trans.localScale = new Vector3(m_CharacterScale, m_CharacterScale, m_CharacterScale);
        trans.localEulerAngles = new Vector3(0, 158, 0);

        //==========================
        // Update the colours
        //==========================
        cCharacterColours colours = prefabInstance.GetComponent<cCharacterColours>();
        if (colours)
        {            
            colours.UpdateColours(m_DisplayedItem.m_ShirtMaterial,m_DisplayedItem.m_TeamColours,m_DisplayedItem.m_SkinColour,m_DisplayedItem.m_HairColour);
        }

        //==========================
        // Update the numbers
        //==========================
        cCharacterNumbers numbers = prefabInstance.GetComponent<cCharacterNumbers>();
        if (numbers)
        {
            numbers.SetupMainCharacter(false);
        }

        //==========================
        // Update head look
        //==========================
        cRandomiseHead headRandomiser = prefabInstance.GetComponent<cRandomiseHead>();
        if ( headRandomiser )
        {
            // Random heads are switched off before the item's head type is set, so the preview
            // keeps that exact head.
            headRandomiser.m_bAllowRandom = false;
            headRandomiser.SetHead(m_DisplayedItem.m_HeadType);
        }

        //==========================
        // need to set the layers
        //==========================
        int UILayer = LayerMask.NameToLayer("UI");
        // The layer is applied to the root and to every descendant, including the template copy
        // and the children moved under it, not just to the top object.
        SetLayerRecursively(prefabInstance,UILayer);


        //==========================
        // animate it
        //==========================
        Animation animation = prefabInstance.GetComponentInChildren<Animation>();
        // GetComponentInChildren searches the root and all its descendants, so it also reaches an
        // Animation on the template copy nested earlier.
        animation.Play("bball_player_character_select_idle");

        if( m_TeamName != null )
        {
            // The label is only filled when assigned; the name is looked up by the item's
            // m_SoomlaID.
            m_TeamName.text = cMasterManager.GetInstance().m_StoreManager.GetItemName(m_DisplayedItem.m_SoomlaID,false);
        }


    }

    /// <summary>
    /// Sets the layer on obj and then recurses depth-first into each child; a null obj or child is
    /// skipped.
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


}
