/*
 * Keeps track of which courts are unlocked and which one is equipped, mirroring Soomla store
 * balances reached through the master manager's store manager. Start unlocks the first pitch,
 * restores the equipped item from the "Courts" category and rescans balances, while the
 * balance-change event unlocks courts as they are bought. CheckForUnlocks treats each locked
 * court's store cost as a count of unlocked characters and grants the court for free once that
 * count is met. UnlockPitch is the shared path that sets the flag and records the index in the
 * save data.
 */
using UnityEngine;
using System;

public class cPitchManager : MonoBehaviour {
	
	[Serializable]
	public class cPitch
	{
		public string m_SoomlaID;
		public GameObject m_PitchSelectPrefab;
		[HideInInspector]
		public bool m_Unlocked;
		public Material m_RunningMaterial;
		public Material m_LineWhite;
		public Material m_LineRed;
		public Material m_LineBlue;
	}

	public Shader m_CourtShader;
	public Shader m_FallBackCourtShader;
	
	public cPitch[] m_Pitches;

	[HideInInspector]
	public cPitch m_EquippedPitch;

	void Awake()
	{
		cMasterManager.GetInstance().m_PitchManager = this;
		// Kept across scene loads, so the reference stored on the master manager stays valid.
		DontDestroyOnLoad (gameObject);
	}

	void Start()
	{
		// Always hook up to the event within Start(); if you didn't, it's quite likely that you would be
		// hooking up the event in an object that would be destroyed later-on
		Soomla.Store.StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;

		// Always unlocked
		m_Pitches[0].m_Unlocked = true;
		m_EquippedPitch = m_Pitches[0];

		string equippedPitch = string.Empty;
		try {
			equippedPitch = cMasterManager.GetInstance().m_StoreManager.GetEquippedItem("Courts");
		} catch (Soomla.Store.NotEnoughGoodsException) {
			equippedPitch = m_EquippedPitch.m_SoomlaID;
			cMasterManager.GetInstance().m_StoreManager.GiveItemForFreeIfNotOwned(equippedPitch, "Default Pitch", true, false);
		} 

		// With no equipped ID, the default court is granted and Start returns before the balance
		// rescan.
		if (equippedPitch.Length == 0) {
			cMasterManager.GetInstance().m_StoreManager.GiveItemForFreeIfNotOwned(m_EquippedPitch.m_SoomlaID, "Default Pitch", true, false);
			return;
		} else {
		
			for (int i = 0, length = m_Pitches.Length; i < length; i++) {
				// IDs are matched case-sensitively, and an ID not in m_Pitches leaves the first
				// pitch equipped.
				if (string.Compare(equippedPitch, m_Pitches[i].m_SoomlaID) == 0)
				{
					UnlockPitch(i);
					m_EquippedPitch = m_Pitches[i];
					break;
				}
			}
		}
		
		RecalculateNumUnlockedPitches();
	}

	void OnDestroy()
	{
		// Unsubscribing stops the store event from calling into a destroyed component.
		Soomla.Store.StoreEvents.OnGoodBalanceChanged -= onGoodBalanceChanged;
	}

	void onGoodBalanceChanged(Soomla.Store.VirtualGood vg, int balance, int amountAdded) {
		if (vg == null) {
			return;
		}
		if (balance <= 0) {
			return;
		}

		Soomla.Store.VirtualCategory category = Soomla.Store.StoreInfo.GetCategoryForVirtualGood(vg.ItemId);
		if (category == null) {
			return;
		}
		
		// The category name is compared ignoring case, and only positive balances in it unlock a
		// court.
		if (string.Compare(category.Name, "Courts", true) == 0) {
			for (int i = 0, length = m_Pitches.Length; i < length; i++) {
				if (string.Compare(vg.ItemId, m_Pitches[i].m_SoomlaID) == 0)
				{
					UnlockPitch(i);
				}
			}
		}
	}

	public void RecalculateNumUnlockedPitches()
	{
		int numPitches = m_Pitches.Length;

		ElneRex.Store.cFatStoreManager storeManager = cMasterManager.GetInstance().m_StoreManager;

		for (int i = 0; i < numPitches; i++)
		{
			if (storeManager.GetItemBalance(m_Pitches[i].m_SoomlaID) > 0)
			{
				UnlockPitch(i);
			}
		}
	}

	public int GetNumUnlockedPitches()
	{
		CheckForUnlocks();

		int numUnlocked = 0;
		
		for( int i = 0, length = m_Pitches.Length; i < length; i++ )
		{
			if (m_Pitches[i].m_Unlocked)
				numUnlocked++;
		}

		return numUnlocked;
	}
	
	public void CheckForUnlocks()
	{
		int numCharactersUnlocked = cMasterManager.GetInstance().m_CharacterManager.GetNumUnlockedCharacters(true);
		
		// Loop through our locked pitches, and see if we can unlock them.
		for( int i = 0, length = m_Pitches.Length; i < length; i++ )
		{
			if (m_Pitches[i].m_Unlocked) continue;

			try {
				// The store cost is read as the number of unlocked characters required, truncated
				// to an int.
				int numCharactersRequired = (int)(cMasterManager.GetInstance().m_StoreManager.GetItemCostAsDouble(m_Pitches[i].m_SoomlaID));
				if (numCharactersRequired <= numCharactersUnlocked)
				{
					cMasterManager.GetInstance().m_StoreManager.GiveItemForFreeIfNotOwned(m_Pitches[i].m_SoomlaID, "Earned through character unlocked", false, false);
					UnlockPitch(i);
				}
			}
			catch
			{
				// Any store failure refreshes the inventory and stops the loop, leaving later
				// courts for the next call.
				Debug.LogWarning("Need to reload Soomla Store!");
				Soomla.Store.SoomlaStore.RefreshInventory();
				break;
			}
		}
	}

	public void EquipPitch(string soomlaID)
	{
		for( int i = 0, length = m_Pitches.Length; i < length; i++ )
		{
			if (string.Compare(soomlaID, m_Pitches[i].m_SoomlaID) == 0)
			{
				// Equips only an owned court; the court particles are updated even when nothing
				// changed.
				if (cMasterManager.GetInstance().m_StoreManager.GetItemBalance(soomlaID) > 0)
				{
					cMasterManager.GetInstance().m_StoreManager.EquipItem(soomlaID, false);
					m_EquippedPitch = m_Pitches[i];
				}

				break;
			}
		}

		cMasterManager.GetInstance().m_ParticlesManager.UpdateCourt();
	}

	public void EnteredPitchScreen()
	{
	}

	public void UpdatePitchModel()
	{
		cMasterManager.GetInstance().m_FieldManager.UpdatePitchMaterials();
	}

	void UnlockPitch(int index)
	{
		// Out-of-range indices are ignored, and save data is written only when a player save
		// exists.
		if (index < m_Pitches.Length && index >= 0)
		{
			m_Pitches[index].m_Unlocked = true;

			if(cMasterManager.GetInstance().m_PlayerSave != null)
			{
				cMasterManager.GetInstance().m_PlayerSave.GetSaveData().SetPitchUnlocked(index);
			}
		}
	}
	
	public void CheckFallBackShaders(bool showReflections){
		for (int i = 0; i < m_Pitches.Length; i++){
			// With reflections on, every running material uses m_CourtShader; otherwise it uses
			// the fallback shader.
			m_Pitches[i].m_RunningMaterial.shader = showReflections ? m_CourtShader : m_FallBackCourtShader;
		}
	}
}
