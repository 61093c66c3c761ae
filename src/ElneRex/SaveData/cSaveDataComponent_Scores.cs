/*
 * Stores leaderboard highscores and the player's highest level in save data and syncs them with
 * the social player manager around save and load. BeforeSave copies the current values from
 * cSocialPlayerManager into the save object. AfterLoad pushes the loaded values back into the
 * manager's local player, and AfterDelete resets that player's data. Awake makes the first
 * instance the static singleton with fresh default data, which ObjectToSaveData can later replace.
 */
using UnityEngine;
using System.Collections.Generic;

using ElneRex.FFSocial;

namespace ElneRex.SaveData
{
  [RequireComponent(typeof(cSaveDataManager))]
  public class cSaveDataComponent_Scores : cSaveDataComponent
  {
    // SINGLETON
    private static cSaveDataComponent_Scores         m_sInstance = null;

    //====================================================
    // MONOBEHAVIOUR
    //====================================================
    private void Awake()
    {
      // A later instance destroys its own GameObject immediately, so only the first is reachable
      // through GetInstance.
      if (m_sInstance == null)
      {
        m_sInstance = this;

        m_SaveData = new cSaveDataScores();
      }
      else
      {
        DestroyImmediate(gameObject);
      }
    }

    //====================================================
    // STATIC
    //====================================================
    public static cSaveDataComponent_Scores GetInstance()
    {
      return m_sInstance;
    }
    
    //=============================================
    // INTERFACE
    //=============================================
    public cSaveDataScores GetSaveData()
    {
      return (cSaveDataScores) m_SaveData;
    }

    //====================================
    // INTERITANCE
    //====================================
    protected override void BeforeSave()
    {
      ((cSaveDataScores) m_SaveData).UpdateHighscores();
      ((cSaveDataScores) m_SaveData).UpdateSocialData();
    }

    protected override void AfterLoad()
    {
      ((cSaveDataScores) m_SaveData).LoadSocialPlayerHighscores();
      ((cSaveDataScores) m_SaveData).LoadSocialData();
    }

    protected override void AfterDelete()
    {
      if (cSocialPlayerManager.GetInstance() != null)
      {
        // The local player's data is cleared only when a manager exists; without one, deleting
        // does nothing more here.
        cSocialPlayerManager.GetInstance().GetMe().ResetAllData();
      }
    }

    public override void ObjectToSaveData(System.Object obj)
    {
      m_SaveData = (cSaveDataScores) obj;
    }

    // SAVEDATA
    [System.Serializable]
    public class cSaveDataScores : cSaveDataComponent.cSaveData
    {
      public cSaveDataScores()
      {
        ResetToDefault();
      }

      private void ResetToDefault()
      {
        m_Scores.Clear();
        // The 1000 zero slots are filled up front so leaderboard mode i can be written by index;
        // an index of 1000 or more would throw ArgumentOutOfRangeException.
        m_Scores.Capacity = m_MaxNumLeaderboards;
        for (int i = 0; i < m_MaxNumLeaderboards; ++i)
        {
          m_Scores.Add(0);
        }

        m_HighestLevel = 0;
      }

      //====================================================
      // LOCAL DATA
      //====================================================
      public const int m_MaxNumLeaderboards = 1000;
      private int m_HighestLevel;
      [SerializeField]
      private List<int>       m_Scores = new List<int>();

      // Local highscore update/load
      public void UpdateSocialData()
      {
        cSocialPlayerGameData pgd = cSocialPlayerManager.GetInstance().GetMe().GetPlayerGameData();
        // Requires cSocialPlayerManager to exist, since its instance is used here without a null
        // check.
        m_HighestLevel = pgd.GetHighestLevel();
        
      }

      public void LoadSocialData()
      {
        cSocialPlayerGameData pgd = cSocialPlayerManager.GetInstance().GetMe().GetPlayerGameData();
        // The stored level is handed over with the ONLY_IF_LARGER rule instead of being set
        // directly.
        pgd.UpdateHighestLevel(m_HighestLevel, cSocialPlayerGameData.eUpdateDataRules.ONLY_IF_LARGER);
      }

      public void UpdateHighscores()
      {
        if (cSocialPlayerManager.GetInstance() != null)
        {
          int numLDs = cSocialPlayerManager.GetInstance().GetNumberOfLeaderboardModes();
          for (int i = 0; i < numLDs; ++i)
          {
            // Slot i holds the score for m_LeaderboardModes[i], so saved scores match the right
            // leaderboard only while the manager keeps the same mode order between save and load.
            m_Scores[i] = cSocialPlayerManager.GetInstance().GetMe().GetHighscore(cSocialPlayerManager.GetInstance().m_LeaderboardModes[i].m_LeaderboardName);
          }
        }
      }

      public void LoadSocialPlayerHighscores()
      {
        if (cSocialPlayerManager.GetInstance() != null)
        {
          int numLDs = cSocialPlayerManager.GetInstance().GetNumberOfLeaderboardModes();
          for (int i = 0; i < numLDs; ++i)
          {
            // This mirrors UpdateHighscores: each slot is written back to the leaderboard with the
            // same index.
            cSocialPlayerManager.GetInstance().GetMe().SetHighscore(m_Scores[i], cSocialPlayerManager.GetInstance().m_LeaderboardModes[i].m_LeaderboardName, -1, -1);
          }
        }
      }
    }
  }
}
