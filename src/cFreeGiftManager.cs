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
		/// Seconds after this gift is given before the next one is ready.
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
	/// The table entry of the next gift (the one after the gift given last), and the seconds left
	/// of the cool-down of the gift given last.
	/// </summary>
	private int GetNextGift(out int coolDownLeft)
	{
		int lastGivenTime, timeSinceLastGift, lastGivenIndex;
		cMasterManager.GetInstance().m_PlayerSave.GetSaveData().GetLastFreeGiftData(out lastGivenTime, out timeSinceLastGift, out lastGivenIndex);

		int lastGift = Mathf.Clamp(lastGivenIndex, 0, m_Gifts.Length - 1);
		coolDownLeft = lastGivenTime < 0 ? 0 : Mathf.Max(0, m_Gifts[lastGift].m_CoolDownSeconds - timeSinceLastGift);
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
		int coolDownLeft;
		GetNextGift(out coolDownLeft);
		return bInSeconds ? coolDownLeft : (coolDownLeft + 59) / 60;
	}

	/// <summary>
	/// Says what the gift is. With bAward it is given through the store and collected at once;
	/// otherwise the caller gives it and calls MarkGiftAsCollected.
	/// </summary>
	public void GetAndAwardFreeGift(out string soomlaID, out int numItems, bool bAward)
	{
		int coolDownLeft;
		int index = GetNextGift(out coolDownLeft);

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
		int coolDownLeft;
		int index = GetNextGift(out coolDownLeft);

		cMasterManager.GetInstance().m_PlayerSave.GetSaveData().SetLastFreeGiftData(index);

		if (m_NotificationRules != null)
		{
			m_NotificationRules.SetFreeGiftGiven();
		}
	}
}
