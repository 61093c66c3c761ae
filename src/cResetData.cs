/*
 * Wipes local progress: store state, save file, all PlayerPrefs, and achievements.
 */
using UnityEngine;

public class cResetData : MonoBehaviour
{
	public void ResetData()
	{
		ElneRex.Store.cFatStoreManager.GetInstance().ResetStoreState();
		ElneRex.SaveData.cSaveDataManager.GetInstance().DeleteSave();
		PlayerPrefs.DeleteAll();

		ElneRex.FFSocial.cNativeSocial.Agent.ResetAchievements();
	}
}
