/*
 * Holds a local notification's alert texts, badge number, fire time and sound, and declares an
 * abstract MonoBehaviour whose subclasses set up rules and judge first and repeat requests.
 */
using UnityEngine;

namespace ElneRex
{
    public class LocalNotification
    {
        public string alertAction;
        public string alertBody;
        public string alertLaunchImage;
        public int applicationIconBadgeNumber;
        public System.DateTime fireDate;
        public string soundName;
    }

    public abstract class cLocalNotificationManagerRules : MonoBehaviour
    {
        public abstract void SetupRules();
        public abstract bool PassRulesForFirstRequest();
        public abstract bool PassRulesForReRequest();
    }
}
