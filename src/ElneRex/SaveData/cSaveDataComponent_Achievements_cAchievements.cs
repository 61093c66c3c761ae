/*
 * Defines the achievement enum and the table that turns an enum value into the string ID used when
 * submitting.
 */
using UnityEngine;

namespace ElneRex.SaveData
{
  public partial class cSaveDataComponent_Achievements : cSaveDataComponent
  {
    // ACHIEVEMENTS STUFF
    public class cAchievements
    {
      public cAchievements()
      {
      }

      /// <summary>
      /// The values double as indexes into achievementIDs, the changed flags and the progress data;
      /// ACHIEVEMENT_COUNT equals the number of real entries (22) and sizes the flag array.
      /// </summary>
      public enum eAchievements
      {
        SCORE_GOAL,
        SCORE_10_GOALS,
        SCORE_50_GOALS,
        SCORE_100_GOALS,
        SCORE_50,
        SCORE_100,
        SCORE_250,
        SCORE_400,
        SCORE_500,
        SCORE_750,
        COLLECT_3_KEYS,
        COLLECT_50_BONUS_SECONDS,
        COLLECT_100_BONUS_SECONDS,
        COLLECT_500_BONUS_SECONDS,
        COLLECT_10_BONUS_SECONDS_ONE_RUN,
        COLLECT_25_BONUS_SECONDS_ONE_RUN,
        UNLOCK_10_CHARACTERS,
        UNLOCK_25_CHARACTERS,
        UNLOCK_50_CHARACTERS,
        SHARE_AN_IMAGE,
        TURNOVER,
        DUPLICATE,
        ACHIEVEMENT_COUNT
      };

      /// <summary>
      /// Entries follow the enum order one to one, and the extra "invalid" entry sits at index
      /// ACHIEVEMENT_COUNT, so the array holds 23 strings; adding an enum value needs a matching
      /// string at the same position.
      /// </summary>
      private static string[] achievementIDs_google = new string[]
        {"ACHIEVEMENT_ID_01", 
          "ACHIEVEMENT_ID_02", 
          "ACHIEVEMENT_ID_03", 
          "ACHIEVEMENT_ID_04", 
          "ACHIEVEMENT_ID_05", 
          "ACHIEVEMENT_ID_06", 
          "ACHIEVEMENT_ID_07", 
          "ACHIEVEMENT_ID_08", 
          "ACHIEVEMENT_ID_09", 
          "ACHIEVEMENT_ID_10", 
          "ACHIEVEMENT_ID_11", 
          "ACHIEVEMENT_ID_12", 
          "ACHIEVEMENT_ID_13", 
          "ACHIEVEMENT_ID_14", 
          "ACHIEVEMENT_ID_15", 
          "ACHIEVEMENT_ID_16", 
          "ACHIEVEMENT_ID_17", 
          "ACHIEVEMENT_ID_18", 
          "ACHIEVEMENT_ID_19", 
          "ACHIEVEMENT_ID_20", 
          "ACHIEVEMENT_ID_21", 
          "ACHIEVEMENT_ID_22", 
          "invalid"};

      public static string[] achievementIDs
      {
        get
        {
          return achievementIDs_google;
        }
      }
    }
  }
}
