/*
 * Shows the current balance of one store item as text and keeps it in step with the store's
 * balance-change events. While enabled, the component listens for currency and good balance
 * changes. When a change is for the item whose id matches m_SoomlaItemId, it reads the balance
 * again from the store manager and writes it into the text. Enabling also refreshes once, so the
 * text is current straight away.
 */
using UnityEngine;
using TMPro;
using Soomla.Store;

namespace ElneRex.Store
{
    public class cItemBalanceDisplay : MonoBehaviour
    {
        public TextMeshProUGUI m_Text = null;

        public string m_SoomlaItemId = string.Empty;

	    void Awake () 
        {
            // Falls back to a text component on the same object when none is assigned in the
            // inspector.
            if (m_Text == null)
            {
                m_Text = GetComponent<TextMeshProUGUI>();
            }
        }

        void OnEnable()
        {
            StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
            StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
            
            Refresh();
        }

        /// <summary>
        /// Pairs with the subscription in OnEnable, so a disabled display gets no events and
        /// re-enabling does not subscribe twice.
        /// </summary>
        void OnDisable()
        {
            StoreEvents.OnCurrencyBalanceChanged -= onCurrencyBalanceChanged;
            StoreEvents.OnGoodBalanceChanged -= onGoodBalanceChanged;
        }
        protected void Refresh()
        {
            // If the text or store manager is missing, the old text stays until a later refresh.
            if (m_Text != null && cMasterManager.GetInstance() != null && cMasterManager.GetInstance().m_StoreManager != null)
            {
                m_Text.text = cMasterManager.GetInstance().m_StoreManager.GetItemBalance(m_SoomlaItemId).ToString();
            }
        }
        void onCurrencyBalanceChanged(VirtualCurrency vc, int balance, int amountAdded)
        {
            // The event's balance argument is ignored; the value is always re-read from the store
            // manager.
            if (string.Compare(vc.ItemId, m_SoomlaItemId) == 0)
            {
                Refresh();
            }
        }
        void onGoodBalanceChanged(VirtualGood vg, int balance, int amountAdded)
        {
            if (string.Compare(vg.ItemId, m_SoomlaItemId) == 0)
            {
                Refresh();
            }
        }
    }
}
