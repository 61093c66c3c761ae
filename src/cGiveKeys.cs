/*
 * Grants one currency_keys item for free through the store manager.
 */
using UnityEngine;

public class cGiveKeys : MonoBehaviour
{
	public void GiveKey()
	{
		cMasterManager.GetInstance().m_StoreManager.GiveItemForFree("currency_keys", 1, "Debug Menu", true);
	}
}
