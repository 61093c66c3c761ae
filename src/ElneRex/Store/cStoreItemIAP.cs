/*
 * Drives a store button for one in-app purchase item. It fills the name, description and price
 * labels from the store manager and starts a purchase when pressed. The labels refresh on enable,
 * after the market item list refreshes, and after a purchase succeeds or fails. A purchase goes to
 * StartPurchaseItem with three callbacks: the start callback shows a wait popup, and the success
 * and failure callbacks close it. Each callback then calls a virtual After_ hook; the hooks are
 * empty here so subclasses can override them.
 */
using UnityEngine;
using Soomla.Store;
using System.Collections.Generic;
using TMPro;

namespace ElneRex.Store
{
    public class cStoreItemIAP : MonoBehaviour, iStoreItem
    {
        const bool m_ShowWaitPopupOnStartPurchase = true;

        /// <summary>
        /// Set to creation time, so a press within 500 ms of the component being created is also
        /// ignored.
        /// </summary>
        private System.DateTime m_LastPressedTime = System.DateTime.Now;

        [Header("UI")]
        public TextMeshProUGUI m_ItemName = null;
        public TextMeshProUGUI m_ItemDescription = null;
        public TextMeshProUGUI m_ItemPrice = null;

        [Header("Soomla")]
        public string m_SoomlaItemID = string.Empty;

        [Header("Translations")]
        public bool m_TranslateName = true;
        public bool m_TranslateDescription = true;

        void Start()
        {
            // Subscribed in Start and removed in OnDestroy, so an inactive button still updates
            // its labels on market refreshes.
            StoreEvents.OnMarketItemsRefreshFinished += OnRefreshMarketItemDetails;
        }

        void OnDestroy()
        {
            StoreEvents.OnMarketItemsRefreshFinished -= OnRefreshMarketItemDetails;
        }

        void OnEnable()
        {
            Refresh();
        }
        public void ButtonPressed()
        {
            // Only accepted presses move the timestamp. For example, presses at 0, 300 and 600 ms
            // start purchases at 0 and 600 only.
            if ((System.DateTime.Now - m_LastPressedTime).TotalMilliseconds < 500)
            {
                return;
            }
            m_LastPressedTime = System.DateTime.Now;
            PurchaseItem();
        }

        void OnRefreshMarketItemDetails(List<MarketItem> items)
        {
            Refresh();
        }
        public void Refresh()
        {
            UpdateTextFields();
        }


        /// <summary>
        /// Virtual so subclasses can replace how a purchase is started; the base passes this
        /// button's three callbacks.
        /// </summary>
        public virtual void PurchaseItem()
        {
            cFatStoreManager.GetInstance().StartPurchaseItem(m_SoomlaItemID, m_ShowWaitPopupOnStartPurchase, OnPurchaseStart,
                OnPurchaseSuccess, OnPurchaseFailed);
        }

        public void OnPurchaseStart()
        {
            if (cFatStoreManager.GetInstance() != null)
            {
                cFatStoreManager.GetInstance().ShowWaitPopup();
            }
            After_PurchaseStarted();
        }
        public void OnPurchaseSuccess()
        {
            if (cFatStoreManager.GetInstance() != null)
            {
                cFatStoreManager.GetInstance().CloseWaitPopup();
            }
            // The popup is closed before the hook runs, and the labels are refreshed after it.
            After_PurchaseSuccess();
            Refresh();
        }
        public void OnPurchaseFailed()
        {
            if (cFatStoreManager.GetInstance() != null)
            {
                cFatStoreManager.GetInstance().CloseWaitPopup();
            }
            After_PurchaseFailed();
            Refresh();
        }
        private void UpdateTextFields()
        {
            cFatStoreManager storeMgr = cFatStoreManager.GetInstance();
            if (storeMgr == null || string.IsNullOrEmpty(m_SoomlaItemID))
            {
                return;
            }

            // Before the store is initialised, no labels are touched; they keep their inspector
            // text until a later refresh, such as the market refresh event.
            if (storeMgr.HasSoomlaBeenInitialised() == false)
            {
                return;
            }

            // Each label is optional; an unassigned one is skipped.
            if (m_ItemName)
            {
                m_ItemName.text = storeMgr.GetItemName(m_SoomlaItemID, m_TranslateName);
            }
            if (m_ItemDescription)
            {
                m_ItemDescription.text = storeMgr.GetItemDescription(m_SoomlaItemID, m_TranslateDescription);
            }

            if (m_ItemPrice)
            {
                m_ItemPrice.text = storeMgr.GetItemCost(m_SoomlaItemID, string.Empty);
            }
        }

        protected virtual void After_PurchaseStarted()
        {
        }
        protected virtual void After_PurchaseSuccess()
        {
        }
        protected virtual void After_PurchaseFailed()
        {
        }
    }
}
