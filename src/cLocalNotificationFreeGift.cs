/*
 * When the app is paused, schedules up to two Free Gift reminders with texts picked at random from
 * m_NotificationOptions. The first fires when the next free gift is due and is skipped if a gift
 * is already waiting; the second fires m_SecondRequestTime seconds after that. Nothing is
 * scheduled unless the notification, master and free gift managers exist and there is at least one
 * text.
 */
using UnityEngine;

public class cLocalNotificationFreeGift : MonoBehaviour
{
	public string[] m_NotificationOptions;
	/// <summary>
	/// Seconds; the default 180 * 60 is three hours.
	/// </summary>
	public int m_SecondRequestTime = 180 * 60;

	void OnApplicationPause(bool paused)
    {
		if (paused)
        {
			if(ElneRex.cUserNotificationManager.GetInstance() != null)
			{
				if(cMasterManager.GetInstance())
                {
                    if (cMasterManager.GetInstance().m_FreeGiftManager)
                    {
                        bool freeGiftReady = cMasterManager.GetInstance().m_FreeGiftManager.IsFreeGiftReady();

                        if (ElneRex.cUserNotificationManager.GetInstance().CanScheduleNotifications() &&
                            m_NotificationOptions.Length > 0)
                        {
                            // In seconds
                            int firstRequestTime = cMasterManager.GetInstance().m_FreeGiftManager.GetTimeTillNextFreeGift(true);
                            
                            if (freeGiftReady)
                            {
                                firstRequestTime = 0;
                            }

                            // if within a certain time, just change the first one
                            if(firstRequestTime < 30 && firstRequestTime > 0)
                            {
                                // A wait of 1 to 29 seconds is raised to 180, so 12 becomes 180; 0
                                // and 30 or more are left as they are.
                                firstRequestTime = 180;
                            }

                            // -1 means no first notification, so any second pick is kept.
                            int randomFirstNotification = -1;

                            // only schedule if the gift is not yet come!
                            if (!freeGiftReady && firstRequestTime != 0)
                            {
                                // cool, send the first notification to remind the user about gifts!
                                randomFirstNotification = Random.Range(0, m_NotificationOptions.Length);

                                ElneRex.cUserNotificationManager.GetInstance().ScheduleNotification(
                                    "Free Gift",
                                    m_NotificationOptions[randomFirstNotification],
                                    firstRequestTime);
                            }

                            // second request
                            firstRequestTime += m_SecondRequestTime;

                            // Sent at the first delay plus m_SecondRequestTime: a gift due in 600
                            // s gives 600 + 10800 = 11400 s, a ready gift gives 10800 s.
                            if (ElneRex.cUserNotificationManager.GetInstance().CanScheduleNotifications())
                            {
                                 // second notification
                                int randomSecondNotification = Random.Range(0, m_NotificationOptions.Length);

                                // A pick equal to the first moves to the next text, wrapping to 0:
                                // with three texts and a first pick of 2, a second pick of 2
                                // becomes 0. With one text both picks are the same.
                                if (randomSecondNotification == randomFirstNotification)
                                {
                                    ++randomSecondNotification;
                                }

                                if (randomSecondNotification >= m_NotificationOptions.Length)
                                {
                                    randomSecondNotification = 0;
                                }

                                ElneRex.cUserNotificationManager.GetInstance().ScheduleNotification(
                                    "Free Gift",
                                    m_NotificationOptions[randomSecondNotification],
                                    firstRequestTime);
                            }
                        }
                    }
                }
			}
		}
	}
}
