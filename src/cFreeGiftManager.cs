using System;
using UnityEngine;

/// <summary>
/// The free gift of keys: ready once the cool-down since the last one has passed (never given
/// counts as ready). Each gift takes the next entry of a short table set in the scene; the last
/// entry repeats.
/// </summary>
public class cFreeGiftManager : MonoBehaviour
{
	[Serializable]
	public class cFreeGift
	{
		public int						m_NumItems = 1;
		/// <summary>
		/// Seconds to wait after the previous gift before this one is ready.
		/// </summary>
		public int						m_CoolDownSeconds = 3600;
	}

	public string						m_SoomlaID = ElneRex.Store.FatStore.KEYS_CURRENCY_ITEM_ID;
	public cFreeGift[]					m_Gifts = new cFreeGift[0];
	public cLocalNotificationRules_BF	m_NotificationRules;

	void Awake()
	{
		cMasterManager.GetInstance().m_FreeGiftManager = this;
	}

	/// <summary>
	/// The table entry of the next gift, after the one given last.
	/// </summary>
	private int GetNextGiftIndex(out int timeSinceLastGift, out bool bEverGiven)
	{
		int lastGivenTime, lastGivenIndex;
		cMasterManager.GetInstance().m_PlayerSave.GetSaveData().GetLastFreeGiftData(out lastGivenTime, out timeSinceLastGift, out lastGivenIndex);

		bEverGiven = lastGivenTime >= 0;
		return Mathf.Clamp(lastGivenIndex + 1, 0, m_Gifts.Length - 1);
	}

	public bool IsFreeGiftReady()
	{
		return GetTimeTillNextFreeGift(true) <= 0;
	}

	/// <summary>
	/// Time left until the next gift is ready, 0 once it is: in seconds, or else in whole minutes
	/// (rounded up).
	/// </summary>
	public int GetTimeTillNextFreeGift(bool bInSeconds)
	{
		int timeSinceLastGift;
		bool bEverGiven;
		int index = GetNextGiftIndex(out timeSinceLastGift, out bEverGiven);

		int seconds = bEverGiven ? Mathf.Max(0, m_Gifts[index].m_CoolDownSeconds - timeSinceLastGift) : 0;
		return bInSeconds ? seconds : (seconds + 59) / 60;
	}

	/// <summary>
	/// Says what the gift is. With bAward it is given through the store and collected at once;
	/// otherwise the caller gives it and calls MarkGiftAsCollected.
	/// </summary>
	public void GetAndAwardFreeGift(out string soomlaID, out int numItems, bool bAward)
	{
		int timeSinceLastGift;
		bool bEverGiven;
		int index = GetNextGiftIndex(out timeSinceLastGift, out bEverGiven);

		soomlaID = m_SoomlaID;
		numItems = m_Gifts[index].m_NumItems;

		if (bAward)
		{
			cMasterManager.GetInstance().m_StoreManager.GiveItemForFree(soomlaID, numItems, "Free Gift");
			MarkGiftAsCollected();
		}
	}

	/// <summary>
	/// Records the gift as given now, which starts the next cool-down, and counts it for the
	/// notification request rules.
	/// </summary>
	public void MarkGiftAsCollected()
	{
		int timeSinceLastGift;
		bool bEverGiven;
		int index = GetNextGiftIndex(out timeSinceLastGift, out bEverGiven);

		cMasterManager.GetInstance().m_PlayerSave.GetSaveData().SetLastFreeGiftData(index);

		if (m_NotificationRules != null)
		{
			m_NotificationRules.SetFreeGiftGiven();
		}
	}
}
