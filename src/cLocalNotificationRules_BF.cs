/*
 * Decides whether first and repeat requests pass the rules, based on how many free gifts have been
 * given. SetFreeGiftGiven counts gifts in PlayerPrefs and queues one pass each time the count
 * reaches the current threshold in m_GiftsBetweenRequests; the next rules check consumes it.
 */
using UnityEngine;

public class cLocalNotificationRules_BF : ElneRex.cLocalNotificationManagerRules
{
	private const string m_FreeGiftIndexKey = "pref_notif_Index";
	private const string m_FreeGiftCounterKey = "pref_free_gift_counter";

    public int[] m_GiftsBetweenRequests;

    private bool m_QueuePopup;

    public override void SetupRules()
	{
		if(!PlayerPrefs.HasKey(m_FreeGiftIndexKey))
        {
			PlayerPrefs.SetInt(m_FreeGiftIndexKey, 0);
            PlayerPrefs.SetInt(m_FreeGiftCounterKey, 0);
		}
	}

	public override bool PassRulesForFirstRequest()
	{
        // The flag is cleared on read, so one queued pass satisfies exactly one check, first or
        // repeat.
        if (m_QueuePopup)
        {
            m_QueuePopup = false;

            return true;
        }


        return false;
	}
	
	public override bool PassRulesForReRequest()
	{
		return PassRulesForFirstRequest();
	}

    public void SetFreeGiftGiven()
    {
        int currentIndex = PlayerPrefs.GetInt(m_FreeGiftIndexKey, 0);
        int currentCounter = PlayerPrefs.GetInt(m_FreeGiftCounterKey, 0);

        currentCounter++;

        // Past the last threshold the index is clamped, so with {2, 5} passes come at gift 2, then
        // every 5 gifts after; an empty array makes the index -1, which queues a pass every time.
        if(currentIndex >= m_GiftsBetweenRequests.Length)
        {
            currentIndex = m_GiftsBetweenRequests.Length - 1;
        }


        if (currentIndex < 0 || currentCounter >= m_GiftsBetweenRequests[currentIndex])
        {
            m_QueuePopup = true;

            currentCounter = 0;
            
            // increment index
            currentIndex++;
        }
        else
        {
            m_QueuePopup = false;
        }

        PlayerPrefs.SetInt(m_FreeGiftCounterKey, currentCounter);
        PlayerPrefs.SetInt(m_FreeGiftIndexKey, currentIndex);


        PlayerPrefs.Save();
    }
}
