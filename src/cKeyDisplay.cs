/*
 * Shows the player's key currency as a row of icons, with one icon active per key held, and plays
 * particle effects on icons whose state changed. While enabled, it listens for store balance
 * events and refreshes one frame after any change to the key currency. The refresh on enable runs
 * without effects and plays the on animation. ArtificallyIncreaseKeyCount shows a raised count
 * without changing the balance, and KeyIconActiveCount reports how many icons are shown.
 */
using UnityEngine;
using System.Collections;
using ElneRex;
using Soomla.Store;
using ElneRex.Store;

public class cKeyDisplay : MonoBehaviour
{
    private const string m_SoomlaItemId = "currency_keys";

    public GameObject[] m_KeyIcons;

    public ParticleSystem[] m_KeyEffects;

    public Animation m_Animation;

    /// <summary>
    /// Last balance read, compared on the next refresh to find which icons changed.
    /// </summary>
    int m_CurrentAmount = 0;

    public bool m_NoEffect = false;
	
	void OnEnable () 
    {
        StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
        StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
            
        Refresh(false);

        if (m_Animation)
        {
            m_Animation.Play("KeyDisplayOn");
        }
	}
    void OnDisable()
    {
        StoreEvents.OnCurrencyBalanceChanged -= onCurrencyBalanceChanged;
        StoreEvents.OnGoodBalanceChanged -= onGoodBalanceChanged;
    }
    protected void Refresh(bool showEffect = true)
    {
        int previousAmount = m_CurrentAmount;

        // Without a master manager, the previous amount is kept and the icons are redrawn from it.
        if (cMasterManager.GetInstance() != null)
        {
            m_CurrentAmount = cMasterManager.GetInstance().m_StoreManager.GetItemBalance(m_SoomlaItemId);
        }

        int keyGosCount = m_KeyIcons.Length;
        for (int i = 0; i < keyGosCount; ++i)
        {
            // Icon i shows when the balance exceeds i; for example, 2 keys with 3 icons activates
            // icons 0 and 1.
            m_KeyIcons[i].SetActive(m_CurrentAmount > i);
        }

        if (previousAmount != m_CurrentAmount && showEffect)
        {
            if (!m_NoEffect)
            {
                // Effects play on the indices between the old and new counts, both ways. Going
                // from 1 to 3 keys plays effects 1 and 2, and so does going from 3 to 1.
                int min = 0;
                int max = 0;
                if (previousAmount > m_CurrentAmount)
                {
                    min = m_CurrentAmount;
                    max = previousAmount;
                }
                else
                {
                    min = previousAmount;
                    max = m_CurrentAmount;
                }

                // Clamps to the effect array, so counts above its length play no extra effects.
                min = Mathf.Min(min, m_KeyEffects.Length);
                max = Mathf.Min(max, m_KeyEffects.Length);
                for (int i = min; i < max; ++i)
                {
                    ShowEffect(i);
                }
            }
        }
    }
    IEnumerator RefreshLater()
    {
        // Reads the balance on the next frame rather than inside the event handler.
        yield return null;

        Refresh(true);
    }
    void onCurrencyBalanceChanged(VirtualCurrency vc, int balance, int amountAdded)
    {
        if (string.Compare(vc.ItemId,m_SoomlaItemId)== 0)
        {
            StartCoroutine(RefreshLater());
        }
    }
    void onGoodBalanceChanged(VirtualGood vg, int balance, int amountAdded)
    {
        if (string.Compare(vg.ItemId, m_SoomlaItemId) == 0)
        {
            StartCoroutine(RefreshLater());
        }
    }
    /// <summary>
    /// Every icon up to the new amount plays its effect, not only the added ones. m_CurrentAmount
    /// is left unchanged, so the next Refresh compares against the older value.
    /// </summary>
    public void ArtificallyIncreaseKeyCount(int increase)
    {
        int currentKeyCount = cMasterManager.GetInstance().m_StoreManager.GetItemBalance(m_SoomlaItemId);

        int newAmount = currentKeyCount + increase;

        int keyGosCount = m_KeyIcons.Length;
        for (int i = 0; i < keyGosCount; ++i)
        {
            m_KeyIcons[i].SetActive(newAmount > i);
            if (newAmount > i)
            {                
                ShowEffect(i);                
            }
        }
    }
    public void ShowEffect(int key)
    {
        m_KeyEffects[key].Play();
    }
    /// <summary>
    /// Counts the icons as last set, including any artificial increase.
    /// </summary>
    public int KeyIconActiveCount()
    {
        int PotentialKeys = m_KeyIcons.Length;
        int ArmedKeys = 0;
        for (int i = 0; i < PotentialKeys; ++i)
        {
            if (m_KeyIcons[i].activeSelf)
            {
                ArmedKeys++;
            }
        }

        return ArmedKeys;
    }
    /// <summary>
    /// Suppresses effects only in Refresh; ArtificallyIncreaseKeyCount and ShowEffect still play
    /// them.
    /// </summary>
    public void SetNoEffect(bool noEffect)
    {
        m_NoEffect = noEffect;
    }
}
