/*
 * Exposes localized text as static string properties, each of which passes one fixed term key to
 * Get, which forwards it to LocalizationManager.GetTermTranslation. Keys are grouped into nested
 * static classes named after the part before the last slash, with spaces, slashes and a colon
 * turned into underscores, so the key "In Game UI/Best:" becomes In_Game_UI.Best_. Nothing is
 * cached here. Every property read calls the manager again and takes its right-to-left flag at
 * that moment. The class holds no state, so properties can be read in any order and from any
 * group.
 */
namespace I2.Loc
{
    public static class ScriptLocalization
    {
        /// <summary>
        /// The one-argument overload, which every property below uses, reads
        /// LocalizationManager.IsRight2Left on each call. Whether right-to-left fixing is requested
        /// therefore follows the manager's setting at read time, not a value captured earlier.
        /// </summary>
        public static string Get(string Term) { return Get(Term, LocalizationManager.IsRight2Left); }
        /// <summary>
        /// Passing 0 for maxLineLengthForRTL supplies the default for callers that only choose the
        /// RTL flag. Because every property routes through Get(Term) to here and then to the
        /// three-argument overload, changing this default changes the result of every property in
        /// the class.
        /// </summary>
        public static string Get(string Term, bool FixForRTL) { return Get(Term, FixForRTL, 0); }
        /// <summary>
        /// Only this overload reaches LocalizationManager; the two shorter ones fill in defaults
        /// and forward here. Whatever the manager returns for an unknown or empty term is handed
        /// straight back, since this class makes no check of its own.
        /// </summary>
        public static string Get(string Term, bool FixForRTL, int maxLineLengthForRTL) { return LocalizationManager.GetTermTranslation(Term, FixForRTL, maxLineLengthForRTL); }

        /// <summary>
        /// The four Results properties sit directly on the class rather than in a nested one
        /// because their keys have no category prefix. "ResultsBaskets" contains no slash, so there
        /// is no group part to name a class after.
        /// </summary>
        public static string ResultsBaskets
        {
            get
            {
                return Get("ResultsBaskets");
            }
        }

        public static string ResultsLevelBonus
        {
            get
            {
                return Get("ResultsLevelBonus");
            }
        }

        public static string ResultsPasses
        {
            get
            {
                return Get("ResultsPasses");
            }
        }

        /// <summary>
        /// For these top-level terms the key is the bare property name. Renaming the property
        /// without touching the string leaves the lookup unchanged, while editing the string
        /// changes which translation is returned even though the name stays the same.
        /// </summary>
        public static string ResultsTimeBonus
        {
            get
            {
                return Get("ResultsTimeBonus");
            }
        }
  
        /// <summary>
        /// The class name ends in an underscore because every key in it starts with "Achievement "
        /// with a space before the slash. That space is part of the key, so
        /// "Achievement/Achievement1" without it would be a different term. The members cover
        /// Achievement1 through Achievement26, each exactly once.
        /// </summary>
        public static class Achievement_
        {
            public static string Achievement1
            {
                get
                {
                    return Get("Achievement /Achievement1");
                }
            }

            /// <summary>
            /// Members follow the ordinal order of their keys, so Achievement10 to Achievement19
            /// come before Achievement2 and Achievement20 to Achievement26 before Achievement3. New
            /// entries placed by the same rule keep the list in that order.
            /// </summary>
            public static string Achievement10
            {
                get
                {
                    return Get("Achievement /Achievement10");
                }
            }

            public static string Achievement11
            {
                get
                {
                    return Get("Achievement /Achievement11");
                }
            }

            public static string Achievement12
            {
                get
                {
                    return Get("Achievement /Achievement12");
                }
            }

            public static string Achievement13
            {
                get
                {
                    return Get("Achievement /Achievement13");
                }
            }

            public static string Achievement14
            {
                get
                {
                    return Get("Achievement /Achievement14");
                }
            }

            public static string Achievement15
            {
                get
                {
                    return Get("Achievement /Achievement15");
                }
            }

            public static string Achievement16
            {
                get
                {
                    return Get("Achievement /Achievement16");
                }
            }

            public static string Achievement17
            {
                get
                {
                    return Get("Achievement /Achievement17");
                }
            }

            public static string Achievement18
            {
                get
                {
                    return Get("Achievement /Achievement18");
                }
            }

            public static string Achievement19
            {
                get
                {
                    return Get("Achievement /Achievement19");
                }
            }

            public static string Achievement2
            {
                get
                {
                    return Get("Achievement /Achievement2");
                }
            }

            public static string Achievement20
            {
                get
                {
                    return Get("Achievement /Achievement20");
                }
            }

            public static string Achievement21
            {
                get
                {
                    return Get("Achievement /Achievement21");
                }
            }

            public static string Achievement22
            {
                get
                {
                    return Get("Achievement /Achievement22");
                }
            }

            public static string Achievement23
            {
                get
                {
                    return Get("Achievement /Achievement23");
                }
            }

            public static string Achievement24
            {
                get
                {
                    return Get("Achievement /Achievement24");
                }
            }

            public static string Achievement25
            {
                get
                {
                    return Get("Achievement /Achievement25");
                }
            }

            public static string Achievement26
            {
                get
                {
                    return Get("Achievement /Achievement26");
                }
            }

            public static string Achievement3
            {
                get
                {
                    return Get("Achievement /Achievement3");
                }
            }

            public static string Achievement4
            {
                get
                {
                    return Get("Achievement /Achievement4");
                }
            }

            public static string Achievement5
            {
                get
                {
                    return Get("Achievement /Achievement5");
                }
            }

            public static string Achievement6
            {
                get
                {
                    return Get("Achievement /Achievement6");
                }
            }

            public static string Achievement7
            {
                get
                {
                    return Get("Achievement /Achievement7");
                }
            }

            public static string Achievement8
            {
                get
                {
                    return Get("Achievement /Achievement8");
                }
            }

            public static string Achievement9
            {
                get
                {
                    return Get("Achievement /Achievement9");
                }
            }
        }

        /// <summary>
        /// The key's space in "PROLAMINA_2_UPDATE SDF" becomes an underscore in the property name,
        /// so the C# name and the term differ at that one character. A text search for the term has
        /// to use the space form.
        /// </summary>
        public static class Fonts
        {
            public static string PROLAMINA_2_UPDATE_SDF
            {
                get
                {
                    return Get("Fonts/PROLAMINA_2_UPDATE SDF");
                }
            }
        }

        /// <summary>
        /// Keys here start with "In Game Tut/", and the spaces in that prefix become underscores in
        /// the class name. The member defender keeps the lower-case first letter of its key because
        /// each property name copies the key's last segment as written.
        /// </summary>
        public static class In_Game_Tut
        {
            public static string defender
            {
                get
                {
                    return Get("In Game Tut/defender");
                }
            }

            public static string Keys
            {
                get
                {
                    return Get("In Game Tut/Keys");
                }
            }

            public static string Lockers
            {
                get
                {
                    return Get("In Game Tut/Lockers");
                }
            }

            public static string Shooting
            {
                get
                {
                    return Get("In Game Tut/Shooting");
                }
            }

            public static string Tap
            {
                get
                {
                    return Get("In Game Tut/Tap");
                }
            }
        }

        /// <summary>
        /// This is the largest group, and every key starts with "In Game UI/". Each property is
        /// named after the final segment with characters not allowed in identifiers replaced, as in
        /// Locker_matched from "Locker matched" and TAP_TO_START from "TAP TO START".
        /// </summary>
        public static class In_Game_UI
        {
            public static string Adverts
            {
                get
                {
                    return Get("In Game UI/Adverts");
                }
            }

            public static string AdvertsDisable
            {
                get
                {
                    return Get("In Game UI/AdvertsDisable");
                }
            }

            public static string AdvertsOptions
            {
                get
                {
                    return Get("In Game UI/AdvertsOptions");
                }
            }

            public static string AdvertsRemove
            {
                get
                {
                    return Get("In Game UI/AdvertsRemove");
                }
            }

            /// <summary>
            /// Best_ requests the key "In Game UI/Best:". The colon is part of the term, so any
            /// direct call to Get for it must include the colon, and the trailing underscore in the
            /// name stands in its place.
            /// </summary>
            public static string Best_
            {
                get
                {
                    return Get("In Game UI/Best:");
                }
            }

            /// <summary>
            /// The key here is exactly "In Game UI/BlockCupDay2", spelled the same as the property
            /// name. The neighbouring keys use the stem "BlockyCup", so a search for one spelling
            /// does not find all of them.
            /// </summary>
            public static string BlockCupDay2
            {
                get
                {
                    return Get("In Game UI/BlockCupDay2");
                }
            }

            public static string BlockyCupDay1
            {
                get
                {
                    return Get("In Game UI/BlockyCupDay1");
                }
            }

            public static string BlockyCupDay3
            {
                get
                {
                    return Get("In Game UI/BlockyCupDay3");
                }
            }

            public static string BlockyCupDesc
            {
                get
                {
                    return Get("In Game UI/BlockyCupDesc");
                }
            }

            public static string BlockyCupTomorrow
            {
                get
                {
                    return Get("In Game UI/BlockyCupTomorrow");
                }
            }

            public static string CharacterUnlock
            {
                get
                {
                    return Get("In Game UI/CharacterUnlock");
                }
            }

            public static string CharacterUnlocked
            {
                get
                {
                    return Get("In Game UI/CharacterUnlocked");
                }
            }

            public static string ChooseLocker
            {
                get
                {
                    return Get("In Game UI/ChooseLocker");
                }
            }

            public static string Collect
            {
                get
                {
                    return Get("In Game UI/Collect");
                }
            }

            /// <summary>
            /// Continue and the ContinuePass, ContinueShooting and ContinueTime entries after it
            /// are four separate keys. This class adds no fallback from one to another, so each
            /// needs its own translation.
            /// </summary>
            public static string Continue
            {
                get
                {
                    return Get("In Game UI/Continue");
                }
            }

            public static string ContinuePass
            {
                get
                {
                    return Get("In Game UI/ContinuePass");
                }
            }

            public static string ContinueShooting
            {
                get
                {
                    return Get("In Game UI/ContinueShooting");
                }
            }

            public static string ContinueTime
            {
                get
                {
                    return Get("In Game UI/ContinueTime");
                }
            }

            public static string EnableAds
            {
                get
                {
                    return Get("In Game UI/EnableAds");
                }
            }

            public static string FreeGift
            {
                get
                {
                    return Get("In Game UI/FreeGift");
                }
            }

            public static string FreeIAP
            {
                get
                {
                    return Get("In Game UI/FreeIAP");
                }
            }

            public static string Go
            {
                get
                {
                    return Get("In Game UI/Go");
                }
            }

            /// <summary>
            /// KeyReward and KeysReward differ by one letter but request different terms. Each is
            /// looked up on its own, and picking between them is left to the caller.
            /// </summary>
            public static string KeyReward
            {
                get
                {
                    return Get("In Game UI/KeyReward");
                }
            }

            public static string KeysReward
            {
                get
                {
                    return Get("In Game UI/KeysReward");
                }
            }

            public static string LastChance
            {
                get
                {
                    return Get("In Game UI/LastChance");
                }
            }

            public static string LevelScore
            {
                get
                {
                    return Get("In Game UI/LevelScore");
                }
            }

            public static string LevelWon
            {
                get
                {
                    return Get("In Game UI/LevelWon");
                }
            }

            public static string LoadingVideo
            {
                get
                {
                    return Get("In Game UI/LoadingVideo");
                }
            }

            /// <summary>
            /// The key "In Game UI/Locker matched" contains a space, so a call to Get with
            /// "Locker_matched" would request a different term from the one this property asks for.
            /// </summary>
            public static string Locker_matched
            {
                get
                {
                    return Get("In Game UI/Locker matched");
                }
            }

            public static string LockerLose
            {
                get
                {
                    return Get("In Game UI/LockerLose");
                }
            }

            public static string LockerUnlucky
            {
                get
                {
                    return Get("In Game UI/LockerUnlucky");
                }
            }

            public static string LockerVideo
            {
                get
                {
                    return Get("In Game UI/LockerVideo");
                }
            }

            public static string LockerWin
            {
                get
                {
                    return Get("In Game UI/LockerWin");
                }
            }

            public static string LockerWinDuplicate
            {
                get
                {
                    return Get("In Game UI/LockerWinDuplicate");
                }
            }

            public static string NA
            {
                get
                {
                    return Get("In Game UI/NA");
                }
            }

            public static string NextButton
            {
                get
                {
                    return Get("In Game UI/NextButton");
                }
            }

            public static string NoContinue
            {
                get
                {
                    return Get("In Game UI/NoContinue");
                }
            }

            public static string NoThanksButton
            {
                get
                {
                    return Get("In Game UI/NoThanksButton");
                }
            }

            public static string Off
            {
                get
                {
                    return Get("In Game UI/Off");
                }
            }

            public static string On
            {
                get
                {
                    return Get("In Game UI/On");
                }
            }

            public static string OpenLocker
            {
                get
                {
                    return Get("In Game UI/OpenLocker");
                }
            }

            public static string PlayButton
            {
                get
                {
                    return Get("In Game UI/PlayButton");
                }
            }

            public static string PleaseWait
            {
                get
                {
                    return Get("In Game UI/PleaseWait");
                }
            }

            public static string RemoveAds
            {
                get
                {
                    return Get("In Game UI/RemoveAds");
                }
            }

            public static string RemoveAdsDesc
            {
                get
                {
                    return Get("In Game UI/RemoveAdsDesc");
                }
            }

            public static string ResultFail
            {
                get
                {
                    return Get("In Game UI/ResultFail");
                }
            }

            public static string Results
            {
                get
                {
                    return Get("In Game UI/Results");
                }
            }

            public static string ShareButton
            {
                get
                {
                    return Get("In Game UI/ShareButton");
                }
            }

            public static string SignIn
            {
                get
                {
                    return Get("In Game UI/SignIn");
                }
            }

            public static string SignOut
            {
                get
                {
                    return Get("In Game UI/SignOut");
                }
            }

            public static string TAP_TO_START
            {
                get
                {
                    return Get("In Game UI/TAP TO START");
                }
            }

            public static string TapToContinue
            {
                get
                {
                    return Get("In Game UI/TapToContinue");
                }
            }

            public static string TapToOpen
            {
                get
                {
                    return Get("In Game UI/TapToOpen");
                }
            }

            public static string TimeSeconds
            {
                get
                {
                    return Get("In Game UI/TimeSeconds");
                }
            }

            public static string TotalScore
            {
                get
                {
                    return Get("In Game UI/TotalScore");
                }
            }

            public static string VideoUnavailableDescription
            {
                get
                {
                    return Get("In Game UI/VideoUnavailableDescription");
                }
            }

            public static string VideoUnavailableTitle
            {
                get
                {
                    return Get("In Game UI/VideoUnavailableTitle");
                }
            }

            public static string WatchButton
            {
                get
                {
                    return Get("In Game UI/WatchButton");
                }
            }
        }

        /// <summary>
        /// Holds Daily1 to Daily7 and Gift1 to Gift7, seven of each. The numbers are part of the
        /// keys, and this class offers no indexed lookup, so a caller choosing one by number must
        /// pick the property itself or build the key. For n = 3, Get("Notification/Daily" + 3)
        /// requests the same key as Daily3.
        /// </summary>
        public static class Notification
        {
            public static string Daily1
            {
                get
                {
                    return Get("Notification/Daily1");
                }
            }

            public static string Daily2
            {
                get
                {
                    return Get("Notification/Daily2");
                }
            }

            public static string Daily3
            {
                get
                {
                    return Get("Notification/Daily3");
                }
            }

            public static string Daily4
            {
                get
                {
                    return Get("Notification/Daily4");
                }
            }

            public static string Daily5
            {
                get
                {
                    return Get("Notification/Daily5");
                }
            }

            public static string Daily6
            {
                get
                {
                    return Get("Notification/Daily6");
                }
            }

            public static string Daily7
            {
                get
                {
                    return Get("Notification/Daily7");
                }
            }

            public static string Gift1
            {
                get
                {
                    return Get("Notification/Gift1");
                }
            }

            public static string Gift2
            {
                get
                {
                    return Get("Notification/Gift2");
                }
            }

            public static string Gift3
            {
                get
                {
                    return Get("Notification/Gift3");
                }
            }

            public static string Gift4
            {
                get
                {
                    return Get("Notification/Gift4");
                }
            }

            public static string Gift5
            {
                get
                {
                    return Get("Notification/Gift5");
                }
            }

            public static string Gift6
            {
                get
                {
                    return Get("Notification/Gift6");
                }
            }

            public static string Gift7
            {
                get
                {
                    return Get("Notification/Gift7");
                }
            }
        }

        /// <summary>
        /// Keyword1 through Keyword12 are listed in ordinal key order, so Keyword10 to Keyword12
        /// come before Keyword2. AlternateName1 and Description share the same "Spotlight/" prefix
        /// and sit in this group alongside them.
        /// </summary>
        public static class Spotlight
        {
            public static string AlternateName1
            {
                get
                {
                    return Get("Spotlight/AlternateName1");
                }
            }

            public static string Description
            {
                get
                {
                    return Get("Spotlight/Description");
                }
            }

            public static string Keyword1
            {
                get
                {
                    return Get("Spotlight/Keyword1");
                }
            }

            public static string Keyword10
            {
                get
                {
                    return Get("Spotlight/Keyword10");
                }
            }

            public static string Keyword11
            {
                get
                {
                    return Get("Spotlight/Keyword11");
                }
            }

            public static string Keyword12
            {
                get
                {
                    return Get("Spotlight/Keyword12");
                }
            }

            public static string Keyword2
            {
                get
                {
                    return Get("Spotlight/Keyword2");
                }
            }

            public static string Keyword3
            {
                get
                {
                    return Get("Spotlight/Keyword3");
                }
            }

            public static string Keyword4
            {
                get
                {
                    return Get("Spotlight/Keyword4");
                }
            }

            public static string Keyword5
            {
                get
                {
                    return Get("Spotlight/Keyword5");
                }
            }

            public static string Keyword6
            {
                get
                {
                    return Get("Spotlight/Keyword6");
                }
            }

            public static string Keyword7
            {
                get
                {
                    return Get("Spotlight/Keyword7");
                }
            }

            public static string Keyword8
            {
                get
                {
                    return Get("Spotlight/Keyword8");
                }
            }

            public static string Keyword9
            {
                get
                {
                    return Get("Spotlight/Keyword9");
                }
            }
        }

        /// <summary>
        /// Despite the class name, each member returns the translated string for its key like every
        /// other group. Nothing here loads or returns an asset.
        /// </summary>
        public static class Sprites
        {
            public static string Sprite_Dunk
            {
                get
                {
                    return Get("Sprites/Sprite_Dunk");
                }
            }

            public static string Sprite_Level
            {
                get
                {
                    return Get("Sprites/Sprite_Level");
                }
            }

            public static string Sprite_Missed
            {
                get
                {
                    return Get("Sprites/Sprite_Missed");
                }
            }

            public static string Sprite_ThreePoint
            {
                get
                {
                    return Get("Sprites/Sprite_ThreePoint");
                }
            }

            public static string Sprite_TimesUp
            {
                get
                {
                    return Get("Sprites/Sprite_TimesUp");
                }
            }

            public static string Sprite_Turnover
            {
                get
                {
                    return Get("Sprites/Sprite_Turnover");
                }
            }
        }

        /// <summary>
        /// Because this nested class is named System, any code inside ScriptLocalization that
        /// writes System.Something resolves to this class first. Framework types must be written
        /// there as global::System.Something.
        /// </summary>
        public static class System
        {
            public static string GP_GAMEHELPER_FAIL_01
            {
                get
                {
                    return Get("System/GP_GAMEHELPER_FAIL_01");
                }
            }

            public static string GP_GAMEHELPER_ISSUE_01
            {
                get
                {
                    return Get("System/GP_GAMEHELPER_ISSUE_01");
                }
            }

            public static string GP_GAMEHELPER_LICENSE_ERROR_01
            {
                get
                {
                    return Get("System/GP_GAMEHELPER_LICENSE_ERROR_01");
                }
            }

            public static string GP_GAMEHELPER_MISCONFIGURED_01
            {
                get
                {
                    return Get("System/GP_GAMEHELPER_MISCONFIGURED_01");
                }
            }

            public static string GP_GAMEHELPER_UNKNOWN_ERROR_01
            {
                get
                {
                    return Get("System/GP_GAMEHELPER_UNKNOWN_ERROR_01");
                }
            }

            public static string SYS_CANCEL_01
            {
                get
                {
                    return Get("System/SYS_CANCEL_01");
                }
            }

            public static string SYS_ERR_01
            {
                get
                {
                    return Get("System/SYS_ERR_01");
                }
            }

            public static string SYS_FB_UPDATE_BODY_01
            {
                get
                {
                    return Get("System/SYS_FB_UPDATE_BODY_01");
                }
            }

            public static string SYS_FB_UPDATE_BUTTON_01
            {
                get
                {
                    return Get("System/SYS_FB_UPDATE_BUTTON_01");
                }
            }

            public static string SYS_FB_UPDATE_BUTTON_02
            {
                get
                {
                    return Get("System/SYS_FB_UPDATE_BUTTON_02");
                }
            }

            public static string SYS_FB_UPDATE_HEADING_01
            {
                get
                {
                    return Get("System/SYS_FB_UPDATE_HEADING_01");
                }
            }

            /// <summary>
            /// The _01, _02 and _03 suffixes are part of each key, so SYS_NEW_VERSION_01 to _03 are
            /// three separate terms rather than variants of one term. The same holds for the other
            /// numbered entries in this group.
            /// </summary>
            public static string SYS_NEW_VERSION_01
            {
                get
                {
                    return Get("System/SYS_NEW_VERSION_01");
                }
            }

            public static string SYS_NEW_VERSION_02
            {
                get
                {
                    return Get("System/SYS_NEW_VERSION_02");
                }
            }

            public static string SYS_NEW_VERSION_03
            {
                get
                {
                    return Get("System/SYS_NEW_VERSION_03");
                }
            }

            public static string SYS_NOTIF_01
            {
                get
                {
                    return Get("System/SYS_NOTIF_01");
                }
            }

            public static string SYS_NOTIF_02
            {
                get
                {
                    return Get("System/SYS_NOTIF_02");
                }
            }

            /// <summary>
            /// SYS_NOTIF_02_GP and SYS_NOTIF_02 are distinct keys. This class does not fall back
            /// from one to the other when a translation is missing.
            /// </summary>
            public static string SYS_NOTIF_02_GP
            {
                get
                {
                    return Get("System/SYS_NOTIF_02_GP");
                }
            }

            public static string SYS_NOTNOW_01
            {
                get
                {
                    return Get("System/SYS_NOTNOW_01");
                }
            }

            public static string SYS_OK_01
            {
                get
                {
                    return Get("System/SYS_OK_01");
                }
            }

            public static string SYS_PUR_ERR_01
            {
                get
                {
                    return Get("System/SYS_PUR_ERR_01");
                }
            }

            public static string SYS_PUR_ERR_02
            {
                get
                {
                    return Get("System/SYS_PUR_ERR_02");
                }
            }

            public static string SYS_PUR_ERR_03
            {
                get
                {
                    return Get("System/SYS_PUR_ERR_03");
                }
            }

            public static string SYS_RK_BUT_01
            {
                get
                {
                    return Get("System/SYS_RK_BUT_01");
                }
            }

            public static string SYS_RK_BUT_02
            {
                get
                {
                    return Get("System/SYS_RK_BUT_02");
                }
            }

            public static string SYS_RK_ERR_01
            {
                get
                {
                    return Get("System/SYS_RK_ERR_01");
                }
            }

            public static string SYS_RK_ERR_02
            {
                get
                {
                    return Get("System/SYS_RK_ERR_02");
                }
            }

            public static string SYS_SAVE_01
            {
                get
                {
                    return Get("System/SYS_SAVE_01");
                }
            }

            public static string SYS_SETTINGS_01
            {
                get
                {
                    return Get("System/SYS_SETTINGS_01");
                }
            }

            public static string SYS_SHARE_IMAGE
            {
                get
                {
                    return Get("System/SYS_SHARE_IMAGE");
                }
            }

            public static string SYS_SHARE_OTHER
            {
                get
                {
                    return Get("System/SYS_SHARE_OTHER");
                }
            }

            public static string SYS_SHARE_TEXT
            {
                get
                {
                    return Get("System/SYS_SHARE_TEXT");
                }
            }

            public static string SYS_WARNING_01
            {
                get
                {
                    return Get("System/SYS_WARNING_01");
                }
            }
        }

        /// <summary>
        /// Only keys directly under "UI/" are grouped here. Deeper keys such as
        /// "UI/PrivacyScreen/Popup/Title" belong to UI_PrivacyScreen_Popup instead, because
        /// grouping uses everything before the last slash.
        /// </summary>
        public static class UI
        {
            public static string Achievements
            {
                get
                {
                    return Get("UI/Achievements");
                }
            }

            public static string AllChars
            {
                get
                {
                    return Get("UI/AllChars");
                }
            }

            public static string AllCharsDesc
            {
                get
                {
                    return Get("UI/AllCharsDesc");
                }
            }

            public static string AllowButton
            {
                get
                {
                    return Get("UI/AllowButton");
                }
            }

            public static string CharacterAmount
            {
                get
                {
                    return Get("UI/CharacterAmount");
                }
            }

            public static string ContinueButton
            {
                get
                {
                    return Get("UI/ContinueButton");
                }
            }

            public static string Credits
            {
                get
                {
                    return Get("UI/Credits");
                }
            }

            public static string HavingFun
            {
                get
                {
                    return Get("UI/HavingFun");
                }
            }

            public static string LaterButton
            {
                get
                {
                    return Get("UI/LaterButton");
                }
            }

            public static string Notifications
            {
                get
                {
                    return Get("UI/Notifications");
                }
            }

            public static string NotifyFreeGift
            {
                get
                {
                    return Get("UI/NotifyFreeGift");
                }
            }

            /// <summary>
            /// Labels that look alike live under different prefixes. UI.NotNowButton requests
            /// "UI/NotNowButton" while System.SYS_NOTNOW_01 requests "System/SYS_NOTNOW_01", so
            /// changing one translation leaves the other as it was. The same applies to UI.OKButton
            /// and System.SYS_OK_01.
            /// </summary>
            public static string NotNowButton
            {
                get
                {
                    return Get("UI/NotNowButton");
                }
            }

            public static string OKButton
            {
                get
                {
                    return Get("UI/OKButton");
                }
            }

            /// <summary>
            /// Each quality label is its own key: Low, Med and High, plus Cancel, Done, Desc and
            /// Settings. A caller building a list of options has to read each property one by one.
            /// </summary>
            public static string QualityCancel
            {
                get
                {
                    return Get("UI/QualityCancel");
                }
            }

            public static string QualityDesc
            {
                get
                {
                    return Get("UI/QualityDesc");
                }
            }

            public static string QualityDone
            {
                get
                {
                    return Get("UI/QualityDone");
                }
            }

            public static string QualityHigh
            {
                get
                {
                    return Get("UI/QualityHigh");
                }
            }

            public static string QualityLow
            {
                get
                {
                    return Get("UI/QualityLow");
                }
            }

            public static string QualityMed
            {
                get
                {
                    return Get("UI/QualityMed");
                }
            }

            public static string QualitySettings
            {
                get
                {
                    return Get("UI/QualitySettings");
                }
            }

            public static string RateButtonNo
            {
                get
                {
                    return Get("UI/RateButtonNo");
                }
            }

            public static string RateButtonYes
            {
                get
                {
                    return Get("UI/RateButtonYes");
                }
            }

            public static string RateMe
            {
                get
                {
                    return Get("UI/RateMe");
                }
            }

            public static string Restore
            {
                get
                {
                    return Get("UI/Restore");
                }
            }

            public static string RinkUnlock
            {
                get
                {
                    return Get("UI/RinkUnlock");
                }
            }

            public static string RinkUnlocked
            {
                get
                {
                    return Get("UI/RinkUnlocked");
                }
            }

            public static string Settings
            {
                get
                {
                    return Get("UI/Settings");
                }
            }

            public static string ShareCharacter
            {
                get
                {
                    return Get("UI/ShareCharacter");
                }
            }

            public static string ShareScore
            {
                get
                {
                    return Get("UI/ShareScore");
                }
            }

            public static string Sound
            {
                get
                {
                    return Get("UI/Sound");
                }
            }
        }

        /// <summary>
        /// Several member names match entries in Sprites, but the prefix here is "UI Sprite/".
        /// UI_Sprite.Level therefore requests "UI Sprite/Level" and Sprites.Sprite_Level requests
        /// "Sprites/Sprite_Level", which are two different terms.
        /// </summary>
        public static class UI_Sprite
        {
            public static string Fight
            {
                get
                {
                    return Get("UI Sprite/Fight");
                }
            }

            public static string Goal
            {
                get
                {
                    return Get("UI Sprite/Goal");
                }
            }

            public static string Hit
            {
                get
                {
                    return Get("UI Sprite/Hit");
                }
            }

            public static string Level
            {
                get
                {
                    return Get("UI Sprite/Level");
                }
            }

            public static string Lost
            {
                get
                {
                    return Get("UI Sprite/Lost");
                }
            }

            public static string Missed
            {
                get
                {
                    return Get("UI Sprite/Missed");
                }
            }

            public static string Won
            {
                get
                {
                    return Get("UI Sprite/Won");
                }
            }
        }

        /// <summary>
        /// Holds three members, each under "UI/PrivacyScreen/Popup/". The two inner slashes of that
        /// prefix become underscores in the class name.
        /// </summary>
        public static class UI_PrivacyScreen_Popup
        {
            public static string BodyText
            {
                get
                {
                    return Get("UI/PrivacyScreen/Popup/BodyText");
                }
            }

            public static string Confirm
            {
                get
                {
                    return Get("UI/PrivacyScreen/Popup/Confirm");
                }
            }

            public static string Title
            {
                get
                {
                    return Get("UI/PrivacyScreen/Popup/Title");
                }
            }
        }
    }
}
