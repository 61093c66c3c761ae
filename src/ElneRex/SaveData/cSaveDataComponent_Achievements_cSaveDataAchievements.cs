/*
 * Holds the saved achievement percentages in a fixed 128-slot float array indexed by eAchievements
 * value, with every slot starting at zero.
 */
using UnityEngine;
using ElneRex.FFSocial;

namespace ElneRex.SaveData
{
  public partial class cSaveDataComponent_Achievements : cSaveDataComponent
  {
    [System.Serializable]
    public class cSaveDataAchievements : cSaveData
    {
      [SerializeField]
      public float[] m_AchievementProgressData = new float[128];
      public cSaveDataAchievements()
      {
        for (int i = 0; i < m_AchievementProgressData.Length; ++i)
        {
          m_AchievementProgressData[i] = 0;
        }
      }
    }
  }
}
