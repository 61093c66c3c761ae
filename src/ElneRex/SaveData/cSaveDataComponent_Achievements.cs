/*
 * Keeps achievement progress as a 0 to 100 value per achievement in serializable save data and
 * sends changes to the social service in batches. SetAchievementProgress scales and clamps a 0 to
 * 1 fraction, stores it and flags the entry as changed. SubmitAchievements later sends every
 * flagged entry through cNativeSocial.Agent and clears the flags. The first instance becomes a
 * static singleton in Awake and, from Start, listens to store currency changes so that holding
 * three keys completes an achievement. ResubmitCompletedAchievements resends completed entries
 * without looking at the flags.
 */
using UnityEngine;
using System.Collections.Generic;
using ElneRex.FFSocial;
using Soomla.Store;

namespace ElneRex.SaveData
{
  [RequireComponent(typeof(cSaveDataManager))]
  public partial class cSaveDataComponent_Achievements : cSaveDataComponent
  {
    // SINGLETON
    private static cSaveDataComponent_Achievements   m_sInstance = null;

    // SAVEDATA
    private bool[]                          m_bAchievementChanged = new bool[(int) cAchievements.eAchievements.ACHIEVEMENT_COUNT];

    //====================================================
    // INTERFACE
    //====================================================
    public override void ObjectToSaveData(System.Object obj)
    {
      m_SaveData = (cSaveDataAchievements) obj;
    }

    public cSaveDataAchievements GetSaveData()
    {
      return (cSaveDataAchievements) m_SaveData;
    }

    private void Load()
    {
      // A zeroed default is built only when no data has been assigned through ObjectToSaveData.
      if (GetSaveData() == null)
      {
        m_SaveData = new cSaveDataAchievements();
      }
    }

    //====================================================
    // STATIC
    //====================================================
    public static cSaveDataComponent_Achievements GetInstance()
    {
      return m_sInstance;
    }

    //====================================================
    // MONOBEHAVIOUR
    //====================================================
    private void Awake()
    {
      if (m_sInstance == null)
      {
        m_sInstance = this;

        for (int i = 0; i < m_bAchievementChanged.Length; ++i)
        {
          m_bAchievementChanged[i] = false;
        }

        Load();
      }
      else
      {
        // A second instance removes its whole GameObject at once, leaving the first as the
        // singleton.
        DestroyImmediate(gameObject);
      }
    }

    private void Start()
    {
      StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
    }

    private void OnDestroy()
    {
      StoreEvents.OnCurrencyBalanceChanged -= onCurrencyBalanceChanged;
    }

    //====================================================
    // ACHIEVEMENTS
    //====================================================
    public bool SetAchievementProgress(
      cAchievements.eAchievements achievement,
      float progress = 1,
      bool forceSubmit = false)
    {
      // Progress arrives as a fraction and is stored as a percentage clamped to 0..100: 0.35
      // becomes 35, 1.5 becomes 150 and then 100, -0.2 becomes 0.
      progress *= 100;
      if (progress > 100)
      {
        progress = 100;
      }
      
      if (progress < 0)
      {
        progress = 0;
      }

      bool         newAchievement = false;
      // Only a changed value is flagged, so repeating the same progress returns false and adds
      // nothing to the next submission.
      if (GetSaveData().m_AchievementProgressData[(int) achievement] != progress)
      {
        GetSaveData().m_AchievementProgressData[(int) achievement] = progress;
        m_bAchievementChanged[(int) achievement] = true;

        newAchievement = true;
      }


      // This sends every flagged entry, not only the one just set.
      if (forceSubmit)
      {
        SubmitAchievements();
      }

      return newAchievement;
    }

    public void SubmitAchievements()
    {
      Dictionary<string, double>      achievements = new Dictionary<string, double>();

      cSaveDataAchievements saveData = GetSaveData();

      for (int i = 0; i < m_bAchievementChanged.Length; ++i)
      {
        if (m_bAchievementChanged[i])
        {
          achievements.Add(cAchievements.achievementIDs[i], saveData.m_AchievementProgressData[i]);
          // Flags are cleared as entries are collected, so the next call sends only progress set
          // after this one.
          m_bAchievementChanged[i] = false;
        }  
      }

      if (achievements.Count > 0)
      {
        cNativeSocial.Agent.SubmitAchievements(achievements, true);
      }
    }

    public void ResubmitCompletedAchievements()
    {
      Dictionary<string, double>      achievements = new Dictionary<string, double>();

      cSaveDataAchievements           saveData = GetSaveData();

      for (int i = 0, count = cAchievements.achievementIDs.Length; i < count; ++i)
      {
        // This sends every completed entry (stored as 100 percent), whether flagged as changed or
        // not, and leaves the changed flags untouched.
        if (saveData.m_AchievementProgressData[i] >= 100.0f)
        {
          achievements.Add(cAchievements.achievementIDs[i], saveData.m_AchievementProgressData[i]);
        }  
      }

      if (achievements.Count > 0)
      {
        cNativeSocial.Agent.SubmitAchievements(achievements, true);
      }
    }

    private void onCurrencyBalanceChanged(VirtualCurrency vc, int balance, int amountAdded)
    {
      // Every key balance change at 3 or more lands here again, but the stored 100 is not
      // re-flagged; forceSubmit still sends any other pending entries.
      if (string.Compare(vc.ItemId, "currency_keys") == 0)
      {
        if (balance >= 3)
        {
          SetAchievementProgress(cAchievements.eAchievements.COLLECT_3_KEYS, 1, true);
        }
      }
    }
  }
}
